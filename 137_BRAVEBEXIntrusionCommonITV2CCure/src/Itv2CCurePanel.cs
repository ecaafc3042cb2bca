/*
 * Holds an intrusion panel's settings as a data object whose properties read and write an
 * indexer-backed property bag, returning a default when a value is missing. Most members override
 * base-class properties, adding only UI, tooltip and audit attributes, while a few are derived:
 * PartitionKey and TimeZoneName wrap integer ids in ObjectKey values, and MonitorState reduces
 * Enabled, OnlineStatus, SystemTrouble and SynchronizationStatus to one display state. The
 * installer code, access code and both encryption keys are stored encrypted and decrypted on every
 * read. The lifecycle overrides all work through ClientServerConnection.Instance. Initialize fills
 * Container with related records, and Validate enforces a unique account number, a default folder
 * and the link between Enabled and OnlineStatus. When the folder changes, Validate moves the
 * panel's partitions, zones, outputs, virtual zones and users to the new folder's partition, and
 * Delete removes linked records before the base delete runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using System.Collections;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Enterprise.Common.AlarmFWInterface;
using HardwareFolder = LanneDex.NextGen.Common.SecurityObjects.HardwareFolder;
namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    /// <summary>
    /// This class describes an Itv2CCurePanel object. 
    /// These attributes are added to allow custom display of the object in the CrossFire client UI:
    ///     UserSelectable - ( 0=Never, 1=Standard, 2=Admin) Indicating whether this is part of the field is added/removed from the UI by the profile.
    ///     ExcludeProperty - ( ClientName1|ClientName2 etc) Indicating that this field is not relevant to the particular client. Allows us to have one object for multiple banners.
    ///     ToolTipText - ( string ) Hover text that gives the user more details about the field
    ///     DisplayNameResource - ( string ) The description of the field as displayed in the client UI.
    ///     UserSelectableIndex Determines the order in which object fields are displayed.
    /// </summary>
    ///
    /// <summary>
    /// These attributes are added to provide lookup definitions to be used when displaying a form to a user 
    /// as well as providing XMLLookupRequest and XMLLookupAnswer messages to include the field in the clients 
    /// request for data. This has the ability to auto-version a device and upcast to the required type
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects")]
    [UserSelectable(UserSelectableParams.Never)]
    [LookUpIDAttribute(typeof(CoreTimeZone), "TimeZoneName", "TimeZone", "ObjectID", "Name")]
    [LookUpIDAttribute(typeof(HardwareFolder), "HardwareFolderObjectKey", "FolderID", "ObjectID", "Name")]
    [LookUpIDAttribute(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [ChildCollection("BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCurePartition", "ObjectID", "DeviceID", 45)]
    [ChildCollection("BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureZone", "ObjectID", "DeviceID", 46)]
    [ChildCollection("BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureOutput", "ObjectID", "DeviceID", 47)]
    [ChildCollection("BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureUser", "ObjectID", "DeviceID", 48)]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionPanel")]
    [ClassDescription(typeof(Itv2CCurePanel), "Itv2CCurePanelDescription")]
    [ObjectKeyTagProperties(new string[]{"MaintenanceMode"})]
    
    public class Itv2CCurePanel : Itv2IntrusionPanel, IAlarmFilterSupported, IHardwareObject
    {

        #region properties

        /// <summary>
        ///  The key of the partition the panel belongs to.
        /// </summary>
        [UserSelectable(UserSelectableParams.Admin)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2CCurePanelPartitionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        [PropertyCacheEnabled("PartitionID")]
        public ObjectKey PartitionKey
        {
            // Any PartitionID below 1 (zero, a negative value or an unset Int32.MinValue) is
            // reported as a Partition key with value 0. For example, PartitionID 5 gives
            // (Partition, 5), while 0 or -3 both give (Partition, 0).
            get
            {
                if (PartitionID < 1)
                {
                    return new ObjectKey(typeof(Partition), 0);
                }

                return new ObjectKey(typeof(Partition), PartitionID);
            }
            // The getter maps ids below 1 to 0, but this setter's fallback is 1. So assigning a
            // null key and then reading it back yields (Partition, 1), not (Partition, 0).
            set
            {
                // Only the first key value is used. A null key, a null Values array or a null
                // first element all take the fallback branch instead of throwing.
                if (value != null && value.Values != null && value.Values[0] != null)
                {
                    // This is an unboxing cast, so the first key value must be a boxed int; a
                    // boxed long or a string would raise InvalidCastException here.
                    PartitionID = (int)value.Values[0];
                }
                else
                {
                    PartitionID = 1;
                }
            }
        }

        [UserSelectable(UserSelectableParams.Never)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelNameDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = true)]
        public override string Name
        {
            get
            {
                // A missing "Name" entry reads as an empty string, so ToString and callers never
                // receive null. A stored non-string value would fail the cast below.
                object obj = this["Name"];
                return obj == null ? "" : (string)obj;
            }
            // Null is stored as given and reads back as "" through the getter.
            set { this["Name"] = value; }
        }

        [UserSelectable(UserSelectableParams.Never)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelDescriptionDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = true)]
        public override string Description
        {
            get
            {
                // A missing entry reads as "", the same default that Name uses.
                object obj = this["Description"];
                return obj == null ? "" : (string)obj;
            }
            set { this["Description"] = value; }
        }

        [UserSelectable(UserSelectableParams.Never)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelEnabledDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.CheckBox, QuickSearch = true)]
        public override bool Enabled
        {
            get
            {
                // A panel whose Enabled flag was never stored reads as false, which MonitorState
                // turns into Disabled before it looks at any other state.
                object obj = this["Enabled"];
                return obj != null ? (bool) obj : false;
            }
            set { this["Enabled"] = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelPanelAccountNumDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Admin)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override string PanelAccountNumber
        {
            get
            {
                // A missing account number reads as String.Empty. ValidatePanelAccountNumber
                // queries with whatever this returns, so an unset number is still checked against
                // other panels.
                object obj = this["PanelAccountNumber"];
                return obj == null ? String.Empty : (string)obj;
            }
            set { this["PanelAccountNumber"] = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelAlarmPortDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Admin)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int AlarmPort
        {
            get
            {
                // A missing port reads as 0, not the Int32.MinValue sentinel that the limit
                // properties use.
                object obj = this["AlarmPort"];
                return obj == null ? 0 : (int)obj;
            }
            set { this["AlarmPort"] = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelCommunicationStatusDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Admin)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.DisableAuditingOfNewObjects | NoAuditDetailAttributeOptions.SuppressReadAndObjectCreatedObjectChanged)]
        [UserInterfaceProperty(ControlType = Controls.ComboBox, QuickSearch = false)]
        public override OnlineStatusEnum OnlineStatus
        {
            // Storage stays in the base class. Initialize sets this to Offline for new panels,
            // Validate changes it when Enabled changes, and MonitorState reads it.
            get { return base.OnlineStatus; }
            set { base.OnlineStatus = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelConnectionTypeDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.DisableAuditingOfNewObjects | NoAuditDetailAttributeOptions.SuppressReadAndObjectCreatedObjectChanged)]
        [UserInterfaceProperty(ControlType = Controls.ComboBox, QuickSearch = false)]
        public override int ConnectionType
        {
            // A pass-through that exists only to attach this class's attributes; the value itself
            // is kept by the base class.
            get { return base.ConnectionType; }
            set { base.ConnectionType = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelConnectionTypeDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [PropertyCacheEnabled("ConnectionType")]
        [UserInterfaceProperty(ControlType = Controls.ComboBox, QuickSearch = false)]
        public override ConnectionTypeEnum Itv2ConnectionType
        {
            // ObjectAuditInfo adds this property's name to the audit property table when the key
            // is absent, so changes to it are included in field audits.
            get { return base.Itv2ConnectionType; }
            set { base.Itv2ConnectionType = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelFolderIDDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int FolderID
        {
            get
            {
                // A missing folder reads as Int32.MinValue, not 0. ParentObjectType treats that
                // value as having no parent, and Validate replaces any value of 0 or below on a
                // new panel with the first hardware folder's id.
                object obj = this["FolderID"];
                return obj != null ? (int) obj : Int32.MinValue;
            }
            set { this["FolderID"] = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelIPAddressDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Never)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override string HostIPAddress
        {
            get
            {
                // A missing address reads as string.Empty.
                object obj = this["HostIPAddress"];
                return obj == null ? string.Empty : (string) obj;
            }
            set { this["HostIPAddress"] = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelGUIDDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override Guid GUID
        {
            // Validate uses this GUID as the DeviceGUID filter when it gathers partitions, zones,
            // outputs and virtual zones, while users are found by ObjectID instead.
            get { return base.GUID; }
            set { base.GUID = value; }
        }


        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelInstallerCodeDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Encrypt)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override string InstallerCode
        {
            get
            {
                // The bag holds only ciphertext. A missing entry returns an empty string without
                // calling Decrypt; otherwise the stored object's string form is decrypted, with
                // the same true flag that the setter passes to Encrypt.
                object obj = this["InstallerCode"];
                return obj == null ? string.Empty : EncryptDecryptEngine.Decrypt(obj.ToString(), true);
            }
            // The plaintext never reaches the bag. CopyTo reads the decrypted code from this panel
            // and assigns it, so the copy stores its own freshly encrypted value.
            set { this["InstallerCode"] = EncryptDecryptEngine.Encrypt(value, true); }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelMaxFobDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int MaxFob
        {
            get
            {
                // Each Max* limit reads as Int32.MinValue when missing, so callers can tell an
                // unset limit from an explicit 0.
                object obj = this["MaxFob"];
                return obj == null ? Int32.MinValue : (int) obj;
            }
            set { this["MaxFob"] = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelMaxOutputDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int MaxOutput
        {
            get
            {
                // Same Int32.MinValue default as the other limits.
                object obj = this["MaxOutput"];
                return obj == null ? Int32.MinValue : (int) obj;
            }
            set { this["MaxOutput"] = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelMaxPartitionsDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int MaxPartitions
        {
            get
            {
                // Same Int32.MinValue default as the other limits.
                object obj = this["MaxPartitions"];
                return obj == null ? Int32.MinValue : (int) obj;
            }
            set { this["MaxPartitions"] = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelMaxProxTagDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int MaxProxTag
        {
            get
            {
                // Same Int32.MinValue default as the other limits.
                object obj = this["MaxProxTag"];
                return obj == null ? Int32.MinValue : (int) obj;
            }
            set { this["MaxProxTag"] = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelMaxUsersDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int MaxUsers
        {
            get
            {
                // Same Int32.MinValue default as the other limits.
                object obj = this["MaxUsers"];
                return obj == null ? Int32.MinValue : (int) obj;
            }
            set { this["MaxUsers"] = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelMaxZonesDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int MaxZones
        {
            get
            {
                // Same Int32.MinValue default as the other limits.
                object obj = this["MaxZones"];
                return obj == null ? Int32.MinValue : (int) obj;
            }
            set { this["MaxZones"] = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelProtocolTypeDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [UserInterfaceProperty(ControlType = Controls.ComboBox, QuickSearch = false)]
        public override ProtocolTypeEnum ProtocolType
        {
            get
            {
                // A missing value reads as ProtocolTypeEnum.legacy. CopyTo copies this property,
                // so a copied panel keeps the same protocol type.
                object obj = this["ProtocolType"];
                return obj == null ? ProtocolTypeEnum.legacy : (ProtocolTypeEnum) obj;
            }
            set { this["ProtocolType"] = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelProtocolVersionDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Admin)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override string ProtocolVersion
        {
            get
            {
                // A missing version reads as the string "0.0", not as an empty string.
                object obj = this["ProtocolVersion"];
                return obj == null ? "0.0" : (string) obj;
            }
            set { this["ProtocolVersion"] = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelAccessCodeDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Encrypt)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override string AccessCode
        {
            get
            {
                // Uses the same storage scheme as InstallerCode: ciphertext in the bag, decrypted
                // on read, with an empty string when the value is missing.
                object obj = this["AccessCode"];
                return obj == null ? string.Empty : EncryptDecryptEngine.Decrypt(obj.ToString(), true);
            }
            set { this["AccessCode"] = EncryptDecryptEngine.Encrypt(value, true); }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelObjectIDDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int ObjectID
        {
            // Read-only here, because the override declares no setter. Delete and Initialize use
            // this id as the DeviceID filter for linked records.
            get { return base.ObjectID; }
        }


        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelPartitionIDDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int PartitionID
        {
            // Written by the PartitionKey setter and by Validate when a folder move changes
            // partitions.
            get { return base.PartitionID; }
            set { base.PartitionID = value; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelSynchronizationStatusDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Admin)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.DisableAuditingOfNewObjects | NoAuditDetailAttributeOptions.SuppressReadAndObjectCreatedObjectChanged)]
        [UserInterfaceProperty(ControlType = Controls.ComboBox, QuickSearch = false)]
        public override PanelSynchronizeStatus SynchronizationStatus
        {
            get
            {
                // A missing value reads as NotSynchronized. Of the status values, MonitorState
                // checks only Synchronizing.
                object obj = this["SynchronizationStatus"];
                return obj == null ? PanelSynchronizeStatus.NotSynchronized : (PanelSynchronizeStatus) obj;
            }
            set { this["SynchronizationStatus"] = value; }
        }


        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelTemplateDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [UserInterfaceProperty(ControlType = Controls.CheckBox, QuickSearch = true)]
        public override bool Template
        {
            // A pass-through to base storage, used to attach this class's attributes.
            get { return base.Template; }
            set { base.Template = value; }
        }

        #region Trouble Properties

        [UserSelectable(UserSelectableParams.Admin)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2CommunicationTroubleDescriptionToolTipText")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.DisableAuditingOfNewObjects | NoAuditDetailAttributeOptions.SuppressReadAndObjectCreatedObjectChanged)]
        [UserInterfaceProperty(ControlType = Controls.ComboBox, QuickSearch = false)]
        public override TroubleTypesEnum CommunicationTrouble
        {
            // MonitorState does not read this trouble value; only SystemTrouble affects the
            // computed state.
            get { return base.CommunicationTrouble; }
            set { base.CommunicationTrouble = value; }
        }

        [UserSelectable(UserSelectableParams.Admin)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2SystemTroubleDescriptionToolTipText")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.DisableAuditingOfNewObjects | NoAuditDetailAttributeOptions.SuppressReadAndObjectCreatedObjectChanged)]
        [UserInterfaceProperty(ControlType = Controls.ComboBox, QuickSearch = false)]
        public override TroubleTypesEnum SystemTrouble
        {
            // The only trouble property MonitorState inspects. Its tamper, power, low-voltage and
            // battery values each override the online and synchronizing states.
            get { return base.SystemTrouble; }
            set { base.SystemTrouble = value; }
        }

        [UserSelectable(UserSelectableParams.Admin)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2SensorTroubleDescriptionToolTipText")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.DisableAuditingOfNewObjects | NoAuditDetailAttributeOptions.SuppressReadAndObjectCreatedObjectChanged)]
        [UserInterfaceProperty(ControlType = Controls.ComboBox, QuickSearch = false)]
        public override TroubleTypesEnum SensorTrouble
        {
            // A pass-through; MonitorState does not consult it.
            get { return base.SensorTrouble; }
            set { base.SensorTrouble = value; }
        }

        [UserSelectable(UserSelectableParams.Admin)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2SystemPeripheralTroubleDescriptionToolTipText")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.DisableAuditingOfNewObjects | NoAuditDetailAttributeOptions.SuppressReadAndObjectCreatedObjectChanged)]
        [UserInterfaceProperty(ControlType = Controls.ComboBox, QuickSearch = false)]
        public override TroubleTypesEnum SystemPeripheralTrouble
        {
            // A pass-through; MonitorState does not consult it.
            get { return base.SystemPeripheralTrouble; }
            set { base.SystemPeripheralTrouble = value; }
        }

        #endregion

        #region Required Properties

        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.DisableAuditingOfNewObjects | NoAuditDetailAttributeOptions.SuppressReadAndObjectCreatedObjectChanged)]
        public int ParentObjectID
        {
            // Both accessors go through FolderID, so setting the parent id moves the panel.
            // Validate then sees the change as a FolderID change and runs the partition cascade.
            get { return FolderID; }
            set { FolderID = value; }
        }

        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.DisableAuditingOfNewObjects | NoAuditDetailAttributeOptions.SuppressReadAndObjectCreatedObjectChanged)]
        public Type ParentObjectType
        {
            // The parent type is null when FolderID is -1 or unset (Int32.MinValue). Any other
            // value reports HardwareFolder.
            get { return FolderID == -1 || FolderID == Int32.MinValue ? null : typeof(HardwareFolder); }
            // Assignments are ignored. The parent type is always derived from FolderID by the
            // getter.
            set { /* Do Nothing  */}
        }

        #endregion

        #region Display Only Properties

        [PropertyCacheEnabled("Enabled,OnlineStatus,SystemTrouble,SynchronizationStatus")]
        [MonitorState]
        [UserSelectable(UserSelectableParams.Standard)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelMonitorStateToolTipText")]
        public Itv2PanelMonitorState MonitorState
        {
            get
            {
                // Checks are ranked: disabled, then offline, then specific system troubles, then
                // synchronizing, then online. For example, an enabled, online, synchronizing panel
                // with SystemTrouble HardwarePower shows PowerFail, because the trouble switch
                // comes before the synchronizing test.
                if (!Enabled)
                {
                    return Itv2PanelMonitorState.Disabled;
                }
                // Only an explicit Offline status returns here. Other non-online statuses fall
                // through to the trouble checks first and reach Offline only at the end.
                if (OnlineStatus == OnlineStatusEnum.Offline)
                {
                    return Itv2PanelMonitorState.Offline;
                }
                // Only the four listed trouble values change the result. Any other SystemTrouble
                // value goes on to the synchronizing and online checks.
                switch (SystemTrouble)
                {
                    case TroubleTypesEnum.HardwareTamper:
                        return Itv2PanelMonitorState.PanelTamper;
                    case TroubleTypesEnum.HardwarePower:
                        return Itv2PanelMonitorState.PowerFail;
                    case TroubleTypesEnum.HardwarePowerLowBatteryVoltage:
                        // A low-battery-voltage power trouble is reported as a general
                        // PanelTrouble, separate from the BatteryTrouble case below.
                        return Itv2PanelMonitorState.PanelTrouble;
                    case TroubleTypesEnum.BatteryTrouble:
                        return Itv2PanelMonitorState.BatteryTrouble;
                    default:
                        // Synchronizing outranks Online, so a panel that is online and
                        // synchronizing shows Synchronizing.
                        if (SynchronizationStatus == PanelSynchronizeStatus.Synchronizing )
                        {
                            return Itv2PanelMonitorState.Synchronizing;
                        }
                        if (OnlineStatus == OnlineStatusEnum.Online)
                        {
                            return Itv2PanelMonitorState.Online;
                        }
                        // Any OnlineStatus other than Online or Offline, such as Unknown or
                        // Disabled, is shown here as Offline.
                        return Itv2PanelMonitorState.Offline;
                }
            }
        }

        [UserSelectable(UserSelectableParams.Admin)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLastSynchronizeTimeDescriptionToolTipText")]
        public override DateTime LastSynchronizeTime
        {
            get
            {
                // A missing time reads as DateTime.MinValue, which callers can treat as never
                // synchronized.
                object obj = this["LastSynchronizeTime"];
                return obj == null ? DateTime.MinValue : (DateTime)obj;
            }
            set { this["LastSynchronizeTime"] = value; }
        }

        #endregion

        #region Late to Open Schedule

        [UserSelectable(UserSelectableParams.Standard)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLateToOpenFridayHourDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int LateToOpenFridayHour
        {
            // Every late-to-open hour, minute and control property in this region delegates to
            // base storage unchanged. This class adds only attributes and applies no range check
            // to the hour or minute values.
            get { return base.LateToOpenFridayHour; }
            set { base.LateToOpenFridayHour = value; }
        }

        [UserSelectable(UserSelectableParams.Standard)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLateToOpenFridayMinuteDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int LateToOpenFridayMinute
        {
            get { return base.LateToOpenFridayMinute; }
            set { base.LateToOpenFridayMinute = value; }
        }

        [UserSelectable(UserSelectableParams.Standard)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLateToOpenControlDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override bool LateToOpenControl
        {
            // A pass-through flag stored by the base class, like the schedule values around it.
            get { return base.LateToOpenControl; }
            set { base.LateToOpenControl = value; }
        }

        [UserSelectable(UserSelectableParams.Standard)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLateToOpenMondayHourDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int LateToOpenMondayHour
        {
            get { return base.LateToOpenMondayHour; }
            set { base.LateToOpenMondayHour = value; }
        }

        [UserSelectable(UserSelectableParams.Standard)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLateToOpenMondayMinuteDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int LateToOpenMondayMinute
        {
            get { return base.LateToOpenMondayMinute; }
            set { base.LateToOpenMondayMinute = value; }
        }

        [UserSelectable(UserSelectableParams.Standard)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLateToOpenSaturdayHourDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int LateToOpenSaturdayHour
        {
            get { return base.LateToOpenSaturdayHour; }
            set { base.LateToOpenSaturdayHour = value; }
        }

        [UserSelectable(UserSelectableParams.Standard)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLateToOpenSaturdayMinuteDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int LateToOpenSaturdayMinute
        {
            get { return base.LateToOpenSaturdayMinute; }
            set { base.LateToOpenSaturdayMinute = value; }
        }

        [UserSelectable(UserSelectableParams.Standard)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLateToOpenSundayHourDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int LateToOpenSundayHour
        {
            get { return base.LateToOpenSundayHour; }
            set { base.LateToOpenSundayHour = value; }
        }

        [UserSelectable(UserSelectableParams.Standard)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLateToOpenSundayMinuteDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int LateToOpenSundayMinute
        {
            get { return base.LateToOpenSundayMinute; }
            set { base.LateToOpenSundayMinute = value; }
        }

        [UserSelectable(UserSelectableParams.Standard)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLateToOpenThursdayHourDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int LateToOpenThursdayHour
        {
            get { return base.LateToOpenThursdayHour; }
            set { base.LateToOpenThursdayHour = value; }
        }

        [UserSelectable(UserSelectableParams.Standard)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLateToOpenThursdayMinuteDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int LateToOpenThursdayMinute
        {
            get { return base.LateToOpenThursdayMinute; }
            set { base.LateToOpenThursdayMinute = value; }
        }

        [UserSelectable(UserSelectableParams.Standard)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLateToOpenTuesdayHourDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int LateToOpenTuesdayHour
        {
            get { return base.LateToOpenTuesdayHour; }
            set { base.LateToOpenTuesdayHour = value; }
        }

        [UserSelectable(UserSelectableParams.Standard)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLateToOpenTuesdayMinuteDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int LateToOpenTuesdayMinute
        {
            get { return base.LateToOpenTuesdayMinute; }
            set { base.LateToOpenTuesdayMinute = value; }
        }

        [UserSelectable(UserSelectableParams.Standard)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLateToOpenWednesdayHourDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int LateToOpenWednesdayHour
        {
            get { return base.LateToOpenWednesdayHour; }
            set { base.LateToOpenWednesdayHour = value; }
        }

        [UserSelectable(UserSelectableParams.Standard)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLateToOpenWednesdayMinuteDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override int LateToOpenWednesdayMinute
        {
            get { return base.LateToOpenWednesdayMinute; }
            set { base.LateToOpenWednesdayMinute = value; }
        }

        #endregion

        #region Import

        [UserSelectable(UserSelectableParams.Admin)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelImportToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override ImportStatusEnum ImportStatus
        {
            // A pass-through; the import state is kept by the base class.
            get { return base.ImportStatus; }
            set { base.ImportStatus = value; }
        }

        #endregion

        #region Encryption

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelLocalEncryptionkeyDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Encrypt)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override string LocalEncryptionKey
        {
            get
            {
                // Uses the same encrypted storage as InstallerCode: ciphertext in the bag,
                // decrypted on each read, with string.Empty when missing.
                object obj = this["LocalEncryptionKey"];
                return obj == null ? string.Empty : EncryptDecryptEngine.Decrypt(obj.ToString(), true);
            }
            set { this["LocalEncryptionKey"] = EncryptDecryptEngine.Encrypt(value, true); }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelRemoteEncryptionkeyDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Standard)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Encrypt)]
        [UserInterfaceProperty(ControlType = Controls.TextBox, QuickSearch = false)]
        public override string RemoteEncryptionKey
        {
            get
            {
                // Stored the same way as LocalEncryptionKey, so reading it always returns
                // decrypted text or an empty string.
                object obj = this["RemoteEncryptionKey"];
                return obj == null ? string.Empty : EncryptDecryptEngine.Decrypt(obj.ToString(), true);
            }
            set { this["RemoteEncryptionKey"] = EncryptDecryptEngine.Encrypt(value, true); }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelInstallerCodeDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Admin)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.DisableAuditingOfNewObjects | NoAuditDetailAttributeOptions.SuppressReadAndObjectCreatedObjectChanged)]
        [UserInterfaceProperty(ControlType = Controls.CheckBox, QuickSearch = false)]
        public override bool EncryptionEnabled
        {
            get
            {
                // A missing flag reads as false.
                object obj = this["EncryptionEnabled"];
                return obj != null ? (bool) obj : false;
            }
            set { this["EncryptionEnabled"] = value; }
        }

        #endregion

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelTimeZoneToolTipText")]
        [UserInterfaceProperty(ControlType = Controls.SelectionControl, QuickSearch = false)]
        public override int TimeZone
        {
            get
            {
                // A missing time zone reads as Int32.MinValue, which TimeZoneName turns into key
                // value 0.
                object obj = this["TimeZone"];
                return obj == null ? Int32.MinValue : (int) obj;
            }
            set { this["TimeZone"] = value; }
        }

        [UserSelectable(UserSelectableParams.Admin)]
        [UserInterfaceProperty(ControlType = Controls.SelectionControl, QuickSearch = false)]
        [PropertyCacheEnabled("TimeZone")]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelTimeZoneToolTipText")]
        public ObjectKey TimeZoneName
        {
            // Only the Int32.MinValue sentinel becomes 0; any other value, including negatives,
            // passes through. So an unset zone gives (CoreTimeZone, 0), and TimeZone 12 gives
            // (CoreTimeZone, 12).
            get { return new ObjectKey(typeof(CoreTimeZone), Int32.MinValue == TimeZone ? 0 : TimeZone); }
            // Unlike the PartitionKey setter, this one has no fallback. The key must be non-null
            // and carry a boxed int as its first value.
            set { TimeZone = (int)value.Values[0]; }
        }

        [ToolTipText(typeof(Itv2CCurePanel), "Itv2PanelEnablePanelEventBufferDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Admin)]
        [UserInterfaceProperty(ControlType = Controls.CheckBox, QuickSearch = false)]
        public override bool EnablePanelEventBuffer
        {
            // A pass-through to base storage.
            get { return base.EnablePanelEventBuffer; }
            set { base.EnablePanelEventBuffer = value; }
        }

        [UserInterfaceProperty(ControlType = Controls.CheckBox, QuickSearch = false)]
        [ToolTipText(typeof(Cluster), "ClusterMaintenanceModeToolTipText")]
        [UserSelectable(UserSelectableParams.Admin)]
        public override bool MaintenanceMode
        {
            get
            {
                // A missing flag reads as false. The class-level key tag attribute names this
                // property, and CopyTo copies it.
                object obj = this["MaintenanceMode"];
                return obj != null ? (bool)obj : false;
            }
            set { this["MaintenanceMode"] = value; }
        }

        #endregion properties

        ///<summary>
        /// Used to show the String version of the object
        ///</summary>
        /// <returns>
        /// returns the name of the object.
        /// </returns>
        public override string ToString()
        {
            // Returns Name, which is "" rather than null when unset.
            return Name;
        }

        /// <summary>
        /// Called when CrossFire Client wants to copy this object
        /// </summary>
        /// <remarks>
        /// Called When a copy of this object is needed by the CrossFire Client UI.
        /// Only properties with simple data types are copied.
        /// </remarks>
        public override void CopyTo(IDataServiceObject newObject)
        {
            //new client or server object
            Itv2CCurePanel copiedObject = newObject as Itv2CCurePanel;

            // When the target is not this panel type, the `as` cast yields null and nothing is
            // copied, without an exception. Only Description, ProtocolType, the two codes,
            // MaintenanceMode and the state images are carried over, so Name, account number,
            // folder, limits and encryption keys are not copied.
            if (copiedObject != null)
            {
                //copy values from this to copiedObject
                copiedObject.Description = Description;
                copiedObject.ProtocolType = ProtocolType;
                // Copying through the properties decrypts the value from this panel and
                // re-encrypts it into the copy, so the two panels never share raw ciphertext.
                copiedObject.AccessCode = AccessCode;
                copiedObject.InstallerCode = InstallerCode;
                copiedObject.MaintenanceMode = MaintenanceMode;
                ObjectUtils.CopyStateImages(this, copiedObject);
            }
        }

        #region DataServiceObject overrides

        /// <summary>
        /// Overriden when the object is about to be deleted
        /// </summary>
        protected override void Delete()
        {
            // Linked records are removed in a fixed order before base.Delete runs: partition-zone
            // links, partition-user mappings, panel-zone mappings, keypads, and then intrusion
            // users. Every query filters DeviceID by this panel's ObjectID.
            object[] pars = new object[] { ObjectID };

            // When the result is not a DataServiceCollection, the `as` cast gives null and that
            // link type is skipped, not treated as an error.
            DataServiceCollection partitionZoneCol = ClientServerConnection.Instance.FindCollection(typeof(PartitionZoneLink), "DeviceID = ?", pars) as DataServiceCollection;

            if (partitionZoneCol != null)
            {
                foreach (DataServiceObject link in partitionZoneCol)
                {
                    // Each link is deleted on its own by its ObjectKey, one server call per
                    // record.
                    ClientServerConnection.Instance.DeleteObject(link.ObjectKey);
                }
            }

            // The same ObjectID filter, this time for partition-user mappings.
            object[] sites = new object[] { ObjectID };

            DataServiceCollection links = ClientServerConnection.Instance.FindCollection(typeof(PartitionUserMapping), "DeviceID = ?", sites) as DataServiceCollection;

            if (links != null)
            {
                foreach (DataServiceObject dsobj in links)
                {
                    ClientServerConnection.Instance.DeleteObject(dsobj.ObjectKey);
                }
            }

            // This one-element array is reused for the mapping, keypad and user queries, since all
            // three filter on the same DeviceID.
            object[] getPanelZone = new object[] { ObjectID };
            DataServiceCollection panelZoneMapCol = ClientServerConnection.Instance.FindCollection(typeof(Itv2PanelZoneMapping), "DeviceID = ?", getPanelZone) as DataServiceCollection;

            if (panelZoneMapCol != null && panelZoneMapCol.Count > 0)
            {
                foreach (DataServiceObject dsobj in panelZoneMapCol)
                {
                    ClientServerConnection.Instance.DeleteObject(dsobj.ObjectKey);
                }
            }

            // Keypads are found with the same DeviceID filter and deleted one by one, like the
            // mappings above.
            DataServiceCollection panelKeypad = ClientServerConnection.Instance.FindCollection(typeof(Itv2CCureKeypad), "DeviceID = ?", getPanelZone) as DataServiceCollection;

            if (panelKeypad != null && panelKeypad.Count > 0)
            {
                foreach (DataServiceObject dsobj in panelKeypad)
                {
                    ClientServerConnection.Instance.DeleteObject(dsobj.ObjectKey);
                }
            }

            DataServiceCollection uses = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionUsers), "DeviceID = ?", getPanelZone) as DataServiceCollection;

            if (uses != null && uses.Count > 0)
            {
                // Users are deleted in one batch by collecting each record's
                // ObjectKey.ObjectIdentifier into an array. The Count > 0 guard keeps an empty
                // array from being sent.
                ClientServerConnection.Instance.DeleteObjectsById((from x in uses select x.ObjectKey.ObjectIdentifier).ToArray());
            }

            // The panel record itself is deleted last, after all the dependent records are gone.
            base.Delete();
        }

        /// <summary>
        /// Changes occurred to the object so lets do some local validation - o flashy UI here to tell the users about it...
        ///   OnlineStatus - if the panel is disabled set the OnlineStatus to Disabled, if it is re-enabled set it to Offline
        /// </summary>
        protected override void Validate(IDataServiceObject currentOperator)
        {
            try
            {
                // A new panel is checked for a duplicate account number first, and that check can
                // throw before any folder default is applied. Changed panels are handled in the
                // else-branch instead.
                if (State == ObjectState.New)
                {
                    //verify that the Itv2CCurePanel.PanelAccountNumber is unique
                    ValidatePanelAccountNumber();

                    //If FolderID was left uninitialized then we set it to the Id for the root folder
                    if (FolderID <= 0)
                    {
                        //query for root folder
                        var rootFolderColl = ClientServerConnection.Instance.FindCollection(typeof(HardwareFolder), null, null) as IDataServiceCollection;

                        // When no folder comes back, or the first item is not a HardwareFolder,
                        // FolderID keeps its unset value, such as Int32.MinValue.
                        if (rootFolderColl != null && rootFolderColl.Count > 0)
                        {
                            var rootFolder = rootFolderColl[0] as HardwareFolder;

                            if (rootFolder != null)
                            {
                                FolderID = rootFolder.ObjectID;
                            }
                        }
                    }
                }
                else if (State == ObjectState.Changed)
                {
                    // For an existing panel, uniqueness is checked again only when the account
                    // number itself is among the changed properties.
                    if (ChangedPropertyDictionary.ContainsKey("PanelAccountNumber"))
                    {
                        //verify that the Itv2CCurePanel.PanelAccountNumber is unique
                        ValidatePanelAccountNumber();
                    }
                    // Enabling moves a Disabled panel to Offline but leaves any other status
                    // unchanged, while disabling always forces Disabled. For example, true to
                    // false while Online gives Disabled, and false to true while Disabled gives
                    // Offline.
                    if (ChangedPropertyDictionary.ContainsKey("Enabled"))
                    {
                        //check the Enabled flag
                        if ((bool)ChangedPropertyDictionary["Enabled"].NewValue && OnlineStatus == OnlineStatusEnum.Disabled)
                        {
                            OnlineStatus = OnlineStatusEnum.Offline;
                        }
                        else if (!(bool)ChangedPropertyDictionary["Enabled"].NewValue)
                        {
                            OnlineStatus = OnlineStatusEnum.Disabled;
                        }
                    }
                    // A folder move matters only when the old and new folders belong to different
                    // partitions. A move within one partition changes FolderID and nothing else.
                    if(ChangedPropertyDictionary.ContainsKey("FolderID")){
                        // Check for pannel Moved to different Partition
                        int oldFolderID = (int)ChangedPropertyDictionary["FolderID"].OldValue;


                        int oldPartitionId = 0;
                        int newPartitionId = 0;

                        object[] getOldFolder = new object[] { oldFolderID };
                        HardwareFolder oldFolder = ClientServerConnection.Instance.FindObject(typeof(HardwareFolder), "ObjectID = ?", getOldFolder, false) as HardwareFolder;

                        // A missing folder raises a data-validation exception, which the catch
                        // below rethrows to the caller.
                        if (oldFolder == null)
                        {
                            throw new DataServiceException("HardwareFolderNotFound", typeof(HardwareFolder))
                            {
                                ReasonCode = DataServiceLayerExceptionCode.DataValidationException
                            };
                        }

                        if (oldFolder != null)
                        {
                            oldPartitionId = oldFolder.PartitionID;
                        }

                        object[] getNewFolder = new object[] { FolderID };
                        HardwareFolder newFolder = ClientServerConnection.Instance.FindObject(typeof(HardwareFolder), "ObjectID = ?", getNewFolder, false) as HardwareFolder;

                        // The new folder is looked up the same way, and a missing folder is
                        // handled the same way.
                        if (newFolder == null)
                        {
                            throw new DataServiceException("HardwareFolderNotFound", typeof(HardwareFolder))
                            {
                                ReasonCode = DataServiceLayerExceptionCode.DataValidationException
                            };
                        }

                        if (newFolder != null)
                        {
                            newPartitionId = newFolder.PartitionID;
                        }

                        // The privilege check runs before any PartitionID is written, so a refusal
                        // leaves the panel and its children unchanged.
                        if (oldPartitionId != newPartitionId)
                        {
                            ValidateChangePartition(currentOperator, oldPartitionId, newPartitionId);
                            PartitionID = newPartitionId;

                            // Child partitions are found by DeviceGUID and merged into Container,
                            // and the Contains check keeps objects that are already loaded from
                            // being added twice.
                            object[] getPartition = new object[] { GUID };
                            var partitions = ClientServerConnection.Instance.FindCollection(typeof(Itv2CCurePartition), "DeviceGUID = ?", getPartition) as IDataServiceCollection;
                            if (partitions != null)
                            {
                                for (int i = 0; i < partitions.Count; i++)
                                {
                                    var dataObject = partitions[i];
                                    if (!Container.Contains(dataObject))
                                    {
                                        Container.Add(dataObject);
                                    }
                                }
                                // The query collection is disposed only after its objects have
                                // been copied into Container.
                                partitions.Dispose();
                            }

                            // This pass scans the whole Container, including actions, users and
                            // mappings added by Initialize, but updates only partition objects.
                            // Each one gets the new PartitionID and then runs its own
                            // ValidateAndChangePartition with both the old and new ids.
                            for (int i = 0; i < Container.Count; i++)
                            {
                                var dataObject = Container[i] as DataServiceObject;
                                if (dataObject != null)
                                {
                                    if (dataObject is Itv2CCurePartition)
                                    {
                                        (dataObject as Itv2CCurePartition).PartitionID = newPartitionId;

                                        (dataObject as Itv2CCurePartition).ValidateAndChangePartition(currentOperator, oldPartitionId, newPartitionId);
                                    }
                                }
                            }

                            // Zones use the same merge-then-update pattern, again selected by this
                            // panel's GUID.
                            object[] getZone = new object[] { GUID };
                            var zones = ClientServerConnection.Instance.FindCollection(typeof(Itv2CCureZone), "DeviceGUID = ?", getZone) as IDataServiceCollection;
                            if (zones != null)
                            {
                                for (int i = 0; i < zones.Count; i++)
                                {
                                    var dataObject = zones[i];
                                    if (!Container.Contains(dataObject))
                                    {
                                        Container.Add(dataObject);
                                    }
                                }
                                zones.Dispose();
                            }

                            // The whole Container is scanned again, and only zones are updated,
                            // with their PartitionID written through the CoreEdgeDevice type.
                            for (int i = 0; i < Container.Count; i++)
                            {
                                var dataObject = Container[i] as DataServiceObject;
                                if (dataObject != null)
                                {
                                    if (dataObject is Itv2CCureZone)
                                    {
                                        ((dataObject as Itv2CCureZone) as CoreEdgeDevice).PartitionID = newPartitionId;

                                        (dataObject as Itv2CCureZone).ValidateAndChangePartition(currentOperator, oldPartitionId, newPartitionId);
                                    }
                                }
                            }

                            // Outputs follow the same DeviceGUID merge-then-update steps as
                            // partitions and zones.
                            object[] getOutput = new object[] { GUID };
                            var outputs = ClientServerConnection.Instance.FindCollection(typeof(Itv2CCureOutput), "DeviceGUID = ?", getOutput) as IDataServiceCollection;
                            if (outputs != null)
                            {
                                for (int i = 0; i < outputs.Count; i++)
                                {
                                    var dataObject = outputs[i];
                                    if (!Container.Contains(dataObject))
                                    {
                                        Container.Add(dataObject);
                                    }
                                }
                                outputs.Dispose();
                            }

                            for (int i = 0; i < Container.Count; i++)
                            {
                                var dataObject = Container[i] as DataServiceObject;
                                if (dataObject != null)
                                {
                                    if (dataObject is Itv2CCureOutput)
                                    {
                                        ((dataObject as Itv2CCureOutput) as CoreEdgeDevice).PartitionID = newPartitionId;

                                        (dataObject as Itv2CCureOutput).ValidateAndChangePartition(currentOperator, oldPartitionId, newPartitionId);
                                    }
                                }
                            }

                            // Virtual zones are the fourth child type gathered by DeviceGUID and
                            // moved to the new partition.
                            object[] getVZone = new object[] { GUID };
                            var VZones = ClientServerConnection.Instance.FindCollection(typeof(Itv2CCureVirtualZone), "DeviceGUID = ?", getVZone) as IDataServiceCollection;
                            if (VZones != null)
                            {
                                for (int i = 0; i < VZones.Count; i++)
                                {
                                    var dataObject = VZones[i];
                                    if (!Container.Contains(dataObject))
                                    {
                                        Container.Add(dataObject);
                                    }
                                }
                                VZones.Dispose();
                            }

                            for (int i = 0; i < Container.Count; i++)
                            {
                                var dataObject = Container[i] as DataServiceObject;
                                if (dataObject != null)
                                {
                                    if (dataObject is Itv2CCureVirtualZone)
                                    {
                                        (dataObject as Itv2CCureVirtualZone).PartitionID = newPartitionId;

                                        (dataObject as Itv2CCureVirtualZone).ValidateAndChangePartition(currentOperator, oldPartitionId, newPartitionId);
                                    }
                                }
                            }

                            // Users are the one child type found by DeviceID, using ObjectID
                            // rather than GUID.
                            object[] getUser = new object[] { ObjectID };
                            var users = ClientServerConnection.Instance.FindCollection(typeof(Itv2CCureUser), "DeviceID = ?", getUser) as IDataServiceCollection;
                            if (users != null)
                            {
                                for (int i = 0; i < users.Count; i++)
                                {
                                    var dataObject = users[i];
                                    if (!Container.Contains(dataObject))
                                    {
                                        Container.Add(dataObject);
                                    }
                                }
                                users.Dispose();
                            }

                            // This final pass updates the users. By now Container holds every
                            // child type, and each pass has touched only its own type.
                            for (int i = 0; i < Container.Count; i++)
                            {
                                var dataObject = Container[i] as DataServiceObject;
                                if (dataObject != null)
                                {
                                    if (dataObject is Itv2CCureUser)
                                    {
                                        ((dataObject as Itv2CCureUser) as CoreEdgeDevice).PartitionID = newPartitionId;

                                        (dataObject as Itv2CCureUser).ValidateAndChangePartition(currentOperator, oldPartitionId, newPartitionId);
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Data-validation failures are rethrown at once, so they reach the caller and can
                // block the save. Any other exception is written to the event log. It is also
                // rethrown when the panel's folder changed, so a partly moved panel is not saved.
                DataServiceException dataServiceException = exception as DataServiceException;
                // This reason code is raised by the folder lookups, ValidateChangePartition and
                // ValidatePanelAccountNumber, so all of those failures reach the caller unchanged.
                if (dataServiceException != null && dataServiceException.ReasonCode == DataServiceLayerExceptionCode.DataValidationException)
                {
                    throw;
                }
                // The log entry records only the exception message, not the stack trace or type.
                string message = String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", exception.Message);
                // A non-validation failure is logged under this source name. Unless the folder
                // changed, validation then returns normally, with no error shown to the caller.
                EventLog.WriteEntry("ITV2 CCure Panel Object", message);
                if (State == ObjectState.Changed && ChangedPropertyDictionary.ContainsKey("FolderID"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Validate if the panel is going to belong to a site that the operator increases their privilege
        /// Before assigning a panel to a folder within a new site, verify that the operator currently logged into CrossFire has sufficient privileges to edit at the new site.
        /// </summary>
        /// <param name="currentOperator">Current User</param>
        ///  <param name="oldPartitionId">Old Partition Id</param>
        ///    <param name="newPartitionId">New Partition Id</param>
        public void ValidateChangePartition(IDataServiceObject currentOperator, int oldPartitionId, int newPartitionId)
        {
            // A null operator skips the privilege check entirely, and the move is allowed.
            if (currentOperator != null)
            {
                // Edit rights are required for the panel, partition, zone and output types, all
                // checked against the new partition and combined with AND, so one refusal blocks
                // the move. The old partition id is not consulted, and virtual zones and users are
                // not among the checked types.
                bool operatorCanEdit = (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(Itv2CCurePanel).ToString(), newPartitionId);
                // This holds the class name as the argument for the exception message below.
                object[] parameters = new object[] { ClassType.Name };
                operatorCanEdit &= (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(Itv2CCurePartition).ToString(), newPartitionId);
                operatorCanEdit &= (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(Itv2CCureZone).ToString(), newPartitionId);
                operatorCanEdit &= (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(Itv2CCureOutput).ToString(), newPartitionId);

                if (!operatorCanEdit)
                {
                    // Raised with the data-validation reason code so that Validate's catch
                    // rethrows it rather than only logging it.
                    throw new DataServiceException("NoPrivToChangeToPartition", ClassType, parameters)
                    {
                        ReasonCode = DataServiceLayerExceptionCode.DataValidationException
                    };
                }
            }
        }

        // The extra audit handling applies only to field-level audits of object-changed messages
        // when both args and auditProperties are present. Every call still ends in the base
        // implementation.
        protected override object[] ObjectAuditInfo(string messageType, PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
        {
            if (enableFieldAudit)
            {
                if (messageType.Equals(Messages.ObjectChangedLogMessageType))
                {
                    if (args != null)
                    {
                        if (auditProperties != null)
                        { 
                            // Hashtable.Add throws on a duplicate key, so the Contains check lets
                            // this method run many times on the same table.
                            if (!auditProperties.Contains("Itv2ConnectionType"))
                            {
                                auditProperties.Add("Itv2ConnectionType", 0);
                            }
                            // ID values in args are converted to display names, and args is passed
                            // by reference, so the base call receives whatever array this
                            // conversion leaves behind.
                            LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
                        }
                    }
                }
            }

            return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
        }

        /// <summary>
        /// Initialize the data
        /// </summary>
        protected override void Initialize(bool loadContainer)
        {
            try
            {
                // A new panel starts as Offline. Existing panels load their related objects only
                // when the caller asks for the Container.
                if (State == LanneDex.CrossFire.Common.DataServiceLayer.ObjectState.New)
                {
                    OnlineStatus = OnlineStatusEnum.Offline;
                }
                else if (loadContainer)
                {
                    // Actions are matched by this object's first key value, unboxed as int,
                    // together with the full name of its class type.
                    object[] getAction = new object[] { (int)ObjectKey.Values[0], ObjectKey.ClassType.FullName };
                    IDataServiceCollection actionCollection = ClientServerConnection.Instance.FindCollection(typeof(ActionItem), "SourceID = ? and SourceType = ?", getAction) as IDataServiceCollection;
                    if (actionCollection != null)
                    {
                        foreach (DataServiceObject action in actionCollection)
                        {
                            Container.Add(action);
                        }
                        // The action query collection is disposed once its objects have been
                        // copied into Container.
                        actionCollection.Dispose();
                    }

                    //load Itv2IntrusionUsers
                    object[] getUsers = new object[] { ObjectID };
                    // Intrusion users are matched by DeviceID, the same filter that Delete uses
                    // for them.
                    DataServiceCollection usersCollection = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionUsers), "DeviceID = ?", getUsers) as DataServiceCollection;
                    if (usersCollection != null)
                    {
                        foreach (DataServiceObject obj in usersCollection)
                        {
                            Container.Add(obj);
                        }
                    }


                    object[] getMaps = new object[] { ObjectID };
                    // Panel-zone mappings are loaded here by PanelID, while Delete finds this type
                    // by DeviceID.
                    DataServiceCollection panelZoneMapCol = ClientServerConnection.Instance.FindCollection(typeof(Itv2PanelZoneMapping), "PanelID = ?", getMaps) as DataServiceCollection;
                    if (panelZoneMapCol != null)
                    {
                        foreach (DataServiceObject obj in panelZoneMapCol)
                        {
                            Container.Add(obj);
                        }
                    }
                }
            }
            catch (DataServiceException dataServiceException)
            {
                // Failures are logged under this source name and then swallowed, so Initialize
                // never throws, and Container may be only partly filled.
                EventLog.WriteEntry("C-Cure Panel Object", dataServiceException.Message);
            }
            catch (Exception exception)
            {
                // Non-data-service exceptions are handled the same way: logged and not rethrown.
                EventLog.WriteEntry("C-Cure Panel Object", exception.Message);
            }
        }

        /// <summary>
        /// Validate The Panel Account Number
        /// </summary>
        /// <remarks>
        /// Implements logic to validate the account number is unique to the new object before Adding
        /// </remarks>
        private void ValidatePanelAccountNumber()
        {
            // The query filters only on the account number and does not exclude this panel's own
            // ObjectID, so any stored panel with that number counts as a clash.
            object[] getPanels = new object[] { PanelAccountNumber };
            var dataServiceCollection = ClientServerConnection.Instance.FindCollection(typeof(Itv2CCurePanel), "PanelAccountNumber = ?", getPanels) as IDataServiceCollection;

            // A null or non-collection result is treated as no match, and the check passes.
            if (dataServiceCollection != null)
            {
                //try to find the Panel Number in the collection
                if (dataServiceCollection.Count > 0)
                {
                    //someone already has this number!
                    throw new DataServiceException("PanelAccountNumberNotUnique", typeof(Itv2CCurePanel))
                    { ReasonCode = DataServiceLayerExceptionCode.DataValidationException };
                }
            }
        }

        public string TypeDescription
        {
            // A fixed label that does not depend on any stored property.
            get { return "ITV2 Panel"; }
        }
        #endregion

        #region IAlarmFilterSupported Members
        IEnumerable<SupportedAlarm> IAlarmFilterSupported.GetAllSupportedAlarms()
        {
            // An explicit interface implementation, so it is reachable only through an
            // IAlarmFilterSupported reference, and it forwards to the base class's list unchanged.
            return base.GetAllSupportedAlarms();
        }
        #endregion
    }
}
