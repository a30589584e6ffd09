// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Shipment line, with the fields the add-on reads, writes or maps.
using System;
using PX.Data;
using PX.Objects.IN;

namespace PX.Objects.SO
{
    [Serializable]
    [PXCacheName("Shipment Line")]
    public class SOShipLine : PXBqlTable, IBqlTable
    {
        #region ShipmentNbr
        public abstract class shipmentNbr : PX.Data.BQL.BqlString.Field<shipmentNbr> { }
        [PXDBString(15, IsKey = true, IsUnicode = true)]
        [PXUIField(DisplayName = "Shipment Nbr.")]
        public virtual string ShipmentNbr { get; set; }
        #endregion

        #region LineNbr
        public abstract class lineNbr : PX.Data.BQL.BqlInt.Field<lineNbr> { }
        [PXDBInt(IsKey = true)]
        [PXUIField(DisplayName = "Line Nbr.")]
        public virtual int? LineNbr { get; set; }
        #endregion

        #region ShipmentType
        public abstract class shipmentType : PX.Data.BQL.BqlString.Field<shipmentType> { }
        [PXDBString(1)]
        public virtual string ShipmentType { get; set; }
        #endregion

        #region OrigOrderType
        public abstract class origOrderType : PX.Data.BQL.BqlString.Field<origOrderType> { }
        [PXDBString(2)]
        [PXUIField(DisplayName = "Order Type")]
        public virtual string OrigOrderType { get; set; }
        #endregion

        #region OrigOrderNbr
        public abstract class origOrderNbr : PX.Data.BQL.BqlString.Field<origOrderNbr> { }
        [PXDBString(15, IsUnicode = true)]
        [PXUIField(DisplayName = "Order Nbr.")]
        public virtual string OrigOrderNbr { get; set; }
        #endregion

        #region OrigLineNbr
        public abstract class origLineNbr : PX.Data.BQL.BqlInt.Field<origLineNbr> { }
        [PXDBInt]
        [PXUIField(DisplayName = "Order Line Nbr.")]
        public virtual int? OrigLineNbr { get; set; }
        #endregion

        #region InventoryID
        public abstract class inventoryID : PX.Data.BQL.BqlInt.Field<inventoryID> { }
        [PXDBInt]
        [PXUIField(DisplayName = "Inventory ID")]
        [PXSelector(typeof(Search<InventoryItem.inventoryID>))]
        public virtual int? InventoryID { get; set; }
        #endregion

        #region SiteID
        public abstract class siteID : PX.Data.BQL.BqlInt.Field<siteID> { }
        [PXDBInt]
        [PXUIField(DisplayName = "Warehouse")]
        public virtual int? SiteID { get; set; }
        #endregion

        #region Operation
        public abstract class operation : PX.Data.BQL.BqlString.Field<operation> { }
        [PXDBString(1)]
        public virtual string Operation { get; set; }
        #endregion

        #region ShippedQty
        public abstract class shippedQty : PX.Data.BQL.BqlDecimal.Field<shippedQty> { }
        /// <summary>
        /// This is a plain decimal here. In Acumatica the shipped quantity uses a quantity
        /// attribute that derives the base-unit quantity through the line's unit of measure.
        /// </summary>
        [PXDBDecimal]
        [PXUIField(DisplayName = "Shipped Qty.")]
        public virtual decimal? ShippedQty { get; set; }
        #endregion

        #region BaseQty
        public abstract class baseQty : PX.Data.BQL.BqlDecimal.Field<baseQty> { }
        [PXDBDecimal]
        public virtual decimal? BaseQty { get; set; }
        #endregion

        #region UnitPrice
        public abstract class unitPrice : PX.Data.BQL.BqlDecimal.Field<unitPrice> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Unit Price")]
        public virtual decimal? UnitPrice { get; set; }
        #endregion

        #region UnitWeigth
        /// <summary>Weight of one unit (the spelling is the host's).</summary>
        public abstract class unitWeigth : PX.Data.BQL.BqlDecimal.Field<unitWeigth> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Unit Weight")]
        public virtual decimal? UnitWeigth { get; set; }
        #endregion

        #region ExtWeight
        public abstract class extWeight : PX.Data.BQL.BqlDecimal.Field<extWeight> { }
        /// <summary>
        /// Only callers set this value in this stub. In Acumatica a formula keeps it at base
        /// quantity times unit weight and adds it into the shipment's total weight. For example, 4
        /// units at a unit weight of 2.5 give 10.
        /// </summary>
        [PXDBDecimal]
        [PXUIField(DisplayName = "Weight")]
        public virtual decimal? ExtWeight { get; set; }
        #endregion
    }
}
