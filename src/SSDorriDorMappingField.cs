/*
 * Defines a persisted record that ties an ActionType and an XPath string to a Field name, together
 * with a Required flag, a MaxAllowed length and an IsContainer flag. No property carries a
 * PXDefault, so a new row starts with its plain columns null until code or the user sets them. The
 * nested abstract classes are the BQL field tokens that queries and attributes use to refer to
 * each column. The note, audit and timestamp columns at the end are filled by the framework on
 * insert and update, not by callers.
 */
using System;
using PX.Data;
using PX.Data.BQL;

namespace DorriDor
{
    /// <summary>
    /// PXHidden keeps this DAC out of the platform's generic DAC lists, such as those in generic
    /// inquiries. It is still a database table because its fields use PXDB attributes.
    /// </summary>
    [PXHidden]
    [Serializable]
    public class SSDorriDorMappingField : PXBqlTable, IBqlTable
    {
        #region Id
        public abstract class id : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlInt, int>.Field<id>
        {
        }

        /// <summary>
        /// This is the database identity and the only key, and the database assigns its value when
        /// the row is saved. Code must not rely on Id before the row has been persisted.
        /// </summary>
        [PXDBIdentity(IsKey = true)]
        public virtual Int32? Id { get; set; }
        #endregion

        #region ActionType
        public abstract class actionType : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<actionType>
        {
        }

        /// <summary>
        /// Plain text with no list or selector attached, so any string up to the 25-character
        /// column length is accepted.
        /// </summary>
        [PXDBString(25, IsUnicode = true)]
        [PXUIField(DisplayName = "ActionType")]
        public virtual String ActionType { get; set; }
        #endregion

        #region XPath
        public abstract class xPath : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<xPath>
        {
        }

        /// <summary>
        /// Stored as free text of up to 100 characters; nothing in this class checks what the text
        /// contains.
        /// </summary>
        [PXDBString(100, IsUnicode = true)]
        [PXUIField(DisplayName = "XPath")]
        public virtual String XPath { get; set; }
        #endregion

        #region FieldCD
        public abstract class fieldCD : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<fieldCD>
        {
        }

        /// <summary>
        /// Visible = false hides the control by default, but the value is still persisted and can
        /// be set from code.
        /// </summary>
        [PXDBString(50, IsUnicode = true)]
        [PXUIField(DisplayName = "Field CD", Visible = false, Visibility = PXUIVisibility.Visible)]
        public virtual String FieldCD { get; set; }
        #endregion

        #region Field
        public abstract class field : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<field>
        {
        }

        /// <summary>
        /// Like ActionType, it is limited to 25 characters and is not checked against any list
        /// here.
        /// </summary>
        [PXDBString(25, IsUnicode = true)]
        [PXUIField(DisplayName = "DorriDor Field" )]
        public virtual String Field { get; set; }
        #endregion

        #region Required
        public abstract class required : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlBool, bool>.Field<required>
        {
        }

        /// <summary>
        /// Nullable with no default, so a new row holds null here rather than false, and reads must
        /// treat null as unset.
        /// </summary>
        [PXDBBool]
        [PXUIField(DisplayName = "Required")]
        public virtual Boolean? Required { get; set; }
        #endregion
        #region MaxAllowed
        public abstract class maxAllowed : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlInt, int>.Field<maxAllowed>
        {
        }

        /// <summary>
        /// Nullable integer with no default or range check. This class accepts null, zero and
        /// negative values, so any length limit based on it is enforced only by the code that reads
        /// it.
        /// </summary>
        [PXDBInt]
        [PXUIField(DisplayName = "Max Allowed Field Length" )]
        public virtual Int32? MaxAllowed { get; set; }
        #endregion

        #region IsContainer
        public abstract class isContainer : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlBool, bool>.Field<isContainer>
        {
        }

        /// <summary>
        /// Also null until set; no rule in this class links it to Required or MaxAllowed.
        /// </summary>
        [PXDBBool]
        [PXUIField(DisplayName = "IsContainer" )]
        public virtual Boolean? IsContainer { get; set; }
        #endregion

        #region NoteID
        public abstract class noteID : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlGuid, System.Guid>.Field<noteID>
        {
        }
        /// <summary>
        /// PXNote gives the row a NoteID on insert and uses it to link the row to notes and file
        /// attachments.
        /// </summary>
        [PXNote()]
        public virtual Guid? NoteID { get; set; }
        #endregion
        #region CreatedByID

        public abstract class createdByID : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlGuid, System.Guid>.Field<createdByID>
        {
        }

        /// <summary>
        /// The created and last-modified columns below are filled by the framework when the row is
        /// inserted or updated.
        /// </summary>
        [PXDBCreatedByID]
        public virtual Guid? CreatedByID { get; set; }
        #endregion
        #region CreatedByScreenID

        public abstract class createdByScreenID : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<createdByScreenID>
        {
        }

        [PXDBCreatedByScreenID()]
        public virtual String CreatedByScreenID { get; set; }
        #endregion
        #region CreatedDateTime

        public abstract class createdDateTime : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlDateTime, System.DateTime>.Field<createdDateTime>
        {
        }

        /// <summary>
        /// The input and display masks show this audit time as day, month and four-digit year
        /// followed by 24-hour hours, minutes and seconds.
        /// </summary>
        [PXDBCreatedDateTime(InputMask = "dd-MM-yyyy HH:mm:ss", DisplayMask = "dd-MM-yyyy HH:mm:ss")]
        [PXUIField(DisplayName = "Requested Date" )]
        public virtual DateTime? CreatedDateTime { get; set; }
        #endregion
        #region LastModifiedByID

        public abstract class lastModifiedByID : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlGuid, System.Guid>.Field<lastModifiedByID>
        {
        }

        [PXDBLastModifiedByID()]
        public virtual Guid? LastModifiedByID { get; set; }
        #endregion
        #region LastModifiedByScreenID

        public abstract class lastModifiedByScreenID : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<lastModifiedByScreenID>
        {
        }

        [PXDBLastModifiedByScreenID()]
        public virtual String LastModifiedByScreenID { get; set; }
        #endregion
        #region LastModifiedDateTime

        public abstract class lastModifiedDateTime : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlDateTime, System.DateTime>.Field<lastModifiedDateTime>
        {
        }

        [PXDBLastModifiedDateTime]
        [PXUIField(DisplayName = "Last Modified Date Time")]
        public virtual DateTime? LastModifiedDateTime { get; set; }
        #endregion
        #region Tstamp

        public abstract class tstamp : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlByte, byte>.Field<tstamp>
        {
        }

        /// <summary>
        /// PXDBTimestamp holds the row version that the framework compares on update, so saving a
        /// stale copy of the row fails instead of overwriting newer data.
        /// </summary>
        [PXDBTimestamp]
        [PXUIField(DisplayName = "Tstamp")]
        public virtual Byte[] Tstamp { get; set; }
        #endregion
    }
}
