// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Payment methods and the cash accounts they post to.
using System;
using PX.Data;

namespace PX.Objects.CA
{
    /// <summary>
    /// Only the id and description are declared; the real PaymentMethod has many more fields, such
    /// as whether it is active, so code reading them will not compile against this stub.
    /// </summary>
    [Serializable]
    [PXCacheName("Payment Method")]
    public class PaymentMethod : PXBqlTable, IBqlTable
    {
        #region PaymentMethodID
        public abstract class paymentMethodID : PX.Data.BQL.BqlString.Field<paymentMethodID> { }
        [PXDBString(10, IsKey = true, IsUnicode = true)]
        [PXUIField(DisplayName = "Payment Method ID")]
        public virtual string PaymentMethodID { get; set; }
        #endregion

        #region Descr
        public abstract class descr : PX.Data.BQL.BqlString.Field<descr> { }
        [PXDBString(60, IsUnicode = true)]
        [PXUIField(DisplayName = "Description")]
        public virtual string Descr { get; set; }
        #endregion
    }

    [Serializable]
    [PXCacheName("Cash Account")]
    public class CashAccount : PXBqlTable, IBqlTable
    {
        #region CashAccountID
        public abstract class cashAccountID : PX.Data.BQL.BqlInt.Field<cashAccountID> { }
        [PXDBIdentity(IsKey = true)]
        public virtual int? CashAccountID { get; set; }
        #endregion
    }

    /// <summary>A cash account allowed for a payment method.</summary>
    [Serializable]
    [PXCacheName("Payment Method Account")]
    public class PaymentMethodAccount : PXBqlTable, IBqlTable
    {
        #region PaymentMethodID
        public abstract class paymentMethodID : PX.Data.BQL.BqlString.Field<paymentMethodID> { }
        [PXDBString(10, IsKey = true, IsUnicode = true)]
        public virtual string PaymentMethodID { get; set; }
        #endregion

        #region CashAccountID
        public abstract class cashAccountID : PX.Data.BQL.BqlInt.Field<cashAccountID> { }
        [PXDBInt(IsKey = true)]
        public virtual int? CashAccountID { get; set; }
        #endregion
    }
}
