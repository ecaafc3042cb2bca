/*
 * Models a virtual zone for this integration as a data-service object whose parent in the hardware
 * tree is the panel identified by DeviceID. Most properties store their values in indexer slots
 * named after them and turn empty slots into typed defaults. Others pass straight through to the
 * base class so that they can carry this class's UI attributes. MonitorState is computed from
 * Enabled and OpenCloseStatus. ZoneDefinition and Itv2ZoneDefinition share one "ZoneDefinition"
 * slot. LastModifiedTime is stored in UTC. ValidateAndChangePartition loads the object's aggregate
 * children and moves them to a new partition.
 */
namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.ObjectDefinitions;
    using LanneDex.CrossFire.Common.Shared;
    using LanneDex.NextGen.Common.SecurityObjects;
    using System;
    using System.Runtime.Serialization;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;

    /// <summary>
    /// The second LookUpID links PanelName and DeviceID to Itv2CCurePanel by ObjectID and Name. The
    /// first links PartitionKey and PartitionID to Partition in the same way.
    /// </summary>
    [UserSelectable(UserSelectableParams.None), LookUpID(typeof(LanneDex.CrossFire.Common.Objects.Partition), "PartitionKey", "PartitionID", "ObjectID", "Name"), LookUpID(typeof(Itv2CCurePanel), "PanelName", "DeviceID", "ObjectID", "Name"), DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects"), ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2VirtualZone"), ClassDescription(typeof(Itv2CCureVirtualZone), "Itv2CCureVirtualZoneDescription")]
    public class Itv2CCureVirtualZone : Itv2VirtualZone, IHardwareObject
    {
        // Methods
        public Itv2CCureVirtualZone() { }

        public override string ToString()
        {
            // Name returns "" when unset, so ToString never returns null.
            return Name;
        }

        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
        {
            // Initialize(true) fills Container first, so the loop below sees the loaded children.
            Initialize(true);
            foreach (DataServiceObject child in base.Container)
            {
                // Children with no PartitionID value are left alone. Only children that already
                // carry a partition receive newPartitionID.
                if (child["PartitionID"] != null)
                {
                    child["PartitionID"] = newPartitionID;
                }
            }
        }

        // Properties
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoModifyEvent | NoAuditDetailAttributeOptions.NoNewEvent | NoAuditDetailAttributeOptions.NoDeleteEvent), PropertyCacheEnabled("DeviceID")]
        public int ParentObjectID
        {
            // Alias of DeviceID; writing it moves the zone to another panel.
            get { return DeviceID; }
            set { DeviceID = value; }
        }
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoModifyEvent | NoAuditDetailAttributeOptions.NoNewEvent | NoAuditDetailAttributeOptions.NoDeleteEvent), PropertyCacheEnabled("DeviceID")]
        public Type ParentObjectType
        {
            get
            {
                // Only -1 means no parent. Any other DeviceID, including int.MinValue, reports
                // Itv2CCurePanel as the parent type.
                if (DeviceID == -1)
                {
                    return null;
                }
                return typeof(Itv2CCurePanel);
            }
            // The assigned value is ignored, because the type always follows DeviceID.
            set { }
        }
        [ToolTipText(typeof(Itv2CCureVirtualZone), "Itv2ZoneNameDescriptionToolTipText"), UserSelectable(UserSelectableParams.None), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                object value = this["Name"];
                if (value == null)
                {
                    // An unset name reads as "".
                    return "";
                }
                return (string)value;
            }
            set { this["Name"] = value; }
        }
        [PropertyCacheEnabled("Enabled, ACTroubleStatus,LowBatteryStatus,TamperStatus,FaultStatus,OpenCloseStatus"), MonitorState, UserSelectable(UserSelectableParams.Configurable), ToolTipText(typeof(Itv2CCureVirtualZone), "Itv2ZoneMonitorStateToolTipText")]
        public Itv2VirtualZoneMonitorState MonitorState
        {
            get
            {
                // The checks run in priority order. A disabled zone is Disabled even when it is
                // open. An enabled zone that is open is Open. An enabled zone with any other
                // status is Close.
                if (!Enabled)
                {
                    return Itv2VirtualZoneMonitorState.Disabled;
                }
                if (OpenCloseStatus == ZoneOpenCloseStatus.Open)
                {
                    return Itv2VirtualZoneMonitorState.Open;
                }
                return Itv2VirtualZoneMonitorState.Close;
            }
        }
        [ToolTipText(typeof(Itv2CCureVirtualZone), "Itv2ZoneDescriptionToolTipText"), UserSelectable(UserSelectableParams.None), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                object value = this["Description"];
                if (value == null)
                {
                    return "";
                }
                return (string)value;
            }
            set { this["Description"] = value; }
        }
        [ToolTipText(typeof(Itv2CCureVirtualZone), "Itv2ZoneZoneNumberDescriptionToolTipText"), UserSelectable(UserSelectableParams.Default), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int ZoneNumber
        {
            // Getter and setter only delegate to the base class, so the override changes
            // attributes, not behaviour.
            get { return base.ZoneNumber; }
            set { base.ZoneNumber = value; }
        }
        [ToolTipText(typeof(Itv2CCureVirtualZone), "Itv2ZoneZoneTypeDescriptionToolTipText"), UserSelectable(UserSelectableParams.Configurable), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false), NoAuditDetail(NoAuditDetailAttributeOptions.NoModifyEvent | NoAuditDetailAttributeOptions.NoNewEvent | NoAuditDetailAttributeOptions.NoDeleteEvent)]
        public override int ZoneDefinition
        {
            get
            {
                object value = this["ZoneDefinition"];
                if (value == null)
                {
                    // int.MinValue stands for an unset zone definition.
                    return int.MinValue;
                }
                return (int)value;
            }
            set { this["ZoneDefinition"] = value; }
        }
        [ToolTipText(typeof(Itv2CCureVirtualZone), "Itv2ZoneOpenCloseStatusDescriptionToolTipText"), UserSelectable(UserSelectableParams.Default), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false), NoAuditDetail(NoAuditDetailAttributeOptions.NoModifyEvent | NoAuditDetailAttributeOptions.NoNewEvent | NoAuditDetailAttributeOptions.NoDeleteEvent)]
        public override ZoneOpenCloseStatus OpenCloseStatus
        {
            get { return base.OpenCloseStatus; }
            set { base.OpenCloseStatus = value; }
        }
        [ToolTipText(typeof(Itv2CCureVirtualZone), "Itv2ZoneZoneTypeDescriptionToolTipText"), PropertyCacheEnabled("ZoneDefinition"), UserSelectable(UserSelectableParams.None), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public override ZoneDefinitionEnum Itv2ZoneDefinition
        {
            get
            {
                // Reads the same "ZoneDefinition" slot as ZoneDefinition, so writing either
                // property changes both. An empty slot gives the enum's zero value here but
                // int.MinValue from ZoneDefinition.
                object value = this["ZoneDefinition"];
                if (value == null)
                {
                    return default(ZoneDefinitionEnum);
                }
                return (ZoneDefinitionEnum)value;
            }
            set { this["ZoneDefinition"] = value; }
        }
        [ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneNotifyOpenCloseDescriptionToolTipText"), UserSelectable(UserSelectableParams.Configurable), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override bool NotifyOpenClose
        {
            get { return base.NotifyOpenClose; }
            set { base.NotifyOpenClose = value; }
        }
        [ToolTipText(typeof(Itv2CCureVirtualZone), "Itv2ZoneEnabledDescriptionToolTipText"), UserSelectable(UserSelectableParams.None), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool Enabled
        {
            get
            {
                object value = this["Enabled"];
                if (value == null)
                {
                    // An unset Enabled reads as false, which makes MonitorState report Disabled.
                    return false;
                }
                return (bool)value;
            }
            set { this["Enabled"] = value; }
        }
        [ToolTipText(typeof(Itv2CCureVirtualZone), "Itv2ZonePartitionIDDescriptionToolTipText"), UserSelectable(UserSelectableParams.Configurable), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int PartitionID
        {
            get { return base.PartitionID; }
            set { base.PartitionID = value; }
        }
        [ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionPanelNameToolTipText"), UserSelectable(UserSelectableParams.Default), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true), PropertyCacheEnabled("DeviceID")]
        public ObjectKey PanelName
        {
            get
            {
                // A DeviceID of int.MinValue is reported as key value 0, and any other DeviceID is
                // used as is. For example, DeviceID 7 gives (Itv2CCurePanel, 7).
                return new ObjectKey(typeof(Itv2CCurePanel), new object[] { int.MinValue == DeviceID ? 0 : DeviceID });
            }
            set
            {
                // Takes the key's first value as the new DeviceID. That value must be an int, or
                // the cast throws.
                DeviceID = (int)value.Values[0];
            }
        }
        [ToolTipText(typeof(Cluster), "ClusterMaintenanceModeToolTipText"), UserSelectable(UserSelectableParams.Default), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = false)]
        public override bool MaintenanceMode
        {
            get
            {
                object value = this["MaintenanceMode"];
                if (value == null)
                {
                    // An unset maintenance flag reads as false.
                    return false;
                }
                return (bool)value;
            }
            set { this["MaintenanceMode"] = value; }
        }
        [Configurable(ConfigurableParams.Default), ControlIntegerRangeValidation(1L, 2147483647L), UserSelectable(UserSelectableParams.Configurable)]
        public override int LastModifiedByID
        {
            get
            {
                object value = this["LastModifiedByID"];
                if (value == null)
                {
                    // int.MinValue marks an unset modifier ID. The range attribute accepts only
                    // values from 1 to int.MaxValue.
                    return int.MinValue;
                }
                return (int)value;
            }
            set { this["LastModifiedByID"] = value; }
        }
        [Configurable(ConfigurableParams.Default), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DateTimePicker", QuickSearch = false), UserSelectable(UserSelectableParams.Configurable)]
        public override DateTime LastModifiedTime
        {
            get
            {
                object value = this["LastModifiedTime"];
                if (value == null)
                {
                    // An unset time reads as PlatformValues.MinDate, not DateTime.MinValue.
                    return PlatformValues.MinDate;
                }
                return (DateTime)value;
            }
            set
            {
                // The value is converted to UTC before it is stored, and the getter returns it
                // unchanged, so reads come back in UTC. A Utc value is kept as is, while Local and
                // Unspecified values are shifted from local time. For example, 10:00 local at
                // UTC+2 is stored as 08:00.
                value = value.ToUniversalTime();
                this["LastModifiedTime"] = value;
            }
        }
    }
}
