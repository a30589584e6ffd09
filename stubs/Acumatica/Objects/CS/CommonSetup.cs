// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Company-wide settings (a single row): the system weight unit.
using System;
using PX.Data;

namespace PX.Objects.CS
{
    [Serializable]
    [PXCacheName("Common Settings")]
    public class CommonSetup : PXBqlTable, IBqlTable
    {
        #region WeightUOM
        public abstract class weightUOM : PX.Data.BQL.BqlString.Field<weightUOM> { }
        [PXDBString(6, IsUnicode = true)]
        [PXUIField(DisplayName = "Weight UOM")]
        public virtual string WeightUOM { get; set; }
        #endregion
    }
}
