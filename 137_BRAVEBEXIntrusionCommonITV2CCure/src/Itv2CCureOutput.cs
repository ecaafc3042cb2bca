/*
 * Defines a persisted output record for an intrusion panel. It is built on a base output class
 * whose values live in a name-keyed property bag, read and written through the object's indexer.
 * Most properties only forward to the base or to the bag and turn a missing value into a default,
 * so their main effect here is the UI, audit and cache attributes attached to them. Two key-typed
 * properties, PartitionKey and PanelName, wrap the integer PartitionID and DeviceID fields, and
 * MonitorState is computed from Enabled and ActiveStatus. On save, Validate takes the panel ID
 * from an owning panel aggregate, checks that the panel exists for new records, and blocks type
 * changes on output 0 before the base validation runs. Initialize loads the action items whose
 * source is this output into the container, and ValidateAndChangePartition rewrites their
 * partition IDs.
 */
using System;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Globalization;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using System.Runtime.Serialization;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.NextGen.Common.SecurityObjects;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{

    /// <summary>
    /// The lookup attributes pair each key property with the ID field it wraps: the Partition
    /// lookup names PartitionKey with PartitionID, and the panel lookup names PanelName with
    /// DeviceID, matching the getters and setters below. MaintenanceMode is listed as the key tag
    /// property.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects")]
    [UserSelectable]
    [ClassDescription(typeof(Itv2CCureOutput), "Itv2CCureOutputDescription")]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [LookUpID(typeof(Itv2CCurePanel), "PanelName", "DeviceID", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionOutput")]
    [ObjectKeyTagProperties(new string[] { "MaintenanceMode" })]
    public class Itv2CCureOutput : Itv2IntrusionOutput, IHardwareObject
    {
        // The cache attribute names PartitionID, the only field this property reads and writes, so
        // the key follows that field and holds no value of its own.
        [PropertyCacheEnabled("PartitionID")]
        [UserSelectable(UserSelectableParams.Edit)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2CCureOutputToolTipText")]
        public ObjectKey PartitionKey
        {
            get
            {
                // Any PartitionID below 1 yields a key with value 0; for example PartitionID 0 or
                // -1 gives (Partition, 0), while 4 gives (Partition, 4).
                if (this.PartitionID < 1)
                    return new ObjectKey(typeof(Partition), 0);
                else
                    return new ObjectKey(typeof(Partition), this.PartitionID);

            }
            set
            {
                // A null key, a null Values array or a null first value all set PartitionID to 1,
                // so reading back after clearing gives key 1. Otherwise the first value is unboxed
                // to int. The short-circuit order matters, because indexing Values when it is null
                // would throw. A boxed value of any other type throws InvalidCastException on the
                // cast.
                if ((value == null) || (value.Values == null) || (value.Values[0] == null))
                    this.PartitionID = 1;
                else
                    this.PartitionID = (int)value.Values[0];
            }
        }

        // Returns Name, which never yields null because the Name getter maps a missing value to an
        // empty string.
        public override String ToString()
        {
            return this.Name;
        }

        [UserSelectable]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputNameDescriptionToolTipText")]
        public override String Name
        {
            get
            {
                // Name is kept in the property bag under the key "Name". A missing entry reads as
                // an empty string, and a stored value that is not a string throws on the cast.
                Object value = this["Name"];
                if (value == null)
                    return "";
                return (String)value;
            }
            set
            {
                this["Name"] = value;
            }
        }

        [UserSelectable]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputDescriptionToolTipText")]
        public override String Description
        {
            get
            {
                // Uses the same bag pattern as Name, so a missing Description reads as an empty
                // string.
                Object value = this["Description"];
                if (value == null)
                    return "";
                return (String)value;
            }
            set
            {
                this["Description"] = value;
            }
        }

        [UserSelectable]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputEnabledDescriptionToolTipText")]
        public override Boolean Enabled
        {
            get
            {
                // A missing Enabled entry reads as false, which in turn makes MonitorState report
                // Disabled.
                Object value = this["Enabled"];
                if (value == null)
                    return false;
                return (Boolean)value;
            }
            set
            {
                this["Enabled"] = value;
            }
        }

        // The getter and setter only forward to the base, as do the other overrides whose bodies
        // call base, so what they add is the attribute set. ActiveStatus is editable but excluded
        // from audit detail for both viewing and changes.
        [UserSelectable(UserSelectableParams.Edit)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.View | NoAuditDetailAttributeOptions.Change)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputActiveStatusDescriptionToolTipText")]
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

        // Altitude is view-only in the UI, while its value is still stored by the base.
        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputAltitudeDescriptionToolTipText")]
        public override String Altitude
        {
            get
            {
                return base.Altitude;
            }
            set
            {
                base.Altitude = value;
            }
        }

        // Communication status is view-only and, like ActiveStatus, is left out of audit detail
        // for both viewing and changes.
        [UserSelectable(UserSelectableParams.View)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.View | NoAuditDetailAttributeOptions.Change)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputCommunicationStatusDescriptionToolTipText")]
        public override CommunicationStateEnum CommunicationStatus
        {
            get
            {
                return base.CommunicationStatus;
            }
            set
            {
                base.CommunicationStatus = value;
            }
        }

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputDeviceGUIDDescriptionToolTipText")]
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

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputGUIDDescriptionToolTipText")]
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

        // ObjectID has only a getter, so this type offers no way to set the ID through this
        // property.
        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputObjectIDDescriptionToolTipText")]
        public override Int32 ObjectID
        {
            get
            {
                return base.ObjectID;
            }
        }

        [UserSelectable]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputOutputTypeDescriptionToolTipText")]
        public override ITV2OutputTypeEnum ITV2OutputType
        {
            get
            {
                // A missing type entry reads as the enum's default, the member whose underlying
                // number is 0.
                Object value = this["ITV2OutputType"];
                if (value == null)
                    return default(ITV2OutputTypeEnum);
                return (ITV2OutputTypeEnum)value;
            }
            set
            {
                this["ITV2OutputType"] = value;
            }
        }

        // PartitionID is view-only in the UI; users change the partition through the editable
        // PartitionKey, whose setter writes here.
        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputPartitionIDDescriptionToolTipText")]
        public override Int32 PartitionID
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

        // OutputNumber is editable, but output number 0 has its type locked by MainBellCheck
        // during validation.
        [UserSelectable(UserSelectableParams.Edit)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputOutputNumberDescriptionToolTipText")]
        public override Int32 OutputNumber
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

        // ParentObjectID is a second name for DeviceID: reading or writing it reads or writes
        // DeviceID directly, and the cache attribute names DeviceID accordingly.
        [PropertyCacheEnabled("DeviceID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.View | NoAuditDetailAttributeOptions.Change)]
        public Int32 ParentObjectID
        {
            get
            {
                return DeviceID;
            }
            set
            {
                DeviceID = value;
            }
        }

        [PropertyCacheEnabled("DeviceID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.View | NoAuditDetailAttributeOptions.Change)]
        public Type ParentObjectType
        {
            get
            {
                // DeviceID -1 reports no parent type. Any other value, including 0 or
                // Int32.MinValue, reports the panel class.
                if (this.DeviceID == -1)
                    return null;
                return typeof(Itv2CCurePanel);
            }
            // The setter discards the value, since the parent type is computed from DeviceID
            // alone.
            set { }
        }

        // The sixteen option flags from here on are all view-only forwards to the base; only their
        // tooltip keys differ.
        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputIsFireAlarmDescriptionToolTipText")]
        public override bool IsOption1
        {
            get
            {
                return base.IsOption1;
            }
            set
            {
                base.IsOption1 = value;
            }
        }

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputIsCOAlarmDescriptionToolTipText")]
        public override bool IsOption2
        {
            get
            {
                return base.IsOption2;
            }
            set
            {
                base.IsOption2 = value;
            }
        }

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputIsBurglaryAlarmDescriptionToolTipText")]
        public override bool IsOption3
        {
            get
            {
                return base.IsOption3;
            }
            set
            {
                base.IsOption3 = value;
            }
        }

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputIsFloodAlarmDescriptionToolTipText")]
        public override bool IsOption4
        {
            get
            {
                return base.IsOption4;
            }
            set
            {
                base.IsOption4 = value;
            }
        }

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputIsBellSquawksDescriptionToolTipText")]
        public override bool IsOption5
        {
            get
            {
                return base.IsOption5;
            }
            set
            {
                base.IsOption5 = value;
            }
        }

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputIsTrueOutputDescriptionToolTipText")]
        public override bool IsOption6
        {
            get
            {
                return base.IsOption6;
            }
            set
            {
                base.IsOption6 = value;
            }
        }

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputIsLatchedOutputDescriptionToolTipText")]
        public override bool IsOption7
        {
            get
            {
                return base.IsOption7;
            }
            set
            {
                base.IsOption7 = value;
            }
        }

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputIsServiceRequiredDescriptionToolTipText")]
        public override bool IsOption8
        {
            get
            {
                return base.IsOption8;
            }
            set
            {
                base.IsOption8 = value;
            }
        }

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputIsLossofClockDescriptionToolTipText")]
        public override bool IsOption9
        {
            get
            {
                return base.IsOption9;
            }
            set
            {
                base.IsOption9 = value;
            }
        }

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputIsACFailDescriptionToolTipText")]
        public override bool IsOption10
        {
            get
            {
                return base.IsOption10;
            }
            set
            {
                base.IsOption10 = value;
            }
        }

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputIsDCFailDescriptionToolTipText")]
        public override bool IsOption11
        {
            get
            {
                return base.IsOption11;
            }
            set
            {
                base.IsOption11 = value;
            }
        }

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputIsTLMDescriptionToolTipText")]
        public override bool IsOption12
        {
            get
            {
                return base.IsOption12;
            }
            set
            {
                base.IsOption12 = value;
            }
        }

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputIsFTCDescriptionToolTipText")]
        public override bool IsOption13
        {
            get
            {
                return base.IsOption13;
            }
            set
            {
                base.IsOption13 = value;
            }
        }

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputIsEthernetDescriptionToolTipText")]
        public override bool IsOption14
        {
            get
            {
                return base.IsOption14;
            }
            set
            {
                base.IsOption14 = value;
            }
        }

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputIsZoneFaultDescriptionToolTipText")]
        public override bool IsOption15
        {
            get
            {
                return base.IsOption15;
            }
            set
            {
                base.IsOption15 = value;
            }
        }

        [UserSelectable(UserSelectableParams.View)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputIsZoneTamperDescriptionToolTipText")]
        public override bool IsOption16
        {
            get
            {
                return base.IsOption16;
            }
            set
            {
                base.IsOption16 = value;
            }
        }

        // The cache attribute lists the two properties the getter reads, Enabled and ActiveStatus.
        [PropertyCacheEnabled("Enabled,ActiveStatus")]
        [MonitorState]
        [UserSelectable(UserSelectableParams.View)]

        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputMonitorStateToolTipText")]
        public Itv2OutputMonitorState MonitorState
        {
            get
            {
                // Enabled is checked first, so a disabled output reports Disabled even when
                // ActiveStatus is Active.
                if (!this.Enabled)
                    return Itv2OutputMonitorState.Disabled;

                switch (this.ActiveStatus)
                {
                    case OutputActiveStatusEnum.Active:
                        return Itv2OutputMonitorState.Active;

                    case OutputActiveStatusEnum.Inactive:
                        return Itv2OutputMonitorState.Inactive;

                    // Any status other than Active or Inactive falls back to Inactive, so the
                    // result is always one of three states: Disabled, Active or Inactive.
                    default:
                        return Itv2OutputMonitorState.Inactive;
                }
            }
        }

        // Template only forwards to the base and adds no attributes of its own.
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

        // ZoneFollower can be viewed and is left out of change audit detail; the value itself
        // lives in the base.
        [UserSelectable(UserSelectableParams.View)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Change)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
        [ToolTipText(typeof(Itv2CCureOutput), "Itv2OutputZoneFollowerDescriptionToolTipText")]
        public override Int32 ZoneFollower
        {
            get
            {
                return base.ZoneFollower;
            }
            set
            {
                base.ZoneFollower = value;
            }
        }

        // PanelName is the editable, key-typed view of DeviceID, in the same way that PartitionKey
        // is for PartitionID.
        [UserSelectable(UserSelectableParams.Edit)]
        [PropertyCacheEnabled("DeviceID")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        [ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionPanelNameToolTipText")]
        public ObjectKey PanelName
        {
            get
            {
                // DeviceID Int32.MinValue is shown as key 0. Every other value, including -1, is
                // used as is; for example DeviceID 7 gives (panel, 7).
                return new ObjectKey(typeof(Itv2CCurePanel), (DeviceID == Int32.MinValue) ? 0 : DeviceID);
            }
            set
            {
                // The first key value is unboxed straight into DeviceID, so the key must carry a
                // boxed int as its first value.
                DeviceID = (Int32)value.Values[0];
            }
        }

        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox")]
        [ToolTipText(typeof(Cluster), "ClusterMaintenanceModeToolTipText")]
        [UserSelectable(UserSelectableParams.Edit)]
        public override Boolean MaintenanceMode
        {
            get
            {
                // A missing entry reads as false, so maintenance mode is off unless a value has
                // been stored.
                Object value = this["MaintenanceMode"];
                if (value == null)
                    return false;
                return (Boolean)value;
            }
            set
            {
                this["MaintenanceMode"] = value;
            }
        }

        // Values are validated to the range 1 to Int32.MaxValue. A missing entry reads as
        // Int32.MinValue, which lies outside that range and so marks that no value is stored.
        [ControlIntegerRangeValidation(1, Int32.MaxValue)]
        [Configurable(ConfigurableParams.Server)]
        [UserSelectable(UserSelectableParams.View)]
        public override Int32 LastModifiedByID
        {
            get
            {
                Object value = this["LastModifiedByID"];
                if (value == null)
                    return Int32.MinValue;
                return (Int32)value;
            }
            set
            {
                this["LastModifiedByID"] = value;
            }
        }

        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DateTimePicker")]
        [Configurable(ConfigurableParams.Server)]
        [UserSelectable(UserSelectableParams.View)]
        public override DateTime LastModifiedTime
        {
            get
            {
                Object value = this["LastModifiedTime"];
                // A missing time reads as PlatformValues.MinDate.
                if (value == null)
                    return PlatformValues.MinDate;
                return (DateTime)value;
            }
            set
            {
                // The time is stored in UTC. A value of Local or Unspecified kind is converted
                // from local time, and a value already marked Utc is kept unchanged, so the bag
                // holds comparable times whatever zone the caller used.
                value = value.ToUniversalTime();
                this["LastModifiedTime"] = value;
            }
        }

        /// <summary>
        /// Override the ObjectAuditInfo method to add the ability to audit property changes.
        /// </summary>
        /// <param name="messageType">the savecontext enumeration</param>
        /// <param name="args">the property details</param>
        /// <param name="noAuditDetailList">hashtable containing the properties that are not to be audited</param>
        /// <param name="auditProperties">hashtable containing all the properties that will be audited</param>
        /// <param name="enableFieldAudit">true if field level audit is enabled</param>
        /// <param name="enableNoDetailAudit">true if no detail level audit is enabled</param>
        /// <param name="reserved">reserved for future use</param>
        protected override object[] ObjectAuditInfo(string messageType, PropertyChangedEventArgs[] args, System.Collections.Hashtable noAuditDetailList, System.Collections.Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
        {
            // ID-to-name conversion runs only for change messages with field audit on and with
            // both args and auditProperties present. Because args is passed by ref, the array
            // handed to the base below may be the converted one, so the audit can record names in
            // place of raw IDs.
            if ((enableFieldAudit) && (messageType.Equals(OperationPropertyValues.Operation.Change)) && (args != null) && (auditProperties != null))
            {
                LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
            }
            // Every path, converted or not, ends in the base method, whose result is returned
            // unchanged.
            return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
        }

        /// <summary>
        /// Called on the item being deleted, perform deletion specfic processing here.
        /// </summary>
        protected override void Delete()
        {
            // Deletion adds nothing of its own and relies on the base behaviour.
            base.Delete();
        }

        /// <summary>
        /// Os Overridden. Called on the item when it is saved, save specfic validation is performed here.
        /// </summary>
        protected override void Validate()
        {
            // The panel ID is copied from an owning panel aggregate before the checks, so the
            // existence check below looks up that panel's ID rather than whatever DeviceID held.
            // An aggregate of any other type leaves DeviceID untouched.
            if (this.Aggregate != null && this.Aggregate is Itv2CCurePanel)
            {
                this.DeviceID = ((Itv2CCurePanel)this.Aggregate).ObjectID;
            }
            // Only new objects are checked for an existing parent; saving an existing output skips
            // this lookup.
            if (this.State.Equals(ObjectState.New))
            {
                ParentExistanceCheck();
            }

            // The type lock is checked on every save, whether the object is new or existing.
            MainBellCheck();

            // Base validation runs last, and only when both checks above pass, since each check
            // signals failure by throwing.
            base.Validate();
        }

        // Rejects a save when output number 0 has a pending change to ITV2OutputType. For example,
        // editing the type of output 0 throws, while the same edit on output 3, or an edit of only
        // the name of output 0, passes.
        private void MainBellCheck()
        {
            if ((this.OutputNumber == 0) && (base.ChangedPropertyDictionary.ContainsKey("ITV2OutputType")))
            {
                throw new DataServiceException("Itv2MainBellOutputTypeCanNotBeChanged", typeof(Itv2CCureOutput)) { ReasonCode = DataServiceLayerExceptionCode.DataObjectValidationFailed };
            }
        }

        private void ParentExistanceCheck()
        {
            Object[] findValues = new Object[] { this.DeviceID };
            // The panel is looked up by an ObjectID equal to this output's DeviceID, through the
            // shared client-server connection.
            DataServiceObject parentObject = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePanel), "ObjectID = ?", findValues);

            // The is test fails both for a null result and for an object of another type, so
            // either case throws the validation error with reason code DataObjectValidationFailed.
            if (!(parentObject is Itv2CCurePanel))
            {
                throw new DataServiceException("Itv2OutputParentDoesNotExist", typeof(Itv2CCureOutput)) { ReasonCode = DataServiceLayerExceptionCode.DataObjectValidationFailed };
            }
        }

        // Loads the action items whose source is this output into Container. Errors are written to
        // the event log and swallowed, so callers never see an exception from here, and the
        // container may be left partly filled.
        protected override void Initialize(bool loadContainer)
        {
            try
            {
                // New objects return with Container unchanged, and so does a call with
                // loadContainer false.
                if (this.State.Equals(ObjectState.New))
                    return;

                if (loadContainer == false)
                    return;

                // The query matches SourceID to the first value of this object's key, and
                // SourceType to the full name of the key's class type. Only action items tied to
                // both this type and this ID are found.
                Object[] findValues = new Object[] { (int)this.ObjectKey.Values[0], this.ObjectKey.ClassType.FullName };
                IDataServiceCollection actionItemCollection = ClientServerConnection.Instance.FindCollection(typeof(ActionItem), "SourceID = ? and SourceType = ?", findValues) as IDataServiceCollection;
                // The as cast yields null when the result is missing or is not an
                // IDataServiceCollection, and either case ends loading with nothing added.
                if (actionItemCollection == null)
                    return;

                foreach (DataServiceObject actionItem in actionItemCollection)
                {
                    this.Container.Add(actionItem);
                }
                // The collection is disposed after its items have been copied into Container, so
                // the items must be read before this point.
                actionItemCollection.Dispose();
            }
            catch (DataServiceException dataServiceException)
            {
                // Both handlers write the same formatted message to the event log; the first
                // handles DataServiceException and the second catches any other exception.
                string Message = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", dataServiceException.Message);
                System.Diagnostics.EventLog.WriteEntry("ITV2 CCure Output Object", Message);
            }
            catch (Exception exception)
            {
                string Message = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", exception.Message);
                System.Diagnostics.EventLog.WriteEntry("ITV2 CCure Output Object", Message);
            }
        }

        // Reloads this output's action items and moves each of them that carries a PartitionID
        // entry to newPartitionID; items without such an entry are left alone.
        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
        {
            // Initialize(true) fills Container first. For a new object it returns at once, so only
            // items already in the container are updated.
            Initialize(true);
            foreach (DataServiceObject container in this.Container)
            {
                // Only container items whose bag holds a non-null PartitionID are rewritten; for
                // example, an item with PartitionID 2 ends up with newPartitionID.
                if (container["PartitionID"] != null)
                {
                    container["PartitionID"] = newPartitionID;
                }
            }
        }
    }
}
