// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Sales order line, with the fields the add-on reads, filters on or maps.
using System;
using PX.Data;

namespace PX.Objects.SO
{
    [Serializable]
    [PXCacheName("Sales Order Line")]
    public class SOLine : PXBqlTable, IBqlTable
    {
        #region OrderType
        public abstract class orderType : PX.Data.BQL.BqlString.Field<orderType> { }
        [PXDBString(2, IsKey = true)]
        [PXUIField(DisplayName = "Order Type")]
        public virtual string OrderType { get; set; }
        #endregion

        #region OrderNbr
        public abstract class orderNbr : PX.Data.BQL.BqlString.Field<orderNbr> { }
        [PXDBString(15, IsKey = true, IsUnicode = true)]
        [PXUIField(DisplayName = "Order Nbr.")]
        public virtual string OrderNbr { get; set; }
        #endregion

        #region LineNbr
        public abstract class lineNbr : PX.Data.BQL.BqlInt.Field<lineNbr> { }
        [PXDBInt(IsKey = true)]
        [PXUIField(DisplayName = "Line Nbr.")]
        public virtual int? LineNbr { get; set; }
        #endregion

        #region InventoryID
        public abstract class inventoryID : PX.Data.BQL.BqlInt.Field<inventoryID> { }
        [PXDBInt]
        [PXUIField(DisplayName = "Inventory ID")]
        public virtual int? InventoryID { get; set; }
        #endregion

        #region SiteID
        public abstract class siteID : PX.Data.BQL.BqlInt.Field<siteID> { }
        [PXDBInt]
        [PXUIField(DisplayName = "Warehouse")]
        public virtual int? SiteID { get; set; }
        #endregion

        #region ShipComplete
        /// <summary>"B" = back order allowed.</summary>
        public abstract class shipComplete : PX.Data.BQL.BqlString.Field<shipComplete> { }
        [PXDBString(1)]
        [PXUIField(DisplayName = "Shipping Rule")]
        public virtual string ShipComplete { get; set; }
        #endregion

        #region OrderQty
        public abstract class orderQty : PX.Data.BQL.BqlDecimal.Field<orderQty> { }
        /// <summary>
        /// This is a plain decimal here. In Acumatica, the quantity fields of an order line use a
        /// quantity attribute that keeps a base-unit quantity in step through the unit of measure;
        /// this stub keeps no such link.
        /// </summary>
        [PXDBDecimal]
        [PXUIField(DisplayName = "Quantity")]
        public virtual decimal? OrderQty { get; set; }
        #endregion

        #region OpenQty
        /// <summary>Quantity still to ship; lines with OpenQty &gt; 0 go into new shipments.</summary>
        public abstract class openQty : PX.Data.BQL.BqlDecimal.Field<openQty> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Open Qty.")]
        public virtual decimal? OpenQty { get; set; }
        #endregion

        #region CuryUnitPrice
        public abstract class curyUnitPrice : PX.Data.BQL.BqlDecimal.Field<curyUnitPrice> { }
        /// <summary>
        /// In Acumatica this price is a currency field, converted to a base-currency value through
        /// the line's currency info. Here it is only a stored decimal.
        /// </summary>
        [PXDBDecimal]
        [PXUIField(DisplayName = "Unit Price")]
        public virtual decimal? CuryUnitPrice { get; set; }
        #endregion

        #region UnitWeigth
        /// <summary>Weight of one unit (the spelling is the host's).</summary>
        public abstract class unitWeigth : PX.Data.BQL.BqlDecimal.Field<unitWeigth> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Unit Weight")]
        public virtual decimal? UnitWeigth { get; set; }
        #endregion
    }
}
