/*
 * One Acumatica field that a mapping line may read: the conversion graph (BLC), its view and the
 * view's DAC, and the field's name. FieldCD is the MD5 of BLC name, view, DAC and field.
 */
using System;
using PX.Data;

namespace DorriDor
{
    /// <summary>
    /// The mapping screen selects these rows through its AcumaticaFields view. Program matches them
    /// to mapping lines by FieldCD and, when editing a line, by ViewDisplayName together with
    /// FieldName.
    /// </summary>
    [PXHidden]
    [Serializable]
    public class SSAcumaticaMappingField : PXBqlTable, IBqlTable
    {
        #region Id
        public abstract class id : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlInt, int>.Field<id>
        {
        }

        /// <summary>
        /// The key is a database identity, not FieldCD, so nothing here keeps the same code out of
        /// several rows; Program keeps the first row of each code.
        /// </summary>
        [PXDBIdentity(IsKey = true)]
        public virtual Int32? Id { get; set; }
        #endregion

        #region EntityType
        public abstract class entityType : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<entityType>
        {
        }

        /// <summary>
        /// Has the same length as EntityType on SSMapping, whose values are Order and Shipment.
        /// </summary>
        [PXDBString(30, IsUnicode = true)]
        [PXUIField(DisplayName = "Entity Type")]
        public virtual String EntityType { get; set; }
        #endregion

        #region BLC
        public abstract class bLC : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<bLC>
        {
        }

        [PXDBString(255, IsUnicode = true)]
        [PXUIField(DisplayName = "BLC")]
        public virtual String BLC { get; set; }
        #endregion

        #region BLCName
        public abstract class bLCName : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<bLCName>
        {
        }

        [PXDBString(100, IsUnicode = true)]
        [PXUIField(DisplayName = "BLC Name")]
        public virtual String BLCName { get; set; }
        #endregion

        #region ViewName
        public abstract class viewName : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<viewName>
        {
        }

        /// <summary>
        /// ViewName is the view's own name, while ViewDisplayName below is the label that the map
        /// command's view argument is compared with.
        /// </summary>
        [PXDBString(100, IsUnicode = true)]
        [PXUIField(DisplayName = "View Name")]
        public virtual String ViewName { get; set; }
        #endregion

        #region ViewDisplayName
        public abstract class viewDisplayName : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<viewDisplayName>
        {
        }

        /// <summary>
        /// The map command compares its view argument with this value, and it is then stored on the
        /// mapping line as AViewName.
        /// </summary>
        [PXDBString(100, IsUnicode = true)]
        [PXUIField(DisplayName = "View")]
        public virtual String ViewDisplayName { get; set; }
        #endregion

        #region DACName
        public abstract class dACName : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<dACName>
        {
        }

        [PXDBString(255, IsUnicode = true)]
        [PXUIField(DisplayName = "DAC Name")]
        public virtual String DACName { get; set; }
        #endregion

        #region DACDisplayName
        public abstract class dACDisplayName : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<dACDisplayName>
        {
        }

        [PXDBString(100, IsUnicode = true)]
        [PXUIField(DisplayName = "DAC")]
        public virtual String DACDisplayName { get; set; }
        #endregion

        #region FieldName
        public abstract class fieldName : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<fieldName>
        {
        }

        /// <summary>
        /// The mapping listing prints this name in place of the code when the code is found.
        /// </summary>
        [PXDBString(100, IsUnicode = true)]
        [PXUIField(DisplayName = "Field Name")]
        public virtual String FieldName { get; set; }
        #endregion

        #region FieldCD
        public abstract class fieldCD : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<fieldCD>
        {
        }

        /// <summary>
        /// Has the same length as AFieldCD on SSMapping, which stores this value. It is hidden from
        /// display, so the listing shows FieldName instead.
        /// </summary>
        [PXDBString(50, IsUnicode = true)]
        [PXUIField(DisplayName = "Field CD", Visible = false)]
        public virtual String FieldCD { get; set; }
        #endregion
    }
}
