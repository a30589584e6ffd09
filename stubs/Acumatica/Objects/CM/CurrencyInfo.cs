// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Currency conversion data: rate types, the rate of one document
// (CurrencyInfo) and the rate table (CurrencyRate).
using System;
using PX.Data;

namespace PX.Objects.CM
{
    /// <summary>
    /// Only the rate type id is declared; the real rate type also has further fields, such as its
    /// description.
    /// </summary>
    [Serializable]
    [PXCacheName("Currency Rate Type")]
    public class CurrencyRateType : PXBqlTable, IBqlTable
    {
        #region CuryRateTypeID
        public abstract class curyRateTypeID : PX.Data.BQL.BqlString.Field<curyRateTypeID> { }
        [PXDBString(6, IsKey = true, IsUnicode = true)]
        [PXUIField(DisplayName = "Rate Type")]
        public virtual string CuryRateTypeID { get; set; }
        #endregion
    }

    /// <summary>Conversion data of one document, referenced by the document's CuryInfoID.</summary>
    [Serializable]
    [PXCacheName("Currency Info")]
    public class CurrencyInfo : PXBqlTable, IBqlTable
    {
        #region CuryInfoID
        public abstract class curyInfoID : PX.Data.BQL.BqlInt.Field<curyInfoID> { }
        [PXDBIdentity(IsKey = true)]
        public virtual int? CuryInfoID { get; set; }
        #endregion

        #region BaseCuryID
        public abstract class baseCuryID : PX.Data.BQL.BqlString.Field<baseCuryID> { }
        [PXDBString(5, IsUnicode = true)]
        public virtual string BaseCuryID { get; set; }
        #endregion

        #region CuryID
        public abstract class curyID : PX.Data.BQL.BqlString.Field<curyID> { }
        [PXDBString(5, IsUnicode = true)]
        [PXUIField(DisplayName = "Currency")]
        public virtual string CuryID { get; set; }
        #endregion

        #region CuryRateTypeID
        public abstract class curyRateTypeID : PX.Data.BQL.BqlString.Field<curyRateTypeID> { }
        [PXDBString(6, IsUnicode = true)]
        [PXUIField(DisplayName = "Rate Type")]
        public virtual string CuryRateTypeID { get; set; }
        #endregion

        #region CuryEffDate
        public abstract class curyEffDate : PX.Data.BQL.BqlDateTime.Field<curyEffDate> { }
        [PXDBDate]
        [PXUIField(DisplayName = "Effective Date")]
        public virtual DateTime? CuryEffDate { get; set; }
        #endregion

        #region CuryMultDiv
        /// <summary>"M" multiply, "D" divide.</summary>
        public abstract class curyMultDiv : PX.Data.BQL.BqlString.Field<curyMultDiv> { }
        [PXDBString(1)]
        public virtual string CuryMultDiv { get; set; }
        #endregion

        #region CuryRate
        public abstract class curyRate : PX.Data.BQL.BqlDecimal.Field<curyRate> { }
        [PXDBDecimal(8)]
        [PXUIField(DisplayName = "Rate")]
        public virtual decimal? CuryRate { get; set; }
        #endregion

        #region RecipRate
        public abstract class recipRate : PX.Data.BQL.BqlDecimal.Field<recipRate> { }
        [PXDBDecimal(8)]
        [PXUIField(DisplayName = "Reciprocal Rate")]
        public virtual decimal? RecipRate { get; set; }
        #endregion
    }

    /// <summary>A rate from one currency to another, of one rate type, effective from a date.</summary>
    [Serializable]
    [PXCacheName("Currency Rate")]
    public class CurrencyRate : PXBqlTable, IBqlTable
    {
        #region CuryRateID
        public abstract class curyRateID : PX.Data.BQL.BqlInt.Field<curyRateID> { }
        [PXDBIdentity(IsKey = true)]
        public virtual int? CuryRateID { get; set; }
        #endregion

        #region FromCuryID
        public abstract class fromCuryID : PX.Data.BQL.BqlString.Field<fromCuryID> { }
        [PXDBString(5, IsUnicode = true)]
        [PXUIField(DisplayName = "From Currency")]
        public virtual string FromCuryID { get; set; }
        #endregion

        #region ToCuryID
        public abstract class toCuryID : PX.Data.BQL.BqlString.Field<toCuryID> { }
        [PXDBString(5, IsUnicode = true)]
        [PXUIField(DisplayName = "To Currency")]
        public virtual string ToCuryID { get; set; }
        #endregion

        #region CuryRateType
        public abstract class curyRateType : PX.Data.BQL.BqlString.Field<curyRateType> { }
        [PXDBString(6, IsUnicode = true)]
        [PXUIField(DisplayName = "Rate Type")]
        public virtual string CuryRateType { get; set; }
        #endregion

        #region CuryEffDate
        public abstract class curyEffDate : PX.Data.BQL.BqlDateTime.Field<curyEffDate> { }
        [PXDBDate]
        [PXUIField(DisplayName = "Effective Date")]
        public virtual DateTime? CuryEffDate { get; set; }
        #endregion

        #region CuryMultDiv
        public abstract class curyMultDiv : PX.Data.BQL.BqlString.Field<curyMultDiv> { }
        [PXDBString(1)]
        public virtual string CuryMultDiv { get; set; }
        #endregion

        #region CuryRate
        public abstract class curyRate : PX.Data.BQL.BqlDecimal.Field<curyRate> { }
        [PXDBDecimal(8)]
        [PXUIField(DisplayName = "Rate")]
        public virtual decimal? CuryRate { get; set; }
        #endregion

        #region RateReciprocal
        public abstract class rateReciprocal : PX.Data.BQL.BqlDecimal.Field<rateReciprocal> { }
        [PXDBDecimal(8)]
        [PXUIField(DisplayName = "Reciprocal Rate")]
        public virtual decimal? RateReciprocal { get; set; }
        #endregion
    }
}

namespace PX.Objects.CM.Extensions
{
    // Keeps the namespace in the assembly for the add-on's using directives; nothing uses it.
    internal static class NamespaceMarker { }
}
