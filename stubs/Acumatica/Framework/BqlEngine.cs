// Part of a plain in-memory stand-in for the Acumatica host (framework part), not the real framework.
// Interprets BQL at run time: a view or search type is read once into a query (main table,
// inner joins, condition tree, sort order, parameter slots) and then run over the rows of the
// store, or of the store merged with a graph's caches.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PX.Data.BQL;

namespace PX.Data
{
    /// <summary>SQL-like comparison: null never matches, numbers compare across types, strings ignore case and trailing blanks.</summary>
    internal static class BqlCompare
    {
        public static bool AreEqual(object a, object b) => Compare(a, b) == 0;

        public static int? Compare(object a, object b)
        {
            if (a == null || b == null)
            {
                return null;
            }
            a = Normalize(a);
            b = Normalize(b);
            if (a is string sa && b is string sb)
            {
                return string.Compare(sa.TrimEnd(), sb.TrimEnd(), StringComparison.OrdinalIgnoreCase);
            }
            if (a is string && !(b is string))
            {
                a = Parse((string)a, b.GetType());
            }
            else if (b is string && !(a is string))
            {
                b = Parse((string)b, a.GetType());
            }
            if (a == null || b == null || a.GetType() != b.GetType() || !(a is IComparable comparable))
            {
                return null;
            }
            return comparable.CompareTo(b);
        }

        /// <summary>Order for sorting: nulls first, incomparable values equal.</summary>
        public static int SortCompare(object a, object b)
        {
            if (a == null || b == null)
            {
                return a == null ? (b == null ? 0 : -1) : 1;
            }
            return Compare(a, b) ?? 0;
        }

        private static object Normalize(object value)
        {
            switch (value)
            {
                case byte _:
                case sbyte _:
                case short _:
                case ushort _:
                case int _:
                case uint _:
                case long _:
                case ulong _:
                case float _:
                case double _:
                case Enum _:
                    return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                default:
                    return value;
            }
        }

