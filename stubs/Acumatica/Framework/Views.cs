// Part of a plain in-memory stand-in for the Acumatica host (framework part), not the real framework.
// Views (graph members that select rows of one DAC, possibly joined), their static forms, the
// filter view, PXView, and the result sets and results that selects return.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PX.Data
{
    public abstract class PXSelectBase
    {
        private PXView view;

        internal PXGraph Graph { get; private set; }
        internal string Name { get; private set; }
        internal abstract Type ItemType { get; }
        internal virtual bool IsReadOnly => false;

        public PXView View => view;

        public PXCache Cache => Graph.GetCache(ItemType);

        internal void Attach(PXGraph graph, string name)
        {
            Graph = graph;
            Name = name;
            view = new PXView(this);
        }

        /// <summary>The selected tuples (main row first, then joined rows): from the view delegate when the graph has one, else from the query.</summary>
        internal virtual List<object[]> SelectTuples(object[] parameters, object[] currents)
        {
            (object target, MethodInfo method) = Graph.FindViewDelegate(Name);
            if (method != null)
            {
                IEnumerable rows = (IEnumerable)PXGraph.InvokeUnwrapped(method, target, Array.Empty<object>());
                return rows == null
                    ? new List<object[]>()
                    : rows.Cast<object>().Where(r => r != null).Select(r => r is PXResult result ? result.Items : new[] { r }).ToList();
            }
            return BqlQuery.ForView(GetType()).Run(Graph, IsReadOnly, parameters, currents);
        }

        internal abstract PXResult MakeResult(object[] tuple);
    }

    public abstract class PXSelectBase<Table> : PXSelectBase where Table : class, IBqlTable, new()
    {
        internal override Type ItemType => typeof(Table);

        public Table Current
        {
            get
            {
                EnsureCurrent();
                return Cache.Current as Table;
            }
            set => Cache.Current = value;
        }

        public PXResultset<Table> Select(params object[] parameters)
        {
            List<object[]> tuples = SelectTuples(parameters, null);
            foreach (object[] tuple in tuples)
            {
                Cache.RaiseRowSelected(tuple[0]);
            }
            return PXResultset<Table>.Build(tuples, QueryTables());
        }

        public Table SelectSingle(params object[] parameters)
        {
            return Select(parameters).TopFirst;
        }

        public Table Insert(Table item)
        {
            return (Table)Cache.InsertRow(item);
        }

        public Table Insert()
        {
            return (Table)Cache.InsertRow(null);
        }

        public Table Update(Table item)
        {
            return (Table)Cache.Update(item);
        }

        public Table Delete(Table item)
        {
            return (Table)Cache.DeleteRow(item);
        }

        public PXResultset<Table> Search<TField>(object value, params object[] parameters) where TField : IBqlField
        {
            FieldOperand field = new FieldOperand(typeof(TField));
            List<object[]> tuples = SelectTuples(parameters, null)
                .Where(tuple => BqlCompare.AreEqual(EvalContext.ValueOf(tuple.FirstOrDefault(field.Dac.IsInstanceOfType), field.Name), value))
                .ToList();
            return PXResultset<Table>.Build(tuples, QueryTables());
        }

        public void SetValueExt<TField>(Table item, object value) where TField : IBqlField
        {
            Cache.SetValueExt<TField>(item, value);
        }

        internal virtual void EnsureCurrent()
        {
        }

        internal override PXResult MakeResult(object[] tuple)
        {
            return PXResultset<Table>.MakeResult(tuple, QueryTables());
        }

        internal static PXResultset<Table> SelectStatic(PXGraph graph, Type viewType, bool readOnly, object[] parameters)
        {
            BqlQuery query = BqlQuery.ForView(viewType);
            return PXResultset<Table>.Build(query.Run(graph, readOnly, parameters, null), query.Tables.ToArray());
        }

        private Type[] QueryTables()
        {
            return BqlQuery.ForView(GetType()).Tables.ToArray();
        }
    }

    public class PXSelect<Table> : PXSelectBase<Table> where Table : class, IBqlTable, new()
    {
        public static PXResultset<Table> Select(PXGraph graph, params object[] pars) => SelectStatic(graph, typeof(PXSelect<Table>), false, pars);
    }

    public class PXSelect<Table, Where> : PXSelectBase<Table> where Table : class, IBqlTable, new()
    {
        public static PXResultset<Table> Select(PXGraph graph, params object[] pars) => SelectStatic(graph, typeof(PXSelect<Table, Where>), false, pars);
    }

    public class PXSelect<Table, Where, OrderBy> : PXSelectBase<Table> where Table : class, IBqlTable, new()
    {
        public static PXResultset<Table> Select(PXGraph graph, params object[] pars) => SelectStatic(graph, typeof(PXSelect<Table, Where, OrderBy>), false, pars);
    }

    /// <summary>Reads the saved rows of the store only, never the graph's cached changes.</summary>
    public class PXSelectReadonly<Table> : PXSelectBase<Table> where Table : class, IBqlTable, new()
    {
        internal override bool IsReadOnly => true;

        public static PXResultset<Table> Select(PXGraph graph, params object[] pars) => SelectStatic(graph, typeof(PXSelectReadonly<Table>), true, pars);
    }

    public class PXSelectReadonly<Table, Where> : PXSelectBase<Table> where Table : class, IBqlTable, new()
    {
        internal override bool IsReadOnly => true;

        public static PXResultset<Table> Select(PXGraph graph, params object[] pars) => SelectStatic(graph, typeof(PXSelectReadonly<Table, Where>), true, pars);

        public static class Config
        {
            public static PXResultset<Table> Select(PXGraph graph, params object[] pars) => SelectStatic(graph, typeof(PXSelectReadonly<Table, Where>), true, pars);
        }
    }

    public class PXSelectReadonly<Table, Where, OrderBy> : PXSelectBase<Table> where Table : class, IBqlTable, new()
    {
        internal override bool IsReadOnly => true;

        public static PXResultset<Table> Select(PXGraph graph, params object[] pars) => SelectStatic(graph, typeof(PXSelectReadonly<Table, Where, OrderBy>), true, pars);

        public static PXResultset<Table> SelectWindowed(PXGraph graph, int startRow, int totalRows, params object[] pars)
        {
            BqlQuery query = BqlQuery.ForView(typeof(PXSelectReadonly<Table, Where, OrderBy>));
            List<object[]> tuples = query.Run(graph, true, pars, null);
            IEnumerable<object[]> window = tuples.Skip(Math.Max(startRow, 0));
            if (totalRows > 0)
            {
                window = window.Take(totalRows);
            }
            return PXResultset<Table>.Build(window.ToList(), query.Tables.ToArray());
        }
    }

    public class PXSelectJoin<Table, Join, Where> : PXSelectBase<Table> where Table : class, IBqlTable, new()
    {
        public static PXResultset<Table> Select(PXGraph graph, params object[] pars) => SelectStatic(graph, typeof(PXSelectJoin<Table, Join, Where>), false, pars);
    }

    public class PXSelectJoin<Table, Join, Where, OrderBy> : PXSelectBase<Table> where Table : class, IBqlTable, new()
    {
        public static PXResultset<Table> Select(PXGraph graph, params object[] pars) => SelectStatic(graph, typeof(PXSelectJoin<Table, Join, Where, OrderBy>), false, pars);
    }

    public class PXSelectOrderBy<Table, OrderBy> : PXSelectBase<Table> where Table : class, IBqlTable, new()
    {
        public static PXResultset<Table> Select(PXGraph graph, params object[] pars) => SelectStatic(graph, typeof(PXSelectOrderBy<Table, OrderBy>), false, pars);
    }

    /// <summary>A single unsaved row (a filter or dialog). Current is never null: reading it inserts a default row when there is none.</summary>
    public class PXFilter<Table> : PXSelectBase<Table> where Table : class, IBqlTable, new()
    {
        private bool inserting;

        public WebDialogResult AskExt()
        {
            // Returns the fixed PXHostSettings answer at once and shows nothing, unlike Acumatica,
            // where the first call interrupts the request to show the dialog.
            return PXHostSettings.AskExtAnswer;
        }

        internal override void EnsureCurrent()
        {
            Cache.IsFilter = true;
            if (Cache.CurrentRow == null && !inserting)
            {
                inserting = true;
                try
                {
                    Cache.InsertRow(null);
                }
                finally
                {
                    inserting = false;
                }
            }
        }

        internal override List<object[]> SelectTuples(object[] parameters, object[] currents)
        {
            EnsureCurrent();
            object row = Cache.CurrentRow;
            return row == null ? new List<object[]>() : new List<object[]> { new[] { row } };
        }
    }

    public class PXView
    {
        private readonly PXSelectBase owner;

        internal PXView(PXSelectBase owner)
        {
            this.owner = owner;
        }

        /// <summary>A message box; the headless host answers with PXHostSettings.AskAnswer.</summary>
        public WebDialogResult Ask(string header, string message, MessageButtons buttons)
        {
            // The header, message and buttons are ignored. The fixed answer comes back on the
            // first call, whereas Acumatica first interrupts the request to show the message box.
            return PXHostSettings.AskAnswer;
        }

        /// <summary>Selects with the given rows taking the place of the Current rows of their DACs. Single-table views give the rows themselves.</summary>
        public List<object> SelectMultiBound(object[] currents, params object[] parameters)
        {
            return owner.SelectTuples(parameters, currents)
                .Select(tuple => tuple.Length == 1 ? tuple[0] : owner.MakeResult(tuple))
                .ToList();
        }
    }

    public abstract class PXResult
    {
        internal PXResult(object[] items)
        {
            Items = items;
        }

        internal object[] Items { get; }
    }

    public class PXResult<T0> : PXResult where T0 : class, IBqlTable
    {
        public PXResult(T0 i0) : base(new object[] { i0 })
        {
        }

        internal PXResult(object[] items) : base(items)
        {
        }

        public static implicit operator T0(PXResult<T0> result)
        {
            return result?.Items[0] as T0;
        }
    }

    public class PXResult<T0, T1> : PXResult<T0> where T0 : class, IBqlTable where T1 : class, IBqlTable
    {
        public PXResult(T0 i0, T1 i1) : base(new object[] { i0, i1 })
        {
        }

        internal PXResult(object[] items) : base(items)
        {
        }

        public static implicit operator T1(PXResult<T0, T1> result)
        {
            return result?.Items.Length > 1 ? result.Items[1] as T1 : null;
        }
    }

    public class PXResultset<T0> : IEnumerable<PXResult<T0>> where T0 : class, IBqlTable
    {
        private readonly List<PXResult<T0>> items = new List<PXResult<T0>>();

        public int Count => items.Count;

        public IEnumerable<T0> FirstTableItems => items.Select(r => (T0)r).ToList();

        public T0 TopFirst => items.Count == 0 ? null : (T0)items[0];

        public static implicit operator T0(PXResultset<T0> resultset)
        {
            return resultset?.TopFirst;
        }

        public IEnumerator<PXResult<T0>> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal static PXResultset<T0> Build(List<object[]> tuples, Type[] tables)
        {
            // Only a join of exactly two tables gets the two-type result set. With three or more
            // tables, each item is a plain PXResult<T0>, whereas Acumatica builds a result typed
            // for every joined table.
            PXResultset<T0> resultset = tables.Length == 2 && tables[0] == typeof(T0)
                ? (PXResultset<T0>)Activator.CreateInstance(typeof(PXResultset<,>).MakeGenericType(tables), true)
                : new PXResultset<T0>();
            foreach (object[] tuple in tuples)
            {
                resultset.items.Add(MakeResult(tuple, tables));
            }
            return resultset;
        }

        internal static PXResult<T0> MakeResult(object[] tuple, Type[] tables)
        {
            if (tuple.Length == 2 && tables.Length == 2 && tables[0] == typeof(T0))
            {
                return (PXResult<T0>)Activator.CreateInstance(typeof(PXResult<,>).MakeGenericType(tables), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { tuple }, null);
            }
            return new PXResult<T0>(tuple);
        }
    }

    public class PXResultset<T0, T1> : PXResultset<T0> where T0 : class, IBqlTable where T1 : class, IBqlTable
    {
    }
}
