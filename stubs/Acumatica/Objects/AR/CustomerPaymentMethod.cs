// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. A customer's card or account for a payment method.
using System;
using PX.Data;

namespace PX.Objects.AR
{
    [Serializable]
    [PXCacheName("Customer Payment Method")]
    public class CustomerPaymentMethod : PXBqlTable, IBqlTable
    {
        #region PMInstanceID
        public abstract class pMInstanceID : PX.Data.BQL.BqlInt.Field<pMInstanceID> { }
        [PXDBIdentity(IsKey = true)]
        public virtual int? PMInstanceID { get; set; }
        #endregion
    }
}
