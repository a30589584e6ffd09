/*
 * Holds an unbound date range and an Xml string in the cache only. None of the fields is persisted
 * or has a default, so each one starts null.
 */
using System;
using PX.Data;

namespace DorriDor
{
    [PXHidden]
    [Serializable]
    public class SSXmlHolder : PXBqlTable, IBqlTable
    {
        #region StartDate
        public abstract class startDate : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlDateTime, DateTime>.Field<startDate>
        {
        }

        /// <summary>
        /// Keeps the time as well as the date; nothing here requires StartDate to come before
        /// EndDate.
        /// </summary>
        [PXDateAndTime]
        [PXUIField(DisplayName = "Start Date" )]
        public virtual DateTime? StartDate { get; set; }
        #endregion
        #region EndDate
        public abstract class endDate : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlDateTime, DateTime>.Field<endDate>
        {
        }

        [PXDateAndTime]
        [PXUIField(DisplayName = "End Date" )]
        public virtual DateTime? EndDate { get; set; }
        #endregion
        #region Xml
        public abstract class xml : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<xml>
        {
        }

        /// <summary>
        /// Unbound text with no declared length, so its size is not limited by a column definition.
        /// </summary>
        [PXString]
        [PXUIField(DisplayName = "Xml" )]
        public virtual String Xml { get; set; }
        #endregion
    }
}