        private static object Parse(string text, Type type)
        {
            if (type == typeof(decimal))
            {
                return decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal number) ? number : (object)null;
            }
            if (type == typeof(Guid))
            {
                return Guid.TryParse(text, out Guid guid) ? guid : (object)null;
            }
            if (type == typeof(DateTime))
            {
                return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime date) ? date : (object)null;
            }
            if (type == typeof(bool))
            {
                return bool.TryParse(text, out bool flag) ? flag : (object)null;
            }
            return null;
        }
    }

    internal sealed class EvalContext
    {
        public EvalContext(PXGraph graph, object[] args, object[] currents)
        {
            Graph = graph;
            Args = args ?? Array.Empty<object>();
            Currents = currents ?? Array.Empty<object>();
        }

        public PXGraph Graph { get; }
        public object[] Args { get; }
        public object[] Currents { get; }
        public object[] Rows { get; set; } = Array.Empty<object>();

        public object RowOf(Type dac)
        {
            foreach (object row in Rows)
            {
                if (dac.IsInstanceOfType(row))
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>The Current row of the DAC: an explicitly bound one first, then the graph cache's.</summary>
        public object CurrentOf(Type dac)
        {
            foreach (object current in Currents)
            {
                if (current != null && dac.IsInstanceOfType(current))
                {
                    return current;
                }
            }
            return Graph?.CurrentRowOf(dac);
        }

        public static object ValueOf(object row, string fieldName)
        {
            return row == null ? null : DacInfo.Get(row.GetType()).Find(fieldName)?.GetValue(row);
        }
    }

    internal abstract class BqlOperand
    {
        public abstract object Eval(EvalContext context);
    }

    internal sealed class FieldOperand : BqlOperand
    {
        public FieldOperand(Type bqlField)
        {
            Dac = DacInfo.DacOfField(bqlField);
            Name = DacInfo.Get(Dac).Find(bqlField.Name)?.Name ?? bqlField.Name;
        }

        public FieldOperand(Type dac, string name)
        {
            Dac = dac;
            Name = name;
        }

        public Type Dac { get; }
        public string Name { get; }

        public override object Eval(EvalContext context) => EvalContext.ValueOf(context.RowOf(Dac), Name);
    }

    internal sealed class ParameterOperand : BqlOperand
    {
        private readonly int slot;
        private readonly bool optional;
        private readonly FieldOperand field;

        public ParameterOperand(int slot, bool optional, Type bqlField)
        {
            this.slot = slot;
            this.optional = optional;
            field = bqlField == null ? null : new FieldOperand(bqlField);
        }

        public override object Eval(EvalContext context)
        {
            if (slot < context.Args.Length)
            {
                return context.Args[slot];
            }
            return optional ? EvalContext.ValueOf(context.CurrentOf(field.Dac), field.Name) : null;
        }
    }

    internal sealed class CurrentOperand : BqlOperand
    {
        private readonly FieldOperand field;

        public CurrentOperand(Type bqlField)
        {
            field = new FieldOperand(bqlField);
        }

        public override object Eval(EvalContext context) => EvalContext.ValueOf(context.CurrentOf(field.Dac), field.Name);
    }

    internal sealed class ConstantOperand : BqlOperand
    {
        private readonly object value;

        public ConstantOperand(object value)
        {
            this.value = value;
        }

        public override object Eval(EvalContext context) => value;
    }

    internal abstract class BqlCondition
    {
        public abstract bool Eval(EvalContext context);
    }

    internal sealed class TrueCondition : BqlCondition
    {
        public override bool Eval(EvalContext context) => true;
    }

    internal enum ComparisonKind { Equal, LessEqual, Between, In, IsNotNull }

    internal sealed class ComparisonCondition : BqlCondition
    {
        public BqlOperand Left;
        public ComparisonKind Kind;
        public BqlOperand[] Right;

        public override bool Eval(EvalContext context)
        {
            object left = Left.Eval(context);
            switch (Kind)
            {
                case ComparisonKind.IsNotNull:
                    return left != null;
                case ComparisonKind.Equal:
                    return BqlCompare.AreEqual(left, Right[0].Eval(context));
                case ComparisonKind.LessEqual:
                    return BqlCompare.Compare(left, Right[0].Eval(context)) <= 0;
                case ComparisonKind.Between:
                    return BqlCompare.Compare(left, Right[0].Eval(context)) >= 0 && BqlCompare.Compare(left, Right[1].Eval(context)) <= 0;
                case ComparisonKind.In:
                    object set = Right[0].Eval(context);
                    if (set is IEnumerable items && !(set is string))
                    {
                        return items.Cast<object>().Any(item => BqlCompare.AreEqual(left, item));
                    }
                    return BqlCompare.AreEqual(left, set);
                default:
                    return false;
            }
        }
    }

    /// <summary>Terms joined by And/Or; And binds tighter, as in the SQL the chain stands for.</summary>
    internal sealed class ChainCondition : BqlCondition
    {
        public readonly List<BqlCondition> Terms = new List<BqlCondition>();
        public readonly List<bool> OrBefore = new List<bool>();

        public void Add(bool or, BqlCondition term)
        {
            OrBefore.Add(or);
            Terms.Add(term);
        }

        public override bool Eval(EvalContext context)
        {
            bool group = true;
            for (int i = 0; i < Terms.Count; i++)
            {
                if (i > 0 && OrBefore[i])
                {
                    if (group)
                    {
                        return true;
                    }
                    group = true;
                }
                group = group && Terms[i].Eval(context);
            }
            return group;
        }
    }

    internal sealed class JoinClause
    {
        public Type Table;
        public BqlCondition On;
    }

    internal sealed class SortClause
    {
        public FieldOperand Field;
        public bool Descending;
    }

    internal sealed class BqlQuery
    {
        private static readonly ConcurrentDictionary<Type, BqlQuery> Queries = new ConcurrentDictionary<Type, BqlQuery>();

        private int slots;

        public Type Main { get; private set; }
        public List<JoinClause> Joins { get; } = new List<JoinClause>();
        public BqlCondition Where { get; private set; } = new TrueCondition();
        public List<SortClause> Order { get; } = new List<SortClause>();

        public FieldOperand SearchField { get; private set; }

        public IEnumerable<Type> Tables => new[] { Main }.Concat(Joins.Select(j => j.Table));

        /// <summary>The query of a view type: the first type argument is the table, the others are clauses.</summary>
        public static BqlQuery ForView(Type viewType)
        {
            return Queries.GetOrAdd(viewType, type =>
            {
                Type[] args = type.GetGenericArguments();
                BqlQuery query = new BqlQuery { Main = args[0] };
                for (int i = 1; i < args.Length; i++)
                {
                    query.AddClause(args[i]);
                }
                return query;
            });
        }

        /// <summary>The query of a <c>Search&lt;Field[, Where]&gt;</c> or of a bare field type.</summary>
        public static BqlQuery ForSearch(Type searchType)
        {
            return Queries.GetOrAdd(searchType, type =>
            {
                Type field = type;
                Type where = null;
                if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(Search<>) || type.GetGenericTypeDefinition() == typeof(Search<,>)))
                {
                    Type[] args = type.GetGenericArguments();
                    field = args[0];
                    where = args.Length > 1 ? args[1] : null;
                }
                BqlQuery query = new BqlQuery { Main = DacInfo.DacOfField(field) };
                query.SearchField = new FieldOperand(field);
                if (where != null)
                {
                    query.AddClause(where);
                }
                return query;
            });
        }

        public List<object[]> Run(PXGraph graph, bool readOnly, object[] args, object[] currents, IEnumerable<object> mainRows = null)
        {
            EvalContext context = new EvalContext(graph, args, currents);
            List<object[]> tuples = (mainRows ?? SourceRows(graph, Main, readOnly)).Select(row => new[] { row }).ToList();
            foreach (JoinClause join in Joins)
            {
                List<object> joined = SourceRows(graph, join.Table, readOnly).ToList();
                List<object[]> next = new List<object[]>();
                foreach (object[] tuple in tuples)
                {
                    foreach (object row in joined)
                    {
                        object[] candidate = tuple.Concat(new[] { row }).ToArray();
                        context.Rows = candidate;
                        if (join.On.Eval(context))
                        {
                            next.Add(candidate);
                        }
                    }
                }
                tuples = next;
            }
            List<object[]> result = new List<object[]>();
            foreach (object[] tuple in tuples)
            {
                context.Rows = tuple;
                if (Where.Eval(context))
                {
                    result.Add(tuple);
                }
            }
            return Sort(result);
        }

        public static IEnumerable<object> SourceRows(PXGraph graph, Type dac, bool readOnly)
        {
            if (readOnly || graph == null)
            {
                DacInfo info = DacInfo.Get(dac);
                return info.IsStored
                    ? PXDatabaseStore.Read(info.TableType).Select(row => PXDatabaseStore.Materialize(info, row))
                    : Enumerable.Empty<object>();
            }
            return graph.GetCache(dac).MergedRows();
        }

        private List<object[]> Sort(List<object[]> tuples)
        {
            List<SortClause> order = Order.Count > 0
                ? Order
                : DacInfo.Get(Main).Keys.Select(k => new SortClause { Field = new FieldOperand(Main, k.Name) }).ToList();
            if (order.Count == 0)
            {
                return tuples;
            }
            EvalContext context = new EvalContext(null, null, null);
            List<(object[] Tuple, object[] Keys)> keyed = tuples.Select(tuple =>
            {
                context.Rows = tuple;
                return (tuple, order.Select(o => o.Field.Eval(context)).ToArray());
            }).ToList();
            keyed.Sort(new TupleComparer(order));
            return keyed.Select(k => k.Tuple).ToList();
        }

        private sealed class TupleComparer : IComparer<(object[] Tuple, object[] Keys)>
        {
            private readonly List<SortClause> order;
            private readonly Dictionary<object[], int> stable = new Dictionary<object[], int>(ReferenceEqualityComparer.Instance);

            public TupleComparer(List<SortClause> order)
            {
                this.order = order;
            }

            public int Compare((object[] Tuple, object[] Keys) x, (object[] Tuple, object[] Keys) y)
            {
                for (int i = 0; i < order.Count; i++)
                {
                    int result = BqlCompare.SortCompare(x.Keys[i], y.Keys[i]);
                    if (result != 0)
                    {
                        return order[i].Descending ? -result : result;
                    }
                }
                return Position(x.Tuple).CompareTo(Position(y.Tuple));
            }

            private int Position(object[] tuple)
            {
                if (!stable.TryGetValue(tuple, out int position))
                {
                    position = stable.Count;
                    stable[tuple] = position;
                }
                return position;
            }
        }

        private void AddClause(Type clause)
        {
            Type definition = clause.IsGenericType ? clause.GetGenericTypeDefinition() : clause;
            // InnerJoin is the only join read here. LeftJoin and other join classes fall through
            // to ParseCondition and throw NotSupportedException, while Acumatica accepts them.
            if (definition == typeof(InnerJoin<,>))
            {
                Type[] args = clause.GetGenericArguments();
                Joins.Add(new JoinClause { Table = args[0], On = ParseOn(args[1]) });
            }
            else if (definition == typeof(OrderBy<>))
            {
                AddSort(clause.GetGenericArguments()[0]);
            }
            else
            {
                Where = ParseCondition(clause);
            }
        }

        private BqlCondition ParseOn(Type on)
        {
            if (!on.IsGenericType || on.GetGenericTypeDefinition() != typeof(On<,>))
            {
                throw Unsupported(on);
            }
            Type[] args = on.GetGenericArguments();
            return ParseComparison(args[0], args[1]);
        }

        private void AddSort(Type sort)
        {
            Type definition = sort.IsGenericType ? sort.GetGenericTypeDefinition() : null;
            bool descending = definition == typeof(Desc<>) || definition == typeof(Desc<,>);
            if (definition != typeof(Asc<>) && definition != typeof(Asc<,>) && !descending)
            {
                throw Unsupported(sort);
            }
            Type[] args = sort.GetGenericArguments();
            Order.Add(new SortClause { Field = new FieldOperand(args[0]), Descending = descending });
            if (args.Length > 1)
            {
                AddSort(args[1]);
            }
        }

        private BqlCondition ParseCondition(Type condition)
        {
            Type definition = condition.IsGenericType ? condition.GetGenericTypeDefinition() : condition;
            Type[] args = condition.IsGenericType ? condition.GetGenericArguments() : Type.EmptyTypes;
            // Match is treated here as a condition that every row meets. In Acumatica it restricts
            // rows by the current user's access groups.
            if (definition == typeof(Match<,>))
            {
                return new TrueCondition();
            }
            if (definition == typeof(Where<,>) || definition == typeof(Where<,,>))
            {
                ChainCondition chain = new ChainCondition();
                chain.Add(false, ParseComparison(args[0], args[1]));
                if (args.Length > 2)
                {
                    AddNext(chain, args[2]);
                }
                return chain;
            }
            if (definition == typeof(BqlType<,>.Field<>.IsEqual<>))
            {
                return ParseComparison(args[2], typeof(Equal<>).MakeGenericType(args[3]));
            }
            if (definition == typeof(FluentCondition<>.And<>))
            {
                ChainCondition chain = new ChainCondition();
                chain.Add(false, ParseCondition(args[0]));
                chain.Add(false, ParseCondition(args[1]));
                return chain;
            }
            // Where2, Not and other condition classes not listed above throw NotSupportedException
            // in this stub. Acumatica translates them to SQL.
            throw Unsupported(condition);
        }

        private void AddNext(ChainCondition chain, Type next)
        {
            Type definition = next.IsGenericType ? next.GetGenericTypeDefinition() : next;
            Type[] args = next.IsGenericType ? next.GetGenericArguments() : Type.EmptyTypes;
            if (definition == typeof(And<,>) || definition == typeof(And<,,>) || definition == typeof(Or<,>))
            {
                chain.Add(definition == typeof(Or<,>), ParseComparison(args[0], args[1]));
                if (args.Length > 2)
                {
                    AddNext(chain, args[2]);
                }
            }
            else if (definition == typeof(And<>) || definition == typeof(Or<>))
            {
                chain.Add(definition == typeof(Or<>), ParseCondition(args[0]));
            }
            else if (definition == typeof(And2<,>))
            {
                chain.Add(false, ParseCondition(args[0]));
                AddNext(chain, args[1]);
            }
            else
            {
                throw Unsupported(next);
            }
        }

        private BqlCondition ParseComparison(Type operand, Type comparison)
        {
            BqlOperand left = ParseOperand(operand);
            if (comparison == typeof(IsNotNull))
            {
                return new ComparisonCondition { Left = left, Kind = ComparisonKind.IsNotNull, Right = Array.Empty<BqlOperand>() };
            }
            Type definition = comparison.IsGenericType ? comparison.GetGenericTypeDefinition() : null;
            ComparisonKind kind;
            if (definition == typeof(Equal<>))
            {
                kind = ComparisonKind.Equal;
            }
            else if (definition == typeof(LessEqual<>))
            {
                kind = ComparisonKind.LessEqual;
            }
            else if (definition == typeof(Between<,>))
            {
                kind = ComparisonKind.Between;
            }
            else if (definition == typeof(In<>))
            {
                kind = ComparisonKind.In;
            }
            else
            {
                // Only Equal, LessEqual, Between, In and IsNotNull are interpreted. Any other
                // comparison, such as NotEqual or Greater, throws NotSupportedException here,
                // while Acumatica supports them.
                throw Unsupported(comparison);
            }
            BqlOperand[] right = comparison.GetGenericArguments().Select(ParseOperand).ToArray();
            return new ComparisonCondition { Left = left, Kind = kind, Right = right };
        }

        private BqlOperand ParseOperand(Type operand)
        {
            Type definition = operand.IsGenericType ? operand.GetGenericTypeDefinition() : null;
            if (definition == typeof(Required<>) || definition == typeof(Optional<>))
            {
                return new ParameterOperand(slots++, definition == typeof(Optional<>), operand.GetGenericArguments()[0]);
            }
            if (definition == typeof(Current<>))
            {
                return new CurrentOperand(operand.GetGenericArguments()[0]);
            }
            if (operand == typeof(P.AsShort) || operand == typeof(P.AsString))
            {
                return new ParameterOperand(slots++, false, null);
            }
            if (typeof(IBqlField).IsAssignableFrom(operand))
            {
                return new FieldOperand(operand);
            }
            if (typeof(IConstantValue).IsAssignableFrom(operand) && !operand.IsAbstract)
            {
                return new ConstantOperand(((IConstantValue)Activator.CreateInstance(operand)).Value);
            }
            throw Unsupported(operand);
        }

        private static NotSupportedException Unsupported(Type type)
        {
            return new NotSupportedException($"The in-memory host does not interpret the BQL element {type}.");
        }
    }
}
