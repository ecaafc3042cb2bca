/*
 * Describes an elevator system as a hardware object whose properties live in a name-keyed property
 * bag reached through the indexer. Most getters return a fixed default when the stored value is
 * null. When an existing object is loaded with its container, Initialize queries related action
 * items, clearances, live reporting maps, call type port maps and zone floor maps and adds them to
 * Container. Validate runs per save state: a new object gets an IP format check and a name
 * uniqueness check, and a changed one re-runs those only for changed fields. A folder move into
 * another partition checks the operator's rights and then carries the new partition to this
 * elevator's call type objects.
 */
namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.DataServiceLayer.Import;
    using LanneDex.CrossFire.Common.Objects;
    using LanneDex.CrossFire.Common.ObjectDefinitions;
    using LanneDex.CrossFire.Common.Shared;
    using LanneDex.NextGen.Common.SecurityObjects;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
    using HardwareFolder = LanneDex.NextGen.Common.SecurityObjects.HardwareFolder;

    /// <summary>
    /// Elevator object for the CCURE side. It overrides the base elevator properties to attach UI,
    /// tooltip and audit attributes, and it adds partition handling, folder parenting, a derived
    /// monitor state and save-time validation.
    /// </summary>
    [UserSelectable(UserSelectableParams.None)]
    [LookUpID(typeof(HardwareFolder), "HardwareFolderObjectKey", "FolderID", "ObjectID", "Name")]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroElevatorObject")]
    [ClassDescription(typeof(JalvaroCCUREElevatorObject), "JalvaroElevatorSystemDescription")]
    public class JalvaroCCUREElevatorObject : JalvaroElevatorObject, IHardwareObject, LanneDex.CrossFire.Common.ObjectDefinitions.IImportableEntity, LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportableEntity
    {
        /// <summary>
        /// Returns an empty string when no address is stored, so ValidateIpAddress treats an unset
        /// address like a blank one and rejects it.
        /// </summary>
        [UserSelectable(UserSelectableParams.Edit)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "JalvaroServerIpAddressToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override string ServerIPAddress
        {
            get
            {
                object ipAddress = this["ServerIPAddress"];
                return ipAddress == null ? string.Empty : (string)ipAddress;
            }

            set => this["ServerIPAddress"] = value;
        }

        /// <summary>
        /// Returns int.MinValue when no port is stored, a value no real port can take, so callers
        /// can tell "unset" apart from port 0.
        /// </summary>
        [UserSelectable(UserSelectableParams.Edit)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "JalvaroDatabaseInterfacePortToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int DatabaseInterfacePort
        {
            get
            {
                object portNumber = this["DatabaseInterfacePort"];
                return portNumber == null ? int.MinValue : (int)portNumber;
            }

            set => this["DatabaseInterfacePort"] = value;
        }

        /// <summary>
        /// Like DatabaseInterfacePort, this yields int.MinValue when nothing is stored.
        /// </summary>
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "JalvaroLiveReportingPortPortToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int CallTypePort
        {
            get
            {
                object portNumber = this["CallTypePort"];
                return portNumber == null ? int.MinValue : (int)portNumber;
            }
            
            set => this["CallTypePort"] = value;
        }

        /// <summary>
        /// Unlike the other ports, an unset value reads as 6060 rather than int.MinValue, so
        /// readers always see a usable port number. The UI shows it read-only.
        /// </summary>
        [UserSelectable(UserSelectableParams.ReadOnly)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "JalvaroLiveReportingPortPortToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int LiveReportingPort
        {
            get
            {
                object portNumber = this["LiveReportingPort"];
                return portNumber == null ? 6060 : (int)portNumber;
            }

            set => this["LiveReportingPort"] = value;
        }

        /// <summary>
        /// Defaults to 0 zones when unset. The cast to int throws if a non-int value was ever
        /// stored under this key.
        /// </summary>
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "JalvaroNumberOfZonesToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int NumberOfZones
        {
            get
            {
                object zoneNumber = this["NumberOfZones"];
                return zoneNumber == null ? 0 : (int)zoneNumber;
            }

            set => this["NumberOfZones"] = value;
        }

        /// <summary>
        /// First zone number. It reads as 0 when unset.
        /// </summary>
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "JalvaroZoneRangeStartToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int ZoneStartRange
        {
            get
            {
                object zoneNumber = this["ZoneStartRange"];
                return zoneNumber == null ? 0 : (int)zoneNumber;
            }

            set => this["ZoneStartRange"] = value;
        }

        /// <summary>
        /// Passes straight through to the base GUID. The override exists to make it read-only in
        /// the UI and to keep it out of add and delete audit details. Validate uses it to find the
        /// call types of this elevator.
        /// </summary>
        [UserSelectable(UserSelectableParams.ReadOnly)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Add | NoAuditDetailAttributeOptions.Delete)]
        public override Guid GUID { get => base.GUID; set => base.GUID = value; }

        /// <summary>
        /// Returns an empty string when unset. ToString returns this value, and
        /// ValidateElevatorName checks it for uniqueness.
        /// </summary>
        [UserSelectable(UserSelectableParams.None)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "JalvaroElevatorNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                object name = this["Name"];
                return name == null ? "" : (string)name;
            }

            set => this["Name"] = value;
        }

        [UserSelectable(UserSelectableParams.None)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "JalvaroElevatorDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                object description = this["Description"];
                return description == null ? "" : (string)description;
            }

            set => this["Description"] = value;
        }

        /// <summary>
        /// Passes through to the base value and adds UI attributes. MonitorState checks this value
        /// first, so Offline or Unknown here hides every other status.
        /// </summary>
        [UserSelectable(UserSelectableParams.Edit)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "CommunicationStatusToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public override CommunicationStateEnum CommunicationStatus { get => base.CommunicationStatus; set => base.CommunicationStatus = value; }

        [UserSelectable(UserSelectableParams.ReadOnly)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "LiveReportingPortStatus")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public override LiveReportingStatusEnum LiveReportingPortStatus { get => base.LiveReportingPortStatus; set => base.LiveReportingPortStatus = value; }

        /// <summary>
        /// Reads as NoEvent when unset. MonitorState treats NoEvent like any status outside the
        /// sync states and falls back to the communication state.
        /// </summary>
        [UserSelectable(UserSelectableParams.Edit)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "SynchronizingStatusToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override PersonnelSyncState SynchronizingStatus
        {
            get
            {
                object status = this["SynchronizingStatus"];
                return status == null ? PersonnelSyncState.NoEvent : (PersonnelSyncState)status;
            }
            
            set => this["SynchronizingStatus"] = value;
        }

        [UserSelectable(UserSelectableParams.ReadOnly)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "LastPersonnelSyncDateTime")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override DateTime LastPersonnelSyncDateTime
        {
            get
            {
                // The pattern test fails for null and for any stored value that is not a DateTime,
                // and both cases return DateTime.MinValue as the "never synchronized" value.
                if (!(this["LastPersonnelSyncDateTime"] is DateTime lastSyncDateTime)) return DateTime.MinValue;
                
                return lastSyncDateTime;
            }

            set => this["LastPersonnelSyncDateTime"] = value;
        }

        [UserSelectable(UserSelectableParams.Edit)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox",  QuickSearch = true)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.None)]
        public override bool Enabled
        {
            // A missing value reads as false, so a newly added object is disabled until this is
            // set.
            get 
            {
                object enabled = this["Enabled"];
                return enabled != null && (bool)enabled;
            }

            // The assigned value is stored as given.
            set => this["Enabled"] = value;
        }

        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "JalvaroIsCardNumberEnabledToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.None)]
        public override bool IsCardNumberEnabled
        {
            // This and the other flag getters below return false when nothing is stored and true
            // only for a stored true.
            get
            {
                object enabled = this["IsCardNumberEnabled"];
                return enabled != null && (bool)enabled;
            }
            
            set => this["IsCardNumberEnabled"] = value;
        }

        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "JalvaroIsFacilityCodeEnabledToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.None)]
        public override bool IsFacilityCodeEnabled
        {
            get
            {
                object enabled = this["IsFacilityCodeEnabled"];
                return enabled != null && (bool)enabled;
            }
            
            set => this["IsFacilityCodeEnabled"] = value;
        }

        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "JalvaroIsIssueCodeEnabledToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.None)]
        public override bool IsIssueCodeEnabled
        {
            get
            {
                object enabled = this["IsIssueCodeEnabled"];
                return enabled != null && (bool)enabled;
            }
            
            set => this["IsIssueCodeEnabled"] = value;
        }

        [UserSelectable(UserSelectableParams.Edit)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "ProtocolVersionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public override ProtocolVersionEnum ProtocolVersion { get => base.ProtocolVersion; set => base.ProtocolVersion = value; }

        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "CallTypeStatusToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public override CallTypeStatusEnum CallTypeStatus { get => base.CallTypeStatus; set => base.CallTypeStatus = value; }

        /// <summary>
        /// The tooltip text comes from the Cluster resource key, not from this class.
        /// </summary>
        [UserSelectable(UserSelectableParams.Edit)]
        [ToolTipText(typeof(Cluster), "ClusterMaintenanceToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = false)]
        public override bool MaintenanceMode
        {
            get
            {
                object enabled = this["MaintenanceMode"];
                return enabled != null && (bool)enabled;
            }
            
            set => this["MaintenanceMode"] = value;
        }

        [UserSelectable(UserSelectableParams.Edit)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "JalvaroUsePersonnelNumberToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.None)]
        public override bool UsePersonnelNumber
        {
            get
            {
                object enabled = this["UsePersonnelNumber"];
                return enabled != null && (bool)enabled;
            }
            
            set => this["UsePersonnelNumber"] = value;
        }

        /// <summary>
        /// Emergency texts default to an empty string and are hidden from user selection.
        /// </summary>
        [UserSelectable(UserSelectableParams.None)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "EmergencyONTextToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override string EmergencyONText
        {
            get
            {
                object text = this["EmergencyONText"];
                return text == null ? string.Empty : (string)text;
            }

            set => this["EmergencyONText"] = value;
        }

        [UserSelectable(UserSelectableParams.None)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "EmergencyOFFTextToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override string EmergencyOFFText
        {
            get
            {
                object text = this["EmergencyOFFText"];
                return text == null ? string.Empty : (string)text;
            }

            set => this["EmergencyOFFText"] = value;
        }

        [UserSelectable(UserSelectableParams.Edit)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "PhoneNumberToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override string PhoneNumber
        {
            get
            {
                object number = this["PhoneNumber"];
                return number == null ? string.Empty : (string)number;
            }

            set => this["PhoneNumber"] = value;
        }

        /// <summary>
        /// Home floor and rise are strings, read-only in the UI, with an empty string when unset.
        /// </summary>
        [UserSelectable(UserSelectableParams.ReadOnly)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "HomeFloorToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override string HomeFloor
        {
            get
            {
                object floor = this["HomeFloor"];
                return floor == null ? string.Empty : (string)floor;
            }

            set => this["HomeFloor"] = value;
        }

        [UserSelectable(UserSelectableParams.ReadOnly)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "RiseToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override string Rise
        {
            get
            {
                object rise = this["Rise"];
                return rise == null ? string.Empty : (string)rise;
            }

            set => this["Rise"] = value;
        }

        /// <summary>
        /// Shown in a combo box. An unset delay reads as int.MinValue, the same sentinel used for
        /// the ports.
        /// </summary>
        [UserSelectable(UserSelectableParams.Edit)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "SchClearancePacketDelayToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = true)]
        public override int PacketDelay
        {
            get
            {
                object packetDelay = this["PacketDelay"];
                return packetDelay == null ? int.MinValue : (int)packetDelay;
            }
            
            set => this["PacketDelay"] = value;
        }

        [UserSelectable(UserSelectableParams.Edit)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "JalvaroUseFutureActivationCardsToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.None)]
        public override bool UseFutureActivationCards
        {
            get
            {
                object enabled = this["UseFutureActivationCards"];
                return enabled != null && (bool)enabled;
            }
            
            set => this["UseFutureActivationCards"] = value;
        }

        /// <summary>
        /// Returns an empty string for an unnamed object, never null, because the Name getter
        /// supplies that default.
        /// </summary>
        public override string ToString() => Name;

        /// <summary>
        /// Alias for FolderID. The cache attribute ties its cached value to FolderID, so the two
        /// stay in step.
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Add | NoAuditDetailAttributeOptions.Delete)]
        public int ParentObjectID { get => FolderID; set => this.FolderID = value; }

        /// <summary>
        /// A FolderID of -1 or int.MinValue means there is no folder, and the parent type is then
        /// null. Any other value makes the parent a HardwareFolder. The setter discards its value
        /// because the type follows FolderID.
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Add | NoAuditDetailAttributeOptions.Delete)]
        public Type ParentObjectType { get => FolderID != -1 && FolderID != int.MinValue ? typeof(HardwareFolder) : null; set { } }

        [PropertyCacheEnabled("PartitionID")]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "PartitionKey")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Add | NoAuditDetailAttributeOptions.Delete)]
        [UserSelectable(UserSelectableParams.Edit)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public ObjectKey PartitionKey
        {
            // Any PartitionID below 1, including the int.MinValue sentinel, is shown as a
            // Partition key with ID 0 instead of the raw number.
            get => PartitionID < 1 ? new ObjectKey(typeof(Partition), 0) : new ObjectKey(typeof(Partition), PartitionID);

            set
            {
                // A null key, null Values or a null first value resets the partition to 1. For
                // example, setting null stores PartitionID 1, and reading it back gives
                // ObjectKey(Partition, 1).
                if (value == null || value.Values == null || value.Values[0] == null)
                {
                    PartitionID = 1;
                    return;
                }
                
                // The first key value must be a boxed int. Any other type throws
                // InvalidCastException here.
                PartitionID = (int)value.Values[0];
            }
        }

        /// <summary>
        /// The cache attribute lists every property this value is computed from, so the cached
        /// state is refreshed when any of them changes.
        /// </summary>
        [PropertyCacheEnabled("Enabled,CommunicationStatus,SynchronizingStatus,EmergencyReCallStatus")]
        [MonitorState]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Add | NoAuditDetailAttributeOptions.Delete)]
        [UserSelectable(UserSelectableParams.ReadOnly)]
        [ToolTipText(typeof(JalvaroCCUREElevatorObject), "MonitorStateToolTipText")]
        public JalvaroElevatorMonitorState MonitorState
        {
            // Checks in a fixed order of precedence: a communication failure beats emergency
            // recall, and emergency recall beats synchronizing. Reordering these tests changes
            // what is shown when several conditions hold at once.
            get
            {
                if (CommunicationStatus == CommunicationStateEnum.Offline)
                {
                    return JalvaroElevatorMonitorState.Offline;
                }

                if (CommunicationStatus == CommunicationStateEnum.Unknown)
                {
                    return JalvaroElevatorMonitorState.Unknown;
                }

                // Emergency recall is reported only once communication is known to be neither
                // Offline nor Unknown.
                if (EmergencyReCallStatus == EmergencyReCallStateEnum.EmergencyRecallIsON)
                {
                    return JalvaroElevatorMonitorState.EmergencyRecallON;
                }

                // GetSchedule and SendSchedule both mean a transfer is still running, so the
                // elevator shows Synchronizing whatever its online state.
                if (SynchronizingStatus == PersonnelSyncState.GetSchedule || SynchronizingStatus == PersonnelSyncState.SendSchedule)
                {
                    return JalvaroElevatorMonitorState.Synchronizing;
                }

                // After an aborted or finished sync, the state comes from CommunicationStatus
                // alone. Online maps to Online and any other state maps to Unknown.
                if (SynchronizingStatus == PersonnelSyncState.AbortSchedule || SynchronizingStatus == PersonnelSyncState.SyncDone)
                {
                    switch (CommunicationStatus)
                    {
                        case CommunicationStateEnum.Online:
                            return JalvaroElevatorMonitorState.Online;
                        case CommunicationStateEnum.Offline:
                            return JalvaroElevatorMonitorState.Offline;
                        default:
                            return JalvaroElevatorMonitorState.Unknown;
                    }
                }

                // Any other sync status, such as NoEvent, falls back the same way. For example,
                // Online with no recall and NoEvent gives Online, while any other communication
                // value gives Unknown.
                return CommunicationStatus == CommunicationStateEnum.Online ? JalvaroElevatorMonitorState.Online : JalvaroElevatorMonitorState.Unknown;
            }
        }

        /// <summary>
        /// A newly added object (State Add) skips all queries, since none of its related records
        /// exist yet. Related objects are added to Container before base.Initialize runs. A
        /// DataServiceException from any query or from the base call ends the method without being
        /// rethrown, and whatever was already added stays in Container.
        /// </summary>
        protected override void Initialize(bool loadContainer)
        {
            try
            {
                if (State != ObjectState.Add)
                {
                    if (loadContainer)
                    {
                        // Action items are matched on the first value of this object's key, as an
                        // int, and on the full class type name.
                        object[] actionItemArgs = { (int)ObjectKey.Values[0], ObjectKey.ClassType.FullName };
                        // The action item collection is disposed by the using block once its items
                        // have been added.
                        using (var actionItems = ClientServerConnection.Instance.FindCollection(typeof(ActionItem), "SourceID = ? and SourceType = ?", actionItemArgs) as IDataServiceCollection)
                        {
                            if (actionItems != null)
                            {
                                foreach (DataServiceObject actionItem in actionItems)
                                {
                                    Container.Add(actionItem);
                                }
                            }
                        }

                        // Clearances link through JalvaroElevatorObjectID, while the three map
                        // types below link through ElevatorObjectID. Empty or null results add
                        // nothing.
                        var jalvaroClearances = ClientServerConnection.Instance.FindCollection(typeof(JalvaroClearanceObject), "JalvaroElevatorObjectID = ?", new object[] { ObjectID }) as DataServiceCollection;
                        if (jalvaroClearances != null && jalvaroClearances.Count > 0)
                        {
                            foreach (DataServiceObject dataServiceObject in jalvaroClearances)
                            {
                                Container.Add(dataServiceObject);
                            }
                        }

                        var liveReportingPorts = ClientServerConnection.Instance.FindCollection(typeof(JalvaroLiveReportingMapObject), "ElevatorObjectID = ?", new object[] { ObjectID }) as DataServiceCollection;
                        if (liveReportingPorts != null && liveReportingPorts.Count > 0)
                        {
                            foreach (DataServiceObject dataServiceObject in liveReportingPorts)
                            {
                                Container.Add(dataServiceObject);
                            }
                        }

                        var callTypePorts = ClientServerConnection.Instance.FindCollection(typeof(JalvaroCallTypePortMapObject), "ElevatorObjectID = ?", new object[] { ObjectID }) as DataServiceCollection;
                        if (callTypePorts != null && callTypePorts.Count > 0)
                        {
                            foreach (DataServiceObject dataServiceObject in callTypePorts)
                            {
                                Container.Add(dataServiceObject);
                            }
                        }

                        var zoneFloorMaps = ClientServerConnection.Instance.FindCollection(typeof(JalvaroZoneFloorMapObject), "ElevatorObjectID = ?", new object[] { ObjectID }) as DataServiceCollection;
                        if (zoneFloorMaps != null && zoneFloorMaps.Count > 0)
                        {
                            foreach (DataServiceObject dataServiceObject in zoneFloorMaps)
                            {
                                Container.Add(dataServiceObject);
                            }
                        }
                    }
                }

                // Runs after the container is filled, and also for new objects or when
                // loadContainer is false.
                base.Initialize(loadContainer);
            }
            catch (DataServiceException)
            {
            }
        }

        /// <summary>
        /// A null operator skips the check entirely, but a non-null one that is not an Operator
        /// always fails. Edit rights are required in the new partition for both the elevator type
        /// and the call type, because Validate moves this elevator's call types along with it.
        /// </summary>
        public void ValidateChangePartition(IDataServiceObject currentOperator, int newPartitionID)
        {
            if (currentOperator != null)
            {
                var oper = currentOperator as Operator;
                var hasPrivToEditDevice = oper != null &&
                                         oper.CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor",
                                                        typeof(JalvaroCCUREElevatorObject).ToString(), newPartitionID) &&
                                         oper.CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor",
                                                       typeof(JalvaroCCURECallTypeObject).ToString(), newPartitionID);
                
                if (!hasPrivToEditDevice)
                {
                    // The class name is passed as the message argument for the
                    // NoPrivToChangeToPartition resource.
                    var args = new object[] { ClassType.Name };
                    throw new DataServiceException("NoPrivToChangeToPartition", ClassType, args)
                    {
                        ReasonCode = DataServiceLayerExceptionCode.OperationFailed
                    };
                }
            }
        }

        /// <summary>
        /// A blank or whitespace-only address and an address failing the pattern both throw the
        /// same IPAddressNotValid error.
        /// </summary>
        public void ValidateIpAddress()
        {
            if (string.IsNullOrWhiteSpace(ServerIPAddress))
            {
                throw new DataServiceException("IPAddressNotValid", typeof(JalvaroCCUREElevatorObject));
            }

            if (!RegEx.IsMatch(ServerIPAddress))
            {
                throw new DataServiceException("IPAddressNotValid", typeof(JalvaroCCUREElevatorObject));
            }
        }

        /// <summary>
        /// Fails whenever the store already holds any elevator with this Name. The object is not
        /// excluded from the search, which is why Validate calls this only for new objects and for
        /// real renames.
        /// </summary>
        public void ValidateElevatorName()
        {
            object[] args = { Name };
            var dataServiceCollection = ClientServerConnection.Instance.FindCollection(typeof(JalvaroCCUREElevatorObject), "Name = ?", args) as DataServiceCollection;
            if (dataServiceCollection != null && dataServiceCollection.Count > 0)
            {
                throw new DataServiceException("NameNotUnique", typeof(JalvaroCCUREElevatorObject))
                {
                    ReasonCode = DataServiceLayerExceptionCode.OperationFailed
                };
            }
        }

        protected override void Validate(IDataServiceObject currentOperator)
        {
            // New objects get both checks and return early. The partition logic below applies only
            // to changes.
            if (State == ObjectState.Add)
            {
                ValidateIpAddress();
                ValidateElevatorName();
                return;
            }

            if (State == ObjectState.Change)
            {
                if (ChangedPropertyDictionary.ContainsKey("Name"))
                {
                    PropertyChangedEventArgs oldPropertyArgs = ChangedPropertyDictionary["Name"];
                    // Names are compared in invariant upper case, so a case-only rename skips the
                    // uniqueness query. For example, "Lobby" to "LOBBY" gives "LOBBY" on both
                    // sides, and no query is run.
                    if (oldPropertyArgs.OldValue.ToString().ToUpper(CultureInfo.InvariantCulture) !=
                        oldPropertyArgs.NewValue.ToString().ToUpper(CultureInfo.InvariantCulture))
                    {
                        ValidateElevatorName();
                    }
                }

                if (ChangedPropertyDictionary.ContainsKey("ServerIPAddress"))
                {
                    ValidateIpAddress();
                }

                // The partition follows the folder. The old and new folders are both looked up,
                // and their partitions are compared.
                if (ChangedPropertyDictionary.ContainsKey("FolderID"))
                {
                    int oldPartitionID = 0;
                    int newPartitionID = 0;
                    PropertyChangedEventArgs oldPropertyArgs = ChangedPropertyDictionary["FolderID"];
                    // The stored old value must be a boxed int for this cast to work.
                    var oldFolderID = (int)oldPropertyArgs.OldValue;

                    object[] args = { oldFolderID };

                    IDataServiceObject ios = ClientServerConnection.Instance.FindObject(typeof(HardwareFolder), "ObjectID = ?", args, false);

                    // If the old folder can no longer be found, the save is rejected rather than
                    // its partition being guessed.
                    if (ios == null)
                    {
                        throw new DataServiceException("HardwareFolderNotFound", typeof(HardwareFolder))
                        {
                            ReasonCode = DataServiceLayerExceptionCode.OperationFailed
                        };
                    }

                    // If the lookup returns something that is not a HardwareFolder, the old
                    // partition stays 0.
                    if (ios is HardwareFolder hardwareFolder)
                    {
                        oldPartitionID = hardwareFolder.PartitionID;
                    }

                    // FolderID now holds the new folder, so this second lookup gives the
                    // destination partition.
                    args = new object[] { FolderID };

                    ios = ClientServerConnection.Instance.FindObject(typeof(HardwareFolder), "ObjectID = ?", args, false);

                    if (ios == null)
                    {
                        throw new DataServiceException("HardwareFolderNotFound", typeof(HardwareFolder))
                        {
                            ReasonCode = DataServiceLayerExceptionCode.OperationFailed
                        };
                    }

                    if (ios is HardwareFolder folder)
                    {
                        newPartitionID = folder.PartitionID;
                    }

                    // Moving between two folders of the same partition needs no privilege check
                    // and changes nothing else.
                    if (oldPartitionID != newPartitionID)
                    {
                        // The privilege check throws before PartitionID or any call type is
                        // changed, so a denied move leaves everything untouched.
                        ValidateChangePartition(currentOperator, newPartitionID);
                        PartitionID = newPartitionID;
                        object[] queryArgs = { GUID };
                        // Call types are matched on this elevator's GUID. Only those not already
                        // in Container are added, so ones loaded earlier are not duplicated.
                        using (var callTypeCollection = ClientServerConnection.Instance.FindCollection(typeof(JalvaroCCURECallTypeObject), "ElevatorGuid = ?", queryArgs) as DataServiceCollection)
                        {
                            if (callTypeCollection != null)
                            {
                                foreach (IDataServiceObject callType in callTypeCollection.Where(type => !Container.Contains(type)))
                                {
                                    Container.Add(callType);
                                }
                            }
                        }

                        // Change Partition For call Types associated with this elevator
                        foreach (JalvaroCCURECallTypeObject callType in Container.OfType<JalvaroCCURECallTypeObject>())
                        {
                            // Each call type gets the new PartitionID first, and then its own
                            // partition validation and change routine runs.
                            callType.PartitionID = newPartitionID;
                            callType.ValidateAndChangePartition(newPartitionID);
                        }
                    }
                }
            }
        }

        private static readonly Regex RegEx = new Regex("^(([01]?\\d\\d?|2[0-4]\\d|25[0-5])\\.){3}([01]?\\d\\d?|25[0-5]|2[0-4]\\d)$");
    }
}
