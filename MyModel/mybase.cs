/*
 * Defines an abstract persistent base entity with two timestamps, a required creation time and an
 * optional update time, whose storage is tracked by the Telerik OpenAccess runtime. The static
 * constructor registers both private fields with the persistence registry in a fixed order, and
 * that order is the field index used by the static get/set helpers, ReplaceField and ProvideField.
 * The public properties dtCreate and dtUpdate send every read and write through those helpers. The
 * helpers consult the attached state manager when flags are set and otherwise use the raw fields.
 * On top of this sit a log event, equality on the two timestamps, and reflection-based string
 * output.
 */
namespace MyModel
{
  using System;
  using System.Collections.Generic;
  using System.Collections;
  using System.Linq;
  using System.Text;
  using System.Reflection;
  using System.Diagnostics;
  
  
  public abstract class MyBase : Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable
  {
    
    /// <summary>
    /// Registered as managed field 0; read and written only through the static helpers or by the
    /// state manager through ReplaceField and ProvideField.
    /// </summary>
    private System.DateTime DtCreate;

    /// <summary>
    /// Registered as managed field 1; null means no update time has been recorded.
    /// </summary>
    private System.Nullable<System.DateTime> DtUpdate;

    /// <summary>
    /// Holds the combined delegate behind the LogEvent event; null while no handler is attached.
    /// </summary>
    private LogEventHandler logHandler = null;

    /// <summary>
    /// Lower bound applied by the protected constructor: any creation time at or before 1900-01-01
    /// is replaced by this value. It is public and not readonly, so reassigning it changes that
    /// clamp for all later constructions.
    /// </summary>
    [Telerik.OpenAccess.TransientAttribute()]
    public static System.DateTime _MinDT = new System.DateTime(1900, 1, 1);
    /// <summary>
    /// No code in this class assigns this, so it keeps its default of 0. Every field number below
    /// is therefore just the local index: 0 for DtCreate and 1 for DtUpdate.
    /// </summary>
    private static readonly int OpenAccessEnhancedInheritedFieldCount;

    /// <summary>
    /// Runs once per type before first use and tells the registry which fields it manages;
    /// baseClass is null because MyBase has no persistent base.
    /// </summary>
    static MyBase()
    {
        OpenAccessEnhancedSlotCount = 2;
        System.Type baseClass = null;
        // Array position is the field index; swapping these two entries would make the switch
        // cases and getter indices address the wrong field.
        System.Reflection.FieldInfo[] fieldArray = new System.Reflection.FieldInfo[2];
        fieldArray[0] = typeof(MyModel.MyBase).GetField("DtCreate", (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));
        fieldArray[1] = typeof(MyModel.MyBase).GetField("DtUpdate", (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));
        Telerik.OpenAccess.RT.PersistentClassesRegistry.RegisterType(typeof(MyModel.MyBase), fieldArray, baseClass, null);
      }

