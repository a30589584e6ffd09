// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Warehouse.
using System;
using PX.Data;

namespace PX.Objects.IN
{
    /// <summary>
    /// Only the id, code and description are declared; the real warehouse has many more fields,
    /// such as its address.
    /// </summary>
    [Serializable]
    [PXCacheName("Warehouse")]
    public class INSite : PXBqlTable, IBqlTable
    {
        #region SiteID
        public abstract class siteID : PX.Data.BQL.BqlInt.Field<siteID> { }
        [PXDBIdentity(IsKey = true)]
        public virtual int? SiteID { get; set; }
        #endregion

        #region SiteCD
        public abstract class siteCD : PX.Data.BQL.BqlString.Field<siteCD> { }
        [PXDBString(30, IsUnicode = true)]
        [PXUIField(DisplayName = "Warehouse ID")]
        public virtual string SiteCD { get; set; }
        #endregion

        #region Descr
        public abstract class descr : PX.Data.BQL.BqlString.Field<descr> { }
        [PXDBString(60, IsUnicode = true)]
        [PXUIField(DisplayName = "Description")]
        public virtual string Descr { get; set; }
        #endregion
    }
}
