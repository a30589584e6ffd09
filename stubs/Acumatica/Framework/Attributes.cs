// Part of a plain in-memory stand-in for the Acumatica host (framework part), not the real framework.
// Attributes on DAC fields, DAC classes, graph views and action methods. The host acts on the
// stored-field attributes (PXDB*), keys, PXDefault, PXUIField's display name, PXNote, the audit
// fields and the selectors; the others only carry their settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PX.Data
{
    /// <summary>
    /// Empty in this stub, unlike Acumatica, where this base class carries the members that field
    /// attributes override, such as the field name and the CacheAttached handler.
    /// </summary>
    public abstract class PXEventSubscriberAttribute : Attribute
    {
    }

    public abstract class PXDBFieldAttribute : PXEventSubscriberAttribute
    {
        public bool IsKey { get; set; }
    }

    public class PXDBStringAttribute : PXDBFieldAttribute
    {
        public PXDBStringAttribute()
        {
        }

        public PXDBStringAttribute(int length)
        {
            Length = length;
        }

        public int Length { get; }
        public bool IsUnicode { get; set; }
        public string InputMask { get; set; }
    }

    public class PXDBIntAttribute : PXDBFieldAttribute { }
    public class PXDBShortAttribute : PXDBFieldAttribute { }
    public class PXDBBoolAttribute : PXDBFieldAttribute { }
    public class PXDBGuidAttribute : PXDBFieldAttribute { }
    public class PXDBDateAttribute : PXDBFieldAttribute { }
    public class PXDBDateAndTimeAttribute : PXDBFieldAttribute { }

    public class PXDBDecimalAttribute : PXDBFieldAttribute
    {
        public PXDBDecimalAttribute()
        {
        }

        public PXDBDecimalAttribute(int precision)
        {
            Precision = precision;
        }

        public int Precision { get; }
    }

    /// <summary>An integer numbered by the store when the row is inserted.</summary>
    public class PXDBIdentityAttribute : PXDBFieldAttribute { }

    /// <summary>Not stored by the in-memory host.</summary>
    public class PXDBTimestampAttribute : PXDBFieldAttribute { }

    /// <summary>The record's note identifier; a new one is given to each inserted row.</summary>
    public class PXNoteAttribute : PXDBFieldAttribute { }

    public class PXDBCreatedByIDAttribute : PXDBFieldAttribute { }
    public class PXDBCreatedByScreenIDAttribute : PXDBFieldAttribute { }

    public class PXDBCreatedDateTimeAttribute : PXDBFieldAttribute
    {
        public string InputMask { get; set; }
        public string DisplayMask { get; set; }
    }

    public class PXDBLastModifiedByIDAttribute : PXDBFieldAttribute { }
    public class PXDBLastModifiedByScreenIDAttribute : PXDBFieldAttribute { }
    public class PXDBLastModifiedDateTimeAttribute : PXDBFieldAttribute { }

    /// <summary>Stored as plain text in the in-memory host.</summary>
    public class PXRSACryptStringAttribute : PXDBStringAttribute
    {
        public PXRSACryptStringAttribute()
        {
        }

        public PXRSACryptStringAttribute(int length) : base(length)
        {
        }

        public bool IsViewDecrypted { get; set; }
    }

    public class PXStringAttribute : PXEventSubscriberAttribute
    {
        public PXStringAttribute()
        {
        }

        public PXStringAttribute(int length)
        {
            Length = length;
        }

        public int Length { get; }
    }

    public class PXIntAttribute : PXEventSubscriberAttribute { }
    public class PXDateAndTimeAttribute : PXEventSubscriberAttribute { }

    public class PXDefaultAttribute : PXEventSubscriberAttribute
    {
        public PXDefaultAttribute()
        {
        }

        public PXDefaultAttribute(object constant)
        {
            Constant = constant;
        }

        /// <summary>A <c>typeof(Current&lt;X.field&gt;)</c>, a field type, or a <c>Search&lt;...&gt;</c> to take the default from.</summary>
        public PXDefaultAttribute(Type sourceType)
        {
            SourceType = sourceType;
        }

        public PXPersistingCheck PersistingCheck { get; set; } = PXPersistingCheck.NullOrBlank;

        internal object Constant { get; }
        internal Type SourceType { get; }

        public static void SetPersistingCheck<TField>(PXCache cache, object data, PXPersistingCheck check) where TField : IBqlField
        {
            cache.SetPersistingCheck(data, cache.GetField(typeof(TField)), check);
        }

        internal object DefaultFor(PXCache cache, object row)
        {
            if (Constant != null)
            {
                return Constant;
            }
            if (SourceType == null)
            {
                return null;
            }
            Type source = SourceType;
            if (source.IsGenericType && source.GetGenericTypeDefinition() == typeof(Current<>))
            {
                source = source.GetGenericArguments()[0];
            }
            if (typeof(IBqlField).IsAssignableFrom(source))
            {
                FieldOperand field = new FieldOperand(source);
                return EvalContext.ValueOf(cache.Graph.CurrentRowOf(field.Dac), field.Name);
            }
            BqlQuery search = BqlQuery.ForSearch(source);
            EvalContext context = new EvalContext(cache.Graph, null, new[] { row });
            context.Rows = search.Run(cache.Graph, false, null, new[] { row }).FirstOrDefault() ?? Array.Empty<object>();
            return search.SearchField.Eval(context);
        }
    }

    public class PXUIFieldAttribute : PXEventSubscriberAttribute
    {
        public string DisplayName { get; set; }
        public bool Required { get; set; }
        public PXUIVisibility Visibility { get; set; } = PXUIVisibility.Visible;
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public PXCacheRights MapEnableRights { get; set; }

        public static void SetVisible<TField>(PXCache cache, object data, bool isVisible) where TField : IBqlField
        {
            cache.SetUIState(data, cache.GetField(typeof(TField)), isVisible, null);
        }

        public static void SetEnabled<TField>(PXCache cache, object data, bool isEnabled) where TField : IBqlField
        {
            cache.SetUIState(data, cache.GetField(typeof(TField)), null, isEnabled);
        }

        /// <summary>Host hook: whether the field is shown for the row (row-level setting, then cache-level, then the attribute).</summary>
        public static bool GetVisible(PXCache cache, object data, string fieldName)
        {
            return cache.GetUIState(data, fieldName, true) ?? cache.FieldAttributes(fieldName).OfType<PXUIFieldAttribute>().Select(a => (bool?)a.Visible).FirstOrDefault() ?? true;
        }

        /// <summary>Host hook: whether the field is editable for the row (row-level setting, then cache-level, then the attribute).</summary>
        public static bool GetEnabled(PXCache cache, object data, string fieldName)
        {
            return cache.GetUIState(data, fieldName, false) ?? cache.FieldAttributes(fieldName).OfType<PXUIFieldAttribute>().Select(a => (bool?)a.Enabled).FirstOrDefault() ?? true;
        }
    }

    public class PXSelectorAttribute : PXEventSubscriberAttribute
    {
        public PXSelectorAttribute(Type type)
        {
            SearchType = type;
        }

        public PXSelectorAttribute(Type type, params Type[] fieldList)
        {
            SearchType = type;
            FieldList = fieldList;
        }

        public bool Filterable { get; set; }
        public Type DescriptionField { get; set; }
        public Type SubstituteKey { get; set; }

        internal Type SearchType { get; }
        internal Type[] FieldList { get; }

        public static object Select(PXCache cache, object data, string fieldName)
        {
            object value = cache.GetValue(data, fieldName);
            PXSelectorAttribute selector = cache.FieldAttributes(fieldName).OfType<PXSelectorAttribute>().LastOrDefault();
            if (selector == null || value == null)
            {
                return null;
            }
            BqlQuery search = BqlQuery.ForSearch(selector.SearchType);
            IEnumerable<object> candidates = selector is PXCustomSelectorAttribute custom
                ? custom.Records(cache.Graph)
                : search.Run(cache.Graph, false, null, new[] { data }).Select(tuple => tuple[0]);
            EvalContext context = new EvalContext(cache.Graph, null, new[] { data });
            foreach (object candidate in candidates)
            {
                context.Rows = candidate is PXResult result ? result.Items : new[] { candidate };
                if (BqlCompare.AreEqual(search.SearchField.Eval(context), value))
                {
                    return context.RowOf(search.Main);
                }
            }
            return null;
        }
    }

    public class PXFieldVerifyingEventArgs
    {
        internal PXFieldVerifyingEventArgs(object row, object newValue)
        {
            Row = row;
            NewValue = newValue;
        }

        public object Row { get; }
        public object NewValue { get; set; }
    }

    /// <summary>A selector whose rows come from a GetRecords() method of the derived attribute.</summary>
    public class PXCustomSelectorAttribute : PXSelectorAttribute
    {
        protected PXGraph _Graph;

        public PXCustomSelectorAttribute(Type type, params Type[] fieldList) : base(type, fieldList)
        {
        }

        /// <summary>
        /// In this stub the handler has an empty body and accepts any value. In Acumatica, a
        /// selector's FieldVerifying rejects a value that is not among its records.
        /// </summary>
        public virtual void FieldVerifying(PXCache sender, PXFieldVerifyingEventArgs e)
        {
        }

        /// <summary>Host hook: the choices of the custom selector on the field, for the given graph.</summary>
        public static List<object> ListRecords(PXGraph graph, Type dacType, string fieldName)
        {
            PXCustomSelectorAttribute selector = graph.GetCache(dacType).FieldAttributes(fieldName).OfType<PXCustomSelectorAttribute>().LastOrDefault();
            return selector == null ? new List<object>() : selector.Records(graph);
        }

        internal List<object> Records(PXGraph graph)
        {
            _Graph = graph;
            MethodInfo getRecords = null;
            for (Type t = GetType(); t != null && getRecords == null; t = t.BaseType)
            {
                getRecords = t.GetMethod("GetRecords", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            if (getRecords == null)
            {
                return new List<object>();
            }
            IEnumerable records = (IEnumerable)PXGraph.InvokeUnwrapped(getRecords, this, Array.Empty<object>());
            return records == null ? new List<object>() : records.Cast<object>().Where(r => r != null).ToList();
        }
    }

    public class PXStringListAttribute : PXEventSubscriberAttribute
    {
        public PXStringListAttribute(string[] allowedValues, string[] allowedLabels)
        {
            AllowedValues = allowedValues;
            AllowedLabels = allowedLabels;
        }

        public PXStringListAttribute(params Tuple<string, string>[] valuesToLabels)
        {
            AllowedValues = valuesToLabels.Select(p => p.Item1).ToArray();
            AllowedLabels = valuesToLabels.Select(p => p.Item2).ToArray();
        }

        internal string[] AllowedValues { get; }
        internal string[] AllowedLabels { get; }

        protected static Tuple<string, string> Pair(string value, string label)
        {
            return Tuple.Create(value, label);
        }
    }

    /// <summary>Inert: the formula is not evaluated.</summary>
    public class PXFormulaAttribute : PXEventSubscriberAttribute
    {
        public PXFormulaAttribute(Type formulaType)
        {
            FormulaType = formulaType;
        }

        internal Type FormulaType { get; }
    }

    public class PXHiddenAttribute : Attribute { }

    public class PXCacheNameAttribute : Attribute
    {
        public PXCacheNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class PXPrimaryGraphAttribute : Attribute
    {
        public PXPrimaryGraphAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }

    public class PXViewNameAttribute : Attribute
    {
        public PXViewNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class PXFilterableAttribute : Attribute { }

    /// <summary>The view's DAC has no table; its rows come only from the view delegate or the cache.</summary>
    public class PXVirtualDACAttribute : Attribute { }

    public class PXButtonAttribute : Attribute
    {
        public PXConfirmationType ConfirmationType { get; set; }
        public string ConfirmationMessage { get; set; }
    }

    /// <summary>On a CacheAttached method: append its attributes to the field's instead of replacing them.</summary>
    public class PXMergeAttributesAttribute : Attribute
    {
        public MergeMethod Method { get; set; }
    }
}