    /// <summary>
    /// All the status queries below share one rule: with no state manager attached (a new,
    /// unattached instance), they answer false or null instead of delegating.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public bool OpenAccessEnhancedIsPersistent()
    {
      if ((this.OpenAccessEnhancedStateManager == null))
      {
        return false;
      }
      else
      {
        return this.OpenAccessEnhancedStateManager.isPersistent(this);
      }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public bool OpenAccessEnhancedIsTransactional()
    {
      if ((this.OpenAccessEnhancedStateManager == null))
      {
        return false;
      }
      else
      {
        return this.OpenAccessEnhancedStateManager.isTransactional(this);
      }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public bool OpenAccessEnhancedIsNew()
    {
      if ((this.OpenAccessEnhancedStateManager == null))
      {
        return false;
      }
      else
      {
        return this.OpenAccessEnhancedStateManager.isNew(this);
      }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public bool OpenAccessEnhancedIsDirty(string fieldName)
    {
      if ((this.OpenAccessEnhancedStateManager == null))
      {
        return false;
      }
      else
      {
        return this.OpenAccessEnhancedStateManager.isDirty(this, fieldName);
      }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public bool OpenAccessEnhancedIsDeleted()
    {
      if ((this.OpenAccessEnhancedStateManager == null))
      {
        return false;
      }
      else
      {
        return this.OpenAccessEnhancedStateManager.isDeleted(this);
      }
    }

    /// <summary>
    /// Without a state manager the call is silently ignored, so no change is recorded for a
    /// detached object.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public void OpenAccessEnhancedMakeDirty(string fieldName)
    {
      if ((this.OpenAccessEnhancedStateManager == null))
      {
        return;
      }
      else
      {
        this.OpenAccessEnhancedStateManager.makeDirty(this, fieldName);
      }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public Telerik.OpenAccess.SPI.IPersistenceManager OpenAccessEnhancedGetPersistenceManager()
    {
      if ((this.OpenAccessEnhancedStateManager == null))
      {
        return null;
      }
      else
      {
        return this.OpenAccessEnhancedStateManager.GetPersistenceManager(this);
      }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public object OpenAccessEnhancedGetObjectId()
    {
      if ((this.OpenAccessEnhancedStateManager == null))
      {
        return null;
      }
      else
      {
        return this.OpenAccessEnhancedStateManager.getObjectId(this);
      }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public object OpenAccessEnhancedGetTransactionalObjectId()
    {
      if ((this.OpenAccessEnhancedStateManager == null))
      {
        return null;
      }
      else
      {
        return this.OpenAccessEnhancedStateManager.getTransactionalObjectId(this);
      }
    }

    /// <summary>
    /// Returns the raw field unless flags are positive, a state manager exists and it reports field
    /// 0 as not loaded. In that case the manager's getObjectField result, given the current field
    /// value, is cast to DateTime and returned.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public static System.DateTime OpenAccessEnhancedGetDtCreate(MyModel.MyBase instance)
    {
      if ((instance.OpenAccessEnhancedFlags > 0))
      {
        Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = instance.OpenAccessEnhancedStateManager;
        if ((stateManager != null))
        {
          int fieldNumber = (0 + OpenAccessEnhancedInheritedFieldCount);
          if ((stateManager.isLoaded(instance, fieldNumber) == false))
          {
            return ((System.DateTime)(stateManager.getObjectField(instance, fieldNumber, instance.DtCreate)));
          }
        }
      }
      return instance.DtCreate;
    }

    /// <summary>
    /// With flags zero, or no state manager, the field is assigned directly, as during
    /// construction. Otherwise the field is not written here: the manager gets the index, the old
    /// value and the new value.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public static void OpenAccessEnhancedSetDtCreate(MyModel.MyBase instance, System.DateTime value)
    {
      if ((instance.OpenAccessEnhancedFlags != 0))
      {
        Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = instance.OpenAccessEnhancedStateManager;
        if ((stateManager != null))
        {
          stateManager.setObjectField(instance, (0 + OpenAccessEnhancedInheritedFieldCount), instance.DtCreate, value);
        }
        else
        {
          instance.DtCreate = value;
        }
      }
      else
      {
        instance.DtCreate = value;
      }
    }

    /// <summary>
    /// Same logic as the DtCreate getter for index 1; the manager's result is cast to a nullable
    /// DateTime, so null passes through.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public static System.Nullable<System.DateTime> OpenAccessEnhancedGetDtUpdate(MyModel.MyBase instance)
    {
      if ((instance.OpenAccessEnhancedFlags > 0))
      {
        Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = instance.OpenAccessEnhancedStateManager;
        if ((stateManager != null))
        {
          int fieldNumber = (1 + OpenAccessEnhancedInheritedFieldCount);
          if ((stateManager.isLoaded(instance, fieldNumber) == false))
          {
            return ((System.Nullable<System.DateTime>)(stateManager.getObjectField(instance, fieldNumber, instance.DtUpdate)));
          }
        }
      }
      return instance.DtUpdate;
    }

    /// <summary>
    /// Same routing as the DtCreate setter, using index 1 and the nullable value.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public static void OpenAccessEnhancedSetDtUpdate(MyModel.MyBase instance, System.Nullable<System.DateTime> value)
    {
      if ((instance.OpenAccessEnhancedFlags != 0))
      {
        Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = instance.OpenAccessEnhancedStateManager;
        if ((stateManager != null))
        {
          stateManager.setObjectField(instance, (1 + OpenAccessEnhancedInheritedFieldCount), instance.DtUpdate, value);
        }
        else
        {
          instance.DtUpdate = value;
        }
      }
      else
      {
        instance.DtUpdate = value;
      }
    }

    /// <summary>
    /// A current manager decides the successor through replacingStateManager; only an unattached
    /// instance takes sm as is.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual void OpenAccessEnhancedReplaceStateManager(Telerik.OpenAccess.SPI.dataobjects.StateManager sm)
    {
      if ((this.OpenAccessEnhancedStateManager != null))
      {
        this.OpenAccessEnhancedStateManager = this.OpenAccessEnhancedStateManager.replacingStateManager(this, sm);
      }
      else
      {
        this.OpenAccessEnhancedStateManager = sm;
      }
    }

    /// <summary>
    /// The state manager calls this to push a value into the field named by its index. Any index
    /// other than 0 or 1 (after subtracting the inherited count of 0) throws.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual void OpenAccessEnhancedReplaceField(int fieldIndex)
    {
      switch ((fieldIndex - OpenAccessEnhancedInheritedFieldCount))
      {
        case 0:
          // A null reply leaves DtCreate unchanged, because null cannot be cast to the
          // non-nullable DateTime.
          object dtCreate = this.OpenAccessEnhancedStateManager.replacingObjectField(this, fieldIndex);
          if ((dtCreate == null))
          {
            return;
          }
          this.DtCreate = ((System.DateTime)(dtCreate));
          return;
        case 1:
          // Null is a valid nullable DateTime, so it is assigned without a check.
          this.DtUpdate = ((System.Nullable<System.DateTime>)(this.OpenAccessEnhancedStateManager.replacingObjectField(this, fieldIndex)));
          return;
        default:
          throw new System.MemberAccessException("Internal error: struct slot access (replaceField_invalidSlotNumber, slot=-1)");
      }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual void OpenAccessEnhancedProvideField(int fieldIndex)
    {
      switch ((fieldIndex - OpenAccessEnhancedInheritedFieldCount))
      {
        case 0:
          this.OpenAccessEnhancedStateManager.providedObjectField(this, fieldIndex, this.DtCreate);
          return;
        case 1:
          this.OpenAccessEnhancedStateManager.providedObjectField(this, fieldIndex, this.DtUpdate);
          return;
        default:
          throw new System.MemberAccessException("Internal error: struct slot access (provideField_invalidSlotNumber, slot=-1)");
      }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual void OpenAccessEnhancedCopyField(int fieldIndex)
    {
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual void OpenAccessEnhancedPreSerialize()
    {
      if ((this.OpenAccessEnhancedStateManager == null))
      {
        return;
      }
      else
      {
        this.OpenAccessEnhancedStateManager.preSerialize(this);
      }
    }

    /// <summary>
    /// Refreshes the flags that the getters and setters test. Without a manager the flags are left
    /// as they are.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual void OpenAccessEnhancedReplaceFlags()
    {
      if ((this.OpenAccessEnhancedStateManager == null))
      {
        return;
      }
      else
      {
        this.OpenAccessEnhancedFlags = this.OpenAccessEnhancedStateManager.replacingFlags(this);
      }
    }

    /// <summary>
    /// Applies ReplaceField to each index in order; a null array throws NullReferenceException, and
    /// one bad index stops the loop after the earlier fields were already replaced.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual void OpenAccessEnhancedReplaceFields(int[] fieldIndices)
    {
      for (int i = 0; (i < fieldIndices.Length); i = (i + 1))
      {
        this.OpenAccessEnhancedReplaceField(fieldIndices[i]);
      }
    }

    /// <summary>
    /// Same looping rules as ReplaceFields, providing instead of replacing.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual void OpenAccessEnhancedProvideFields(int[] fieldIndices)
    {
      for (int i = 0; (i < fieldIndices.Length); i = (i + 1))
      {
        this.OpenAccessEnhancedProvideField(fieldIndices[i]);
      }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual void OpenAccessEnhancedCopyFields(object pc, int[] fieldIndices)
    {
    }

    /// <summary>
    /// With no inherited fields this returns 2 + 0 = 2, matching the two entries registered in the
    /// static constructor.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public static int OpenAccessEnhancedGetManagedFieldCount()
    {
      return (2 + OpenAccessEnhancedInheritedFieldCount);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual void OpenAccessEnhancedCopyKeyFieldsToObjectId(object oid)
    {
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual void OpenAccessEnhancedCopyKeyFieldsToObjectId(Telerik.OpenAccess.SPI.dataobjects.ObjectIdFieldSupplier fs, object oid)
    {
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual void OpenAccessEnhancedCopyKeyFieldsFromObjectId(object oid)
    {
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual void OpenAccessEnhancedCopyKeyFieldsFromObjectId(Telerik.OpenAccess.SPI.dataobjects.ObjectIdFieldConsumer fc, object oid)
    {
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual object OpenAccessEnhancedNewObjectIdInstance()
    {
      return null;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual object OpenAccessEnhancedNewObjectIdInstance(string val)
    {
      return null;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager sm, object oid)
    {
      return null;
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager sm)
    {
      return null;
    }

    /// <summary>
    /// MemberwiseClone makes a shallow copy, so the clone shares the state manager reference, flags
    /// and log handler delegate of this instance.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    protected virtual object OpenAccessEnhancedMemberwiseClone()
    {
      return this.MemberwiseClone();
    }

    private static readonly int OpenAccessEnhancedSlotCount;

    /// <summary>
    /// Excluded from serialization; while null the instance behaves as unattached.
    /// </summary>
    [System.NonSerialized()]
    protected Telerik.OpenAccess.SPI.dataobjects.StateManager OpenAccessEnhancedStateManager;

    /// <summary>
    /// Zero makes the getters and setters bypass the state manager; excluded from serialization, so
    /// it is zero again after deserialization.
    /// </summary>
    [System.NonSerialized()]
    protected short OpenAccessEnhancedFlags;
/// <summary>
/// Subclasses supply the lookup; the one-argument Find below passes this instance as fi.
/// </summary>
public abstract MyBase Find(MyContext context, MyBase fi);
/// <summary>
/// Every access goes through the static helpers, so reading may load the value from the state
/// manager and writing may only hand it to the manager.
/// </summary>
public virtual System.DateTime dtCreate { get { return OpenAccessEnhancedGetDtCreate(this); } set { OpenAccessEnhancedSetDtCreate(this, value); } }
public virtual System.Nullable<System.DateTime> dtUpdate { get { return OpenAccessEnhancedGetDtUpdate(this); } set { OpenAccessEnhancedSetDtUpdate(this, value); } }

    public delegate void LogEventHandler(object sender, EventArgs e, string message);

    public MyBase()
    {
    }

    /// <summary>
    /// The setter runs while flags are still zero, so the clamped value is written directly.
    /// Example: default(DateTime), year 0001, is not after _MinDT, so dtCreate becomes 1900-01-01.
    /// </summary>
    protected MyBase(DateTime dtCreated)
    {
      dtCreate = dtCreated > _MinDT ? dtCreated : _MinDT;
    }

    /// <summary>
    /// Custom accessors keep the handler chain in logHandler; removing a handler is skipped when
    /// none are attached.
    /// </summary>
    public event LogEventHandler LogEvent
    {
      add
      {
        if (logHandler == null)
        {
          logHandler = value;
        }
        else
        {
          logHandler += value;
        }
      }
      remove
      {
        if (logHandler != null)
        {
          logHandler -= value;
        }
      }
    }

    /// <summary>
    /// Handlers get this instance, a fresh EventArgs and the message. The message is also passed to
    /// Debug.WriteLine whether or not handlers exist, and that call is compiled only in DEBUG
    /// builds.
    /// </summary>
    public void FireLogEvent(string message)
    {
      if (logHandler != null)
      {
        logHandler(this, new EventArgs(), message);
      }
      Debug.WriteLine(message);
    }

    /// <summary>
    /// These four virtual wrappers pass their arguments unchanged to GU and return its result, so a
    /// subclass can override them.
    /// </summary>
    public virtual bool AddIfNew(IList<MyBase> list, MyBase item)
    {
      return GU.AddIfNew(list, item);
    }

    public virtual bool AssignIfNotEqual(IList<MyBase> val1, IList<MyBase> val2)
    {
      return GU.AssignIfNotEqual(val1, val2);
    }

    public virtual bool NullEquals(IList<MyBase> val1, IList<MyBase> val2)
    {
      return GU.NullEquals(val1, val2);
    }

    public virtual bool NullEquals(MyBase val1, MyBase val2)
    {
      return GU.NullEquals(val1, val2);
    }

    /// <summary>
    /// False for null or for objects that are not MyBase. Otherwise the two timestamps are compared
    /// through the properties, which may load them via the state manager; subclass properties play
    /// no part.
    /// </summary>
    public override bool Equals(object obj)
    {
      var o = obj as MyBase;
      return (o == null) ? false : GU.NullEquals(o.dtCreate, dtCreate) && GU.NullEquals(o.dtUpdate, dtUpdate);
    }

    /// <summary>
    /// The hash is taken from the reflection string, so it covers every public property with a
    /// non-empty value, including those added by subclasses, and reading them may load fields.
    /// </summary>
    public override int GetHashCode()
    {
        return ToRawString().GetHashCode();
    }

    public virtual MyBase Find(MyContext context)
    {
        return Find(context, this);
    }

    /// <summary>
    /// Passes 0, so only the creation time and a trailing space are shown.
    /// </summary>
    public override string ToString()
    {
        return ToString(this, 0);
    }

    public virtual string ToString(int DD = 1)
    {
        return ToString(this, DD);
    }

    /// <summary>
    /// A null object gives an empty string. dtUpdate is appended only when DD exceeds 1 and it has
    /// a value. Example: DD = 2 with both dates set gives the creation time, two spaces, then the
    /// update time; DD = 1, the default, drops the update time.
    /// </summary>
    public static string ToString(MyBase o, int DD = 1)
    {
        if (o == null) return string.Empty;
        var s = new StringBuilder(o.dtCreate.ToString());
        s.Append(" ");
        if (DD > 1 && o.dtUpdate.HasValue) { s.Append(" "); s.Append(o.dtUpdate); }
        return s.ToString();
    }

    /// <summary>
    /// Builds "TypeName: Name = value, ..." from each public property whose value is non-null and
    /// has a non-empty ToString, in the order GetProperties returns them.
    /// </summary>
    public string ToRawString()
    {
        StringBuilder s = new StringBuilder(this.GetType().ToString());
        s.Append(": ");
        foreach (PropertyInfo pi in this.GetType().GetProperties())
        {
            object value = pi.GetValue(this, null);
            if (value != null)
            {
                if (value.ToString().Length > 0)
                {
                    s.Append(pi.Name);
                    s.Append(" = ");
                    s.Append(value.ToString());
                    s.Append(", ");
                }
            }
        }
        // Trimming removes the final separator, but also any commas or spaces ending the last
        // value itself. With no qualifying property the result is the type name followed by a
        // colon.
        return s.ToString().TrimEnd(new char[] { ',', ' ' });
    }


  }
}
