// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Collects the documents a process created (e.g. the shipments made by
// CreateShipmentExtension.CreateShipment), and the quick-process flow switch.
using System.Collections;
using System.Collections.Generic;
using PX.Data;

namespace PX.Objects.Common
{
    public class DocumentList<T> : IEnumerable<T>
        where T : class, IBqlTable
    {
        private readonly List<T> _documents = new List<T>();

        public DocumentList(PXGraph graph)
        {
        }

        internal void Add(T document) => _documents.Add(document);

        public IEnumerator<T> GetEnumerator() => _documents.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class PXQuickProcess
    {
        /// <summary>How a quick process continues after a step; NoFlow = it does not.</summary>
        public enum ActionFlow
        {
            NoFlow
        }
    }
}
