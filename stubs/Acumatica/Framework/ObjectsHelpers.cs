// Part of a plain in-memory stand-in for the Acumatica host (framework part), not the real framework.
// Helpers the add-on takes from application namespaces: the DAC field list helper of the FS
// namespace and the attribute-answers view of the CR namespace.
using System;
using System.Collections.Generic;
using System.Linq;
using PX.Data;

namespace PX.Objects.FS
{
    public static class DACHelper
    {
        public static List<string> GetFieldsName(Type dacType)
        {
            return DacInfo.Get(dacType).Fields.Select(f => f.Name).ToList();
        }

        public static void SetExtensionVisibleInvisible(Type extensionType, PXCache cache, object e, bool isVisible, bool isGrid)
        {
            foreach (DacField field in DacInfo.Get(cache.ItemType).Fields.Where(f => f.ExtensionType == extensionType))
            {
                cache.SetUIState(null, field.Name, isVisible, null);
            }
        }
    }
}

namespace PX.Objects.CR
{
    /// <summary>The attribute answers of the current entity row; the in-memory host keeps none, so it selects no rows.</summary>
    public class CRAttributeList<TEntity> : PXSelectBase<TEntity> where TEntity : class, IBqlTable, new()
    {
        internal override List<object[]> SelectTuples(object[] parameters, object[] currents)
        {
            return new List<object[]>();
        }
    }
}
