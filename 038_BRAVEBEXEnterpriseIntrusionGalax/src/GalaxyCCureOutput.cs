using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer.Import;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using Partition = LanneDex.CrossFire.Common.Objects.Partition;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Actions;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects
{
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects")]
	[ClassDescription(typeof(GalaxyCCureOutput), "GalaxyCCureOutputDescription")]
	[LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
	[ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Output")]
	[UserSelectable(UserSelectableParams.StandardUserSelectable)]
	[LookUpID(typeof(GalaxyCCurePanel), "Panel", "DeviceID", "ObjectID", "Name")]
	public class GalaxyCCureOutput : Output, IHardwareObject, LanneDex.CrossFire.Common.ObjectDefinitions.IImportableEntity, LanneDex.CrossFire.Common.ObjectDefinitions.IImportable, IImportable, IImportableEntity
	{
		/// <summary>
		/// Gets or sets the partition and stores it as a partition ObjectKey.
		/// </summary>
		/// <value>
		/// The partition.
		/// </value>
		[UserSelectable(UserSelectableParams.Writeable)]
		[PropertyCacheEnabled("PartitionID")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.IgnoreCreate | NoAuditDetailAttributeOptions.IgnoreDelete)]
		[ToolTipText(typeof(GalaxyCCurePanel), "PartitionKey")]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
		public ObjectKey PartitionKey
		{
			get
			{
				// Any ID below 1 is shown as key 0, so 0, -1 and int.MinValue all read back as the
				// same empty partition key.
				if (PartitionID < 1)
				{
					return new ObjectKey(typeof(Partition), 0);
				}
				return new ObjectKey(typeof(Partition), PartitionID);
			}
			set
			{
				// A null key, or a key with no first value, falls back to partition 1 rather than
				// 0, so clearing the field never leaves the output without a partition.
				if (value == null || value.Values == null || value.Values[0] == null)
				{
					PartitionID = 1;
					return;
				}
				// The first key value must be a boxed int; any other type throws
				// InvalidCastException here.
				PartitionID = (int)value.Values[0];
			}
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Gets or sets the panel.
		/// </summary>
		/// <value>
		/// The panel.
		/// </value>
		[UserSelectable(UserSelectableParams.Writeable)]
		[PropertyCacheEnabled("DeviceID")]
		[ToolTipText(typeof(GalaxyCCureOutput), "Panel")]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
		public ObjectKey Panel
		{
			get
			{
				// int.MinValue is mapped to 0 so an unset DeviceID appears as an empty panel key
				// instead of a huge negative ID.
				return new ObjectKey(typeof(GalaxyCCurePanel), new object[]
				{
					int.MinValue == base.DeviceID ? 0 : base.DeviceID
				});
			}
			set
			{
				// There is no null check here, unlike PartitionKey; a null key or a key with no
				// values throws.
				base.DeviceID = (int)value.Values[0];
			}
		}

		/// <summary>
		/// Gets or sets the output name.
		/// </summary>
		/// <value>
		/// The output name.
		/// </value>
		[UserSelectable(UserSelectableParams.StandardUserSelectable)]
		[ToolTipText(typeof(GalaxyCCureOutput), "GalaxyOutputNameDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
		public override string Name
		{
			get
			{
				// A missing value reads as an empty string, so callers such as ToString never
				// receive null.
				object obj = base["Name"];
				if (obj == null)
				{
					return "";
				}
				return (string)obj;
			}
			set
			{
				base["Name"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the output description.
		/// </summary>
		/// <value>
		/// The output description.
		/// </value>
		[UserSelectable(UserSelectableParams.StandardUserSelectable)]
		[ToolTipText(typeof(GalaxyCCureOutput), "GalaxyOutputDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
		public override string Description
		{
			get
			{
				object obj = base["Description"];
				if (obj == null)
				{
					return "";
				}
				return (string)obj;
			}
			set
			{
				base["Description"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the output enable status.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
		/// </value>
		[UserSelectable(UserSelectableParams.StandardUserSelectable)]
		[ToolTipText(typeof(GalaxyCCureOutput), "GalaxyOutputEnabledDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
		public override bool Enabled
		{
			get
			{
				// If nothing is stored, the output counts as disabled, and MonitorState then
				// reports Disabled.
				object obj = base["Enabled"];
				if (obj == null)
				{
					return false;
				}
				return (bool)obj;
			}
			set
			{
				base["Enabled"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the output active status.
		/// </summary>
		/// <value>
		/// The output active status.
		/// </value>
		[UserSelectable(UserSelectableParams.Writeable)]
		[NoAuditDetail(NoAuditDetailAttributeOptions.IgnoreCreate | NoAuditDetailAttributeOptions.IgnoreDelete)]
		[ToolTipText(typeof(GalaxyCCureOutput), "GalaxyOutputActiveStatusDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
		public override OutputActiveStatusEnum ActiveStatus
		{
			get
			{
				return base.ActiveStatus;
			}
			set
			{
				base.ActiveStatus = value;
			}
		}

		/// <summary>
		/// Gets or sets the output device.
		/// </summary>
		/// <value>
		/// The output device.
		/// </value>
		[UserSelectable(UserSelectableParams.UiRetrievableReadOnly)]
		[ToolTipText(typeof(GalaxyCCureOutput), "GalaxyOpDeviceDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
		public override string Device
		{
			get
			{
				return base.Device;
			}
			set
			{
				base.Device = value;
			}
		}

		/// <summary>
		/// Gets or sets the output device GUID.
		/// </summary>
		/// <value>
		/// The output device GUID.
		/// </value>
		[UserSelectable(UserSelectableParams.UiRetrievableReadOnly)]
		[ToolTipText(typeof(GalaxyCCureOutput), "GalaxyOutputDeviceGUIDDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
		public override Guid DeviceGUID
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

		/// <summary>
		/// Gets or sets the globally unique identifier.
		/// </summary>
		/// <value>
		/// The globally unique identifier.
		/// </value>
		[UserSelectable(UserSelectableParams.UiRetrievableReadOnly)]
		[ToolTipText(typeof(GalaxyCCureOutput), "GalaxyOutputGUIDDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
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
		/// Gets the object ID.
		/// </summary>
		/// <value>
		/// The object ID.
		/// </value>
		[UserSelectable(UserSelectableParams.UiRetrievableReadOnly)]
		[ToolTipText(typeof(GalaxyCCureOutput), "GalaxyOutputObjectIDDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
		public override int ObjectID
		{
			get
			{
				return base.ObjectID;
			}
		}

		/// <summary>
		/// Gets the output functions.
		/// </summary>
		/// <value>
		/// The output functions.
		/// </value>
		[UserSelectable(UserSelectableParams.Writeable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
		[ToolTipText(typeof(GalaxyCCureOutput), "GalaxyOutputFunctionsDescriptionToolTipText")]
		[PropertyCacheEnabled("OutputType")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.IgnoreCreate | NoAuditDetailAttributeOptions.IgnoreDelete)]
		public GalaxyOutputFunctions GalaxyOutputFunctions
		{
			get
			{
				// This is a direct cast of the stored number; a value with no matching enum member
				// is passed through unchanged.
				return (GalaxyOutputFunctions)OutputType;
			}
		}

		/// <summary>
		/// Gets or sets the type of output.
		/// </summary>
		/// <value>
		/// The type of output.
		/// </value>
		public override int OutputType
		{
			get
			{
				return base.OutputType;
			}
			set
			{
				base.OutputType = value;
			}
		}

		/// <summary>
		/// Gets or sets the partition ID.
		/// </summary>
		/// <value>
		/// The partition ID.
		/// </value>
		[UserSelectable(UserSelectableParams.UiRetrievableReadOnly)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
		[ToolTipText(typeof(GalaxyCCureOutput), "GalaxyOutputPartitionIDDescriptionToolTipText")]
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

		/// <summary>
		/// Gets or sets the output number.
		/// </summary>
		/// <value>
		/// The output number.
		/// </value>
		[UserSelectable(UserSelectableParams.Writeable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
		[ToolTipText(typeof(GalaxyCCureOutput), "GalaxyOutputOutputNumberDescriptionToolTipText")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.IgnoreCreate | NoAuditDetailAttributeOptions.IgnoreDelete)]
		public override int OutputNumber
		{
			get
			{
				return base.OutputNumber;
			}
			set
			{
				base.OutputNumber = value;
			}
		}

		/// <summary>
		/// Gets or sets the index of the output.
		/// </summary>
		/// <value>
		/// The index of the output.
		/// </value>
		[UserSelectable(UserSelectableParams.Writeable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
		[ToolTipText(typeof(GalaxyCCureOutput), "OutputIndex")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.IgnoreCreate | NoAuditDetailAttributeOptions.IgnoreDelete)]
		public override int OutputIndex
		{
			get
			{
				return base.OutputIndex;
			}
			set
			{
				base.OutputIndex = value;
			}
		}

		/// <summary>
		/// Gets or sets the ID of the parent object.
		/// </summary>
		/// <value>
		/// The ID of the parent object.
		/// </value>
		[PropertyCacheEnabled("DeviceID")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.IgnoreCreate | NoAuditDetailAttributeOptions.IgnoreDelete)]
		public int ParentObjectID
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

		/// <summary>
		/// Gets or sets the device ID.
		/// </summary>
		/// <value>
		/// The device ID.
		/// </value>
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

		/// <summary>
		/// Gets or sets the type of the parent object.
		/// </summary>
		/// <value>
		/// The type of the parent object.
		/// </value>
		[PropertyCacheEnabled("DeviceID")]
		[NoAuditDetail(NoAuditDetailAttributeOptions.IgnoreCreate | NoAuditDetailAttributeOptions.IgnoreDelete)]
		public Type ParentObjectType
		{
			get
			{
				// Only -1 means "no parent". Other unset values, such as int.MinValue or 0, still
				// report GalaxyCCurePanel as the parent type.
				if (base.DeviceID == -1)
				{
					return null;
				}
				return typeof(GalaxyCCurePanel);
			}
			// The setter ignores its value, because the parent type is derived from DeviceID and
			// is always GalaxyCCurePanel when there is one.
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [send to monitor station].
		/// </summary>
		/// <value>
		///   <c>true</c> if [send to monitor station]; otherwise, <c>false</c>.
		/// </value>
		[UserSelectable(UserSelectableParams.StandardUserSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
		[ToolTipText(typeof(GalaxyCCureOutput), "GalaxySendToMonitoringStationToolTipText")]
		public override bool OpSendToMonitorStation
		{
			get
			{
				return base.OpSendToMonitorStation;
			}
			set
			{
				base.OpSendToMonitorStation = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [send to journal].
		/// </summary>
		/// <value>
		///   <c>true</c> if [send to journal]; otherwise, <c>false</c>.
		/// </value>
		[UserSelectable(UserSelectableParams.StandardUserSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
		[ToolTipText(typeof(GalaxyCCureOutput), "GalaxySendToJournalToolTipText")]
		public override bool OpSendToJournal
		{
			get
			{
				return base.OpSendToJournal;
			}
			set
			{
				base.OpSendToJournal = value;
			}
		}

		/// <summary>
		/// Gets the state of the monitor.
		/// </summary>
		/// <value>
		/// The state of the monitor.
		/// </value>
		[PropertyCacheEnabled("Enabled,ActiveStatus")]
		[UserSelectable(UserSelectableParams.Writeable)]
		[NoAuditDetail(NoAuditDetailAttributeOptions.IgnoreCreate | NoAuditDetailAttributeOptions.IgnoreDelete)]
		[MonitorState]
		[ToolTipText(typeof(GalaxyCCureOutput), "MonitorState")]
		public GalaxyOutputMonitorState MonitorState
		{
			get
			{
				// A disabled output reports Disabled whatever its active status, so Enabled is
				// checked before ActiveStatus.
				if (!base.Enabled)
				{
					return GalaxyOutputMonitorState.Disabled;
				}
				OutputActiveStatusEnum activeStatus = base.ActiveStatus;
				switch (activeStatus)
				{
				case OutputActiveStatusEnum.Active:
					return GalaxyOutputMonitorState.Active;
				case OutputActiveStatusEnum.Inactive:
					return GalaxyOutputMonitorState.Inactive;
				// Any status other than OutputOpen, including an unknown or unset one, is shown as
				// Inactive.
				default:
					return GalaxyOutputMonitorState.Inactive;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is a template.
		/// </summary>
		/// <value>
		///   <c>true</c> if template; otherwise, <c>false</c>.
		/// </value>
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

		protected override object[] ObjectAuditInfo(string messageType, LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
		{
			// Changed IDs are turned into names only for field-level change audits, so audit
			// records show readable partition and panel names. Create and delete messages keep the
			// raw IDs.
			if (enableFieldAudit && messageType.Equals("ObjectChanged") && args != null && auditProperties != null)
			{
				LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
			}
			return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
		}
		/// <summary>
		/// Gets or sets a value indicating whether [maintenance mode].
		/// </summary>
		/// <value>
		///   <c>true</c> if [maintenance mode]; otherwise, <c>false</c>.
		/// </value>
		[UserSelectable(UserSelectableParams.Writeable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = false)]
		[ToolTipText(typeof(Cluster), "ClusterMaintenanceModeToolTipText")]
		public override bool MaintenanceMode
		{
			get
			{
				// If nothing is stored, maintenance mode counts as off.
				object obj = base["MaintenanceMode"];
				if (obj == null)
				{
					return false;
				}
				return (bool)obj;
			}
			set
			{
				base["MaintenanceMode"] = value;
			}
		}

		protected override void Delete()
		{
			base.Delete();
		}

		protected override void Validate()
		{
			// When the output is saved as part of a panel, the panel's ObjectID overrides any
			// DeviceID set by hand, so the parent check below tests the owning panel.
			if (base.Aggregate != null && base.Aggregate is GalaxyCCurePanel)
			{
				base.DeviceID = ((GalaxyCCurePanel)base.Aggregate).ObjectID;
			}
			// The parent panel is only looked up on creation; later edits to DeviceID are not
			// checked against the store.
			if (base.State == ObjectState.New)
			{
				this.ParentExistanceCheck();
			}
			base.Validate();
		}
		private void ParentExistanceCheck()
		{
			object[] values = new object[]
			{
				base.DeviceID
			};
			// This is a round trip to the server for each new output. Any result that is not a
			// GalaxyCCurePanel, including null, counts as a missing parent.
			IDataServiceObject dataServiceObject = ClientServerConnection.Instance.FindObject(typeof(GalaxyCCurePanel), "ObjectID = ?", values, false);
			if (!(dataServiceObject is GalaxyCCurePanel))
			{
				// ReasonCode ObjectNotExist lets callers tell a missing parent apart from other
				// data service failures.
				throw new DataServiceException("GalaxyOutputParentDoesNotExist", typeof(GalaxyCCurePanel))
				{
					ReasonCode = DataServiceLayerExceptionCode.ObjectNotExist
				};
			}
		}

		private Exception actionLoadException;

		protected override void Initialize(bool loadContainer)
		{
			this.actionLoadException = null;
			try
			{
				// Only stored objects have actions to load; a new object has no ObjectID yet that
				// an ActionItem could point at as its source.
				if (base.State != ObjectState.New)
				{
					if (loadContainer)
					{
						// Actions are matched on both the numeric key and the full class name, so
						// an action whose source has the same ID but is another kind of object is
						// not picked up.
						object[] values = new object[]
						{
							(int)base.ObjectKey.Values[0],
							base.ObjectKey.ClassType.FullName
						};
						IDataServiceCollection dataServiceCollection = ClientServerConnection.Instance.FindCollection(typeof(ActionItem), "SourceID = ? and SourceType = ?", values) as IDataServiceCollection;
						if (dataServiceCollection != null)
						{
							foreach (DataServiceObject value in dataServiceCollection)
							{
								base.Container.Add(value);
							}
							// The collection is disposed only after every item has been added to
							// the Container; it is not disposed if adding throws, because the
							// exception jumps to the catch blocks.
							dataServiceCollection.Dispose();
						}
					}
				}
			}
			catch (DataServiceException ex)
			{
				string warningString = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
				EventLog.WriteEntry("Galaxy CCure Output Object", warningString);
			}
			catch (Exception ex)
			{
				string warningString = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
				EventLog.WriteEntry("Galaxy CCure Output Object", warningString);
				this.actionLoadException = ex;
			}
		}

		public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
		{
			// Reloading first brings the stored actions into the Container, so the loop below
			// reaches every action tied to this output. The oldPartitionID and currentOperator
			// arguments are not read here.
			this.Initialize(true);
			if (this.actionLoadException != null)
			{
				throw this.actionLoadException;
			}
			foreach (DataServiceObject dataServiceObject in base.Container)
			{
				// Only actions that carry a partition value are moved; an action whose PartitionID
				// is null keeps no partition after the change.
				if (dataServiceObject["PartitionID"] != null)
				{
					dataServiceObject["PartitionID"] = newPartitionID;
				}
			}
		}
	}
}
