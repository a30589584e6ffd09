// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Contact (ship-to / bill-to) of a sales document.
using System;
using PX.Data;

namespace PX.Objects.SO
{
    /// <summary>
    /// This stub declares only a few of the fields of Acumatica's SOContact, and it carries none of
    /// the attributes the real class uses to copy contact details from the customer.
    /// </summary>
    [Serializable]
    [PXCacheName("SO Contact")]
    public class SOContact : PXBqlTable, IBqlTable
    {
        #region ContactID
        public abstract class contactID : PX.Data.BQL.BqlInt.Field<contactID> { }
        [PXDBIdentity(IsKey = true)]
        public virtual int? ContactID { get; set; }
        #endregion

        #region BAccountID
        public abstract class bAccountID : PX.Data.BQL.BqlInt.Field<bAccountID> { }
        [PXDBInt]
        public virtual int? BAccountID { get; set; }
        #endregion

        #region FullName
        /// <summary>Company name.</summary>
        public abstract class fullName : PX.Data.BQL.BqlString.Field<fullName> { }
        [PXDBString(255, IsUnicode = true)]
        [PXUIField(DisplayName = "Company Name")]
        public virtual string FullName { get; set; }
        #endregion

        #region DisplayName
        /// <summary>Attention (person) name.</summary>
        public abstract class displayName : PX.Data.BQL.BqlString.Field<displayName> { }
        [PXDBString(255, IsUnicode = true)]
        [PXUIField(DisplayName = "Attention")]
        public virtual string DisplayName { get; set; }
        #endregion

        #region Phone1
        public abstract class phone1 : PX.Data.BQL.BqlString.Field<phone1> { }
        [PXDBString(50, IsUnicode = true)]
        [PXUIField(DisplayName = "Phone 1")]
        public virtual string Phone1 { get; set; }
        #endregion

        #region Email
        public abstract class email : PX.Data.BQL.BqlString.Field<email> { }
        [PXDBString(255, IsUnicode = true)]
        [PXUIField(DisplayName = "Email")]
        public virtual string Email { get; set; }
        #endregion
    }
}
