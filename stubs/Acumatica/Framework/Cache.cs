// Part of a plain in-memory stand-in for the Acumatica host (framework part), not the real framework.
// PXCache: the rows of one DAC type inside one graph (inserted, updated, deleted and read ones),
// the shared Current row, field events, per-row UI state and errors, and the two steps of a save.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PX.Data
{
    public class PXCache
    {
        internal sealed class Entry
        {
            public object Row;
            public PXEntryStatus Status;
            public long Rid;
            public PXDatabaseStore.StoredRow Stored;
            public Dictionary<string, object> Last;
        }

        internal sealed class PendingWrite
        {
            public PXCache Cache;
            public Entry Entry;
            public PXDBOperation Operation;
            public PXDatabaseStore.Change Change;
        }

        /// <summary>Values kept per row and field; the null row stands for "every row of the cache".</summary>
        private sealed class RowFieldMap<T>
        {
            private static readonly object AllRows = new object();
            private readonly Dictionary<object, Dictionary<string, T>> values = new Dictionary<object, Dictionary<string, T>>(ReferenceEqualityComparer.Instance);

            public void Set(object row, string field, T value)
            {
                if (!values.TryGetValue(row ?? AllRows, out Dictionary<string, T> fields))
                {
                    fields = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);
                    values[row ?? AllRows] = fields;
                }
                fields[field] = value;
            }

            public void Remove(object row, string field)
            {
                if (values.TryGetValue(row ?? AllRows, out Dictionary<string, T> fields))
                {
                    fields.Remove(field);
                }
            }

            public bool TryGet(object row, string field, out T value)
            {
                value = default;
                return values.TryGetValue(row ?? AllRows, out Dictionary<string, T> fields) && fields.TryGetValue(field, out value);
            }

            public void Clear() => values.Clear();
        }

        private readonly List<Entry> entries = new List<Entry>();
        private readonly Dictionary<object, Entry> byRow = new Dictionary<object, Entry>(ReferenceEqualityComparer.Instance);
        private readonly Dictionary<long, Entry> byRid = new Dictionary<long, Entry>();
        private readonly Dictionary<string, Attribute[]> attributes = new Dictionary<string, Attribute[]>(StringComparer.OrdinalIgnoreCase);
        private readonly RowFieldMap<Exception> errors = new RowFieldMap<Exception>();
        private readonly RowFieldMap<bool> visible = new RowFieldMap<bool>();
        private readonly RowFieldMap<bool> enabled = new RowFieldMap<bool>();
        private readonly RowFieldMap<PXPersistingCheck> persistingChecks = new RowFieldMap<PXPersistingCheck>();
        private object current;
        private bool raisingRowSelected;

        internal PXCache(PXGraph graph, Type itemType)
        {
            Graph = graph;
            ItemType = itemType;
            Info = DacInfo.Get(itemType);
        }

        internal PXGraph Graph { get; }
        internal Type ItemType { get; }
        internal DacInfo Info { get; }

        /// <summary>The cache of a PXFilter: its rows are never saved.</summary>
        internal bool IsFilter { get; set; }

        /// <summary>The current row of this DAC in the graph, shared by all its views. Reading it raises RowSelected.</summary>
        public object Current
        {
            get
            {
                object row = CurrentRow;
                if (row != null)
                {
                    RaiseRowSelected(row);
                }
                return row;
            }
            set => current = value;
        }

        internal object CurrentRow => current ?? (ItemType == typeof(AccessInfo) ? Graph.Accessinfo : null);

        public object Insert()
        {
            return InsertRow(null);
        }

        /// <summary>
        /// Builds a new row field by field in declaration order: a value the caller supplied is
        /// copied, and a null field is defaulted (identity, FieldDefaulting handlers, then the
        /// default attributes) while the fields declared after it are still empty.
        /// </summary>
        internal object InsertRow(object source)
        {
            // Of the insert events, only FieldDefaulting handlers run here. Acumatica also raises
            // RowInserting, FieldUpdating, FieldVerifying, FieldUpdated and RowInserted during an
            // insert, so none of those handlers can cancel or react to an insert made through this
            // stub.
            object row = Info.CreateInstance();
            foreach (DacField field in Info.Fields)
            {
                object value = source == null ? null : ValueFrom(source, field);
                if (value == null)
                {
                    value = DefaultValue(row, field);
                }
                if (value != null)
                {
                    field.SetValue(row, value);
                }
            }
            Entry existing = FindByKeys(row, true);
            if (existing != null && existing.Status != PXEntryStatus.Deleted)
            {
                return null;
            }
            if (existing != null)
            {
                byRow.Remove(existing.Row);
                existing.Row = row;
                existing.Status = PXEntryStatus.Updated;
                existing.Last = Snapshot(row);
                byRow[row] = existing;
            }
            else
            {
                Add(new Entry { Row = row, Status = PXEntryStatus.Inserted, Last = Snapshot(row) });
            }
            current = row;
            return row;
        }

        /// <summary>Applies the row's values to the cached row with the same keys (or inserts it), raising FieldUpdated and RowUpdated.</summary>
        public object Update(object data)
        {
            if (data == null)
            {
                return null;
            }
            // No RowUpdating, FieldUpdating or FieldVerifying handlers run in this stub, so
            // nothing can cancel or reject an update. Acumatica's Update raises all three before
            // FieldUpdated and RowUpdated.
            Entry entry = Locate(data, true);
            if (entry == null)
            {
                return InsertRow(data);
            }
            if (entry.Status == PXEntryStatus.Deleted)
            {
                return null;
            }
            object row = entry.Row;
            if (!ReferenceEquals(row, data))
            {
                CopyFields(data, row);
            }
            Dictionary<string, object> before = entry.Last;
            entry.Last = Snapshot(row);
            List<DacField> changed = Info.Fields.Where(f => !Equals(before.TryGetValue(f.Name, out object old) ? old : null, entry.Last[f.Name])).ToList();
            foreach (DacField field in changed)
            {
                RaiseFieldUpdated(row, field.Name);
            }
            if (entry.Status == PXEntryStatus.Notchanged)
            {
                entry.Status = PXEntryStatus.Updated;
            }
            current = row;
            RaiseRowUpdated(row);
            entry.Last = Snapshot(row);
            return row;
        }

        /// <summary>Marks the row deleted after RowDeleting; an exception there cancels the delete.</summary>
        internal object DeleteRow(object data)
        {
            if (data == null)
            {
                return null;
            }
            Entry entry = Locate(data, true);
            if (entry == null)
            {
                return null;
            }
            if (entry.Status == PXEntryStatus.Deleted)
            {
                return entry.Row;
            }
            // Only RowDeleting is raised. Acumatica also raises RowDeleted once the row is removed
            // or marked deleted, which this method does not do.
            RaiseRowDeleting(entry.Row);
            if (entry.Status == PXEntryStatus.Inserted)
            {
                Remove(entry);
            }
            else
            {
                entry.Status = PXEntryStatus.Deleted;
            }
            return entry.Row;
        }

        public void SetValue<TField>(object data, object value) where TField : IBqlField
        {
            SetValue(data, GetField(typeof(TField)), value);
        }

        /// <summary>Sets a field without raising events and without marking the row changed.</summary>
        public void SetValue(object data, string fieldName, object value)
        {
            FieldOf(data, fieldName)?.SetValue(data, value);
        }

        public void SetValueExt<TField>(object data, object value) where TField : IBqlField
        {
            DacField field = FieldOf(data, GetField(typeof(TField)));
            if (field == null)
            {
                return;
            }
            // The value is assigned directly and only FieldUpdated follows. Acumatica's
            // SetValueExt first runs FieldUpdating and FieldVerifying, which can change or reject
            // the value.
            field.SetValue(data, value);
            Entry entry = Locate(data, false);
            if (entry != null && ReferenceEquals(entry.Row, data))
            {
                entry.Last[field.Name] = field.GetValue(data);
            }
            RaiseFieldUpdated(data, field.Name);
        }

        public PXEntryStatus GetStatus(object data)
        {
            return data == null ? PXEntryStatus.Notchanged : Locate(data, false)?.Status ?? PXEntryStatus.Notchanged;
        }

        public object CreateCopy(object data)
        {
            if (data == null)
            {
                return null;
            }
            object copy = Activator.CreateInstance(data.GetType(), true);
            CopyFields(data, copy);
            return copy;
        }

        /// <summary>Field name to raw value for all fields of the row, cache-extension fields included. A PXResult gives its row of this cache's type.</summary>
        public Dictionary<string, object> ToDictionary(object data)
        {
            object row = data is PXResult result
                ? result.Items.FirstOrDefault(ItemType.IsInstanceOfType) ?? result.Items.FirstOrDefault()
                : data;
            if (row == null)
            {
                return new Dictionary<string, object>();
            }
            return DacInfo.Get(row.GetType()).Fields.ToDictionary(f => f.Name, f => f.GetValue(row));
        }

        public void RaiseExceptionHandling<TField>(object data, object newValue, Exception exception) where TField : IBqlField
        {
            // Only stores or clears the error for the row and field. Acumatica's
            // RaiseExceptionHandling also raises the ExceptionHandling event, and this stub runs
            // no such handlers.
            string field = GetField(typeof(TField));
            if (field == null)
            {
                return;
            }
            if (exception == null)
            {
                errors.Remove(data, field);
            }
            else
            {
                errors.Set(data, field, exception);
            }
        }

        public string GetField(Type bqlField)
        {
            return Info.Find(bqlField.Name)?.Name ?? DacInfo.Get(DacInfo.DacOfField(bqlField) ?? ItemType).Find(bqlField.Name)?.Name;
        }

        public void Clear()
        {
            entries.Clear();
            byRow.Clear();
            byRid.Clear();
            current = null;
            errors.Clear();
            visible.Clear();
            enabled.Clear();
            persistingChecks.Clear();
        }

        /// <summary>Host hook: the field's state as a screen reads it, after the FieldSelecting handlers (the plain value when none replaced it).</summary>
        public object GetStateExt(object data, string fieldName)
        {
            DacField field = Info.Find(fieldName);
            if (field == null)
            {
                return null;
            }
            // With no FieldSelecting handler the plain field value comes back. In Acumatica the
            // field's attributes build a PXFieldState here.
            return RaiseFieldSelecting(data, field.Name, data == null ? null : field.GetValue(data));
        }

        /// <summary>Host hook: the exception attached to the row's field by RaiseExceptionHandling or a failed save, or null.</summary>
        public Exception GetError(object data, string fieldName)
        {
            return errors.TryGet(data, fieldName, out Exception exception) ? exception : null;
        }

        internal object GetValue(object data, string fieldName)
        {
            return FieldOf(data, fieldName)?.GetValue(data);
        }

        internal Attribute[] FieldAttributes(string fieldName)
        {
            DacField field = Info.Find(fieldName);
            if (field == null)
            {
                return Array.Empty<Attribute>();
            }
            if (!attributes.TryGetValue(field.Name, out Attribute[] result))
            {
                result = Graph.FieldAttributes(ItemType, field);
                attributes[field.Name] = result;
            }
            return result;
        }

        internal void SetPersistingCheck(object data, string fieldName, PXPersistingCheck check)
        {
            if (fieldName != null)
            {
                persistingChecks.Set(data, fieldName, check);
            }
        }

        internal void SetUIState(object data, string fieldName, bool? isVisible, bool? isEnabled)
        {
            if (fieldName == null)
            {
                return;
            }
            if (isVisible.HasValue)
            {
                visible.Set(data, fieldName, isVisible.Value);
            }
            if (isEnabled.HasValue)
            {
                enabled.Set(data, fieldName, isEnabled.Value);
            }
        }

        internal bool? GetUIState(object data, string fieldName, bool isVisible)
        {
            RowFieldMap<bool> map = isVisible ? visible : enabled;
            if (data != null && map.TryGet(data, fieldName, out bool value))
            {
                return value;
            }
            return map.TryGet(null, fieldName, out value) ? value : (bool?)null;
        }

        /// <summary>
        /// The rows of the store merged with this cache: cached instances for rows already read
        /// (refreshed from the store while unchanged), the cache's inserted rows, without deleted ones.
        /// </summary>
        internal List<object> MergedRows()
        {
            List<object> result = new List<object>();
            HashSet<long> seen = new HashSet<long>();
            if (Info.IsStored)
            {
                foreach (PXDatabaseStore.StoredRow stored in PXDatabaseStore.Read(Info.TableType))
                {
                    seen.Add(stored.Rid);
                    if (byRid.TryGetValue(stored.Rid, out Entry entry))
                    {
                        if (entry.Status == PXEntryStatus.Deleted)
                        {
                            continue;
                        }
                        if (entry.Status == PXEntryStatus.Notchanged && !ReferenceEquals(entry.Stored, stored))
                        {
                            PXDatabaseStore.Fill(Info, entry.Row, stored);
                            entry.Stored = stored;
                            entry.Last = Snapshot(entry.Row);
                        }
                        result.Add(entry.Row);
                    }
                    else
                    {
                        object row = PXDatabaseStore.Materialize(Info, stored);
                        Add(new Entry { Row = row, Status = PXEntryStatus.Notchanged, Rid = stored.Rid, Stored = stored, Last = Snapshot(row) });
                        result.Add(row);
                    }
                }
            }
            foreach (Entry entry in entries)
            {
                if (entry.Status == PXEntryStatus.Inserted || entry.Status == PXEntryStatus.Updated && !seen.Contains(entry.Rid))
                {
                    result.Add(entry.Row);
                }
            }
            return result;
        }

        /// <summary>First step of a save: RowSelected, RowPersisting and the required-field check for every changed row.</summary>
        internal List<PendingWrite> PreparePersist()
        {
            List<PendingWrite> writes = new List<PendingWrite>();
            if (!Info.IsStored || IsFilter)
            {
                return writes;
            }
            foreach (Entry entry in entries.Where(e => e.Status != PXEntryStatus.Notchanged).ToList())
            {
                PXDBOperation operation = entry.Status == PXEntryStatus.Inserted ? PXDBOperation.Insert
                    : entry.Status == PXEntryStatus.Deleted ? PXDBOperation.Delete
                    : PXDBOperation.Update;
                if (operation != PXDBOperation.Delete)
                {
                    RaiseRowSelected(entry.Row);
                }
                RaiseRowPersisting(entry.Row, operation);
                if (operation != PXDBOperation.Delete)
                {
                    CheckRequiredFields(entry.Row);
                }
                writes.Add(new PendingWrite { Cache = this, Entry = entry, Operation = operation });
            }
            return writes;
        }

        internal void BuildChange(PendingWrite write)
        {
            object row = write.Entry.Row;
            if (write.Operation != PXDBOperation.Delete)
            {
                StampAuditFields(row, write.Operation == PXDBOperation.Insert);
            }
            write.Change = new PXDatabaseStore.Change
            {
                Kind = write.Operation == PXDBOperation.Insert ? PXDatabaseStore.ChangeKind.Insert
                    : write.Operation == PXDBOperation.Delete ? PXDatabaseStore.ChangeKind.Delete
                    : PXDatabaseStore.ChangeKind.Update,
                Table = Info.TableType,
                Rid = write.Entry.Rid,
                Keys = Info.Keys,
                Values = Info.Fields.Where(f => f.IsStored).ToDictionary(f => f.Name, f => f.GetValue(row)),
            };
        }

        internal void CompletePersist(PendingWrite write, long rid)
        {
            Entry entry = write.Entry;
            if (write.Operation == PXDBOperation.Delete)
            {
                Remove(entry);
                return;
            }
            if (write.Operation == PXDBOperation.Insert)
            {
                entry.Rid = rid;
                byRid[rid] = entry;
            }
            entry.Status = PXEntryStatus.Notchanged;
            entry.Stored = null;
            entry.Last = Snapshot(entry.Row);
        }

        internal void RaiseRowSelected(object row)
        {
            if (raisingRowSelected || !Graph.HasHandlers(ItemType, EventKind.RowSelected, null))
            {
                return;
            }
            raisingRowSelected = true;
            try
            {
                foreach (PXGraph.Handler handler in Graph.HandlersFor(ItemType, EventKind.RowSelected, null))
                {
                    handler.Invoke(CreateArgs(handler, row));
                }
            }
            finally
            {
                raisingRowSelected = false;
            }
        }

        private object DefaultValue(object row, DacField field)
        {
            if (field.IsIdentity && Info.IsStored)
            {
                return PXDatabaseStore.NextIdentity(Info.TableType, field.Name);
            }
            object newValue = null;
            bool cancel = false;
            foreach (PXGraph.Handler handler in Graph.HandlersFor(ItemType, EventKind.FieldDefaulting, field.Name))
            {
                IDefaultingEvent args = (IDefaultingEvent)CreateArgs(handler, row);
                args.NewValue = newValue;
                args.Cancel = cancel;
                handler.Invoke(args);
                newValue = args.NewValue;
                cancel = args.Cancel;
            }
            if (cancel)
            {
                return newValue;
            }
            foreach (Attribute attribute in FieldAttributes(field.Name))
            {
                if (attribute is PXDefaultAttribute defaultAttribute)
                {
                    newValue = defaultAttribute.DefaultFor(this, row) ?? newValue;
                }
                else if (attribute is PXNoteAttribute && newValue == null)
                {
                    newValue = Guid.NewGuid();
                }
            }
            return newValue;
        }

        private object RaiseFieldSelecting(object row, string fieldName, object state)
        {
            foreach (PXGraph.Handler handler in Graph.HandlersFor(ItemType, EventKind.FieldSelecting, fieldName))
            {
                ISelectingEvent args = (ISelectingEvent)CreateArgs(handler, row);
                args.ReturnState = state;
                handler.Invoke(args);
                state = args.ReturnState;
            }
            return state;
        }

        private void RaiseFieldUpdated(object row, string fieldName)
        {
            foreach (PXGraph.Handler handler in Graph.HandlersFor(ItemType, EventKind.FieldUpdated, fieldName))
            {
                handler.Invoke(CreateArgs(handler, row));
            }
        }

        private void RaiseRowUpdated(object row)
        {
            foreach (PXGraph.Handler handler in Graph.HandlersFor(ItemType, EventKind.RowUpdated, null))
            {
                handler.Invoke(CreateArgs(handler, row));
            }
        }

        private void RaiseRowDeleting(object row)
        {
            foreach (PXGraph.Handler handler in Graph.HandlersFor(ItemType, EventKind.RowDeleting, null))
            {
                handler.Invoke(CreateArgs(handler, row));
            }
        }

        private void RaiseRowPersisting(object row, PXDBOperation operation)
        {
            foreach (PXGraph.Handler handler in Graph.HandlersFor(ItemType, EventKind.RowPersisting, null))
            {
                object args = CreateArgs(handler, row);
                ((IPersistingEvent)args).Operation = operation;
                handler.Invoke(args);
            }
        }

        private object CreateArgs(PXGraph.Handler handler, object row)
        {
            return Activator.CreateInstance(handler.ArgType, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { this, row }, null);
        }

        /// <summary>Fields with a default attribute must have a value (a non-blank one by default) unless the check is off.</summary>
        private void CheckRequiredFields(object row)
        {
            foreach (DacField field in Info.Fields)
            {
                PXDefaultAttribute defaultAttribute = FieldAttributes(field.Name).OfType<PXDefaultAttribute>().LastOrDefault();
                if (defaultAttribute == null)
                {
                    continue;
                }
                if (!persistingChecks.TryGet(row, field.Name, out PXPersistingCheck check) && !persistingChecks.TryGet(null, field.Name, out check))
                {
                    check = defaultAttribute.PersistingCheck;
                }
                object value = field.GetValue(row);
                bool missing = check != PXPersistingCheck.Nothing
                    && (value == null || check == PXPersistingCheck.NullOrBlank && value is string text && text.Trim().Length == 0);
                if (missing)
                {
                    PXSetPropertyException exception = new PXSetPropertyException($"'{DisplayNameOf(field)}' cannot be empty.");
                    errors.Set(row, field.Name, exception);
                    throw exception;
                }
            }
        }

        private string DisplayNameOf(DacField field)
        {
            return FieldAttributes(field.Name).OfType<PXUIFieldAttribute>().Select(a => a.DisplayName).LastOrDefault(n => !string.IsNullOrEmpty(n)) ?? field.Name;
        }

        private void StampAuditFields(object row, bool inserted)
        {
            foreach (DacField field in Info.Fields)
            {
                if (inserted && field.Has<PXDBCreatedDateTimeAttribute>() || field.Has<PXDBLastModifiedDateTimeAttribute>())
                {
                    field.SetValue(row, DateTime.Now);
                }
                else if (inserted && field.Has<PXDBCreatedByIDAttribute>() || field.Has<PXDBLastModifiedByIDAttribute>())
                {
                    field.SetValue(row, PXHostSettings.UserID);
                }
                else if (inserted && field.Has<PXDBCreatedByScreenIDAttribute>() || field.Has<PXDBLastModifiedByScreenIDAttribute>())
                {
                    field.SetValue(row, PXScreenIDScope.CurrentScreenID ?? "00000000");
                }
            }
        }

        private Entry Locate(object data, bool loadFromStore)
        {
            if (byRow.TryGetValue(data, out Entry entry))
            {
                return entry;
            }
            return FindByKeys(data, loadFromStore);
        }

        private Entry FindByKeys(object data, bool loadFromStore)
        {
            // Without keys every row matches: a DAC without keys holds one row, as a setup table does.
            object[] keys = Info.Keys.Select(k => ValueFrom(data, k)).ToArray();
            if (keys.Any(k => k == null))
            {
                return null;
            }
            Entry entry = entries.FirstOrDefault(e => Info.Keys.Select((k, i) => BqlCompare.AreEqual(k.GetValue(e.Row), keys[i])).All(equal => equal));
            if (entry != null || !loadFromStore || !Info.IsStored)
            {
                return entry;
            }
            PXDatabaseStore.StoredRow stored = PXDatabaseStore.FindByKeys(Info.TableType, Info.Keys, k => keys[Info.Keys.IndexOf(k)]);
            if (stored == null)
            {
                return null;
            }
            if (byRid.TryGetValue(stored.Rid, out entry))
            {
                return entry;
            }
            object row = PXDatabaseStore.Materialize(Info, stored);
            entry = new Entry { Row = row, Status = PXEntryStatus.Notchanged, Rid = stored.Rid, Stored = stored, Last = Snapshot(row) };
            Add(entry);
            return entry;
        }

        private void Add(Entry entry)
        {
            entries.Add(entry);
            byRow[entry.Row] = entry;
            if (entry.Rid != 0)
            {
                byRid[entry.Rid] = entry;
            }
        }

        private void Remove(Entry entry)
        {
            entries.Remove(entry);
            byRow.Remove(entry.Row);
            if (entry.Rid != 0)
            {
                byRid.Remove(entry.Rid);
            }
        }

        private Dictionary<string, object> Snapshot(object row)
        {
            return Info.Fields.ToDictionary(f => f.Name, f => f.GetValue(row));
        }

        private static DacField FieldOf(object data, string fieldName)
        {
            return data == null || fieldName == null ? null : DacInfo.Get(data.GetType()).Find(fieldName);
        }

        private static object ValueFrom(object source, DacField field)
        {
            return FieldOf(source, field.Name)?.GetValue(source);
        }

        /// <summary>Copies every field; extension fields only when the source row has that extension.</summary>
        private static void CopyFields(object source, object target)
        {
            DacInfo targetInfo = DacInfo.Get(target.GetType());
            foreach (DacField field in DacInfo.Get(source.GetType()).Fields)
            {
                DacField targetField = targetInfo.Find(field.Name);
                if (targetField == null || field.ExtensionType != null && PXCacheEx.GetExtension(source, field.ExtensionType, false) == null)
                {
                    continue;
                }
                targetField.SetValue(target, field.GetValue(source));
            }
        }
    }
}
