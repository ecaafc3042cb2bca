/*
 * Defines the persisted intrusion zone record, a CoreEdgeDevice subclass whose properties read and
 * write named slots through the base indexer, keyed by the column names in their
 * PersistentProperty attributes. Each getter turns a missing (null) slot into a fixed fallback,
 * and that fallback differs by property, so callers must know which value means "unset".
 * Enum-typed properties hold their values as boxed ints, and their getters cast the boxed value
 * back to the enum. The name, description, enabled and GUID members only forward to the base
 * class.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;
using System.Data;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
	/// <summary> This class represents the IntrusionZone object.</summary>
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
	[PersistentClass("IntrusionZone", false)]
	[Guid("0DF6770E-1D87-4d68-BF94-B99CF1E8AF8E")]
	public class IntrusionZone:CoreEdgeDevice
	{
		#region Constructor

		#region Initialize Method
		/// <summary> 
		/// Called by one of the Constructors, this method initializes the variables before the
		/// object is used.
		/// </summary>
		protected override void Initialize(bool loadAggregateCollection)
		{
			// Only forwards to the base initializer, so any aggregate loading is decided there by
			// the flag passed in.
			base.Initialize(loadAggregateCollection);
		}

		#endregion

		/// <summary>
		/// All state lives in the base indexer, so nothing is set here beyond what base() does.
		/// </summary>
		public IntrusionZone() : base() { }

		#endregion

		#region Properties

		/// <summary> 
		/// The GUID property overrides the one defined in the base class. 
		/// </summary>
		public override Guid GUID
		{
			// DebuggerStepThrough makes the debugger step over these one-line accessors instead of
			// stopping inside them.
			[System.Diagnostics.DebuggerStepThrough()]
			get { return base.GUID; }			
            [System.Diagnostics.DebuggerStepThrough()]
			set { base.GUID = value; }
		}

		/// <summary> 
		/// The ObjectID property overrides the one defined in the base class. 
		/// </summary>
		public override int ObjectID
		{
			// Exposes only a getter, so ObjectID cannot be assigned through this type.
			[System.Diagnostics.DebuggerStepThrough()]
			get { return base.ObjectID; }
		}
		
		/// <summary> 
		/// The Name property overrides the one defined in the base class. 
		/// </summary>
		public override string Name
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return base.Name; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { base.Name = value; }
		}

		/// <summary> 
		/// The Description property overrides the one defined in the base class. 
		/// </summary>
		public override string Description
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return base.Description; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { base.Description = value; }
		}

		/// <summary> 
		/// The Enabled property overrides the one defined in the base class. 
		/// </summary>
		public override bool Enabled
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return base.Enabled; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { base.Enabled = value; }
		}

		/// <summary>
		/// ZoneType returns int.MinValue when unset, so a stored 0 is still a real value that can
		/// be told apart.
		/// </summary>
		[PersistentProperty("ZoneType", DbType.Int32, Size = 50, Nullable = true, IsIndex = false)]
		public virtual int ZoneType
		{
			// The (int) cast unboxes the slot, so it only succeeds when the stored object is a
			// boxed int.
			[System.Diagnostics.DebuggerStepThrough()]
			get { object ret = this["ZoneType"]; if (ret == null) return int.MinValue; else return (int)ret; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { this["ZoneType"] = value; }
		}

		/// <summary>
		/// Despite DefaultValue = 0 in the attribute, this getter still returns int.MinValue when
		/// the slot is null.
		/// </summary>
		[PersistentProperty("ZoneStatus", DbType.Int32, Size = 50, Nullable = true, IsIndex = false, DefaultValue = 0)]
		public virtual int ZoneStatus
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { object ret = this["ZoneStatus"]; if (ret == null) return int.MinValue; else return (int)ret; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { this["ZoneStatus"] = value; }
		}

		/// <summary>
		/// FolderID and DeviceID also use int.MinValue as their unset marker.
		/// </summary>
		[PersistentProperty("FolderID", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int FolderID
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { object ret = this["FolderID"]; if (ret == null) return int.MinValue; else return (int)ret; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { this["FolderID"] = value; }
		}

		/// <summary>
		/// ZoneNumber, ZoneDefinition and BoardID fall back to 0 rather than int.MinValue, so for
		/// these three an unset value and a stored 0 look the same.
		/// </summary>
		[PersistentProperty("ZoneNumber", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int ZoneNumber
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { object ret = this["ZoneNumber"]; if (ret == null) return 0; else return (int)ret; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { this["ZoneNumber"] = value; }
		}

		[PersistentProperty("BypassStatus", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual ZoneBypassStatusEnum BypassStatus
		{
			// A boxed int unboxes straight to the enum because the enum's underlying type is int;
			// a missing slot yields Unknown, which is 0 here.
			[System.Diagnostics.DebuggerStepThrough()]
			get { object ret = this["BypassStatus"]; if (ret == null) return ZoneBypassStatusEnum.Unknown; else return (ZoneBypassStatusEnum)ret; }
			// Casting to int before storing keeps the slot a plain boxed int, matching the
			// DbType.Int32 column and the getter's unboxing.
			[System.Diagnostics.DebuggerStepThrough()]
			set { this["BypassStatus"] = (int)value; }
		}

		[PersistentProperty("TamperStatus", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual ZoneTamperStatusEnum TamperStatus
		{
            [System.Diagnostics.DebuggerStepThrough()]
			get { object ret = this["TamperStatus"]; if (ret == null) return ZoneTamperStatusEnum.Unknown; else return (ZoneTamperStatusEnum)ret; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { this["TamperStatus"] = (int)value; }
		}

		[PersistentProperty("OpenCloseStatus", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual ZoneOpenCloseStatus OpenCloseStatus
		{
            [System.Diagnostics.DebuggerStepThrough()]
			get { object ret = this["OpenCloseStatus"]; if (ret == null) return ZoneOpenCloseStatus.Unknown; else return (ZoneOpenCloseStatus)ret; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { this["OpenCloseStatus"] = (int)value; }
		}

		[PersistentProperty("DeviceID", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int DeviceID
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { object ret = this["DeviceID"]; if (ret == null) return int.MinValue; else return (int)ret; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { this["DeviceID"] = value; }
		}

		/// <summary>
		/// Here the setter stores the enum value itself without the (int) cast used by the other
		/// enum setters.
		/// </summary>
		[PersistentProperty("FaultStatus", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual ZoneFaultStatusEnum FaultStatus
		{
            [System.Diagnostics.DebuggerStepThrough()]
			get { object ret = this["FaultStatus"]; if (ret == null) return ZoneFaultStatusEnum.Unknown; else return (ZoneFaultStatusEnum)ret; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { this["FaultStatus"] = value; }
		}

		[PersistentProperty("AlarmStatus", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual ZoneAlarmStatus AlarmStatus
		{
            // ZoneAlarmStatus.Unknown is -1, so a missing slot reads as -1; a stored 0 reads as
            // AlarmRestore rather than Unknown.
            [System.Diagnostics.DebuggerStepThrough()]
			get { object ret = this["AlarmStatus"]; if (ret == null) return ZoneAlarmStatus.Unknown; else return (ZoneAlarmStatus)ret; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { this["AlarmStatus"] = (int)value; }
		}

		/// <summary>
		/// Template is declared non-nullable with default false, and the getter also maps a null
		/// slot to false.
		/// </summary>
		[PersistentProperty("Template", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
		public virtual bool Template
		{
            [System.Diagnostics.DebuggerStepThrough()]
			get { object ret = this["Template"]; if (ret == null) return false; else return (bool)ret; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { this["Template"] = value; }
		}

		[PersistentProperty("ZoneDefinition", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int ZoneDefinition
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { object ret = this["ZoneDefinition"]; if (ret == null) return 0; else return (int)ret; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { this["ZoneDefinition"] = value; }
		}

		[PersistentProperty("BoardID", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int BoardID
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { object ret = this["BoardID"]; if (ret == null) return 0; else return (int)ret; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { this["BoardID"] = value; }
		}

		/// <summary>
		/// Get and Set a MaintenanceMode Flag
		/// </summary>
		[PersistentProperty("MaintenanceMode", DbType.Boolean, Nullable = true, IsIndex = false, DefaultValue = false)]
		public virtual bool MaintenanceMode
		{
			// A null slot reads as false, so "not set" and "off" cannot be told apart through this
			// property.
			[System.Diagnostics.DebuggerStepThrough()]
			get { object ret = this["MaintenanceMode"]; if (ret == null) return false; else return (bool)ret; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { this["MaintenanceMode"] = value; }
		}

		/// <summary>
		/// Gets and sets the last modified by id which is the updated by id.
		/// </summary>
		[PersistentProperty("LastModifiedByID", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 1)]
		[NoAuditDetail(NoAuditDetailAttributeOptions.NoCreation | NoAuditDetailAttributeOptions.NoEdit)]
		public virtual int LastModifiedByID
		{
			// The attribute's DefaultValue is 1, but a null slot read through this getter gives
			// Int32.MinValue.
			[System.Diagnostics.DebuggerStepThrough()]
			get { object ret = this["LastModifiedByID"]; if (ret == null) return Int32.MinValue; else return (int)ret; }
			[System.Diagnostics.DebuggerStepThrough()]
			set { this["LastModifiedByID"] = value; }
		}

		/// <summary>
		/// Gets and sets the last modified time which is the updated at property.
		/// </summary>
		[PersistentProperty("LastModifiedTime", DbType.DateTime, Nullable = true, IsIndex = false, DateTimeKind = DateTimeKind.Utc)]
		[NoAuditDetail(NoAuditDetailAttributeOptions.NoCreation | NoAuditDetailAttributeOptions.NoEdit)]
		public virtual DateTime LastModifiedTime
		{
			// DateTime.MinValue is what callers see when no time has been stored.
			[System.Diagnostics.DebuggerStepThrough()]
			get { object ret = this["LastModifiedTime"]; if (ret == null) return DateTime.MinValue; else return (DateTime)ret; }
			// ToUniversalTime shifts Local and Unspecified values by the machine's offset and
			// leaves Utc values as they are; for example, 10:00 local at UTC+2 is stored as 08:00
			// UTC, matching DateTimeKind.Utc in the attribute.
			[System.Diagnostics.DebuggerStepThrough()]
			set { DateTime dt = value.ToUniversalTime(); this["LastModifiedTime"] = dt; }
		}

		#endregion
	}
}
