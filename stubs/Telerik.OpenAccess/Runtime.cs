// Stand-in for the Telerik OpenAccess runtime types that the enhanced model code (mybase.cs, Org.Designer.cs)
// calls. Telerik OpenAccess is served by no registry; written from this project's calls alone.
// The stand-in sets no state manager, so the enhanced getters and setters use their plain fields.
namespace Telerik.OpenAccess.SPI
{
    public interface IPersistenceManager
    {
    }
}

namespace Telerik.OpenAccess.SPI.dataobjects
{
    public interface PersistenceCapable
    {
    }

    public interface ObjectIdFieldSupplier
    {
    }

    public interface ObjectIdFieldConsumer
    {
    }

    public interface StateManager
    {
        bool isPersistent(PersistenceCapable pc);
        bool isTransactional(PersistenceCapable pc);
        bool isNew(PersistenceCapable pc);
        bool isDirty(PersistenceCapable pc, string fieldName);
        bool isDeleted(PersistenceCapable pc);
        void makeDirty(PersistenceCapable pc, string fieldName);
        Telerik.OpenAccess.SPI.IPersistenceManager GetPersistenceManager(PersistenceCapable pc);
        object getObjectId(PersistenceCapable pc);
        object getTransactionalObjectId(PersistenceCapable pc);
        bool isLoaded(PersistenceCapable pc, int field);
        StateManager replacingStateManager(PersistenceCapable pc, StateManager sm);
        short replacingFlags(PersistenceCapable pc);
        void preSerialize(PersistenceCapable pc);
        object getObjectField(PersistenceCapable pc, int field, object current);
        int getIntField(PersistenceCapable pc, int field, int current);
        string getStringField(PersistenceCapable pc, int field, string current);
        void setObjectField(PersistenceCapable pc, int field, object current, object value);
        void setIntField(PersistenceCapable pc, int field, int current, int value);
        void setStringField(PersistenceCapable pc, int field, string current, string value);
        object replacingObjectField(PersistenceCapable pc, int field);
        int replacingIntField(PersistenceCapable pc, int field);
        string replacingStringField(PersistenceCapable pc, int field);
        void providedObjectField(PersistenceCapable pc, int field, object value);
        void providedIntField(PersistenceCapable pc, int field, int value);
        void providedStringField(PersistenceCapable pc, int field, string value);
    }
}

namespace Telerik.OpenAccess.RT
{
    using System;
    using System.Reflection;

    public static class PersistentClassesRegistry
    {
        // Nothing in the stand-in looks a registered class up: the mapping comes from the .rlinq resource.
        public static void RegisterType(Type type, FieldInfo[] fieldInfos, Type baseType, object prototype)
        {
        }
    }
}

namespace Telerik.OpenAccess.RT.OID
{
    using System;

    public class IntIdentity
    {
        private readonly int key;

        public IntIdentity(Type type, int key)
        {
            this.key = key;
        }

        public IntIdentity(Type type, string key) : this(type, int.Parse(key))
        {
        }

        public int getKey()
        {
            return key;
        }
    }
}
