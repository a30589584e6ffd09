// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Sales order header, with the fields the add-on reads, filters on or maps.
using System;
using PX.Data;

namespace PX.Objects.SO
{
    [Serializable]
    [PXCacheName("Sales Order")]
    public class SOOrder : PXBqlTable, IBqlTable
    {
        #region OrderType
        public abstract class orderType : PX.Data.BQL.BqlString.Field<orderType> { }
        [PXDBString(2, IsKey = true)]
        [PXUIField(DisplayName = "Order Type")]
        public virtual string OrderType { get; set; }
        #endregion

        #region OrderNbr
        public abstract class orderNbr : PX.Data.BQL.BqlString.Field<orderNbr> { }
        /// <summary>
        /// This stub declares no numbering for OrderNbr. In Acumatica, a new order takes its number
        /// from the numbering sequence set on its order type.
        /// </summary>
        [PXDBString(15, IsKey = true, IsUnicode = true)]
        [PXUIField(DisplayName = "Order Nbr.")]
        public virtual string OrderNbr { get; set; }
        #endregion

        #region Behavior
        /// <summary>"SO" for sales orders (see SOOrderTypeConstants.salesOrder).</summary>
        public abstract class behavior : PX.Data.BQL.BqlString.Field<behavior> { }
        /// <summary>
        /// No default is declared here. In Acumatica the behavior defaults from the SOOrderType row
        /// of the order's type, so an order of type "SO" gets "SO" without being set.
        /// </summary>
        [PXDBString(2)]
        [PXUIField(DisplayName = "Behavior")]
        public virtual string Behavior { get; set; }
        #endregion

        #region Status
        public abstract class status : PX.Data.BQL.BqlString.Field<status> { }
        [PXDBString(1)]
        [PXUIField(DisplayName = "Status")]
        public virtual string Status { get; set; }
        #endregion

        #region OrderDate
        public abstract class orderDate : PX.Data.BQL.BqlDateTime.Field<orderDate> { }
        [PXDBDate]
        [PXUIField(DisplayName = "Date")]
        public virtual DateTime? OrderDate { get; set; }
        #endregion

        #region RequestDate
        public abstract class requestDate : PX.Data.BQL.BqlDateTime.Field<requestDate> { }
        [PXDBDate]
        [PXUIField(DisplayName = "Requested On")]
        public virtual DateTime? RequestDate { get; set; }
        #endregion

        #region ShipDate
        public abstract class shipDate : PX.Data.BQL.BqlDateTime.Field<shipDate> { }
        [PXDBDate]
        [PXUIField(DisplayName = "Scheduled Shipment")]
        public virtual DateTime? ShipDate { get; set; }
        #endregion

        #region BranchID
        public abstract class branchID : PX.Data.BQL.BqlInt.Field<branchID> { }
        [PXDBInt]
        [PXUIField(DisplayName = "Branch")]
        public virtual int? BranchID { get; set; }
        #endregion

        #region CustomerID
        public abstract class customerID : PX.Data.BQL.BqlInt.Field<customerID> { }
        [PXDBInt]
        [PXUIField(DisplayName = "Customer")]
        public virtual int? CustomerID { get; set; }
        #endregion

        #region CustomerOrderNbr
        public abstract class customerOrderNbr : PX.Data.BQL.BqlString.Field<customerOrderNbr> { }
        [PXDBString(40, IsUnicode = true)]
        [PXUIField(DisplayName = "Customer Order Nbr.")]
        public virtual string CustomerOrderNbr { get; set; }
        #endregion

        #region ShipContactID
        public abstract class shipContactID : PX.Data.BQL.BqlInt.Field<shipContactID> { }
        /// <summary>
        /// This is only a plain int here, with nothing tying it to an SOContact row. In Acumatica
        /// the ship and bill contact fields carry attributes that create and keep the order's own
        /// SOContact records. The same holds for BillContactID below.
        /// </summary>
        [PXDBInt]
        public virtual int? ShipContactID { get; set; }
        #endregion

        #region ShipAddressID
        public abstract class shipAddressID : PX.Data.BQL.BqlInt.Field<shipAddressID> { }
        [PXDBInt]
        public virtual int? ShipAddressID { get; set; }
        #endregion

        #region BillContactID
        public abstract class billContactID : PX.Data.BQL.BqlInt.Field<billContactID> { }
        [PXDBInt]
        public virtual int? BillContactID { get; set; }
        #endregion

