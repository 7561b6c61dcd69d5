using System;
using System.Collections.Generic;
using System.ComponentModel;
using Telerik.OpenAccess;

namespace MyModel
{
public partial class Org : Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable
{
	private int ID1;
	private string Name1;
	private int OrgType_ID1;
	private MyModel.OrgType OrgType1;
	private IList<MyModel.Loc> Loc1 = new List<MyModel.Loc>();
	private IList<MyModel.Person> Person = new List<MyModel.Person>();

	public virtual System.Int32 ID
	{
		get
		{
			return OpenAccessEnhancedGetID1(this);
		}
		set
		{
			OpenAccessEnhancedSetID1(this, value);
		}
	}

	public virtual System.String Name
	{
		get
		{
			return OpenAccessEnhancedGetName1(this);
		}
		set
		{
			OpenAccessEnhancedSetName1(this, value);
		}
	}

	public virtual System.Int32 OrgType_ID
	{
		get
		{
			return OpenAccessEnhancedGetOrgType_ID1(this);
		}
		set
		{
			OpenAccessEnhancedSetOrgType_ID1(this, value);
		}
	}

	public virtual MyModel.OrgType OrgType
	{
		get
		{
			return OpenAccessEnhancedGetOrgType1(this);
		}
		set
		{
			OpenAccessEnhancedSetOrgType1(this, value);
		}
	}

	public virtual IList<MyModel.Loc> Loc
	{
		get
		{
			return OpenAccessEnhancedGetLoc1(this);
		}
	}

