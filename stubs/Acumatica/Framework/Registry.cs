// Part of a plain in-memory stand-in for the Acumatica host (framework part), not the real framework.
// Finds the types the host works with (DACs, cache extensions, graph extensions) in the loaded
// assemblies that reference this one, and converts stored values to property types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;

namespace PX.Data
{
    /// <summary>
    /// Finds every type in the loaded assemblies that are this one or reference it by name, and
    /// caches that list until another such assembly loads; such a load also resets DacInfo. Before
    /// the first scan, DLLs in the application base directory that are not yet loaded and whose
    /// metadata references this assembly are loaded, and this happens only once per process. Cache
    /// and graph extensions are matched by the first generic argument of their
    /// PXCacheExtension&lt;&gt; or PXGraphExtension&lt;&gt; base. A static parameterless IsActive
    /// method returning bool can switch an extension off. Matches from this assembly come first,
    /// then the rest sorted by full name. ValueConvert parses strings into Guid, round-trip
    /// invariant DateTime, base64 byte arrays and enums, and otherwise uses Convert.ChangeType.
    /// </summary>
    internal static class PXTypeRegistry
    {
        private static readonly object Sync = new object();
        private static bool baseDirectoryLoaded;
        private static List<Type> types;

        static PXTypeRegistry()
        {
            AppDomain.CurrentDomain.AssemblyLoad += (sender, e) =>
            {
                if (IsRelevant(e.LoadedAssembly))
                {
                    lock (Sync)
                    {
                        types = null;
                    }
                    DacInfo.Reset();
                }
            };
        }

        public static IReadOnlyList<Type> Types
        {
            get
            {
                EnsureBaseDirectoryLoaded();
                lock (Sync)
                {
                    if (types != null)
                    {
                        return types;
                    }
                }
                List<Type> found = new List<Type>();
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(IsRelevant).OrderBy(a => a.FullName, StringComparer.Ordinal))
                {
                    found.AddRange(LoadableTypes(assembly));
                }
                lock (Sync)
                {
                    types = found;
                }
                return found;
            }
        }

        public static IEnumerable<Type> DacTypes =>
            Types.Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(IBqlTable).IsAssignableFrom(t));

        public static IEnumerable<Type> CacheExtensionsFor(Type dacType)
        {
            return Types
                .Where(t => t.IsClass && !t.IsAbstract && typeof(PXCacheExtension).IsAssignableFrom(t))
                .Where(t => ExtendedType(t, typeof(PXCacheExtension<>)) is Type target && target.IsAssignableFrom(dacType))
                .Where(IsActive)
                .OrderBy(t => t.Assembly == typeof(PXTypeRegistry).Assembly ? 0 : 1)
                .ThenBy(t => t.FullName, StringComparer.Ordinal);
        }

        public static IEnumerable<Type> GraphExtensionsFor(Type graphType)
        {
            return Types
                .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && typeof(PXGraphExtension).IsAssignableFrom(t))
                .Where(t => ExtendedType(t, typeof(PXGraphExtension<>)) is Type target && target.IsAssignableFrom(graphType))
                .Where(IsActive)
                .OrderBy(t => t.Assembly == typeof(PXTypeRegistry).Assembly ? 0 : 1)
                .ThenBy(t => t.FullName, StringComparer.Ordinal);
        }

        public static Type FindDac(string shortName)
        {
            return DacTypes.FirstOrDefault(t => t.Name == shortName);
        }

        public static Type ExtendedType(Type type, Type genericBase)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == genericBase)
                {
                    return t.GetGenericArguments()[0];
                }
            }
            return null;
        }

        private static bool IsActive(Type type)
        {
            MethodInfo isActive = type.GetMethod("IsActive", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static, null, Type.EmptyTypes, null);
            if (isActive == null || isActive.ReturnType != typeof(bool))
            {
                return true;
            }
            return (bool)isActive.Invoke(null, null);
        }

        private static bool IsRelevant(Assembly assembly)
        {
            if (assembly == typeof(PXTypeRegistry).Assembly)
            {
                return true;
            }
            if (assembly.IsDynamic)
            {
                return false;
            }
            string ownName = typeof(PXTypeRegistry).Assembly.GetName().Name;
            return assembly.GetReferencedAssemblies().Any(r => r.Name == ownName);
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// Loads the assemblies next to the application that reference this one, so that graph and
        /// cache extensions of the add-on are found before the add-on assembly was touched.
        /// </summary>
        private static void EnsureBaseDirectoryLoaded()
        {
            lock (Sync)
            {
                if (baseDirectoryLoaded)
                {
                    return;
                }
                baseDirectoryLoaded = true;
            }
            string ownName = typeof(PXTypeRegistry).Assembly.GetName().Name;
            HashSet<string> loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name), StringComparer.OrdinalIgnoreCase);
            string directory = AppContext.BaseDirectory;
            if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
            {
                return;
            }
            foreach (string path in Directory.GetFiles(directory, "*.dll"))
            {
                try
                {
                    if (loaded.Contains(Path.GetFileNameWithoutExtension(path)) || !ReferencesAssembly(path, ownName))
                    {
                        continue;
                    }
                    Assembly.Load(AssemblyName.GetAssemblyName(path));
                }
                catch (Exception)
                {
                    // Not a loadable .NET assembly; it cannot hold extensions.
                }
            }
        }

        private static bool ReferencesAssembly(string path, string name)
        {
            using (FileStream stream = File.OpenRead(path))
            using (PEReader reader = new PEReader(stream))
            {
                if (!reader.HasMetadata)
                {
                    return false;
                }
                MetadataReader metadata = reader.GetMetadataReader();
                foreach (AssemblyReferenceHandle handle in metadata.AssemblyReferences)
                {
                    if (metadata.GetString(metadata.GetAssemblyReference(handle).Name) == name)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }

    internal static class ValueConvert
    {
        public static object To(Type target, object value)
        {
            if (value == null || target == typeof(object))
            {
                return value;
            }
            Type type = Nullable.GetUnderlyingType(target) ?? target;
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type == typeof(Guid))
            {
                return value is string guidText ? Guid.Parse(guidText) : (Guid)value;
            }
            if (type == typeof(DateTime) && value is string dateText)
            {
                return DateTime.Parse(dateText, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
            if (type == typeof(byte[]) && value is string base64)
            {
                return Convert.FromBase64String(base64);
            }
            if (type == typeof(string))
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (type.IsEnum)
            {
                return value is string enumText ? Enum.Parse(type, enumText) : Enum.ToObject(type, value);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