        #region ShipVia
        public abstract class shipVia : PX.Data.BQL.BqlString.Field<shipVia> { }
        [PXDBString(15, IsUnicode = true)]
        [PXUIField(DisplayName = "Ship Via")]
        public virtual string ShipVia { get; set; }
        #endregion

        #region ShipTermsID
        /// <summary>Copied to the shipments created from the order.</summary>
        public abstract class shipTermsID : PX.Data.BQL.BqlString.Field<shipTermsID> { }
        [PXDBString(10, IsUnicode = true)]
        [PXUIField(DisplayName = "Shipping Terms")]
        public virtual string ShipTermsID { get; set; }
        #endregion

        #region ShipComplete
        /// <summary>"B" = back order allowed.</summary>
        public abstract class shipComplete : PX.Data.BQL.BqlString.Field<shipComplete> { }
        [PXDBString(1)]
        [PXUIField(DisplayName = "Shipping Rule")]
        public virtual string ShipComplete { get; set; }
        #endregion

        #region PaymentMethodID
        public abstract class paymentMethodID : PX.Data.BQL.BqlString.Field<paymentMethodID> { }
        [PXDBString(10, IsUnicode = true)]
        [PXUIField(DisplayName = "Payment Method")]
        public virtual string PaymentMethodID { get; set; }
        #endregion

        #region PMInstanceID
        public abstract class pMInstanceID : PX.Data.BQL.BqlInt.Field<pMInstanceID> { }
        [PXDBInt]
        [PXUIField(DisplayName = "Card/Account Nbr.")]
        public virtual int? PMInstanceID { get; set; }
        #endregion

        #region CashAccountID
        public abstract class cashAccountID : PX.Data.BQL.BqlInt.Field<cashAccountID> { }
        [PXDBInt]
        [PXUIField(DisplayName = "Cash Account")]
        public virtual int? CashAccountID { get; set; }
        #endregion

        #region CuryID
        public abstract class curyID : PX.Data.BQL.BqlString.Field<curyID> { }
        [PXDBString(5, IsUnicode = true)]
        [PXUIField(DisplayName = "Currency")]
        public virtual string CuryID { get; set; }
        #endregion

        #region OrderQty
        public abstract class orderQty : PX.Data.BQL.BqlDecimal.Field<orderQty> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Ordered Qty.")]
        public virtual decimal? OrderQty { get; set; }
        #endregion

        #region CuryOrderTotal
        public abstract class curyOrderTotal : PX.Data.BQL.BqlDecimal.Field<curyOrderTotal> { }
        /// <summary>
        /// This total and the other Cury amounts below are plain stored decimals in this stub. In
        /// Acumatica they are currency fields with base-currency twins, converted through the
        /// order's currency info and computed from the lines and taxes.
        /// </summary>
        [PXDBDecimal]
        [PXUIField(DisplayName = "Order Total")]
        public virtual decimal? CuryOrderTotal { get; set; }
        #endregion

        #region CuryTaxTotal
        public abstract class curyTaxTotal : PX.Data.BQL.BqlDecimal.Field<curyTaxTotal> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Tax Total")]
        public virtual decimal? CuryTaxTotal { get; set; }
        #endregion

        #region CuryFreightAmt
        public abstract class curyFreightAmt : PX.Data.BQL.BqlDecimal.Field<curyFreightAmt> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Freight Price")]
        public virtual decimal? CuryFreightAmt { get; set; }
        #endregion

        #region CuryPremiumFreightAmt
        public abstract class curyPremiumFreightAmt : PX.Data.BQL.BqlDecimal.Field<curyPremiumFreightAmt> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Premium Freight Price")]
        public virtual decimal? CuryPremiumFreightAmt { get; set; }
        #endregion

        #region NoteID
        public abstract class noteID : PX.Data.BQL.BqlGuid.Field<noteID> { }
        [PXNote]
        public virtual Guid? NoteID { get; set; }
        #endregion

        #region LastModifiedDateTime
        public abstract class lastModifiedDateTime : PX.Data.BQL.BqlDateTime.Field<lastModifiedDateTime> { }
        [PXDBLastModifiedDateTime]
        [PXUIField(DisplayName = "Last Modified On")]
        public virtual DateTime? LastModifiedDateTime { get; set; }
        #endregion
    }
}
