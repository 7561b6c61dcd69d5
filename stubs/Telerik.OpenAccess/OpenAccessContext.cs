// Stand-in for the Telerik OpenAccess context, its configuration, schema handler and mapping attributes.
// Telerik OpenAccess and the SQL Server database behind it are served by no registry; this stand-in, written
// from this project's calls alone, keeps one database per connection name in memory (Telerik.OpenAccess.Query).
namespace Telerik.OpenAccess
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using Telerik.OpenAccess.Metadata;
    using Telerik.OpenAccess.Query;

    public class OpenAccessContext : IDisposable
    {
        private readonly Database database;
        private readonly List<object> added = new List<object>();

        /// <summary>
        /// The backend configuration is ignored and the connection is only a key to an in-memory
        /// store, while OpenAccess picks its backend from Backend and connects to the server.
        /// </summary>
        public OpenAccessContext(string connection, BackendConfiguration backendConfiguration, MetadataSource metadataSource)
        {
            database = Database.Open(connection);
            Metadata = metadataSource.CreateModel();
        }

        public MetadataContainer Metadata { get; private set; }

        /// <summary>
        /// The result is a list filled at this call, so saves made later do not show in it, unlike
        /// OpenAccess, which runs the query when it is enumerated.
        /// </summary>
        public IQueryable<T> GetAll<T>()
        {
            return database.GetAll<T>(Metadata).AsQueryable();
        }

        public void Add(object entity)
        {
            added.Add(entity);
        }

        public void SaveChanges()
        {
            database.Store(Metadata, added);
            added.Clear();
        }

        public ISchemaHandler GetSchemaHandler()
        {
            return new SchemaHandler(database, Metadata);
        }

        public void Dispose()
        {
            added.Clear();
        }
    }

    public class BackendConfiguration
    {
        public BackendConfiguration()
        {
            SecondLevelCache = new CacheSettings();
        }

        public string Backend { get; set; }

        public CacheSettings SecondLevelCache { get; private set; }

        // The values are held; the stand-in builds no cache.
        public class CacheSettings
        {
            public bool Enabled { get; set; }
            public int NumberOfObjects { get; set; }
            public bool CacheQueryResults { get; set; }
            public int NumberOfQueryResults { get; set; }
        }
    }

    public interface ISchemaHandler
    {
        bool DatabaseExists();
        void CreateDatabase();
        string CreateDDLScript();
        string CreateUpdateDDLScript(object settings);
        void ExecuteDDLScript(string script);
    }

    internal class SchemaHandler : ISchemaHandler
    {
        private readonly Database database;
        private readonly MetadataContainer metadata;

        internal SchemaHandler(Database database, MetadataContainer metadata)
        {
            this.database = database;
            this.metadata = metadata;
        }

        public bool DatabaseExists()
        {
            return database.Exists;
        }

        public void CreateDatabase()
        {
            database.Exists = true;
        }

        public string CreateDDLScript()
        {
            return Script(metadata.Tables);
        }

        /// <summary>
        /// The settings are ignored, and the script only creates missing tables, without scripting
        /// changes to existing ones.
        /// </summary>
        public string CreateUpdateDDLScript(object settings)
        {
            return Script(metadata.Tables.Where(t => !database.HasTable(t.Name)));
        }

        public void ExecuteDDLScript(string script)
        {
            foreach (Match m in Regex.Matches(script, @"CREATE TABLE \[(\w+)\]"))
            {
                database.CreateTable(m.Groups[1].Value);
            }
        }

        private static string Script(IEnumerable<Metadata.Relational.MetaTable> tables)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var table in tables)
            {
                sb.AppendLine("CREATE TABLE [" + table.Name + "] ();");
            }
            return sb.ToString();
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class PersistentAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class TransientAttribute : Attribute
    {
    }

    public enum KeyColumnOptions
    {
        Explicit,
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class KeyAttribute : Attribute
    {
        public KeyAttribute(KeyColumnOptions options)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class FieldAliasAttribute : Attribute
    {
        public FieldAliasAttribute(string fieldName)
        {
        }
    }
}
