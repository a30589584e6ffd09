// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Unit of measure conversion; the add-on reads the global ones
// (UnitType = INUnitType.GlobalUnit).
using System;
using PX.Data;

namespace PX.Objects.IN
{
    [Serializable]
    [PXCacheName("Unit Conversion")]
    public class INUnit : PXBqlTable, IBqlTable
    {
        #region UnitType
        public abstract class unitType : PX.Data.BQL.BqlShort.Field<unitType> { }
        [PXDBShort(IsKey = true)]
        public virtual short? UnitType { get; set; }
        #endregion

        #region FromUnit
        public abstract class fromUnit : PX.Data.BQL.BqlString.Field<fromUnit> { }
        [PXDBString(6, IsKey = true, IsUnicode = true)]
        [PXUIField(DisplayName = "From Unit")]
        public virtual string FromUnit { get; set; }
        #endregion

        #region ToUnit
        public abstract class toUnit : PX.Data.BQL.BqlString.Field<toUnit> { }
        [PXDBString(6, IsKey = true, IsUnicode = true)]
        [PXUIField(DisplayName = "To Unit")]
        public virtual string ToUnit { get; set; }
        #endregion

        #region UnitMultDiv
        /// <summary>"M" multiply, "D" divide.</summary>
        public abstract class unitMultDiv : PX.Data.BQL.BqlString.Field<unitMultDiv> { }
        [PXDBString(1)]
        [PXUIField(DisplayName = "Multiply/Divide")]
        public virtual string UnitMultDiv { get; set; }
        #endregion

        #region UnitRate
        public abstract class unitRate : PX.Data.BQL.BqlDecimal.Field<unitRate> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Conversion Factor")]
        public virtual decimal? UnitRate { get; set; }
        #endregion
    }
}
