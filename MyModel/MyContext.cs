/*
 * Sets up a Telerik OpenAccess context for a SQL Server backend, with mapping metadata read from
 * the embedded MyContext.rlinq resource, and exposes one queryable set per persistent type. The
 * constructors differ only in which of connection name, backend configuration and metadata source
 * the caller supplies. Anything not passed falls back to shared static defaults, which are built
 * once when the class is first used.
 */
using System.Linq;

using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Query;

namespace MyModel
{
    public class MyContext : OpenAccessContext
    {
        private static string connectionStringName = "MyContext";
        /// <summary>
        /// Static initializers run in textual order, so this configuration is built once and reused
        /// by every constructor that does not take its own.
        /// </summary>
        private static BackendConfiguration backend = GetBackendConfiguration();
        private static MetadataSource metadataSource = XmlMetadataSource.FromAssemblyResource("MyContext.rlinq");

        public MyContext()
            : base(connectionStringName, backend, metadataSource)
        {
        }

        public MyContext(string connection)
            : base(connection, backend, metadataSource)
        {
        }

        public MyContext(BackendConfiguration backendConfiguration)
            : base(connectionStringName, backendConfiguration, metadataSource)
        {
        }

        /// <summary>
        /// The metadataSource parameter hides the static field of the same name, so the caller's
        /// source is the one handed to the base.
        /// </summary>
        public MyContext(string connection, MetadataSource metadataSource)
            : base(connection, backend, metadataSource)
        {
        }

        public MyContext(string connection, BackendConfiguration backendConfiguration, MetadataSource metadataSource)
            : base(connection, backendConfiguration, metadataSource)
        {
        }

        public IQueryable<MyBase> MyBases
        {
            get
            {
                return this.GetAll<MyBase>();
            }
        }

        public IQueryable<Person> People
        {
            get
            {
                return this.GetAll<Person>();
            }
        }

        public IQueryable<Org> Orgs
        {
            get
            {
                return this.GetAll<Org>();
            }
        }

        public IQueryable<Loc> Locs
        {
            get
            {
                return this.GetAll<Loc>();
            }
        }

        public IQueryable<OrgType> OrgTypes
        {
            get
            {
                return this.GetAll<OrgType>();
            }
        }

        public static BackendConfiguration GetBackendConfiguration()
        {
            BackendConfiguration backend = new BackendConfiguration();
            backend.Backend = "mssql";
            backend.SecondLevelCache.Enabled = true;
            backend.SecondLevelCache.NumberOfObjects = 22444;
            backend.SecondLevelCache.CacheQueryResults = true;
            backend.SecondLevelCache.NumberOfQueryResults = 1555;
            return backend;
        }
    }
}
