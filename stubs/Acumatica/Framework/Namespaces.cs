// Part of a plain in-memory stand-in for the Acumatica host (framework part), not the real framework.
// Small framework pieces outside PX.Data: PX.Common helpers, the customization plug-in base,
// screen metadata lookup (none in this host), and namespaces the add-on imports without using
// anything from them.
using System;
using System.Collections.Generic;

namespace PX.Common
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PXLocalizableAttribute : Attribute
    {
    }

    public static class EnumerableExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Add(item);
            }
        }
    }
}

namespace PX.SM
{
    internal static class NamespaceMarker
    {
    }
}

namespace PX.Metadata
{
    internal static class NamespaceMarker
    {
    }
}

namespace PX.Api
{
    public static class ScreenUtils
    {
        public static class ScreenInfo
        {
            public static PX.Data.PXSiteMap.ScreenInfo TryGet(string screenID)
            {
                return null;
            }
        }
    }
}

namespace Customization
{
    public abstract class CustomizationPlugin
    {
        public virtual void UpdateDatabase()
        {
        }
    }
}
