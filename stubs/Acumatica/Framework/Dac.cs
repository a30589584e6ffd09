// Part of a plain in-memory stand-in for the Acumatica host (framework part), not the real framework.
// Data access classes (DACs): the base types, cache extensions attached to rows, the field
// metadata read from attributes, and the two framework DACs AccessInfo and Note.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace PX.Data
{
    public interface IBqlTable
    {
    }

    public abstract class PXBqlTable : IBqlTable
    {
        internal Dictionary<Type, PXCacheExtension> Extensions;
    }

    public abstract class PXCacheExtension
    {
    }

    public abstract class PXCacheExtension<Table> : PXCacheExtension where Table : IBqlTable
    {
    }

    public static class PXCacheEx
    {
        private static readonly ConditionalWeakTable<object, Dictionary<Type, PXCacheExtension>> OtherRows =
            new ConditionalWeakTable<object, Dictionary<Type, PXCacheExtension>>();

        public static TExtension GetExtension<TExtension>(this IBqlTable item) where TExtension : PXCacheExtension
        {
            return (TExtension)GetExtension(item, typeof(TExtension), true);
        }

        internal static PXCacheExtension GetExtension(object row, Type extensionType, bool create)
        {
            if (row == null)
            {
                return null;
            }
            Dictionary<Type, PXCacheExtension> extensions = ExtensionsOf(row, create);
            if (extensions == null)
            {
                return null;
            }
            if (!extensions.TryGetValue(extensionType, out PXCacheExtension extension) && create)
            {
                extension = (PXCacheExtension)Activator.CreateInstance(extensionType, true);
                extensions[extensionType] = extension;
            }
            return extension;
        }

        private static Dictionary<Type, PXCacheExtension> ExtensionsOf(object row, bool create)
        {
            if (row is PXBqlTable table)
            {
                if (table.Extensions == null && create)
                {
                    table.Extensions = new Dictionary<Type, PXCacheExtension>();
                }
                return table.Extensions;
            }
            if (create)
            {
                return OtherRows.GetValue(row, _ => new Dictionary<Type, PXCacheExtension>());
            }
            return OtherRows.TryGetValue(row, out Dictionary<Type, PXCacheExtension> found) ? found : null;
        }
    }

    internal sealed class DacField
    {
        public string Name;
        public PropertyInfo Property;
        public Type ExtensionType;
        public Attribute[] Attributes;
        public bool IsStored;
        public bool IsKey;
        public bool IsIdentity;

        public Type ValueType => Property.PropertyType;

        public string DisplayName =>
            Attributes.OfType<PXUIFieldAttribute>().Select(a => a.DisplayName).FirstOrDefault(n => !string.IsNullOrEmpty(n)) ?? Name;

        public bool Has<TAttribute>() where TAttribute : Attribute => Attributes.OfType<TAttribute>().Any();

        public object GetValue(object row)
        {
            object target = ExtensionType == null ? row : PXCacheEx.GetExtension(row, ExtensionType, false);
            return target == null ? null : Property.GetValue(target);
        }

        public void SetValue(object row, object value)
        {
            object target = ExtensionType == null ? row : PXCacheEx.GetExtension(row, ExtensionType, true);
            Property.SetValue(target, ValueConvert.To(Property.PropertyType, value));
        }
    }

    /// <summary>Field metadata of a DAC type, in declaration order (base class first, extension fields last).</summary>
    internal sealed class DacInfo
    {
        private static ConcurrentDictionary<Type, DacInfo> infos = new ConcurrentDictionary<Type, DacInfo>();

        private readonly Dictionary<string, DacField> byName = new Dictionary<string, DacField>(StringComparer.OrdinalIgnoreCase);

        public Type Type { get; }
        public Type TableType { get; }
        public List<DacField> Fields { get; } = new List<DacField>();
        public List<DacField> Keys { get; }
        public bool IsStored { get; }
        public string DisplayName { get; }

        private DacInfo(Type type)
        {
            Type = type;
            TableType = RootTable(type);
            foreach (PropertyInfo property in OrderedProperties(type))
            {
                Add(property, null);
            }
            foreach (Type extension in PXTypeRegistry.CacheExtensionsFor(type))
            {
                foreach (PropertyInfo property in OrderedProperties(extension))
                {
                    if (!byName.ContainsKey(property.Name))
                    {
                        Add(property, extension);
                    }
                }
            }
            if (!Fields.Any(f => f.IsKey))
            {
                // Without declared keys, an identity field identifies the row.
                Fields.Where(f => f.IsIdentity).ToList().ForEach(f => f.IsKey = true);
            }
            Keys = Fields.Where(f => f.IsKey).ToList();
            IsStored = Fields.Any(f => f.IsStored);
            DisplayName = type.GetCustomAttribute<PXCacheNameAttribute>()?.Name ?? type.Name;
        }

        public static DacInfo Get(Type type) => infos.GetOrAdd(type, t => new DacInfo(t));

        public static void Reset() => infos = new ConcurrentDictionary<Type, DacInfo>();

        public DacField Find(string name) => name != null && byName.TryGetValue(name, out DacField field) ? field : null;

        public object CreateInstance() => Activator.CreateInstance(Type, true);

        /// <summary>The DAC type whose rows the field class (a nested BQL field) belongs to.</summary>
        public static Type DacOfField(Type bqlField)
        {
            Type declaring = bqlField.DeclaringType;
            if (declaring != null && typeof(PXCacheExtension).IsAssignableFrom(declaring))
            {
                return PXTypeRegistry.ExtendedType(declaring, typeof(PXCacheExtension<>));
            }
            return declaring;
        }

        /// <summary>Derived DACs share the table of the first class below PXBqlTable.</summary>
        private static Type RootTable(Type type)
        {
            Type root = type;
            while (root.BaseType != null && root.BaseType != typeof(PXBqlTable) && root.BaseType != typeof(object)
                && typeof(IBqlTable).IsAssignableFrom(root.BaseType) && !root.BaseType.IsAbstract)
            {
                root = root.BaseType;
            }
            return root;
        }

        private void Add(PropertyInfo property, Type extension)
        {
            Attribute[] attributes = Attribute.GetCustomAttributes(property, true);
            DacField field = new DacField
            {
                Name = property.Name,
                Property = property,
                ExtensionType = extension,
                Attributes = attributes,
                IsStored = attributes.OfType<PXDBFieldAttribute>().Any(a => !(a is PXDBTimestampAttribute)),
                IsIdentity = attributes.OfType<PXDBIdentityAttribute>().Any(),
            };
            field.IsKey = attributes.OfType<PXDBFieldAttribute>().Any(a => a.IsKey);
            Fields.Add(field);
            byName[field.Name] = field;
        }

        private static List<PropertyInfo> OrderedProperties(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && !IsFrameworkBase(t); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            List<PropertyInfo> result = new List<PropertyInfo>();
            Dictionary<string, int> positions = new Dictionary<string, int>();
            foreach (Type t in chain)
            {
                foreach (PropertyInfo property in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).OrderBy(p => p.MetadataToken))
                {
                    if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0
                        || property.GetGetMethod() == null || property.GetSetMethod() == null)
                    {
                        continue;
                    }
                    if (positions.TryGetValue(property.Name, out int position))
                    {
                        result[position] = property;
                    }
                    else
                    {
                        positions[property.Name] = result.Count;
                        result.Add(property);
                    }
                }
            }
            return result;
        }

        private static bool IsFrameworkBase(Type type)
        {
            return type == typeof(object) || type == typeof(PXBqlTable) || type == typeof(PXCacheExtension)
                || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(PXCacheExtension<>);
        }
    }

    /// <summary>
    /// This stub AccessInfo declares only UserName and BusinessDate, while the real Acumatica
    /// AccessInfo carries many more session fields, such as UserID and BranchID, so code that reads
    /// those has no column here.
    /// </summary>
    [Serializable]
    [PXHidden]
    public class AccessInfo : PXBqlTable, IBqlTable
    {
        public abstract class userName : PX.Data.BQL.BqlString.Field<userName> { }
        [PXString(64)]
        [PXUIField(DisplayName = "User")]
        public virtual string UserName { get; set; }

        public abstract class businessDate : PX.Data.BQL.BqlDateTime.Field<businessDate> { }
        [PXDateAndTime]
        [PXUIField(DisplayName = "Business Date")]
        public virtual DateTime? BusinessDate { get; set; }
    }

    /// <summary>
    /// This stub Note declares only NoteID and NoteText, while the real Acumatica Note DAC has
    /// further columns, such as EntityType and GraphType.
    /// </summary>
    [Serializable]
    [PXCacheName("Note")]
    public class Note : PXBqlTable, IBqlTable
    {
        public abstract class noteID : PX.Data.BQL.BqlGuid.Field<noteID> { }
        [PXDBGuid(IsKey = true)]
        public virtual Guid? NoteID { get; set; }

        public abstract class noteText : PX.Data.BQL.BqlString.Field<noteText> { }
        [PXDBString(IsUnicode = true)]
        [PXUIField(DisplayName = "Note")]
        public virtual string NoteText { get; set; }
    }
}
