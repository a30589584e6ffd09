/*
 * The mapping screen's filter: which DorriDor field list, which Acumatica field list and which
 * entity's mapping lines are shown.
 */
using System;
using PX.Data;

namespace DorriDor
{
    /// <summary>
    /// Unbound filter row: every field uses PXString rather than a PXDB attribute, so no value is
    /// read from or written to a table and the selections live only in the graph's cache.
    /// </summary>
    [Serializable]
    [PXHidden]
    public class SSMappingSetupFilter : PXBqlTable, IBqlTable
    {
        #region DorriDorMappingType
        /// <summary>
        /// The BQL field class lets queries and attributes refer to this property as a type, for
        /// example Current&lt;SSMappingSetupFilter.dorriDorMappingType&gt;.
        /// </summary>
        public abstract class dorriDorMappingType : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<dorriDorMappingType>
        {
        }

        [PXString]
        [PXUIField(DisplayName = "DorriDor Mapping Type")]
        [SSDorriDorActionEntity]
        public virtual String DorriDorMappingType { get; set; }
        #endregion

        #region AcumaticaExportEntity
        public abstract class acumaticaExportEntity : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<acumaticaExportEntity>
        {
        }

        [PXString]
        [PXUIField(DisplayName = "Acumatica Export Entity")]
        [SSExportEntities]
        public virtual String AcumaticaExportEntity { get; set; }
        #endregion

        #region MappingAcumaticaExportEntity
        public abstract class mappingAcumaticaExportEntity : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<mappingAcumaticaExportEntity>
        {
        }

        /// <summary>
        /// This field shares the SSExportEntities attribute with AcumaticaExportEntity, so both
        /// offer the same entity list but hold separate selections.
        /// </summary>
        [PXString]
        [PXUIField(DisplayName = "Mapping Entity")]
        [SSExportEntities]
        public virtual String MappingAcumaticaExportEntity { get; set; }
        #endregion
    }
}
