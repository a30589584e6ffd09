// Part of a plain in-memory stand-in for the Acumatica host (framework part), not the real framework.
// Graphs and graph extensions: creating the view and action members, attaching the active
// extensions, binding the `_` event handlers and the CacheAttached attribute changes by naming
// convention, and saving all caches through the shared store.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace PX.Data
{
    /// <summary>
    /// Only these seven event kinds are ever bound and raised in this stub; Acumatica also raises
    /// events such as RowInserting, RowInserted, FieldVerifying and RowPersisted, and their
    /// handlers are never called here.
    /// </summary>
    internal enum EventKind { FieldDefaulting, FieldSelecting, FieldUpdated, RowSelected, RowPersisting, RowDeleting, RowUpdated }

    public class PXGraph
    {
        internal sealed class Handler
        {
            public object Target;
            public MethodInfo Method;
            public Type ArgType;
            public bool FromExtension;

            public void Invoke(object args) => InvokeUnwrapped(Method, Target, new[] { args });
        }

        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly ConcurrentDictionary<(Type, string, bool), MethodInfo> NamedMethods = new ConcurrentDictionary<(Type, string, bool), MethodInfo>();

        private readonly Dictionary<Type, PXCache> caches = new Dictionary<Type, PXCache>();
        private readonly List<PXGraphExtension> extensions = new List<PXGraphExtension>();
        private readonly List<PXSelectBase> views = new List<PXSelectBase>();
        private readonly Dictionary<(Type, EventKind, string), List<Handler>> handlers = new Dictionary<(Type, EventKind, string), List<Handler>>();
        private readonly Dictionary<(Type, string), (bool Append, Attribute[] Attributes)> cacheAttached = new Dictionary<(Type, string), (bool, Attribute[])>();

        public PXGraph()
        {
            // Accessinfo is filled from the static PXHostSettings, not from the signed-in user and
            // company as in Acumatica.
            Accessinfo = new AccessInfo
            {
                UserName = PXHostSettings.UserName,
                BusinessDate = PXHostSettings.BusinessDate ?? DateTime.Today,
            };
            Actions = new PXActionCollection(this);
            CreateMembers(this, GetType());
            BindHandlers(this, GetType(), false);
        }

        public AccessInfo Accessinfo { get; }

        public PXActionCollection Actions { get; }

        public byte[] TimeStamp { get; private set; }

        public static T CreateInstance<T>() where T : PXGraph, new()
        {
            T graph = new T();
            graph.AttachExtensions();
            graph.Load();
            return graph;
        }

        public T GetExtension<T>() where T : PXGraphExtension
        {
            return extensions.OfType<T>().FirstOrDefault();
        }

        public void SelectTimeStamp()
        {
            TimeStamp = BitConverter.GetBytes(PXDatabaseStore.Version);
        }

        public virtual void Load()
        {
        }

        public virtual void Unload()
        {
        }

        public virtual void Clear()
        {
            foreach (PXCache cache in caches.Values)
            {
                cache.Clear();
            }
        }

        /// <summary>
        /// Saves the inserted, updated and deleted rows of all caches. RowPersisting handlers and
        /// the required-field checks run for every row first; an exception there saves nothing.
        /// </summary>
        public virtual void Persist()
        {
            List<PXCache.PendingWrite> writes = caches.Values.ToList().SelectMany(c => c.PreparePersist()).ToList();
            if (writes.Count == 0)
            {
                return;
            }
            foreach (PXCache.PendingWrite write in writes)
            {
                write.Cache.BuildChange(write);
            }
            List<long> inserted = PXDatabaseStore.Apply(writes.Select(w => w.Change).ToList());
            int next = 0;
            foreach (PXCache.PendingWrite write in writes)
            {
                write.Cache.CompletePersist(write, write.Operation == PXDBOperation.Insert ? inserted[next++] : write.Entry.Rid);
            }
            SelectTimeStamp();
        }

        internal PXCache GetCache(Type dacType)
        {
            if (!caches.TryGetValue(dacType, out PXCache cache))
            {
                cache = new PXCache(this, dacType);
                caches[dacType] = cache;
            }
            return cache;
        }

        /// <summary>The Current row of a DAC without raising RowSelected (a cache of a derived DAC counts too).</summary>
        internal object CurrentRowOf(Type dacType)
        {
            object row = GetCache(dacType).CurrentRow;
            if (row != null)
            {
                return row;
            }
            return caches.Values.Where(c => c.ItemType != dacType && dacType.IsAssignableFrom(c.ItemType)).Select(c => c.CurrentRow).FirstOrDefault(r => r != null);
        }

        internal bool HasHandlers(Type dacType, EventKind kind, string fieldName)
        {
            return handlers.ContainsKey((dacType, kind, fieldName?.ToLowerInvariant()));
        }

        /// <summary>
        /// Handlers in calling order: for the "-ing" events the extensions' handlers run before the
        /// graph's, for the "-ed" events after them.
        /// </summary>
        internal IReadOnlyList<Handler> HandlersFor(Type dacType, EventKind kind, string fieldName)
        {
            if (!handlers.TryGetValue((dacType, kind, fieldName?.ToLowerInvariant()), out List<Handler> list))
            {
                return Array.Empty<Handler>();
            }
            bool extensionsFirst = kind == EventKind.FieldDefaulting || kind == EventKind.FieldSelecting
                || kind == EventKind.RowPersisting || kind == EventKind.RowDeleting;
            return list.OrderBy(h => h.FromExtension == extensionsFirst ? 0 : 1).ToList();
        }

        /// <summary>The field's attributes for this graph: the DAC's, with the CacheAttached ones appended or in their place.</summary>
        internal Attribute[] FieldAttributes(Type dacType, DacField field)
        {
            if (cacheAttached.TryGetValue((dacType, field.Name.ToLowerInvariant()), out (bool Append, Attribute[] Attributes) attached))
            {
                return attached.Append ? field.Attributes.Concat(attached.Attributes).ToArray() : attached.Attributes;
            }
            return field.Attributes;
        }

        internal IEnumerable<object> Owners => new object[] { this }.Concat(extensions);

        /// <summary>A view delegate: a method named like the view, without parameters, returning IEnumerable.</summary>
        internal (object Target, MethodInfo Method) FindViewDelegate(string viewName)
        {
            return FindMethod(viewName, false);
        }

        /// <summary>An action handler: a method named like the action whose first parameter is a PXAdapter.</summary>
        internal (object Target, MethodInfo Method) FindActionHandler(string actionName)
        {
            return FindMethod(actionName, true);
        }

        private (object Target, MethodInfo Method) FindMethod(string name, bool actionHandler)
        {
            foreach (object owner in Owners.Reverse())
            {
                MethodInfo method = NamedMethods.GetOrAdd((owner.GetType(), name, actionHandler), key => AllMethods(key.Item1).FirstOrDefault(m =>
                    string.Equals(m.Name, key.Item2, StringComparison.OrdinalIgnoreCase)
                    && (key.Item3
                        ? m.GetParameters().Length >= 1 && m.GetParameters()[0].ParameterType == typeof(PXAdapter)
                        : m.GetParameters().Length == 0 && typeof(IEnumerable).IsAssignableFrom(m.ReturnType))));
                if (method != null)
                {
                    return (owner, method);
                }
            }
            return (null, null);
        }

        internal static object InvokeUnwrapped(MethodInfo method, object target, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        internal void AttachExtensions()
        {
            List<PXGraphExtension> attached = new List<PXGraphExtension>();
            foreach (Type extensionType in PXTypeRegistry.GraphExtensionsFor(GetType()))
            {
                PXGraphExtension extension = (PXGraphExtension)Activator.CreateInstance(extensionType, true);
                extension.SetBase(this);
                extensions.Add(extension);
                CreateMembers(extension, extensionType);
                BindHandlers(extension, extensionType, true);
                attached.Add(extension);
            }
            foreach (PXGraphExtension extension in attached)
            {
                extension.Initialize();
            }
        }

        /// <summary>Creates the view and action fields of the graph or extension that are still null.</summary>
        private void CreateMembers(object owner, Type ownerType)
        {
            foreach (FieldInfo field in AllFields(ownerType))
            {
                bool isView = typeof(PXSelectBase).IsAssignableFrom(field.FieldType);
                bool isAction = typeof(PXAction).IsAssignableFrom(field.FieldType);
                if (!isView && !isAction || field.FieldType.IsAbstract || field.FieldType.ContainsGenericParameters || field.GetValue(owner) != null)
                {
                    continue;
                }
                object member = Activator.CreateInstance(field.FieldType, true);
                if (member is PXSelectBase view)
                {
                    view.Attach(this, field.Name);
                    views.Add(view);
                }
                else
                {
                    PXAction action = (PXAction)member;
                    action.Attach(this, field.Name);
                    Actions.Add(field.Name, action);
                }
                field.SetValue(owner, member);
            }
        }

        private void BindHandlers(object owner, Type ownerType, bool fromExtension)
        {
            foreach (MethodInfo method in AllMethods(ownerType))
            {
                ParameterInfo[] parameters = method.GetParameters();
                // Only a `_` method with a single parameter is bound as an event handler;
                // Acumatica also binds handlers named by convention, such as
                // DAC_RowSelected(PXCache, args), and this stub skips those.
                if (method.Name == "_" && parameters.Length == 1)
                {
                    BindEventHandler(owner, method, parameters[0].ParameterType, fromExtension);
                }
                else if (method.Name.EndsWith("_CacheAttached", StringComparison.Ordinal) && parameters.Length == 1 && parameters[0].ParameterType == typeof(PXCache))
                {
                    BindCacheAttached(method);
                }
            }
        }

        private void BindEventHandler(object owner, MethodInfo method, Type argType, bool fromExtension)
        {
            if (!argType.IsGenericType || argType.DeclaringType != typeof(Events))
            {
                return;
            }
            Type definition = argType.GetGenericTypeDefinition();
            Type[] args = argType.GetGenericArguments();
            EventKind kind;
            Type dac = args[0];
            Type field = null;
            if (definition == typeof(Events.FieldDefaulting<,>)) { kind = EventKind.FieldDefaulting; field = args[1]; }
            else if (definition == typeof(Events.FieldSelecting<,>)) { kind = EventKind.FieldSelecting; field = args[1]; }
            else if (definition == typeof(Events.FieldUpdated<,>)) { kind = EventKind.FieldUpdated; field = args[1]; }
            else if (definition == typeof(Events.FieldUpdated<>)) { kind = EventKind.FieldUpdated; field = args[0]; dac = DacInfo.DacOfField(field); }
            else if (definition == typeof(Events.RowSelected<>)) { kind = EventKind.RowSelected; }
            else if (definition == typeof(Events.RowPersisting<>)) { kind = EventKind.RowPersisting; }
            else if (definition == typeof(Events.RowDeleting<>)) { kind = EventKind.RowDeleting; }
            else if (definition == typeof(Events.RowUpdated<>)) { kind = EventKind.RowUpdated; }
            else { return; }
            string fieldName = null;
            if (field != null)
            {
                // The field is matched by its class name on the handler's DAC; a field the DAC does not have never fires.
                fieldName = DacInfo.Get(dac).Find(field.Name)?.Name;
                if (fieldName == null)
                {
                    return;
                }
            }
            (Type, EventKind, string) key = (dac, kind, fieldName?.ToLowerInvariant());
            if (!handlers.TryGetValue(key, out List<Handler> list))
            {
                list = new List<Handler>();
                handlers[key] = list;
            }
            list.Add(new Handler { Target = owner, Method = method, ArgType = argType, FromExtension = fromExtension });
        }

        /// <summary>A <c>DAC_Field_CacheAttached(PXCache)</c> method changes that field's attributes for this graph.</summary>
        private void BindCacheAttached(MethodInfo method)
        {
            string[] parts = method.Name.Split('_');
            if (parts.Length != 3)
            {
                return;
            }
            Type dac = PXTypeRegistry.FindDac(parts[0]);
            DacField field = dac == null ? null : DacInfo.Get(dac).Find(parts[1]);
            if (field == null)
            {
                return;
            }
            Attribute[] attributes = method.GetCustomAttributes(true).OfType<Attribute>().ToArray();
            // Any PXMergeAttributes means append here, whatever its merge method. Only
            // event-subscriber attributes are kept, so PXRemoveBaseAttribute and
            // PXCustomizeBaseAttribute have no effect. In Acumatica the merge method can also
            // replace or merge, and those two attributes change the base attributes.
            bool append = attributes.OfType<PXMergeAttributesAttribute>().Any();
            Attribute[] fieldAttributes = attributes.Where(a => a is PXEventSubscriberAttribute).ToArray();
            cacheAttached[(dac, field.Name.ToLowerInvariant())] = (append, fieldAttributes);
        }

        private static IEnumerable<FieldInfo> AllFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(PXGraph) && t != typeof(PXGraphExtension); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            return chain.SelectMany(t => t.GetFields(Members).OrderBy(f => f.MetadataToken));
        }

        /// <summary>Instance methods of the type and its bases; an override hides the method it overrides.</summary>
        private static IEnumerable<MethodInfo> AllMethods(Type type)
        {
            HashSet<(Module, int)> overridden = new HashSet<(Module, int)>();
            List<MethodInfo> result = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(PXGraph) && t != typeof(PXGraphExtension) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(Members))
                {
                    MethodInfo baseDefinition = method.GetBaseDefinition();
                    if (!overridden.Add((baseDefinition.Module, baseDefinition.MetadataToken)))
                    {
                        continue;
                    }
                    result.Add(method);
                }
            }
            return result;
        }

        internal static IEnumerable<FieldInfo> ViewFields(Type graphType)
        {
            return AllFields(graphType).Where(f => typeof(PXSelectBase).IsAssignableFrom(f.FieldType));
        }
    }

    public abstract class PXGraph<TGraph> : PXGraph where TGraph : PXGraph, new()
    {
    }

    public abstract class PXGraph<TGraph, TPrimary> : PXGraph<TGraph>
        where TGraph : PXGraph, new()
        where TPrimary : class, IBqlTable, new()
    {
    }

    public abstract class PXGraphExtension
    {
        internal abstract void SetBase(PXGraph graph);

        public virtual void Initialize()
        {
        }
    }

    public abstract class PXGraphExtension<TGraph> : PXGraphExtension where TGraph : PXGraph
    {
        public TGraph Base { get; private set; }

        internal override void SetBase(PXGraph graph)
        {
            Base = (TGraph)graph;
        }
    }
}
