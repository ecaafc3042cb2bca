/*
 * Defines a persisted secondary intrusion device built on CoreEdgeDevice. Its own fields are read
 * and written by name through the base class's string indexer. An empty slot falls back to
 * int.MinValue for numbers, false for flags and DateTime.MinValue for the time, so reading an
 * unset field never fails on the cast. The last-modified time is converted to UTC on every write.
 * The other members, Initialize included, override base members only to forward to them, so their
 * behavior stays with the base class.
 */
using System;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Data;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
	[System.Runtime.InteropServices.GuidAttribute("3D091798-14B7-4BE2-8737-FE68F6E48CB9")]
	// Takes its lead from CoreEdgeDevice
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
	// DAC 5.1: Different table required. No conflicts with HSDeviceTypes
	[PersistentClass("IntrusionSecondaryDevice")]
	public class IntrusionSecondaryDevice : CoreEdgeDevice
	{

		/// <summary>
		/// Initialize only forwards to the base, so all loading behavior comes from CoreEdgeDevice.
		/// Unlike IntrusionGroup, this override takes no proxy option.
		/// </summary>
		protected override void Initialize(bool loadAggregateCollection)
		{
			base.Initialize(loadAggregateCollection);
		}


		#region Legacy settings from previous DAC Panel and PowerSeries Table (obviously)

		/// <summary>
		/// An unset DeviceType reads as int.MinValue (-2147483648), so a stored 0 and the unset
		/// case stay distinct.
		/// </summary>
		[PersistentProperty("DeviceType", DbType.Int32, Nullable = true, IsIndex = false, Size = 50)]
		public virtual int DeviceType
		{
			get
			{
				object pt = this["DeviceType"];
				if (null == pt)
				{
					return int.MinValue;
				}
				else
				{
					return (int)pt;
				}
			}
			set
			{
				this["DeviceType"] = value;
			}
		}

		#endregion

		#region Misc Power Series fields (copied from PowerSeriesPanel but probably redundant)

		/// <summary>
		/// ModuleStatus, ParentId, DeviceNumber and DeviceIndex all use int.MinValue as their unset
		/// value. Compare with it, not with 0 or -1, before using one as a number or an index.
		/// </summary>
		[PersistentProperty("ModuleStatus", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int ModuleStatus
		{
			get
			{
				object ms = this["ModuleStatus"];
				if (null == ms)
				{
					return int.MinValue;
				}
				else
				{
					return (int)ms;
				}
			}
			set
			{
				this["ModuleStatus"] = value;
			}
		}

		[PersistentProperty("ParentId", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int ParentId
		{
			get
			{
				object pi = this["ParentId"];
				if (null == pi)
				{
					return int.MinValue;
				}
				else
				{
					return (int)pi;
				}
			}
			set
			{
				this["ParentId"] = value;
			}
		}

		[PersistentProperty("DeviceNumber", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int DeviceNumber
		{
			get
			{
				object devn = this["DeviceNumber"];
				if (null == devn)
				{
					return int.MinValue;
				}
				else
				{
					return (int)devn;
				}
			}
			set
			{
				this["DeviceNumber"] = value;
			}
		}

		[PersistentProperty("DeviceIndex", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int DeviceIndex
		{
			get
			{
				object devin = this["DeviceIndex"];
				if (null == devin)
				{
					return int.MinValue;
				}
				else
				{
					return (int)devin;
				}
			}
			set
			{
				this["DeviceIndex"] = value;
			}
		}

		/// <summary>
		/// Null reads as false, which matches the column's declared default.
		/// </summary>
		[PersistentProperty("Template", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
		public virtual bool Template
		{
			get
			{
				object temp = this["Template"];
				if (null == temp)
				{
					return false;
				}
				else
				{
					return (bool)temp;
				}
			}
			set
			{
				this["Template"] = value;
			}
		}

		/// <summary>
		/// Null reads as false, so a device with no stored flag reads as not in maintenance mode.
		/// </summary>
		[PersistentProperty("MaintenanceMode", DbType.Boolean, Nullable = true, IsIndex = false, DefaultValue = false)]
		public virtual bool MaintenanceMode
		{
			get
			{
				object value = this["MaintenanceMode"];
				if (null == value)
				{
					return false;
				}
				else
				{
					return (bool)value;
				}
			}
			set
			{
				this["MaintenanceMode"] = value;
			}
		}
		#endregion

		// DAC 5.2
		// Audit Trail
		[PersistentProperty("LastModifiedByID", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 1)]
		[NoAuditDetail(NoAuditDetailAttributeOptions.LeaveOut)]
		public virtual int LastModifiedByID

		{
			// An unset value reads as int.MinValue, even though the column declares a default of
			// 1.
			get
			{
				object value = this["LastModifiedByID"];
				if (null == value)
				{
					return int.MinValue;
				}
				else
				{
					return (int)value;
				}
			}
			set
			{
				this["LastModifiedByID"] = value;
			}
		}

		[PersistentProperty("LastModifiedTime", DbType.DateTime, Nullable = true, IsIndex = false, DateTimeKind = DateTimeKind.Utc)]
		[NoAuditDetail(NoAuditDetailAttributeOptions.LeaveOut)]
		public virtual DateTime LastModifiedTime
		{
			get
			{
				object value = this["LastModifiedTime"];
				if (null == value)
				{
					return DateTime.MinValue;
				}
				else
				{
					return (DateTime)value;
				}
			}
			set
			{
				// Every write is converted to UTC. An Unspecified-kind value is treated as local
				// time, so the stored value depends on the machine's time zone unless callers pass
				// a UTC or Local value.
				value = value.ToUniversalTime();
				this["LastModifiedTime"] = value;
			}
		}

		/// <summary>
		/// All properties are virtual because in order to assign new behavior they must be marked virtual.  Otherwise,
		/// the setter/getter will override the that on its parent class.
		/// we are calling the parent with the base keyword because we don't want to modify the parent's behaviors, but we did want subclass to provide it's own
		/// default values or visibile, whatever.
		/// </summary>			
		public override int ObjectID
		{
			// Only the getter is overridden, so ObjectID stays read-only through this type.
			get
			{
				return base.ObjectID;
			}
		}

		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}

		/// <summary>
		/// Description, Enabled and GUID are base members that are overridden here only to forward,
		/// so their storage and defaults come from the base class.
		/// </summary>
		public override string Description
		{
			get
			{
				return base.Description;
			}
			set
			{
				base.Description = value;
			}
		}

		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				base.Enabled = value;
			}
		}

		public override Guid GUID
		{
			get
			{
				return base.GUID;
			}
			set
			{
				base.GUID = value;
			}
		}


	}
}