	public virtual IList<MyModel.Person> People
	{
		get
		{
			return OpenAccessEnhancedGetPerson(this);
		}
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public static int OpenAccessEnhancedGetID1(Org instance) => instance.ID1;

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public static void OpenAccessEnhancedSetID1(Org instance, int value)
	{
		Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
		if (sm != null)
		{
			sm.setIntField(instance, OpenAccessEnhancedInheritedFieldCount + 0, instance.ID1, value);
			return;
		}
		instance.ID1 = value;
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public static IList<MyModel.Loc> OpenAccessEnhancedGetLoc1(Org instance)
	{
		Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
		if (sm != null)
		{
			int fieldIndex = OpenAccessEnhancedInheritedFieldCount + 1;				
			if (!sm.isLoaded(instance, fieldIndex)) return (IList<MyModel.Loc>)sm.getObjectField(instance, fieldIndex, instance.Loc1);
		}
		return instance.Loc1;
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public static void OpenAccessEnhancedSetLoc1(Org instance, IList<MyModel.Loc> value)
	{
		Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
		if (sm != null)
		{
			sm.setObjectField(instance, OpenAccessEnhancedInheritedFieldCount + 1, instance.Loc1, value);
			return;
		}
		instance.Loc1 = value;
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public static string OpenAccessEnhancedGetName1(Org instance)
	{
		if (instance.OpenAccessEnhancedFlags > 0)
		{
			Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
			if (sm != null)
			{
				int fieldIndex = OpenAccessEnhancedInheritedFieldCount + 2;				
				if (!sm.isLoaded(instance, fieldIndex)) return sm.getStringField(instance, fieldIndex, instance.Name1);
			}
		}
		return instance.Name1;
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public static void OpenAccessEnhancedSetName1(Org instance, string value)
	{
		if (instance.OpenAccessEnhancedFlags != 0)
		{
			Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
			if (sm != null)
			{
				sm.setStringField(instance, OpenAccessEnhancedInheritedFieldCount + 2, instance.Name1, value);
				return;
			}
		}
		instance.Name1 = value;
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public static MyModel.OrgType OpenAccessEnhancedGetOrgType1(Org instance)
	{
		Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
		if (sm != null)
		{
			int fieldIndex = OpenAccessEnhancedInheritedFieldCount + 3;				
			if (!sm.isLoaded(instance, fieldIndex)) return (MyModel.OrgType)sm.getObjectField(instance, fieldIndex, instance.OrgType1);
		}
		return instance.OrgType1;
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public static void OpenAccessEnhancedSetOrgType1(Org instance, MyModel.OrgType value)
	{
		Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
		if (sm != null)
		{
			sm.setObjectField(instance, OpenAccessEnhancedInheritedFieldCount + 3, instance.OrgType1, value);
			return;
		}
		instance.OrgType1 = value;
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public static int OpenAccessEnhancedGetOrgType_ID1(Org instance)
	{
		if (instance.OpenAccessEnhancedFlags > 0)
		{
			Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
			if (sm != null)
			{
				int fieldIndex = OpenAccessEnhancedInheritedFieldCount + 4;				
				if (!sm.isLoaded(instance, fieldIndex)) return sm.getIntField(instance, fieldIndex, instance.OrgType_ID1);
			}
		}
		return instance.OrgType_ID1;
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public static void OpenAccessEnhancedSetOrgType_ID1(Org instance, int value)
	{
		if (instance.OpenAccessEnhancedFlags != 0)
		{
			Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
			if (sm != null)
			{
				sm.setIntField(instance, OpenAccessEnhancedInheritedFieldCount + 4, instance.OrgType_ID1, value);
				return;
			}
		}
		instance.OrgType_ID1 = value;
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public static IList<MyModel.Person> OpenAccessEnhancedGetPerson(Org instance)
	{
		Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
		if (sm != null)
		{
			int fieldIndex = OpenAccessEnhancedInheritedFieldCount + 5;				
			if (!sm.isLoaded(instance, fieldIndex)) return (IList<MyModel.Person>)sm.getObjectField(instance, fieldIndex, instance.Person);
		}
		return instance.Person;
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public static void OpenAccessEnhancedSetPerson(Org instance, IList<MyModel.Person> value)
	{
		Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
		if (sm != null)
		{
			sm.setObjectField(instance, OpenAccessEnhancedInheritedFieldCount + 5, instance.Person, value);
			return;
		}
		instance.Person = value;
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public override void OpenAccessEnhancedReplaceField(int index)
	{
		switch (index - OpenAccessEnhancedInheritedFieldCount)
		{
			case 0:
				this.ID1 = OpenAccessEnhancedStateManager.replacingIntField(this, index);
				break;
			case 1:
				this.Loc1 = (IList<MyModel.Loc>)OpenAccessEnhancedStateManager.replacingObjectField(this, index);
				break;
			case 2:
				this.Name1 = OpenAccessEnhancedStateManager.replacingStringField(this, index);
				break;
			case 3:
				this.OrgType1 = (MyModel.OrgType)OpenAccessEnhancedStateManager.replacingObjectField(this, index);
				break;
			case 4:
				this.OrgType_ID1 = OpenAccessEnhancedStateManager.replacingIntField(this, index);
				break;
			case 5:
				this.Person = (IList<MyModel.Person>)OpenAccessEnhancedStateManager.replacingObjectField(this, index);
				break;
			default:
				base.OpenAccessEnhancedReplaceField(index);
				break;
		}
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public override void OpenAccessEnhancedProvideField(int index)
	{
		switch (index - OpenAccessEnhancedInheritedFieldCount)
		{
			case 0:
				OpenAccessEnhancedStateManager.providedIntField(this, index, this.ID1);
				break;
			case 1:
				OpenAccessEnhancedStateManager.providedObjectField(this, index, this.Loc1);
				break;
			case 2:
				OpenAccessEnhancedStateManager.providedStringField(this, index, this.Name1);
				break;
			case 3:
				OpenAccessEnhancedStateManager.providedObjectField(this, index, this.OrgType1);
				break;
			case 4:
				OpenAccessEnhancedStateManager.providedIntField(this, index, this.OrgType_ID1);
				break;
			case 5:
				OpenAccessEnhancedStateManager.providedObjectField(this, index, this.Person);
				break;
			default:
				base.OpenAccessEnhancedProvideField(index);
				break;
		}
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public override void OpenAccessEnhancedCopyField(int index)
	{
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	private static readonly int OpenAccessEnhancedSlotCount;

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	private static readonly int OpenAccessEnhancedInheritedFieldCount;

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	static Org()
	{
		OpenAccessEnhancedSlotCount = 6;
		Org.OpenAccessEnhancedInheritedFieldCount = MyModel.MyBase.OpenAccessEnhancedGetManagedFieldCount();
		System.Reflection.FieldInfo[] fieldInfos = new System.Reflection.FieldInfo[6];

		fieldInfos[0] = typeof(Org).GetField("ID1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		fieldInfos[1] = typeof(Org).GetField("Loc1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		fieldInfos[2] = typeof(Org).GetField("Name1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		fieldInfos[3] = typeof(Org).GetField("OrgType1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		fieldInfos[4] = typeof(Org).GetField("OrgType_ID1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		fieldInfos[5] = typeof(Org).GetField("Person", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		System.Type baseType = typeof(MyModel.MyBase);

		Telerik.OpenAccess.RT.PersistentClassesRegistry.RegisterType(typeof(Org), fieldInfos, baseType, new Org());
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public static new int OpenAccessEnhancedGetManagedFieldCount() => OpenAccessEnhancedInheritedFieldCount + 6;

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public override void OpenAccessEnhancedCopyKeyFieldsToObjectId(object objectId)
	{
		Telerik.OpenAccess.RT.OID.IntIdentity identity = (Telerik.OpenAccess.RT.OID.IntIdentity)objectId;
		throw new System.MemberAccessException("Called CopyKeyFieldsToOjectId with Single Field Id.");
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public override void OpenAccessEnhancedCopyKeyFieldsToObjectId(Telerik.OpenAccess.SPI.dataobjects.ObjectIdFieldSupplier fieldSupplier, object objectId)
	{
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public override void OpenAccessEnhancedCopyKeyFieldsFromObjectId(object objectId)
	{
		Telerik.OpenAccess.RT.OID.IntIdentity identity = (Telerik.OpenAccess.RT.OID.IntIdentity)objectId;
		this.ID1 = identity.getKey();
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public override void OpenAccessEnhancedCopyKeyFieldsFromObjectId(Telerik.OpenAccess.SPI.dataobjects.ObjectIdFieldConsumer fieldConsumer, object objectId)
	{
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public override object OpenAccessEnhancedNewObjectIdInstance() =>
		new Telerik.OpenAccess.RT.OID.IntIdentity(typeof(Org), this.ID1);

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public override object OpenAccessEnhancedNewObjectIdInstance(string keyAsString) =>
		new Telerik.OpenAccess.RT.OID.IntIdentity(typeof(Org), keyAsString);

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public override Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager sm, object objectId)
	{
		MyModel.Org result = new MyModel.Org();
		result.OpenAccessEnhancedReplaceStateManager(sm);
		result.OpenAccessEnhancedReplaceFlags();
		result.OpenAccessEnhancedCopyKeyFieldsFromObjectId(objectId);
		return result;
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public override Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects. StateManager sm)
	{
		MyModel.Org result = new MyModel.Org();
		result.OpenAccessEnhancedReplaceStateManager(sm);
		result.OpenAccessEnhancedReplaceFlags();
		return result;
	}

	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	protected override object OpenAccessEnhancedMemberwiseClone() => base.OpenAccessEnhancedMemberwiseClone();
}
}
