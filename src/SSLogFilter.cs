/*
 * The Clear Log dialog's filter: log rows last modified on or before FromDate are cleared.
 */
using System;
using PX.Data;

namespace DorriDor
{
    [Serializable]
    [PXHidden]
    public class SSLogFilter : PXBqlTable, IBqlTable
    {
        #region FromDate
        public abstract class fromDate : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlDateTime, System.DateTime>.Field<fromDate>
        {
        }

        [PXDateAndTime]
        [PXUIField(DisplayName = "From Date")]
        public virtual DateTime? FromDate { get; set; }
        #endregion
    }
}
