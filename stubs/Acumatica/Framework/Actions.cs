// Part of a plain in-memory stand-in for the Acumatica host (framework part), not the real framework.
// Actions: graph fields bound by name to a handler method `IEnumerable name(PXAdapter ...)` of the
// graph or one of its extensions; the standard Save and Cancel actions; the adapter passed in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PX.Data
{
    public class PXAction
    {
        private readonly List<PXAction> menu = new List<PXAction>();

        internal PXGraph Graph { get; private set; }
        internal string Name { get; private set; }
        internal virtual Type PrimaryType => null;

        public bool MenuAutoOpen { get; set; }

        internal IReadOnlyList<PXAction> MenuActions => menu;

        public void AddMenuAction(PXAction action)
        {
            menu.Add(action);
        }

        /// <summary>Runs the handler method (extra parameters after the adapter get their default value) and returns its rows.</summary>
        public virtual IEnumerable Press(PXAdapter adapter)
        {
            (object target, MethodInfo method) = Graph.FindActionHandler(Name);
            if (method == null)
            {
                return adapter.Get();
            }
            object[] args = method.GetParameters()
                .Select((p, i) => i == 0 ? adapter : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null)
                .ToArray();
            IEnumerable result = PXGraph.InvokeUnwrapped(method, target, args) as IEnumerable;
            return result == null ? adapter.Get() : result.Cast<object>().ToList();
        }

        public void Press()
        {
            Press(new PXAdapter(this));
        }

        internal void Attach(PXGraph graph, string name)
        {
            Graph = graph;
            Name = name;
        }
    }

    public class PXAction<TNode> : PXAction where TNode : class, IBqlTable, new()
    {
        internal override Type PrimaryType => typeof(TNode);
    }

    public class PXSave<TNode> : PXAction<TNode> where TNode : class, IBqlTable, new()
    {
        public override IEnumerable Press(PXAdapter adapter)
        {
            Graph.Persist();
            return adapter.Get();
        }
    }

    public class PXCancel<TNode> : PXAction<TNode> where TNode : class, IBqlTable, new()
    {
        public override IEnumerable Press(PXAdapter adapter)
        {
            Graph.Clear();
            return adapter.Get();
        }
    }

    public class PXActionCollection
    {
        private readonly Dictionary<string, PXAction> actions = new Dictionary<string, PXAction>(StringComparer.OrdinalIgnoreCase);

        internal PXActionCollection(PXGraph graph)
        {
            Graph = graph;
        }

        internal PXGraph Graph { get; }

        public PXAction this[string name] => name != null && actions.TryGetValue(name, out PXAction action) ? action : null;

        internal IEnumerable<PXAction> All => actions.Values;

        internal void Add(string name, PXAction action)
        {
            actions[name] = action;
        }
    }

    public class PXAdapter
    {
        private readonly PXAction action;

        internal PXAdapter(PXAction action)
        {
            this.action = action;
        }

        /// <summary>The current row of the action's primary DAC (none when there is no current row).</summary>
        public IEnumerable Get()
        {
            Type primary = action?.PrimaryType;
            object current = primary == null ? null : action.Graph.GetCache(primary).CurrentRow;
            return current == null ? new List<object>() : new List<object> { current };
        }
    }
}
