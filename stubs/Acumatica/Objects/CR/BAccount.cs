// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Business account (customer).
using System;
using PX.Data;

namespace PX.Objects.CR
{
    [Serializable]
    [PXCacheName("Business Account")]
    public class BAccount : PXBqlTable, IBqlTable
    {
        #region BAccountID
        public abstract class bAccountID : PX.Data.BQL.BqlInt.Field<bAccountID> { }
        [PXDBIdentity(IsKey = true)]
        public virtual int? BAccountID { get; set; }
        #endregion

        #region AcctCD
        public abstract class acctCD : PX.Data.BQL.BqlString.Field<acctCD> { }
        [PXDBString(30, IsUnicode = true)]
        [PXUIField(DisplayName = "Account ID")]
        public virtual string AcctCD { get; set; }
        #endregion

        #region AcctName
        public abstract class acctName : PX.Data.BQL.BqlString.Field<acctName> { }
        [PXDBString(255, IsUnicode = true)]
        [PXUIField(DisplayName = "Account Name")]
        public virtual string AcctName { get; set; }
        #endregion
    }
}
