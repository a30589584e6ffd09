// Part of a plain in-memory stand-in for the Acumatica host (framework part), not the real framework.
// The process-wide in-memory database: stored rows per table, shared by all graphs, loaded from
// and saved to one JSON file; and the transaction scope that restores it when not completed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PX.Data
{
    /// <summary>
    /// Host hook (not Acumatica API): the in-memory store behind every graph. Rows are kept per
    /// table (the DAC type, or the first DAC class of a derived DAC) as field name/value pairs.
    /// </summary>
    public static class PXDatabaseStore
    {
        internal sealed class StoredRow
        {
            public StoredRow(long rid, Dictionary<string, object> values)
            {
                Rid = rid;
                Values = values;
            }

            public long Rid { get; }

            /// <summary>Never changed once stored; an update replaces the whole StoredRow.</summary>
            public Dictionary<string, object> Values { get; }
        }

        internal enum ChangeKind { Insert, Update, Delete }

        internal sealed class Change
        {
            public ChangeKind Kind;
            public Type Table;
            public long Rid;
            public Dictionary<string, object> Values;
            public List<DacField> Keys;
        }

        private static readonly object Sync = new object();
        private static Dictionary<Type, List<StoredRow>> tables = new Dictionary<Type, List<StoredRow>>();
        private static readonly Dictionary<(Type, string), int> identities = new Dictionary<(Type, string), int>();
        private static long lastRid;
        private static long version;

        /// <summary>Replaces the store with the rows of the JSON file; a missing file gives an empty store.</summary>
        public static void Load(string path)
        {
            Dictionary<Type, List<StoredRow>> loaded = new Dictionary<Type, List<StoredRow>>();
            if (File.Exists(path))
            {
                JObject root;
                using (JsonTextReader reader = new JsonTextReader(File.OpenText(path)))
                {
                    reader.DateParseHandling = DateParseHandling.None;
                    reader.FloatParseHandling = FloatParseHandling.Decimal;
                    root = JObject.Load(reader);
                }
                Dictionary<string, Type> tableTypes = TableNames().ToDictionary(p => p.Value, p => p.Key);
                foreach (JProperty table in root.Properties())
                {
                    if (!tableTypes.TryGetValue(table.Name, out Type tableType))
                    {
                        tableType = tableTypes.FirstOrDefault(p => p.Value.FullName == table.Name).Value;
                    }
                    if (tableType == null)
                    {
                        throw new PXException($"The data file names an unknown table: {table.Name}.");
                    }
                    Dictionary<string, DacField> fields = StoredFieldsOfTable(tableType);
                    List<StoredRow> rows = new List<StoredRow>();
                    foreach (JObject item in table.Value.Children<JObject>())
                    {
                        Dictionary<string, object> values = new Dictionary<string, object>();
                        foreach (JProperty property in item.Properties())
                        {
                            object raw = (property.Value as JValue)?.Value;
                            if (raw == null)
                            {
                                continue;
                            }
                            if (fields.TryGetValue(property.Name, out DacField field))
                            {
                                values[field.Name] = ValueConvert.To(field.ValueType, raw);
                            }
                            else
                            {
                                values[property.Name] = raw;
                            }
                        }
                        rows.Add(new StoredRow(++lastRid, values));
                    }
                    loaded[tableType] = rows;
                }
            }
            lock (Sync)
            {
                tables = loaded;
                identities.Clear();
                version++;
            }
        }

        /// <summary>Writes every non-empty table to the JSON file, keyed by the DAC's short type name.</summary>
        public static void Save(string path)
        {
            Dictionary<Type, List<StoredRow>> current;
            lock (Sync)
            {
                current = tables.ToDictionary(p => p.Key, p => p.Value.ToList());
            }
            Dictionary<Type, string> names = TableNames(current.Keys);
            JObject root = new JObject();
            foreach (KeyValuePair<Type, List<StoredRow>> table in current.Where(p => p.Value.Count > 0).OrderBy(p => names[p.Key], StringComparer.Ordinal))
            {
                JArray rows = new JArray();
                foreach (StoredRow row in table.Value)
                {
                    JObject item = new JObject();
                    foreach (KeyValuePair<string, object> value in row.Values.Where(v => v.Value != null))
                    {
                        item[value.Key] = JToken.FromObject(value.Value);
                    }
                    rows.Add(item);
                }
                root[names[table.Key]] = rows;
            }
            string directory = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            File.WriteAllText(path, root.ToString(Formatting.Indented));
        }

        internal static long Version
        {
            get
            {
                lock (Sync)
                {
                    return version;
                }
            }
        }

        internal static StoredRow[] Read(Type table)
        {
            lock (Sync)
            {
                return tables.TryGetValue(table, out List<StoredRow> rows) ? rows.ToArray() : Array.Empty<StoredRow>();
            }
        }

        internal static StoredRow FindByKeys(Type table, List<DacField> keys, Func<DacField, object> keyValue)
        {
            if (keys.Any(k => keyValue(k) == null))
            {
                return null;
            }
            return Read(table).FirstOrDefault(row => keys.All(k => BqlCompare.AreEqual(row.Values.TryGetValue(k.Name, out object v) ? v : null, keyValue(k))));
        }

        internal static object Materialize(DacInfo info, StoredRow stored)
        {
            object row = info.CreateInstance();
            Fill(info, row, stored);
            return row;
        }

        internal static void Fill(DacInfo info, object row, StoredRow stored)
        {
            foreach (DacField field in info.Fields)
            {
                if (field.IsStored)
                {
                    field.SetValue(row, stored.Values.TryGetValue(field.Name, out object value) ? value : null);
                }
            }
        }

        internal static int NextIdentity(Type table, string fieldName)
        {
            lock (Sync)
            {
                if (!identities.TryGetValue((table, fieldName), out int last))
                {
                    last = tables.TryGetValue(table, out List<StoredRow> rows)
                        ? rows.Select(r => r.Values.TryGetValue(fieldName, out object v) && v != null ? Convert.ToInt32(v, CultureInfo.InvariantCulture) : 0).DefaultIfEmpty(0).Max()
                        : 0;
                }
                identities[(table, fieldName)] = last + 1;
                return last + 1;
            }
        }

        /// <summary>
        /// Applies the changes of one save all at once: a duplicate key on insert throws before
        /// anything is written. Returns the row ids of the inserted rows, in the order given.
        /// </summary>
        internal static List<long> Apply(IList<Change> changes)
        {
            lock (Sync)
            {
                foreach (Change change in changes.Where(c => c.Kind == ChangeKind.Insert && c.Keys.Count > 0))
                {
                    List<object> keyValues = change.Keys.Select(k => change.Values.TryGetValue(k.Name, out object v) ? v : null).ToList();
                    if (keyValues.Any(v => v == null))
                    {
                        continue;
                    }
                    bool duplicate = tables.TryGetValue(change.Table, out List<StoredRow> existing)
                        && existing.Any(row => change.Keys.Select((k, i) => BqlCompare.AreEqual(row.Values.TryGetValue(k.Name, out object v) ? v : null, keyValues[i])).All(equal => equal)
                            && !changes.Any(c => c.Kind == ChangeKind.Delete && c.Rid == row.Rid));
                    if (duplicate)
                    {
                        throw new PXException($"Another {change.Table.Name} record with the same key ({string.Join(", ", keyValues)}) already exists.");
                    }
                }
                List<long> inserted = new List<long>();
                foreach (Change change in changes)
                {
                    if (!tables.TryGetValue(change.Table, out List<StoredRow> rows))
                    {
                        rows = new List<StoredRow>();
                        tables[change.Table] = rows;
                    }
                    int index = change.Kind == ChangeKind.Insert ? -1 : rows.FindIndex(r => r.Rid == change.Rid);
                    switch (change.Kind)
                    {
                        case ChangeKind.Insert:
                            long rid = ++lastRid;
                            rows.Add(new StoredRow(rid, new Dictionary<string, object>(change.Values)));
                            inserted.Add(rid);
                            break;
                        case ChangeKind.Update:
                            // Fields of the table that this DAC does not have (a derived DAC's) are kept.
                            Dictionary<string, object> values = index >= 0 ? new Dictionary<string, object>(rows[index].Values) : new Dictionary<string, object>();
                            foreach (KeyValuePair<string, object> value in change.Values)
                            {
                                values[value.Key] = value.Value;
                            }
                            if (index >= 0)
                            {
                                rows[index] = new StoredRow(change.Rid, values);
                            }
                            else
                            {
                                rows.Add(new StoredRow(change.Rid, values));
                            }
                            break;
                        case ChangeKind.Delete:
                            if (index >= 0)
                            {
                                rows.RemoveAt(index);
                            }
                            break;
                    }
                }
                version++;
                return inserted;
            }
        }

        internal static Dictionary<Type, List<StoredRow>> TakeSnapshot()
        {
            lock (Sync)
            {
                return tables.ToDictionary(p => p.Key, p => p.Value.ToList());
            }
        }

        internal static void RestoreSnapshot(Dictionary<Type, List<StoredRow>> snapshot)
        {
            lock (Sync)
            {
                tables = snapshot.ToDictionary(p => p.Key, p => p.Value.ToList());
                version++;
            }
        }

        /// <summary>JSON names of the tables: the short type name, or the full name when two tables share it.</summary>
        private static Dictionary<Type, string> TableNames(IEnumerable<Type> extra = null)
        {
            List<Type> all = PXTypeRegistry.DacTypes.Select(t => DacInfo.Get(t)).Where(i => i.IsStored).Select(i => i.TableType)
                .Concat(extra ?? Enumerable.Empty<Type>()).Distinct().ToList();
            HashSet<string> clashing = new HashSet<string>(all.GroupBy(t => t.Name).Where(g => g.Count() > 1).Select(g => g.Key));
            return all.ToDictionary(t => t, t => clashing.Contains(t.Name) ? t.FullName : t.Name);
        }

        private static Dictionary<string, DacField> StoredFieldsOfTable(Type tableType)
        {
            Dictionary<string, DacField> fields = new Dictionary<string, DacField>(StringComparer.OrdinalIgnoreCase);
            foreach (Type dac in PXTypeRegistry.DacTypes.Where(t => DacInfo.Get(t).TableType == tableType).OrderBy(t => t == tableType ? 0 : 1))
            {
                foreach (DacField field in DacInfo.Get(dac).Fields.Where(f => f.IsStored))
                {
                    if (!fields.ContainsKey(field.Name))
                    {
                        fields[field.Name] = field;
                    }
                }
            }
            return fields;
        }
    }

    /// <summary>
    /// Saves made while the scope is open are undone when it is disposed without Complete(): the
    /// store returns to its state at the scope's start. Graphs take part through the shared store.
    /// </summary>
    public class PXTransactionScope : IDisposable
    {
        private readonly Dictionary<Type, List<PXDatabaseStore.StoredRow>> snapshot;
        private bool completed;
        private bool disposed;

        /// <summary>
        /// Takes a copy of every stored table when the scope is created, so the undo on Dispose
        /// covers the whole in-memory store rather than one database connection.
        /// </summary>
        public PXTransactionScope()
        {
            snapshot = PXDatabaseStore.TakeSnapshot();
        }

        public void Complete()
        {
            completed = true;
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
            if (!completed)
            {
                // Puts back the whole store as it was when the scope opened. This also drops saves
                // that other graphs made outside the scope in the meantime, unlike the database
                // transaction behind Acumatica's scope, which rolls back only its own writes.
                PXDatabaseStore.RestoreSnapshot(snapshot);
            }
        }
    }
}
