/*
 * Represents one intrusion partition that belongs to an Itv2CCurePanel, stored as a data-service
 * object whose values sit in a name-keyed property bag. Most properties read that bag and return a
 * fixed default when a value is absent, or pass straight through to the base partition.
 * PartitionKey and PanelName wrap PartitionID and DeviceID as lookup keys, and MonitorState is
 * derived from Enabled, AlarmInMemoryStatus and ArmStatus. Validate first copies the owning
 * panel's ObjectID into DeviceID, then checks that the parent exists (new objects only) and that
 * group 1 is not being disabled. Initialize loads the ActionItems that name this partition as
 * their source into the container, and ValidateAndChangePartition relies on that load to rewrite
 * their PartitionID.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using LanneDex.CrossFire.Common.Objects;


namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
	[UserSelectable(UserSelectableParams.ExceptionOnChange)]
	[LanneDex.CrossFire.Common.DataServiceLayer.ObjectKeyTagPropertiesAttribute(new string[] {"MaintenanceMode"})]
	[LookUpID(typeof(LanneDex.CrossFire.Common.Objects.Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
	[LookUpID(typeof(Itv2CCurePanel), "PanelName", "DeviceID", "ObjectID", "Name")]
	[ForceUpcastFromBaseType(BaseTypeToUpcast="BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionPartition")]
	[DataContract(Namespace="BRAVEBEX.Intrusion.Common.ITV2CCureObjects")]
	[ClassDescription(typeof(Itv2CCurePartition), "Itv2CCurePartitionDescription")]
	public class Itv2CCurePartition: Itv2IntrusionPartition, LanneDex.CrossFire.Common.Core.IHardwareObject
	{
		[PropertyCacheEnabled("PartitionID")]
		[ToolTipText(typeof(Itv2CCurePanel), "Itv2CCurePartitionToolTipText")]
		[UserSelectable(UserSelectableParams.AddOnly)]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=false)]
		public ObjectKey PartitionKey
		{
			get
			{
				// Any PartitionID below 1 is reported as a key of 0. For example, PartitionID -5
				// gives key 0, while PartitionID 3 gives key 3.
				if (this.PartitionID < 1)
				{
					return new ObjectKey(typeof(Partition), 0);
				}
				else
				{
					return new ObjectKey(typeof(Partition), this.PartitionID);
				}
			}
			set
			{
				// A null key, a key with null Values, or a null first value all fall back to
				// PartitionID 1. Any other key must carry an int as its first value, or the cast
				// throws.
				if (value == null || value.Values == null || value.Values[0] == null)
				{
					this.PartitionID = 1;
				}
				else
				{
					this.PartitionID = (int)value.Values[0];
				}
			}
		}

		public override string ToString()
		{
			return this.Name;
		}

		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionNameDescriptionToolTipText")]
		[UserSelectable(UserSelectableParams.ExceptionOnChange)]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=true)]
		public override string Name
		{
			get
			{
				// A missing name reads as an empty string, so ToString, which returns Name, also
				// gets an empty string and never null.
				object n = this["Name"];
				if (n == null)
				{
					return "";
				}
				return (string)n;
			}
			set
			{
				this["Name"] = value;
			}
		}

		[UserSelectable(UserSelectableParams.ExceptionOnChange)]
		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionEnabledDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch=true)]
		public override bool Enabled
		{
			get
			{
				// An absent Enabled value reads as false. MonitorState therefore reports Disabled
				// for a partition whose Enabled flag was never stored.
				object n = this["Enabled"];
				if (n == null)
				{
					return false;
				}
				return (bool)n;
			}
			set
			{
				this["Enabled"] = value;
			}
		}

		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionAccountCodeDescriptionToolTipText")]
		[UserSelectable(UserSelectableParams.ReadOnly)]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=false)]
		public override int AccountCode
		{
			get
			{
				object n = this["AccountCode"];
				if (n == null)
				{
					return 0;
				}
				return (int)n;
			}
			set
			{
				this["AccountCode"] = value;
			}
		}

		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionAccountNumberDescriptionToolTipText")]
		[UserSelectable(UserSelectableParams.ReadOnly)]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=false)]
		public override int AccountNumber
		{
			get
			{
				object n = this["AccountNumber"];
				if (n == null)
				{
					return 0;
				}
				return (int)n;
			}
			set
			{
				this["AccountNumber"] = value;
			}
		}

		[NoAuditDetail(NoAuditDetailAttributeOptions.UpdateOnly)]
		[UserSelectable(UserSelectableParams.AddOnly)]
		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionAlarmInMemoryStatusDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch=false)]
		public override PartitionAlarmInMemoryStatusEnum AlarmInMemoryStatus
		{
			get
			{
				return base.AlarmInMemoryStatus;
			}
			set
			{
				base.AlarmInMemoryStatus = value;
			}
		}

		[UserSelectable(UserSelectableParams.ReadOnly)]
		[NoAuditDetail(NoAuditDetailAttributeOptions.UpdateOnly)]
		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionAlarmStateDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch=false)]
		public override PartitionAlarmStateEnum AlarmState
		{
			get
			{
				return base.AlarmState;
			}
			set
			{
				base.AlarmState = value;
			}
		}

		[PropertyCacheEnabled("ArmStatus")]
		[UserSelectable(UserSelectableParams.ReadOnly)]
		[NoAuditDetail(NoAuditDetailAttributeOptions.UpdateOnly)]
		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionArmedStateDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch=false)]
		public override PartitionArmedStateEnum PartitionArmedState
		{
			get
			{
				// Reads the same "ArmStatus" bag entry as the cache tag names. An absent value
				// reads as Unknown, and the setter stores the enum as its int value.
				object n = this["ArmStatus"];
				if (n == null)
				{
					return PartitionArmedStateEnum.Unknown;
				}
				return (PartitionArmedStateEnum)n;
			}
			set
			{
				this["ArmStatus"] = (int)value;
			}
		}

		[UserSelectable(UserSelectableParams.AddOnly)]
		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionArmedStateDescriptionToolTipText")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.UpdateOnly)]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch=false)]
		public override PartitionArmedStateEnum ArmStatus
		{
			get
			{
				return base.ArmStatus;
			}
			set
			{
				base.ArmStatus = value;
			}
		}

		[UserSelectable(UserSelectableParams.ReadOnly)]
		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionDeviceGUIDDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=false)]
		public override System.Guid DeviceGUID
		{
			get
			{
				return base.DeviceGUID;
			}
			set
			{
				base.DeviceGUID = value;
			}
		}

		[UserSelectable(UserSelectableParams.ReadOnly)]
		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionDeviceIDDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=false)]
		public override int DeviceID
		{
			get
			{
				return base.DeviceID;
			}
			set
			{
				base.DeviceID = value;
			}
		}

		[PropertyCacheEnabled("DeviceID")]
		[UserSelectable(UserSelectableParams.AddOnly)]
		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionPanelNameToolTipText")]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=true)]
		public ObjectKey PanelName
		{
			get
			{
				// A DeviceID of int.MinValue is mapped to 0 in the key. Any other DeviceID is used
				// as-is, so 7 gives a panel key of 7.
				return new ObjectKey(typeof(Itv2CCurePanel), new object[] {((base.DeviceID == int.MinValue) ? 0 : base.DeviceID)});
			}
			set
			{
				// No null check is made here: the key's first value is cast straight to int and
				// written through the DeviceID override.
				this.DeviceID = (int)value.Values[0];
			}
		}

		[UserSelectable(UserSelectableParams.ExceptionOnChange)]
		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionEntryDelay1DescriptionToolTipText")]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=false)]
		public override int EntryDelay1
		{
			get
			{
				return base.EntryDelay1;
			}
			set
			{
				base.EntryDelay1 = value;
			}
		}

		[UserSelectable(UserSelectableParams.ExceptionOnChange)]
		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionEntryDelay2DescriptionToolTipText")]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=false)]
		public override int EntryDelay2
		{
			get
			{
				return base.EntryDelay2;
			}
			set
			{
				base.EntryDelay2 = value;
			}
		}

		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionExitDelay1DescriptionToolTipText")]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=false)]
		[UserSelectable(UserSelectableParams.ExceptionOnChange)]
		public override int ExitDelay1
		{
			get
			{
				return base.ExitDelay1;
			}
			set
			{
				base.ExitDelay1 = value;
			}
		}

		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionGroupNumberDescriptionToolTipText")]
		[UserSelectable(UserSelectableParams.AddOnly)]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=false)]
		public override int GroupNumber
		{
			get
			{
				// An absent GroupNumber reads as 0. PrimaryPartitionCheck treats only a value of 1
				// as the primary partition.
				object n = this["GroupNumber"];
				if (n == null)
				{
					return 0;
				}
				return (int)n;
			}
			set
			{
				this["GroupNumber"] = value;
			}
		}

		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=false)]
		[UserSelectable(UserSelectableParams.ReadOnly)]
		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionGUIDDescriptionToolTipText")]
		public override System.Guid GUID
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

		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionIsSiteDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=false)]
		[UserSelectable(UserSelectableParams.ReadOnly)]
		public override bool IsSite
		{
			get
			{
				return base.IsSite;
			}
			set
			{
				base.IsSite = value;
			}
		}

		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=false)]
		[UserSelectable(UserSelectableParams.ReadOnly)]
		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionObjectIDDescriptionToolTipText")]
		public override int ObjectID
		{
			get
			{
				return base.ObjectID;
			}
		}

		[UserSelectable(UserSelectableParams.ReadOnly)]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=false)]
		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionPartitionIDDescriptionToolTipText")]
		public override int PartitionID
		{
			get
			{
				return base.PartitionID;
			}
			set
			{
				base.PartitionID = value;
			}
		}

		[UserSelectable(UserSelectableParams.AddOnly)]
		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionReadyStateDescriptionToolTipText")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.UpdateOnly)]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch=false)]
		public override PartitionReadyStateEnum ReadyState
		{
			get
			{
				return base.ReadyState;
			}
			set
			{
				base.ReadyState = value;
			}
		}

		[UserSelectable(UserSelectableParams.ReadOnly)]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=false)]
		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionTemplateDescriptionToolTipText")]
		public override bool Template
		{
			get
			{
				return base.Template;
			}
			set
			{
				base.Template = value;
			}
		}

		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionDescriptionDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch=true)]
		[UserSelectable(UserSelectableParams.ExceptionOnChange)]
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

		[UserSelectable(UserSelectableParams.ReadOnly)]
		[MonitorState]
		[PropertyCacheEnabled("Enabled, ArmStatus,AlarmInMemoryStatus")]
		[ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionMonitorStateToolTipText")]
		public Itv2PartitionMonitorState MonitorState
		{
			get
			{
				// The checks run in a fixed order, and the first match wins: disabled, then alarm
				// in memory, then arm status. For example, a disabled partition with alarms in
				// memory still reports Disabled, and an enabled one in alarm reports Alarm even
				// while armed.
				if (!Enabled)
				{
					return Itv2PartitionMonitorState.Disabled;
				}
				else if (AlarmInMemoryStatus == PartitionAlarmInMemoryStatusEnum.AlarmsInMemory)
				{
					return Itv2PartitionMonitorState.Alarm;
				}
				else
				{
					// Ten arm-status values, covering the armed modes, the entry and exit delays,
					// debounce, inhibit and instant, all map to Arm. NotArmed and every value not
					// listed, Unknown included, map to Disarmed.
					switch (ArmStatus)
					{
						case PartitionArmedStateEnum.ArmedStay:
							return Itv2PartitionMonitorState.Arm;
						case PartitionArmedStateEnum.ArmedFull:
							return Itv2PartitionMonitorState.Arm;
						case PartitionArmedStateEnum.Debounce:
							return Itv2PartitionMonitorState.Arm;
						case PartitionArmedStateEnum.Exitdelay:
							return Itv2PartitionMonitorState.Arm;
						case PartitionArmedStateEnum.ArmedNight:
							return Itv2PartitionMonitorState.Arm;
						case PartitionArmedStateEnum.Entrydelay2:
							return Itv2PartitionMonitorState.Arm;
						case PartitionArmedStateEnum.ArmedAway:
							return Itv2PartitionMonitorState.Arm;
						case PartitionArmedStateEnum.Entrydelay1:
							return Itv2PartitionMonitorState.Arm;
						case PartitionArmedStateEnum.Inhibit:
							return Itv2PartitionMonitorState.Arm;
						case PartitionArmedStateEnum.Instant:
							return Itv2PartitionMonitorState.Arm;
						case PartitionArmedStateEnum.NotArmed:
							return Itv2PartitionMonitorState.Disarmed;
						default:
							return Itv2PartitionMonitorState.Disarmed;
					} // switch (ArmStatus) ...
				} // if (!Enabled) ... else ...
			} // get
		}



		[NoAuditDetail(NoAuditDetailAttributeOptions.UpdateOnly)]
		[PropertyCacheEnabled("DeviceID")]
		public int ParentObjectID
		{
			get
			{
				// Reads and writes DeviceID, so the parent link and the panel key always hold the
				// same number.
				return this.DeviceID;
			}
			set
			{
				this.DeviceID = value;
			}
		}
		
		
		
		[PropertyCacheEnabled("DeviceID")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.UpdateOnly)]
		public System.Type ParentObjectType
		{
			get
			{
				// Only a DeviceID of exactly -1 gives no parent type. Every other value, 0
				// included, reports Itv2CCurePanel. The setter discards whatever it is given.
				return (this.DeviceID == -1) ? null : typeof(Itv2CCurePanel);
			}
			set
			{
				// Not used
			}
		}


		[ToolTipText(typeof(LanneDex.NextGen.Common.SecurityObjects.Cluster), "ClusterMaintenanceModeToolTipText")]
		[UserSelectable(UserSelectableParams.AddOnly)]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch=false)]
		public override bool MaintenanceMode
		{
			get
			{
				// An absent MaintenanceMode value reads as false, so the partition counts as out
				// of maintenance until the flag is stored.
				object n = this["MaintenanceMode"];
				if (n == null)
				{
					return false;
				}
				return (bool)n;
			}
			set
			{
				this["MaintenanceMode"] = value;
			}
		}

		[UserSelectable(UserSelectableParams.ReadOnly)]
		[Configurable(ConfigurableParams.UpdateOnly)]
		[ControlIntegerRangeValidation(1L, 2147483647L)]
		public override int LastModifiedByID
		{
			get
			{
				object n = this["LastModifiedByID"];
				if (n == null)
				{
					// An absent value reads as Int32.MinValue, which lies outside the 1 to
					// 2147483647 range the validation attribute allows.
					return Int32.MinValue;
				}
				else
				{
					return (int)n;
				}
			}
			set
			{
				this["LastModifiedByID"] = value;
			}
		}

		[UserSelectable(UserSelectableParams.ReadOnly)]
		[Configurable(ConfigurableParams.UpdateOnly)]
		[UserInterfaceProperty(ControlType="LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DateTimePicker", QuickSearch=false)]
		public override DateTime LastModifiedTime
		{
			get
			{
				object n = this["LastModifiedTime"];
				if (n == null)
				{
					// An absent time reads as PlatformValues.MinDate rather than
					// default(DateTime).
					return PlatformValues.MinDate;
				}
				else
				{
					return (DateTime)n;
				}
			}
			set
			{
				// Values are stored in UTC. A Local or Unspecified value is treated as local time
				// and converted, while a Utc value is kept unchanged.
				value = value.ToUniversalTime();
				this["LastModifiedTime"] = value;
			}
		}


		protected override void Delete()
		{
			// Adds no behaviour of its own and defers entirely to the base deletion.
			base.Delete();
		}


		protected override void Validate()
		{
			// DeviceID is synced from the owning panel first, because ParentExistanceCheck below
			// looks the panel up by DeviceID. Without this step, a partition added through its
			// panel could be checked against a stale id.
			if ((base.Aggregate != null) && (base.Aggregate is Itv2CCurePanel))
			{
				((IntrusionGroup)this).DeviceID = ((CoreDevice)((Itv2CCurePanel)base.Aggregate)).ObjectID;
			}

			// Only new objects are checked for a parent. Existing objects skip the database
			// lookup.
			if (base.State == ObjectState.Added)
			{
				ParentExistanceCheck();
			}
			// Both checks throw on failure, so base.Validate runs only when neither one rejects
			// the object.
			PrimaryPartitionCheck();
			base.Validate();
		}


		private void PrimaryPartitionCheck()
		{
			// The check rejects only a pending change that sets Enabled to false on group 1. Group
			// 2 turning off passes, and group 1 with no Enabled change passes. The cast assumes
			// the recorded NewValue is a bool.
			if ((this.GroupNumber == 1) &&
				  (base.ChangedPropertyDictionary.ContainsKey("Enabled")) &&
				  ((bool)base.ChangedPropertyDictionary["Enabled"].NewValue == false))
			{
				DataServiceException ex = new DataServiceException("Itv2PrimaryPartitionCanNotBeDisabled", typeof(Itv2CCurePartition));
				ex.ReasonCode = DataServiceLayerExceptionCode.FailedValidation;
				throw ex;
			}
		}


		private void ParentExistanceCheck()
		{
			object[] parameters = new object[] { this.DeviceID};
			// Queries the server for a panel whose ObjectID equals this DeviceID. If nothing is
			// found, or the result is not an Itv2CCurePanel, the cast yields null and the
			// validation fails.
			Itv2CCurePanel parentPanel = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePanel), "ObjectID = ?", parameters) as Itv2CCurePanel;
			if (parentPanel == null)
			{
				DataServiceException ex = new DataServiceException("Itv2PartitionParentDoesNotExist", typeof(Itv2CCureOutput));
				ex.ReasonCode = DataServiceLayerExceptionCode.FailedValidation;
				throw ex;
			}
		}


		protected override void Initialize(bool loadAggregateCollection, RemoteProxyOption proxyOption)
		{
			// New objects return at once, before the key is read below. Calls made without a
			// request to load the aggregate also return early.
			if (base.State == ObjectState.Added)
			{
				return;
			}

			if (loadAggregateCollection == false)
			{
				return;
			}

			ClientServerConnection connection = ClientServerConnection.Instance;

			// The query parameters are the first value of this object's key, cast to int, and the
			// full class name. Together they select the ActionItems whose SourceID and SourceType
			// point at this partition.
			object[] parameters = new object[] {(int)((object[])base.ObjectKey.Values)[0], base.ObjectKey.ClassType.FullName};
			IDataServiceCollection actionItems = connection.FindCollection(typeof(LanneDex.CrossFire.Common.Objects.ActionItem), "SourceID = ? and SourceType = ?", parameters) as IDataServiceCollection;

			// If the lookup returns nothing, or something that is not an IDataServiceCollection,
			// the container is left as it is.
			if (actionItems == null)
			{
				return;
			}

			// Each found item is added to this object's container, which is where
			// ValidateAndChangePartition later looks for it.
			foreach (DataServiceObject item in actionItems)
			{
				base.Container.Add(item);
			}

			// The collection is disposed only after every item has been copied into the container.
			actionItems.Dispose();
		}


		public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
		{
			// Loads the related items into the container first; without this call, the loop below
			// has nothing to rewrite.
			Initialize(true);
			foreach (DataServiceObject propertyCollection in base.Container)
			{
				// Only objects that carry a non-null PartitionID are rewritten, and each is set to
				// newPartitionID. Items without that property are left untouched.
				if (propertyCollection["PartitionID"] != null)
				{
					propertyCollection["PartitionID"] = newPartitionID;
				}
			}
		}


		protected override object[] ObjectAuditInfo(string messageType, PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
		{
			// Ids are turned into names only for ObjectChanged messages, only with field audit
			// enabled, and only when args and auditProperties are both non-null. Because args is
			// passed by ref, base.ObjectAuditInfo receives the converted array.
			if (enableFieldAudit && messageType.Equals("ObjectChanged") && args != null && auditProperties != null)
			{
				LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
			}
			return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
		}	
	}
}
