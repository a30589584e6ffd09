// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Quantity of one shipment split packed into one package. Rows are
// inserted empty (Cache.Insert()) and filled afterwards, so the key is an identity; the shipment
// and package numbers default from the current shipment and the current package.
using System;
using PX.Data;

namespace PX.Objects.SO
{
    [Serializable]
    [PXCacheName("Package Contents")]
    public class SOShipLineSplitPackage : PXBqlTable, IBqlTable
    {
        #region RecordID
        public abstract class recordID : PX.Data.BQL.BqlInt.Field<recordID> { }
        [PXDBIdentity(IsKey = true)]
        public virtual int? RecordID { get; set; }
        #endregion

        #region ShipmentNbr
        public abstract class shipmentNbr : PX.Data.BQL.BqlString.Field<shipmentNbr> { }
        [PXDBString(15, IsUnicode = true)]
        [PXDefault(typeof(Current<SOShipment.shipmentNbr>), PersistingCheck = PXPersistingCheck.Nothing)]
        public virtual string ShipmentNbr { get; set; }
        #endregion

        #region PackageLineNbr
        public abstract class packageLineNbr : PX.Data.BQL.BqlInt.Field<packageLineNbr> { }
        [PXDBInt]
        [PXDefault(typeof(Current<SOPackageDetailEx.lineNbr>), PersistingCheck = PXPersistingCheck.Nothing)]
        public virtual int? PackageLineNbr { get; set; }
        #endregion

        #region ShipmentSplitLineNbr
        public abstract class shipmentSplitLineNbr : PX.Data.BQL.BqlInt.Field<shipmentSplitLineNbr> { }
        [PXDBInt]
        public virtual int? ShipmentSplitLineNbr { get; set; }
        #endregion

        #region PackedQty
        public abstract class packedQty : PX.Data.BQL.BqlDecimal.Field<packedQty> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Packed Qty.")]
        public virtual decimal? PackedQty { get; set; }
        #endregion
    }
}
