// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Shipping terms, credit terms and the freight amount source codes.
using System;
using PX.Data;

namespace PX.Objects.CS
{
    [Serializable]
    [PXCacheName("Shipping Terms")]
    public class ShipTerms : PXBqlTable, IBqlTable
    {
        #region ShipTermsID
        public abstract class shipTermsID : PX.Data.BQL.BqlString.Field<shipTermsID> { }
        [PXDBString(10, IsKey = true, IsUnicode = true)]
        [PXUIField(DisplayName = "Terms ID")]
        public virtual string ShipTermsID { get; set; }
        #endregion

        #region FreightAmountSource
        public abstract class freightAmountSource : PX.Data.BQL.BqlString.Field<freightAmountSource> { }
        [PXDBString(1)]
        [PXUIField(DisplayName = "Invoice Freight Price Based On")]
        public virtual string FreightAmountSource { get; set; }
        #endregion
    }

    /// <summary>
    /// Only the id and description are declared; the real Terms also hold due-date and cash
    /// discount rules, none of which exist here.
    /// </summary>
    [Serializable]
    [PXCacheName("Credit Terms")]
    public class Terms : PXBqlTable, IBqlTable
    {
        #region TermsID
        public abstract class termsID : PX.Data.BQL.BqlString.Field<termsID> { }
        [PXDBString(10, IsKey = true, IsUnicode = true)]
        [PXUIField(DisplayName = "Terms ID")]
        public virtual string TermsID { get; set; }
        #endregion

        #region Descr
        public abstract class descr : PX.Data.BQL.BqlString.Field<descr> { }
        [PXDBString(60, IsUnicode = true)]
        [PXUIField(DisplayName = "Description")]
        public virtual string Descr { get; set; }
        #endregion
    }

    /// <summary>Where the invoiced freight price comes from: the shipment ("S") or the order ("O").</summary>
    public class FreightAmountSourceAttribute : PXStringListAttribute
    {
        public const string ShipmentBased = "S";
        public const string OrderBased = "O";

        public class shipmentBased : PX.Data.BQL.BqlString.Constant<shipmentBased> { public shipmentBased() : base(ShipmentBased) { } }
        public class orderBased : PX.Data.BQL.BqlString.Constant<orderBased> { public orderBased() : base(OrderBased) { } }

        public FreightAmountSourceAttribute()
            : base(Pair(ShipmentBased, "Shipment"), Pair(OrderBased, "Sales Order"))
        {
        }
    }
}
