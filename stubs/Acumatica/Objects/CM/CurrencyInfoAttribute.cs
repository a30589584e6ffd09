// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Links a document's CuryInfoID field to its CurrencyInfo row.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using PX.Data;

namespace PX.Objects.CM
{
    [AttributeUsage(AttributeTargets.Property)]
    public class CurrencyInfoAttribute : PXEventSubscriberAttribute
    {
        private sealed class Binding
        {
            public PXGraph Graph;
            public PXSelectBase<CurrencyInfo> InfoView;
        }

        private static readonly ConditionalWeakTable<PXCache, Binding> Bindings = new ConditionalWeakTable<PXCache, Binding>();

        /// <summary>
        /// Registers the graph's currency info view for the documents of a cache. A graph whose
        /// documents carry a CuryInfoID calls this once (the graph keeps its caches for its life).
        /// </summary>
        internal static void Bind(PXCache documentCache, PXGraph graph, PXSelectBase<CurrencyInfo> infoView)
        {
            Bindings.AddOrUpdate(documentCache, new Binding { Graph = graph, InfoView = infoView });
        }

        /// <summary>
        /// The CurrencyInfo of the document row: the one its TField refers to or, when there is none,
        /// a new one inserted in the graph (with the document's CuryID, if it has one) whose id is
        /// written to TField. The result becomes the Current of the graph's currency info view.
        /// Returns null for a null row or a cache whose graph did not register a currency info view.
        /// </summary>
        public static CurrencyInfo SetDefaults<TField>(PXCache cache, object row) where TField : IBqlField
        {
            if (row == null || !Bindings.TryGetValue(cache, out Binding binding))
            {
                return null;
            }
            PropertyInfo idProperty = row.GetType().GetProperty(cache.GetField(typeof(TField)) ?? typeof(TField).Name,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
            object id = idProperty?.GetValue(row);

            CurrencyInfo info = id == null ? null
                : (CurrencyInfo)PXSelect<CurrencyInfo, Where<CurrencyInfo.curyInfoID, Equal<Required<CurrencyInfo.curyInfoID>>>>
                    .Select(binding.Graph, id);
            if (info == null)
            {
                string curyID = row.GetType().GetProperty(nameof(CurrencyInfo.CuryID))?.GetValue(row) as string;
                info = binding.InfoView.Insert(new CurrencyInfo { CuryID = curyID });
                cache.SetValue<TField>(row, info?.CuryInfoID);
            }
            binding.InfoView.Current = info;
            return info;
        }
    }
}
