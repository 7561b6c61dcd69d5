// Stand-in for the SQL Server database behind Telerik OpenAccess, which no registry serves: one in-memory
// database per connection name, kept for the life of the process and shared by every context opened on that
// name. Queries return the stored instances themselves. Written from this project's calls alone.
namespace Telerik.OpenAccess.Query
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Telerik.OpenAccess.Metadata;

    internal class Database
    {
        private static readonly Dictionary<string, Database> databases = new Dictionary<string, Database>();

        private readonly object sync = new object();
        private readonly Dictionary<string, List<object>> tables = new Dictionary<string, List<object>>();
        private readonly HashSet<object> stored = new HashSet<object>(ReferenceEqualityComparer.Instance);
        private bool exists;

        internal static Database Open(string connection)
        {
            lock (databases)
            {
                Database database;
                if (!databases.TryGetValue(connection, out database))
                {
                    database = new Database();
                    databases.Add(connection, database);
                }
                return database;
            }
        }

        internal bool Exists
        {
            get { lock (sync) { return exists; } }
            set { lock (sync) { exists = value; } }
        }

        internal bool HasTable(string name)
        {
            lock (sync) { return tables.ContainsKey(name); }
        }

        internal void CreateTable(string name)
        {
            lock (sync)
            {
                if (!exists) throw new InvalidOperationException("The database does not exist.");
                if (!tables.ContainsKey(name)) tables.Add(name, new List<object>());
            }
        }

        // The stored objects whose class is T or derives from it.
        internal List<T> GetAll<T>(MetadataContainer metadata)
        {
            var types = metadata.PersistentTypes.Where(t => typeof(T).IsAssignableFrom(t.Type)).ToList();
            if (types.Count == 0) throw new InvalidOperationException(typeof(T) + " is not a persistent class.");
            lock (sync)
            {
                return types.SelectMany(t => Table(t.Table.Name)).OfType<T>().ToList();
            }
        }

        // Stores each object not stored yet, with every persistent object that it reaches.
        internal void Store(MetadataContainer metadata, IEnumerable<object> objects)
        {
            lock (sync)
            {
                var reached = new HashSet<object>(ReferenceEqualityComparer.Instance);
                var fresh = new List<(object Entity, List<object> Rows)>();
                foreach (object o in objects) Reach(metadata, o, reached, fresh);
                foreach (var (entity, rows) in fresh)
                {
                    // Rows hold the object itself, so later edits to it show at once in every
                    // context without SaveChanges, whereas SQL Server keeps rows apart from the
                    // objects and only sees saved changes.
                    rows.Add(entity);
                    stored.Add(entity);
                }
            }
        }

        // Collects the objects not stored yet, each with its table; a missing table fails before anything is stored.
        private void Reach(MetadataContainer metadata, object o, HashSet<object> reached, List<(object Entity, List<object> Rows)> fresh)
        {
            if (o == null || !reached.Add(o)) return;
            MetaPersistentType type = TypeOf(metadata, o.GetType());
            if (type == null) throw new InvalidOperationException(o.GetType() + " is not a persistent class.");
            if (!stored.Contains(o)) fresh.Add((o, Table(type.Table.Name)));
            foreach (PropertyInfo p in o.GetType().GetProperties())
            {
                if (p.GetIndexParameters().Length > 0) continue;
                Type t = p.PropertyType;
                if (TypeOf(metadata, t) != null)
                {
                    Reach(metadata, p.GetValue(o), reached, fresh);
                }
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IList<>) && TypeOf(metadata, t.GetGenericArguments()[0]) != null)
                {
                    var list = (IEnumerable)p.GetValue(o);
                    if (list == null) continue;
                    foreach (object item in list.Cast<object>().ToList()) Reach(metadata, item, reached, fresh);
                }
            }
        }

        private static MetaPersistentType TypeOf(MetadataContainer metadata, Type type)
        {
            return metadata.PersistentTypes.FirstOrDefault(t => t.Type.IsAssignableFrom(type));
        }

        private List<object> Table(string name)
        {
            List<object> rows;
            if (!tables.TryGetValue(name, out rows)) throw new InvalidOperationException("Invalid object name '" + name + "'.");
            return rows;
        }
    }
}
