/*
 * One mapping line of an entity ("Order" or "Shipment"): the DorriDor field it fills (SFieldCD), the
 * rule and, for a Static or Mapping rule, the Acumatica view and field (AFieldCD) it takes its value
 * from. Lines are numbered per entity.
 */
using System;
using PX.Data;

namespace DorriDor
{
    /// <summary>
    /// Program reads and edits these rows through the mapping screen and counts those whose
    /// AFieldCD is empty or matches a known Acumatica field.
    /// </summary>
    [Serializable]
    [PXCacheName("DorriDor Mapping")]
    public class SSMapping : PXBqlTable, IBqlTable
    {
        #region LineNbr
        public abstract class lineNbr : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlInt, int>.Field<lineNbr>
        {
        }

        /// <summary>
        /// The key is LineNbr together with EntityType, so the same number can appear once for
        /// Order and once for Shipment. The map command looks lines up by number within its entity.
        /// </summary>
        [PXDBInt(IsKey = true)]
        [PXUIField(DisplayName = "Line Nbr.")]
        public virtual Int32? LineNbr { get; set; }
        #endregion

        #region MappingRule
        public abstract class mappingRule : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<mappingRule>
        {
        }

        /// <summary>
        /// Program's map command sets this first with SetValueExt, so the field's attributes and
        /// events act on the new rule before the view and field are set.
        /// </summary>
        [PXDBString(20, IsUnicode = true)]
        [PXUIField(DisplayName = "Mapping Rule")]
        [SSMappingRules]
        public virtual String MappingRule { get; set; }
        #endregion

        #region AViewName
        public abstract class aViewName : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<aViewName>
        {
        }

        /// <summary>
        /// Stores the view's display name as passed by the map command.
        /// </summary>
        [PXDBString(100, IsUnicode = true)]
        [PXUIField(DisplayName = "Acumatica View")]
        public virtual String AViewName { get; set; }
        #endregion

        #region AFieldCD
        public abstract class aFieldCD : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<aFieldCD>
        {
        }

        /// <summary>
        /// Holds a FieldCD of SSAcumaticaMappingField, or null when the rule takes no Acumatica
        /// field.
        /// </summary>
        [PXDBString(50, IsUnicode = true)]
        [PXUIField(DisplayName = "Acumatica Field")]
        public virtual String AFieldCD { get; set; }
        #endregion

        #region SFieldCD
        public abstract class sFieldCD : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<sFieldCD>
        {
        }

        /// <summary>
        /// Together with the DorriDor field row it joins, this gives the XPath that the mapping
        /// listing prints.
        /// </summary>
        [PXDBString(50, IsUnicode = true)]
        [PXUIField(DisplayName = "DorriDor Field")]
        public virtual String SFieldCD { get; set; }
        #endregion

        #region EntityType
        public abstract class entityType : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<entityType>
        {
        }

        /// <summary>
        /// The second key field, holding Order or Shipment.
        /// </summary>
        [PXDBString(30, IsKey = true, IsUnicode = true)]
        [PXUIField(DisplayName = "Entity Type")]
        public virtual String EntityType { get; set; }
        #endregion
    }
}
