// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Package of a shipment. LineNbr is numbered per shipment by
// SOShipmentEntry when a package is inserted without one.
using System;
using PX.Data;

namespace PX.Objects.SO
{
    [Serializable]
    [PXCacheName("Shipment Package")]
    public class SOPackageDetailEx : PXBqlTable, IBqlTable
    {
        #region ShipmentNbr
        public abstract class shipmentNbr : PX.Data.BQL.BqlString.Field<shipmentNbr> { }
        [PXDBString(15, IsKey = true, IsUnicode = true)]
        public virtual string ShipmentNbr { get; set; }
        #endregion

        #region LineNbr
        public abstract class lineNbr : PX.Data.BQL.BqlInt.Field<lineNbr> { }
        /// <summary>
        /// No numbering attribute is declared here. In Acumatica a line-number attribute fills
        /// LineNbr from a package line counter kept on the shipment.
        /// </summary>
        [PXDBInt(IsKey = true)]
        public virtual int? LineNbr { get; set; }
        #endregion

        #region PackageType
        /// <summary>"M" = manual package.</summary>
        public abstract class packageType : PX.Data.BQL.BqlString.Field<packageType> { }
        [PXDBString(1)]
        public virtual string PackageType { get; set; }
        #endregion

        #region BoxID
        public abstract class boxID : PX.Data.BQL.BqlString.Field<boxID> { }
        [PXDBString(15, IsUnicode = true)]
        [PXUIField(DisplayName = "Box ID")]
        public virtual string BoxID { get; set; }
        #endregion

        #region InventoryID
        public abstract class inventoryID : PX.Data.BQL.BqlInt.Field<inventoryID> { }
        [PXDBInt]
        public virtual int? InventoryID { get; set; }
        #endregion

        #region Weight
        public abstract class weight : PX.Data.BQL.BqlDecimal.Field<weight> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Weight")]
        public virtual decimal? Weight { get; set; }
        #endregion

        #region WeightUOM
        public abstract class weightUOM : PX.Data.BQL.BqlString.Field<weightUOM> { }
        /// <summary>
        /// No default is declared here. In Acumatica the package weight unit defaults from the
        /// weight unit of the company's common setup.
        /// </summary>
        [PXDBString(6, IsUnicode = true)]
        public virtual string WeightUOM { get; set; }
        #endregion

        #region Qty
        public abstract class qty : PX.Data.BQL.BqlDecimal.Field<qty> { }
        [PXDBDecimal]
        public virtual decimal? Qty { get; set; }
        #endregion

        #region QtyUOM
        public abstract class qtyUOM : PX.Data.BQL.BqlString.Field<qtyUOM> { }
        [PXDBString(6, IsUnicode = true)]
        public virtual string QtyUOM { get; set; }
        #endregion

        #region DeclaredValue
        public abstract class declaredValue : PX.Data.BQL.BqlDecimal.Field<declaredValue> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Declared Value")]
        public virtual decimal? DeclaredValue { get; set; }
        #endregion

        #region TrackNumber
        public abstract class trackNumber : PX.Data.BQL.BqlString.Field<trackNumber> { }
        [PXDBString(255, IsUnicode = true)]
        [PXUIField(DisplayName = "Tracking Number")]
        public virtual string TrackNumber { get; set; }
        #endregion

        #region CustomRefNbr1
        public abstract class customRefNbr1 : PX.Data.BQL.BqlString.Field<customRefNbr1> { }
        [PXDBString(30, IsUnicode = true)]
        [PXUIField(DisplayName = "Custom Ref. Nbr. 1")]
        public virtual string CustomRefNbr1 { get; set; }
        #endregion

        #region CustomRefNbr2
        public abstract class customRefNbr2 : PX.Data.BQL.BqlString.Field<customRefNbr2> { }
        [PXDBString(30, IsUnicode = true)]
        [PXUIField(DisplayName = "Custom Ref. Nbr. 2")]
        public virtual string CustomRefNbr2 { get; set; }
        #endregion

        #region Confirmed
        public abstract class confirmed : PX.Data.BQL.BqlBool.Field<confirmed> { }
        [PXDBBool]
        [PXUIField(DisplayName = "Confirmed")]
        public virtual bool? Confirmed { get; set; }
        #endregion

        #region ContentType
        /// <summary>Set by field name ("ContentType") by the add-on.</summary>
        public abstract class contentType : PX.Data.BQL.BqlString.Field<contentType> { }
        [PXDBString(30, IsUnicode = true)]
        [PXUIField(DisplayName = "Content Type")]
        public virtual string ContentType { get; set; }
        #endregion

        #region ContentTypeDesc
        /// <summary>Set by field name ("ContentTypeDesc") by the add-on.</summary>
        public abstract class contentTypeDesc : PX.Data.BQL.BqlString.Field<contentTypeDesc> { }
        [PXDBString(255, IsUnicode = true)]
        [PXUIField(DisplayName = "Content Type Description")]
        public virtual string ContentTypeDesc { get; set; }
        #endregion
    }
}
