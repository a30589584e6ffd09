// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Allocation split of a shipment line; the add-on packs split
// quantities into a package through SOShipLineSplitPackage.
using System;
using PX.Data;

namespace PX.Objects.SO
{
    [Serializable]
    [PXCacheName("Shipment Line Split")]
    public class SOShipLineSplit : PXBqlTable, IBqlTable
    {
        #region ShipmentNbr
        public abstract class shipmentNbr : PX.Data.BQL.BqlString.Field<shipmentNbr> { }
        [PXDBString(15, IsKey = true, IsUnicode = true)]
        public virtual string ShipmentNbr { get; set; }
        #endregion

        #region LineNbr
        /// <summary>The shipment line this split belongs to.</summary>
        public abstract class lineNbr : PX.Data.BQL.BqlInt.Field<lineNbr> { }
        [PXDBInt(IsKey = true)]
        public virtual int? LineNbr { get; set; }
        #endregion

        #region SplitLineNbr
        public abstract class splitLineNbr : PX.Data.BQL.BqlInt.Field<splitLineNbr> { }
        [PXDBInt(IsKey = true)]
        public virtual int? SplitLineNbr { get; set; }
        #endregion

        #region InventoryID
        public abstract class inventoryID : PX.Data.BQL.BqlInt.Field<inventoryID> { }
        [PXDBInt]
        [PXUIField(DisplayName = "Inventory ID")]
        public virtual int? InventoryID { get; set; }
        #endregion

        #region Qty
        public abstract class qty : PX.Data.BQL.BqlDecimal.Field<qty> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Quantity")]
        public virtual decimal? Qty { get; set; }
        #endregion
    }
}
