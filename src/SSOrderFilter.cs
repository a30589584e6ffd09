/*
 * Holds unbound filter values: a date range, a Page number and a ShipNotifyXml string. They live
 * only in the cache and are never written to the database, and since none has a default, each
 * starts null.
 */
using System;
using PX.Data;

namespace DorriDor
{
    [PXHidden]
    [Serializable]
    public class SSOrderFilter : PXBqlTable, IBqlTable
    {
        #region StartDate
        public abstract class startDate : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlDateTime, DateTime>.Field<startDate>
        {
        }

        /// <summary>
        /// PXDateAndTime keeps the time as well as the date, so the range can start or end partway
        /// through a day. Nothing here requires StartDate to come before EndDate.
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
        #region Page
        public abstract class page : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlInt, Int32>.Field<page>
        {
        }

        /// <summary>
        /// Unbound and without a default, so Page can be null and whoever pages through results
        /// must supply a starting value.
        /// </summary>
        [PXInt]
        [PXUIField(DisplayName = "Page")]
        public virtual Int32? Page { get; set; }
        #endregion
        #region ShipNotifyXml
        public abstract class shipNotifyXml : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<shipNotifyXml>
        {
        }

        /// <summary>
        /// Unbound text with no declared length, kept only in the cache.
        /// </summary>
        [PXString]
        [PXUIField(DisplayName = "ShipNotifyXml")]
        public virtual String ShipNotifyXml { get; set; }
        #endregion
    }
}
