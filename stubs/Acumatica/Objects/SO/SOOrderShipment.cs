// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Link between a sales order and a shipment made from it.
using System;
using PX.Data;

namespace PX.Objects.SO
{
    [Serializable]
    [PXCacheName("Order Shipment")]
    public class SOOrderShipment : PXBqlTable, IBqlTable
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

        #region ShipmentNbr
        public abstract class shipmentNbr : PX.Data.BQL.BqlString.Field<shipmentNbr> { }
        [PXDBString(15, IsKey = true, IsUnicode = true)]
        [PXUIField(DisplayName = "Shipment Nbr.")]
        public virtual string ShipmentNbr { get; set; }
        #endregion

        #region ShipmentType
        public abstract class shipmentType : PX.Data.BQL.BqlString.Field<shipmentType> { }
        [PXDBString(1)]
        public virtual string ShipmentType { get; set; }
        #endregion

        #region ShipmentQty
        public abstract class shipmentQty : PX.Data.BQL.BqlDecimal.Field<shipmentQty> { }
        /// <summary>
        /// This is a plain decimal here. In Acumatica the shipped quantity of an order shipment is
        /// tied to a base-unit quantity by a quantity attribute, which this stub lacks.
        /// </summary>
        [PXDBDecimal]
        [PXUIField(DisplayName = "Shipped Qty.")]
        public virtual decimal? ShipmentQty { get; set; }
        #endregion
    }
}
