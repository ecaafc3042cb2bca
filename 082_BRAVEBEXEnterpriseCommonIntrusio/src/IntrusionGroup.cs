/*
 * Defines persisted intrusion group records whose fields are read and written by name through the
 * base class's string indexer. Each getter turns an empty (null) slot into a fixed fallback
 * instead of failing on the cast. The attributes bind each property to a column type and
 * nullability. The status properties are stored as ints and turned back into their enum types on
 * read. When Initialize is asked to load its aggregate, it asks the server connection for
 * CoreObjectLink records whose ParentGuid equals this group's GUID and adds each one to the base
 * container. IntrusionArea reuses all of this unchanged.
 */
using System;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Data;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
	/// <summary>
	/// A group of partitions.
	/// </summary>
	/// <remarks>
	/// Takes its lead from CoreGroup by adding quite a few Panel Status properties.
	/// </remarks>
	[System.Runtime.InteropServices.GuidAttribute("5EFEB95C-C781-4271-AE53-49A92C0FA65D")]
	[PersistentClass("IntrusionGroup")]
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
	public class IntrusionGroup : CoreGroup
	{
		/// <summary>
		/// An unset description reads as an empty string, so the getter never returns null to
		/// callers.
		/// </summary>
		[PersistentProperty("Description", DbType.String, Nullable = true, IsIndex = false, Size = 500)]
		public virtual string Description
		{
			get
			{
				object value = this["Description"];
				if (null == value)
				{
					return "";
				}
				else
				{
					return (string)value;
				}
			}
			set
			{
				this["Description"] = value;
			}
		}

		/// <summary>
		/// A missing device GUID reads as Guid.Empty, so compare with Guid.Empty to find a group
		/// that has no device GUID.
		/// </summary>
		[PersistentProperty("DeviceGUID", DbType.Guid, Nullable = true, IsIndex = false, Size = 50)]
		public virtual Guid DeviceGUID
		{
			get
			{
				object value = this["DeviceGUID"];
				if (null == value)
				{
					return Guid.Empty;
				}
				else
				{
					return (Guid)value;
				}
			}
			set
			{
				this["DeviceGUID"] = value;
			}
		}

		/// <summary>
		/// Unlike the other int fields in this class, an unset DeviceID reads as -1 rather than
		/// int.MinValue, so checks must use the sentinel that matches the field.
		/// </summary>
		[PersistentProperty("DeviceID", DbType.Int32, Nullable = true, IsIndex = false, Size = 50)]
		public virtual int DeviceID
		{
			get
			{
				object value = this["DeviceID"];
				if (null == value)
				{
					return (int)-1;
				}
				else
				{
					return (int)value;
				}
			}
			set
			{
				this["DeviceID"] = value;
			}
		}

		/// <summary>
		/// Null reads as false, which matches the column's declared default of false.
		/// </summary>
		[PersistentProperty("Template", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
		public virtual bool Template
		{
			get
			{
				object value = this["Template"];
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
				this["Template"] = value;
			}
		}


		#region Legacy settings from previous DAC Group Table

		/// <summary>
		/// Unset legacy ints read as int.MinValue (-2147483648), not 0. Code that treats 0 as "no
		/// group" will take the unset case for a real number unless it compares with int.MinValue.
		/// </summary>
		[PersistentProperty("GroupNumber", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int GroupNumber
		{
			get
			{
				object gn = this["GroupNumber"];
				if (null == gn)
				{
					return int.MinValue;
				}
				else
				{
					return (int)gn;
				}
			}
			set
			{
				this["GroupNumber"] = value;
			}
		}

		[PersistentProperty("AccountNumber", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int AccountNumber
		{
			get
			{
				object value = this["AccountNumber"];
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
				this["AccountNumber"] = value;
			}
		}

		[PersistentProperty("ArmedState", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int ArmedState
		{
			get
			{
				object value = this["ArmedState"];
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
				this["ArmedState"] = value;
			}
		}

		/// <summary>
		/// AccountCode is the exception among the legacy fields: an unset value reads as 0, so this
		/// getter cannot tell an unset code from a stored 0.
		/// </summary>
		[PersistentProperty("AccountCode", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual int AccountCode
		{
			get
			{
				object value = this["AccountCode"];
				if (null == value)
				{
					return 0; //Most codes are zero as of 4/4.1
				}
				else
				{
					return (int)value;
				}
			}
			set
			{
				this["AccountCode"] = value;
			}
		}
		#endregion

		#region Trouble Status
		/// <summary>
		/// Each status in this region is stored as its underlying int to match the Int32 column,
		/// and is cast back to the enum on read. An unset status reads as that enum's Unknown
		/// member.
		/// </summary>
		[PersistentProperty("ReadyState", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual PartitionReadyStateEnum ReadyState
		{
			get
			{
				object value = this["ReadyState"];
				if (null == value)
				{
					return PartitionReadyStateEnum.Unknown;
				}
				else
				{
					return (PartitionReadyStateEnum)value;
				}
			}
			set
			{
				// The int cast stores a plain int in the slot rather than a boxed enum value.
				this["ReadyState"] = (int)value;
			}
		}

		[PersistentProperty("AlarmState", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual PartitionAlarmStateEnum AlarmState
		{
			get
			{
				object value = this["AlarmState"];
				if (null == value)
				{
					return PartitionAlarmStateEnum.Unknown;
				}
				else
				{
					return (PartitionAlarmStateEnum)value;
				}
			}
			set
			{
				this["AlarmState"] = (int)value;
			}
		}

		[PersistentProperty("AlarmInMemoryStatus", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual PartitionAlarmInMemoryStatusEnum AlarmInMemoryStatus
		{
			get
			{
				object value = this["AlarmInMemoryStatus"];
				if (null == value)
				{
					return PartitionAlarmInMemoryStatusEnum.Unknown;
				}
				else
				{
					return (PartitionAlarmInMemoryStatusEnum)value;
				}
			}
			set
			{
				this["AlarmInMemoryStatus"] = (int)value;
			}
		}

		[PersistentProperty("ZoneBypassStatus", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual PartitionZoneBypassStatusEnum ZoneBypassStatus
		{
			get
			{
				object value = this["ZoneBypassStatus"];
				if (null == value)
				{
					return PartitionZoneBypassStatusEnum.Unknown;
				}
				else
				{
					return (PartitionZoneBypassStatusEnum)value;
				}
			}
			set
			{
				this["ZoneBypassStatus"] = (int)value;
			}
		}

		[PersistentProperty("TroubleStatus", DbType.Int32, Nullable = true, IsIndex = false)]
		public virtual PartitionTroubleStatusEnum TroubleStatus
		{
			get
			{
				object value = this["TroubleStatus"];
				if (null == value)
				{
					return PartitionTroubleStatusEnum.Unknown;
				}
				else
				{
					return (PartitionTroubleStatusEnum)value;
				}
			}
			set
			{
				this["TroubleStatus"] = (int)value;
			}
		}
		#endregion

		/// <summary>
		/// Null reads as false, so a group with no stored flag reads as not in maintenance mode.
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

		/// <summary>
		/// Every write is normalized to UTC, which matches the Utc kind declared on the column.
		/// </summary>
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
				// ToUniversalTime treats an Unspecified-kind value as local time. For example,
				// 10:00 Unspecified on a UTC+2 machine is stored as 08:00 UTC, while a value that
				// is already UTC is stored unchanged.
				value = value.ToUniversalTime();
				this["LastModifiedTime"] = value;
			}
		}


		/// <summary>
		/// This are set to virtual because without the virtual keyword, 
		/// the base's class ones are overwritten with the base class
		/// values, ignoring the property setter.
		/// </summary>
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


		/// <summary>
		/// When loadAggregateCollection is false, nothing is loaded and the container is left as it
		/// is. Otherwise GUID must already be set, because it is the only value bound to the
		/// ParentGuid=? placeholder.
		/// </summary>
		protected override void Initialize(bool loadAggregateCollection, RemoteProxyOption proxyOption)
		{
			//Load subcollection
			if (loadAggregateCollection)
			{
				CollectionCriteria criteria = new CollectionCriteria(
					typeof(CoreObjectLink).FullName,
					"ParentGuid=?",
					new object[]
						{
							this.GUID
						});
				// The caller's proxy option is carried onto the query so the lookup uses it.
				criteria.RemoteProxyOption = proxyOption;

				// The result is cast with "as", so a result of any other type also yields null and
				// is skipped the same way as a missing one.
				DataServiceCollection result = ClientServerConnection.Instance.FindCollection(
						criteria) as DataServiceCollection;

				//result should never be null.
				//Yet somehow it is happening even though it doesn't
				//make sense.
				if (null != result)
				{
					//Add to Container
					//This is a temporary solution until we decide on how to load these containers faster. 
					//We make the assumption that there is not going to be container nested in container.
					result.LoadContainerOnEnumeration = false;

					foreach (DataServiceObject item in result)
					{
						// Items are only appended. The container is not cleared first, so anything
						// already in it stays.
						base.Container.Add(item);
					}
				}
			}
		}

		/// <summary>
		/// Delete only forwards to the base implementation and adds no behavior of its own.
		/// </summary>
		protected override void Delete()
		{
			base.Delete();
		}

		/// <summary>
		/// Only the getter is overridden, so ObjectID stays read-only through this type.
		/// </summary>
		public override int ObjectID
		{
			get { return base.ObjectID; }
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
		/// Null reads as false, which matches the column's declared default.
		/// </summary>
		[PersistentProperty("Enabled", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
		public virtual bool Enabled
		{
			get
			{
				object en = this["Enabled"];
				if (null == en)
				{
					return false;
				}
				else
				{
					return (bool)en;
				}
			}
			set
			{
				this["Enabled"] = value;
			}
		}
	}

	/// <summary>
	/// IntrusionArea adds no members. It inherits every persisted property and the Initialize
	/// behavior of IntrusionGroup, and declares its data contract in the same namespace.
	/// </summary>
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
	public class IntrusionArea : IntrusionGroup
	{ 
	}
}
