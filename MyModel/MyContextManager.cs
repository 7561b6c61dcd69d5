using System;
using System.Collections.Generic;
using System.Linq;

using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace MyModel
{
    /// <summary>
    /// Mostly for debug later. 
    /// </summary>
    public class MyContextManager
    {
        /// <summary>
        /// Various special needs. init static variables
        /// like databases and caches. first time through.
        /// IMPORTANT: default types init
        /// </summary>
        public static bool Initialize()
        {
            // seed the database. not sure why, but
            // we need this for OpenAccess.
            bool ret = false;

            // Setup runs once per process. Later calls return true without touching the database.
            if (_First_Initialize)
            {
                // The flag is cleared before the work, so a setup that throws is not retried, and
                // later calls report true.
                _First_Initialize = false;
                MyContext new_context;
                // default object creation!
                new_context = new MyContext();
                try
                {
                    // This is simply initialize the database exists.
                    ISchemaHandler schemaHandler = new_context.GetSchemaHandler();
                    string script;

                    // An existing database gets only the DDL needed to match the model. A missing
                    // one is created first and then gets the full script.
                    if ( schemaHandler.DatabaseExists() )
                    {
                        script = schemaHandler.CreateUpdateDDLScript(null);
                    }
                    else
                    {
                        schemaHandler.CreateDatabase();
                        script = schemaHandler.CreateDDLScript();
                    }
                    // A blank script means there is nothing to run.
                    if ( !String.IsNullOrWhiteSpace(script) )
                    {
                        schemaHandler.ExecuteDDLScript(script);
                    }
                    // The result reports whether the database exists after the script has run.
                    ret = schemaHandler.DatabaseExists();
                }
                finally
                {
                    new_context.Dispose();
                }

                // create default object instances.
                new_context = new MyContext();
                try
                {
                    // Default OrgType rows are seeded only after the schema step, in a fresh
                    // context, because they need its tables.
                    OrgType.AddDefaultData(new_context);
                }
                finally
                {
                    new_context.Dispose();
                }
            }
            else
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// Need this line to update tables when the project changes.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        static MetadataContainer SetUpdateSettingForPersistentTypes(MyContext context)
        {
            IList<MetaPersistentType> persistentTypes = context.Metadata.PersistentTypes;
            foreach (MetaPersistentType pt in persistentTypes)
            {
                // Each persistent type and its join tables are marked for schema update.
                pt.ShouldUpdateSchema = true;
                SetUpdateSchemaForJoinTables(pt);
            }
            return context.Metadata;
        }
        /// <summary>
        /// Need this to update tables based on project changes.
        /// See above.
        /// </summary>
        /// <param name="persistentType"></param>
        static void SetUpdateSchemaForJoinTables(MetaPersistentType persistentType)
        {
            IEnumerable<MetaNavigationMember> navigationMembers = persistentType.Members.OfType<MetaNavigationMember>();

            foreach (var navMember in navigationMembers)
            {
                MetaJoinTableAssociation join = navMember.Association as MetaJoinTableAssociation;

                if (join != null)
                {
                    join.ShouldUpdateSchema = true;
                }
            }
        }
        /// <summary>
        /// These can help debug.
        /// </summary>
        /// <returns></returns>
        public static List<MetaTable> Tables()
        {
            List<MetaTable> ret = new List<MetaTable>();
            using (MyContext ctx = new MyContext())
            {
                // This returns the metadata list held by the context, not the empty list created
                // above.
                ret = ctx.Metadata.Tables;
            }
            return ret;
        }
        public static List<MetaView> Views() {
            List<MetaView> ret = new List<MetaView>();
            using (MyContext ctx = new MyContext()) {
                ret = ctx.Metadata.Views;
            }
            return ret;
        }
        public static List<MetaStoredProcedure> StoredProcedures() {
            List<MetaStoredProcedure> ret = new List<MetaStoredProcedure>();
            using (MyContext ctx = new MyContext()) {
                ret = ctx.Metadata.StoredProcedures;
            }
            return ret;
        }
        /// <summary>
        /// Track this one.
        /// </summary>
        static bool _First_Initialize = true;
    }
}
