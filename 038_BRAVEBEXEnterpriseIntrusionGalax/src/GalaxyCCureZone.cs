/*
 * GalaxyCCureZone is an intrusion zone record that subclasses the common Zone type. Most of its
 * properties read and write the base indexer store, and the getters substitute a default when a
 * slot is unset. PartitionKey and Panel wrap the numeric PartitionID and DeviceID in ObjectKeys.
 * MonitorState folds the enabled flag, alarm, input, hardware and supervision statuses into one
 * display state, checked in a fixed priority order. Initialize pulls the zone's ActionItem rows
 * into its Container, and ValidateAndChangePartition later rewrites their partition. Validate
 * adopts the aggregate panel's ObjectID as DeviceID, and for new zones it requires that panel to
 * exist before base validation runs.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Security.Principal;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer.Import;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Shared;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using Partition = LanneDex.CrossFire.Common.Objects.Partition;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects
{
    /// <summary>
    /// The LookUpID attributes pair PartitionKey with PartitionID against Partition, and Panel with
    /// DeviceID against GalaxyCCurePanel, each naming ObjectID and Name on the target type.
    /// ForceUpcastFromBaseType names the common Zone class.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects")]
    [UserSelectable(UserSelectableParams.EditDefault)]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [LookUpID(typeof(GalaxyCCurePanel), "Panel", "DeviceID", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Zone")]
    [ClassDescription(typeof(GalaxyCCureZone), "GalaxyCCureZoneDescription")]
    public class GalaxyCCureZone : Zone
    {
        #region Data Property Accessors
        /// <summary>
        /// Exposes PartitionID as an ObjectKey of type Partition. PropertyCacheEnabled lists
        /// PartitionID, the only value the getter reads.
        /// </summary>
        [PropertyCacheEnabled("PartitionID"), ToolTipText(typeof(GalaxyCCurePanel), "PartitionKey"), UserSelectable(UserSelectableParams.ReadOnly),
        NoAuditDetail(NoAuditDetailAttributeOptions.NoReadAudit | NoAuditDetailAttributeOptions.NoUpdateAudit),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public ObjectKey PartitionKey
        {
            get
            {
                // Any PartitionID below 1, such as 0 or int.MinValue, produces a key whose value
                // is 0, so the key never carries a negative or unset ID.
                if (this.PartitionID < 1)
                    return new ObjectKey(typeof(Partition), 0);

                return new ObjectKey(typeof(Partition), this.PartitionID);
            }
            set
            {
                // A null key, null Values, or a null first value sets PartitionID to 1, not 0. So
                // assigning null and then reading the property gives a key of 1. Otherwise the
                // first value must be a boxed int, or the cast throws InvalidCastException.
                if (value == null || value.Values == null || value.Values[0] == null)
                    this.PartitionID = 1;
                else
                    this.PartitionID = (int)value.Values[0];
            }
        }

        /// <summary>
        /// Name already turns an unset value into "", so ToString yields "" rather than null for an
        /// unnamed zone.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }


        [PropertyCacheEnabled("DeviceID"), ToolTipText(typeof(GalaxyCCureZone), "Panel"), UserSelectable(UserSelectableParams.ReadOnly),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public ObjectKey Panel
        {
            get
            {
                // Only int.MinValue is mapped to 0. Every other DeviceID passes through unchanged,
                // so the NONE panel id -1 used by ParentObjectType yields a key of -1.
                return new ObjectKey(typeof(GalaxyCCurePanel), new object[] { (this.DeviceID == int.MinValue) ? 0 : this.DeviceID });
            }
            set
            {
                // Expects a non-null key whose first value is a boxed int. A null key or null
                // Values throws here, and no default is applied the way PartitionKey's setter
                // does.
                this.DeviceID = (int)value.Values[0];
            }
        }


        [ToolTipText(typeof(GalaxyCCureZone), "GalaxyZoneNameDescriptionToolTipText"), UserSelectable(UserSelectableParams.EditDefault),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                // The base indexer returns null for an unset slot, and that becomes "" so callers
                // and ToString never see null.
                object name = base["Name"];
                if (name == null)
                    return ("");
                return ((string)name);
            }
            set { base["Name"] = value; }
        }
        [ToolTipText(typeof(GalaxyCCureZone), "GalaxyZoneDescriptionToolTipText"), UserSelectable(UserSelectableParams.EditDefault),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                // Same rule as Name: an unset description reads as "".
                object description = base["Description"];
                if (description == null)
                    return ("");
                return ((string)description);
            }
            set { base["Description"] = value; }
        }
        [ToolTipText(typeof(GalaxyCCureZone), "GalaxyZoneEnabledDescriptionToolTipText"), UserSelectable(UserSelectableParams.EditDefault),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool Enabled
        {
            get
            {
                // An unset Enabled reads as false. Because MonitorState tests Enabled first, a
                // zone whose Enabled slot was never written always reports Disabled.
                object enabled = base["Enabled"];
                if (enabled == null)
                    return (false);
                return ((bool)enabled);
            }
            set { base["Enabled"] = value; }
        }
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoReadAudit | NoAuditDetailAttributeOptions.NoUpdateAudit), ToolTipText(typeof(GalaxyCCureZone), "AlarmStatusDescriptionToolTipText"), UserSelectable(UserSelectableParams.ReadOnly),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public override ZoneAlarmStatus AlarmStatus
        {
            // This and the plain forwarding overrides below only add UI, tooltip and audit
            // attributes. Storage and any logic stay in Zone.
            get { return (base.AlarmStatus); }
            set { base.AlarmStatus = value;  }
        }
        [ToolTipText(typeof(GalaxyCCureZone), "GalaxyZoneDeviceDescriptionToolTipText"), UserSelectable(UserSelectableParams.NotSelectable),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override string Device
        {
            get { return (base.Device); }
            set { base.Device = value; }
        }
        [ToolTipText(typeof(GalaxyCCureZone), "GalaxyZoneDeviceGUIDDescriptionToolTipText"), UserSelectable(UserSelectableParams.NotSelectable),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override Guid DeviceGUID
        {
            get { return (base.DeviceGUID); }
            set { base.DeviceGUID = value; }
        }
        [ToolTipText(typeof(GalaxyCCureZone), "GalaxyZoneGUIDDescriptionToolTipText"), UserSelectable(UserSelectableParams.NotSelectable),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override Guid GUID
        {
            get { return (base.GUID); }
            set { base.GUID = value; }
        }
        [ToolTipText(typeof(GalaxyCCureZone), "GalaxyZoneObjectIDDescriptionToolTipText"), UserSelectable(UserSelectableParams.NotSelectable),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int ObjectID
        {
            // ObjectID has no setter here, so it can only be read through this type.
            get { return (base.ObjectID); }
        }
        [ToolTipText(typeof(GalaxyCCureZone), "GalaxyZonePartitionIDDescriptionToolTipText"), UserSelectable(UserSelectableParams.NotSelectable),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int PartitionID
        {
            get { return (base.PartitionID); }
            set { base.PartitionID = value; }
        }
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoReadAudit | NoAuditDetailAttributeOptions.NoUpdateAudit), ToolTipText(typeof(GalaxyCCureZone), "ZoneNumber"), UserSelectable(UserSelectableParams.ReadOnly),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int ZoneNumber
        {
            get { return (base.ZoneNumber); }
            set { base.ZoneNumber = value; }
        }

        [NoAuditDetail(NoAuditDetailAttributeOptions.NoReadAudit | NoAuditDetailAttributeOptions.NoUpdateAudit),ToolTipText(typeof(GalaxyCCureZone), "ZoneIndex"), UserSelectable(UserSelectableParams.ReadOnly),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int ZoneIndex
        {
            get { return (base.ZoneIndex); }
            set { base.ZoneIndex = value; }
        }

        [NoAuditDetail(NoAuditDetailAttributeOptions.NoReadAudit | NoAuditDetailAttributeOptions.NoUpdateAudit), UserSelectable(UserSelectableParams.NotSelectable)]
        public override int ZoneType
        {
            get { return (base.ZoneType); }
            set { base.ZoneType = value; }
        }

        [NoAuditDetail(NoAuditDetailAttributeOptions.NoReadAudit | NoAuditDetailAttributeOptions.NoUpdateAudit), ToolTipText(typeof(GalaxyCCureZone), "HardwareStatusDescriptionToolTipText"), UserSelectable(UserSelectableParams.ReadOnly),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public override GalaxyInputHardwareStatusEnum GalaxyInputHardwareStatus
        {
            get 
            {
                // A missing hardware status reads as Unknown. MonitorState's hardware switch has
                // no case for Unknown, so evaluation moves on to the supervision status.
                object hardwareStatus = base["GalaxyInputHardwareStatus"];
                if (hardwareStatus == null)
                    return (GalaxyInputHardwareStatusEnum.Unknown);
                return ((GalaxyInputHardwareStatusEnum)hardwareStatus);
            }
            set { base["GalaxyInputHardwareStatus"] = value; }
        }
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoReadAudit | NoAuditDetailAttributeOptions.NoUpdateAudit), ToolTipText(typeof(GalaxyCCureZone), "SupervisionStatusDescriptionToolTipText"), UserSelectable(UserSelectableParams.ReadOnly),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public override GalaxyInputSupervisionStatusEnum GalaxyInputSupervisionStatus
        {
            get
            {
                // A missing supervision status reads as Unknown, which matches no case in
                // MonitorState's supervision switch.
                object supervisionStatus = base["GalaxyInputSupervisionStatus"];
                if (supervisionStatus == null)
                    return (GalaxyInputSupervisionStatusEnum.Unknown);
                return ((GalaxyInputSupervisionStatusEnum)supervisionStatus);
            }
            set { base["GalaxyInputSupervisionStatus"] = value; }
        }
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoReadAudit | NoAuditDetailAttributeOptions.NoUpdateAudit), ToolTipText(typeof(GalaxyCCureZone), "SupervisionStatusDescriptionToolTipText"), UserSelectable(UserSelectableParams.ReadOnly),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public override GalaxyZoneTypes GalaxyZoneType
        {
            get
            {
                // An unset GalaxyZoneType reads as INPUTRANGE2 rather than the enum's zero value.
                object status = base["GalaxyZoneType"];
                if (status == null)
                    return (GalaxyZoneTypes.INPUTRANGE2);
                return ((GalaxyZoneTypes)status);
            }
            set { base["GalaxyZoneType"] = value; }
        }

        [NoAuditDetail(NoAuditDetailAttributeOptions.NoReadAudit | NoAuditDetailAttributeOptions.NoUpdateAudit), ToolTipText(typeof(GalaxyCCureZone), "ActiveStatusDescriptionToolTipText"), UserSelectable(UserSelectableParams.ReadOnly),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public override InputStateStatusEnum InputStateStatus
        {
            get
            {
                // A missing input state reads as Unknown. MonitorState's input-state switch does
                // not decide on that value, so evaluation falls through to the later checks.
                object inputStateStatus = base["InputStateStatus"];
                if (inputStateStatus == null)
                    return (InputStateStatusEnum.Unknown);
                return ((InputStateStatusEnum)inputStateStatus);
            }
            set { base["InputStateStatus"] = value; }
        }

        [ToolTipText(typeof(GalaxyCCureZone), "GalaxySendToMonitoringStationToolTipText"), UserSelectable(UserSelectableParams.EditDefault),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool SendToMonitorStation
        {
            get { return base.SendToMonitorStation; }
            set { base.SendToMonitorStation = value; }
        }

        [ToolTipText(typeof(GalaxyCCureZone), "GalaxySendToJournalToolTipText"), UserSelectable(UserSelectableParams.EditDefault),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool SendToJournal
        {
            get { return base.SendToJournal; }
            set { base.SendToJournal = value; }
        }

        /// <summary>
        /// Computed on every read and never stored. PropertyCacheEnabled lists exactly the five
        /// properties the getter reads.
        /// </summary>
        [PropertyCacheEnabled("Enabled,AlarmStatus,InputStateStatus,GalaxyInputHardwareStatus,GalaxyInputSupervisionStatus"), MonitorState]
        [UserSelectable(UserSelectableParams.ReadOnly), ToolTipText(typeof(GalaxyCCureZone), "MonitorState"),
        NoAuditDetail(NoAuditDetailAttributeOptions.NoUpdateAudit | NoAuditDetailAttributeOptions.NoReadAudit)]
        public GalaxyZoneMonitorState MonitorState
        {
            get
            {
                // Precedence runs: disabled, then alarm, then bypass, then input state, then alarm
                // restore, then hardware status, then supervision status. The first match wins.
                if (!Enabled)
                    return (GalaxyZoneMonitorState.Disabled);

                else if (AlarmStatus == ZoneAlarmStatus.Alarm)
                    return (GalaxyZoneMonitorState.Active);
                else if (GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatusEnum.BypassActive)
                    return (GalaxyZoneMonitorState.Bypass);



                // Only Active and Inactive decide the result here. Unknown and any other input
                // state fall through to the alarm-restore and hardware checks.
                switch (this.InputStateStatus)
                {
                    case InputStateStatusEnum.Active:
                        return GalaxyZoneMonitorState.Active;

                    case InputStateStatusEnum.Inactive:
                        return GalaxyZoneMonitorState.Inactive;

                }

                // AlarmRestore maps to Inactive only when the input state was not Active or
                // Inactive. Otherwise the switch above has already returned.
                if (AlarmStatus == ZoneAlarmStatus.AlarmRestore)
                    return (GalaxyZoneMonitorState.Inactive);



                // Example: Enabled true, AlarmStatus neither Alarm nor AlarmRestore,
                // InputStateStatus Unknown and hardware Normal gives Closed, so the supervision
                // status is never consulted. With hardware Unknown, no case matches and control
                // moves on to the next switch.
                switch (this.GalaxyInputHardwareStatus)
                {
                    case GalaxyInputHardwareStatusEnum.Walktest:
                        return GalaxyZoneMonitorState.Open;
                    case GalaxyInputHardwareStatusEnum.Normal:
                        return GalaxyZoneMonitorState.Closed;
                    case GalaxyInputHardwareStatusEnum.NotUsed:
                        return GalaxyZoneMonitorState.Closed;
                    case GalaxyInputHardwareStatusEnum.Alarm:
                        return GalaxyZoneMonitorState.Open;
                    case GalaxyInputHardwareStatusEnum.SystemAlarm:
                        return GalaxyZoneMonitorState.Inactive;
                    case GalaxyInputHardwareStatusEnum.Fault:
                        return GalaxyZoneMonitorState.Inactive;
                    case GalaxyInputHardwareStatusEnum.Entry:
                        return GalaxyZoneMonitorState.Inactive;
                    case GalaxyInputHardwareStatusEnum.Supervision:
                        return GalaxyZoneMonitorState.SupervisionError;
                }                

                // Reached only when the hardware status matched none of the cases above. Example:
                // hardware Unknown with supervision Isolate yields Inactive, and with FinalArming
                // it yields Closed.
                switch (this.GalaxyInputSupervisionStatus)
                {
                    case GalaxyInputSupervisionStatusEnum.BypassActive:
                        return GalaxyZoneMonitorState.SupervisionError;

                    case GalaxyInputSupervisionStatusEnum.Isolate:
                        return GalaxyZoneMonitorState.Inactive;

                    case GalaxyInputSupervisionStatusEnum.ForceSecure:
                        return GalaxyZoneMonitorState.Active;

                    case GalaxyInputSupervisionStatusEnum.RecoverTest:
                        return GalaxyZoneMonitorState.Active;

                    case GalaxyInputSupervisionStatusEnum.CircuitFaultTest:
                        return GalaxyZoneMonitorState.SupervisionError;

                    case GalaxyInputSupervisionStatusEnum.NoSupervision:
                        return GalaxyZoneMonitorState.Inactive;

                    case GalaxyInputSupervisionStatusEnum.NonReportableBypass:
                        return GalaxyZoneMonitorState.SupervisionError;

                    case GalaxyInputSupervisionStatusEnum.FinalArming:
                        return GalaxyZoneMonitorState.Closed;

                    case GalaxyInputSupervisionStatusEnum.NonReportableRecover:
                        return GalaxyZoneMonitorState.Open;

                    case GalaxyInputSupervisionStatusEnum.ExitBypass:
                        return GalaxyZoneMonitorState.SupervisionError;

                    case GalaxyInputSupervisionStatusEnum.SwingshadowBypassActive:
                        return GalaxyZoneMonitorState.Inactive;

                }

                // Returned when none of the checks matched, for example when every status is
                // Unknown on an enabled zone with no alarm.
                return GalaxyZoneMonitorState.Unknown;
            }
        }

        /// <summary>
        /// Forwards to Zone unchanged. Panel, ParentObjectID and ParentObjectType all read or write
        /// through this property.
        /// </summary>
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
        /// Alias for DeviceID: reads return it and writes change it, so the parent link and Panel
        /// stay consistent.
        /// </summary>
        [PropertyCacheEnabled("DeviceID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoUpdateAudit | NoAuditDetailAttributeOptions.NoReadAudit)]
        public int ParentObjectID
        {
            get
            {
                return this.DeviceID;
            }
            set
            {
                this.DeviceID = value;
            }
        }

        /// <summary>
        /// Forwards to Zone with no added attributes or logic.
        /// </summary>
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

        /// <summary>
        /// The setter discards its value. The type is derived only from DeviceID: -1 gives null,
        /// and any other value, including 0 or int.MinValue, gives GalaxyCCurePanel.
        /// </summary>
        [PropertyCacheEnabled("DeviceID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoUpdateAudit | NoAuditDetailAttributeOptions.NoReadAudit)]
        public Type ParentObjectType
        {
            get
            {
                // -1 is the NONE panel id
                if (this.DeviceID == -1)
                    return null;
                else
                    return typeof(GalaxyCCurePanel);
            }
            set
            {
            }
        }

        [ToolTipText(typeof(Cluster), "ClusterMaintenanceModeToolTipText"), UserSelectable(UserSelectableParams.ReadOnly),
        UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = false)]
        public override bool MaintenanceMode
        {
            get
            {
                // An unset maintenance flag reads as false.
                object maintenanceMode = base["MaintenanceMode"];
                if (maintenanceMode == null)
                    return (false);

                return ((bool)maintenanceMode);
            }
            set { base["MaintenanceMode"] = value; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Adds nothing to the base deletion.
        /// </summary>
        protected override void Delete()
        {
            base.Delete();
        }

        /// <summary>
        /// New zones have no stored ActionItem rows to load, and callers passing false skip the
        /// query entirely.
        /// </summary>
        protected override void Initialize(bool loadAggregateCollection)
        {
            if (this.State == ObjectState.New)
                return;

            if (!loadAggregateCollection)
                return;

            // Action items are matched on both the numeric key value and this class's full type
            // name. Items that belong to another class but share the same ID are therefore not
            // picked up. The first key value must be a boxed int.
            object[] actionParameters = new object[] { (int)this.ObjectKey.Values[0], this.ObjectKey.ClassType.FullName };
            IDataServiceCollection actions = ClientServerConnection.Instance.FindCollection(typeof(ActionItem), "SourceID = ? and SourceType = ?", actionParameters) as IDataServiceCollection;
            // A null result, or one that is not an IDataServiceCollection, leaves the Container
            // unchanged.
            if (actions == null)
                return;

            // Every returned action is added to Container, and the collection is disposed only
            // after the loop has copied them. Calling Initialize(true) again runs the query again
            // and adds the results again.
            foreach (DataServiceObject action in actions)
                this.Container.Add(action);
            actions.Dispose();
        }

        protected override void Validate()
        {
            // DeviceID is overwritten from the owning panel before the existence check. That way
            // the check, and the saved zone, use the aggregate panel's ObjectID rather than
            // whatever DeviceID held.
            if (this.Aggregate != null && this.Aggregate is GalaxyCCurePanel)
                this.DeviceID = ((GalaxyCCurePanel)this.Aggregate).ObjectID;

            // Only new zones are checked against the panel table, so existing zones skip the extra
            // query on each validation.
            if (this.State == ObjectState.New)
                ParentExistanceCheck();

            base.Validate();
        }

        private void ParentExistanceCheck()
        {
            object[] parameters = new object[] { this.DeviceID };
            // Looks up a GalaxyCCurePanel whose ObjectID equals the current DeviceID. Any other
            // result type becomes null through the as cast.
            GalaxyCCurePanel existingParent = ClientServerConnection.Instance.FindObject(typeof(GalaxyCCurePanel), "ObjectID = ?", parameters, false) as GalaxyCCurePanel;

            if (existingParent == null)
            {
                // The exception carries the ForeignKeyException reason code and propagates out of
                // Validate, so base.Validate is not reached for a new zone without a matching
                // panel.
                DataServiceException isException = new DataServiceException("GalaxyZoneParentDoesNotExist", typeof(GalaxyCCurePanel));
                isException.ReasonCode = DataServiceLayerExceptionCode.ForeignKeyException;
                throw isException;
            }
        }

        /// <summary>
        /// First loads the zone's ActionItem rows into Container through Initialize(true), then
        /// moves each contained object that has a PartitionID to newPartitionID. For a new zone,
        /// Initialize returns early, so only objects already in Container are changed.
        /// </summary>
        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
        {
            this.Initialize(true);

            foreach (DataServiceObject dataServiceObject in this.Container)
            {
                // Objects whose PartitionID slot is null are left untouched rather than given a
                // partition.
                if (dataServiceObject["PartitionID"] != null)
                    dataServiceObject["PartitionID"] = newPartitionID;
            }
        }

        /// <summary>
        /// This virtual method is checked by the audit system to return the lines to be audited for this type
        /// </summary>
        protected override object[] ObjectAuditInfo(string messageType, PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
        {
            // ID-to-name conversion runs only for ObjectChanged messages with field audit enabled
            // and non-null args and auditProperties. Every other message goes straight to base.
            if (enableFieldAudit && messageType.Equals("ObjectChanged") && args != null && auditProperties != null)
            {
                // args is passed by ref, so base.ObjectAuditInfo receives the converted array with
                // names in place of IDs.
                LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
            }
            return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
        }

        #endregion
    }
}
