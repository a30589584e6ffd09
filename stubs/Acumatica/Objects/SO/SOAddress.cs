// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Address (ship-to) of a sales document.
using System;
using PX.Data;

namespace PX.Objects.SO
{
    /// <summary>
    /// Only the address lines, city, state, postal code and country are declared; the real
    /// SOAddress also has fields such as its customer and override flag, which code cannot reach
    /// through this stub.
    /// </summary>
    [Serializable]
    [PXCacheName("SO Address")]
    public class SOAddress : PXBqlTable, IBqlTable
    {
        #region AddressID
        public abstract class addressID : PX.Data.BQL.BqlInt.Field<addressID> { }
        [PXDBIdentity(IsKey = true)]
        public virtual int? AddressID { get; set; }
        #endregion

        #region AddressLine1
        public abstract class addressLine1 : PX.Data.BQL.BqlString.Field<addressLine1> { }
        [PXDBString(50, IsUnicode = true)]
        [PXUIField(DisplayName = "Address Line 1")]
        public virtual string AddressLine1 { get; set; }
        #endregion

        #region AddressLine2
        public abstract class addressLine2 : PX.Data.BQL.BqlString.Field<addressLine2> { }
        [PXDBString(50, IsUnicode = true)]
        [PXUIField(DisplayName = "Address Line 2")]
        public virtual string AddressLine2 { get; set; }
        #endregion

        #region City
        public abstract class city : PX.Data.BQL.BqlString.Field<city> { }
        [PXDBString(50, IsUnicode = true)]
        [PXUIField(DisplayName = "City")]
        public virtual string City { get; set; }
        #endregion

        #region State
        public abstract class state : PX.Data.BQL.BqlString.Field<state> { }
        [PXDBString(50, IsUnicode = true)]
        [PXUIField(DisplayName = "State")]
        public virtual string State { get; set; }
        #endregion

        #region PostalCode
        public abstract class postalCode : PX.Data.BQL.BqlString.Field<postalCode> { }
        [PXDBString(20)]
        [PXUIField(DisplayName = "Postal Code")]
        public virtual string PostalCode { get; set; }
        #endregion

        #region CountryID
        public abstract class countryID : PX.Data.BQL.BqlString.Field<countryID> { }
        [PXDBString(100)]
        [PXUIField(DisplayName = "Country")]
        public virtual string CountryID { get; set; }
        #endregion
    }
}
