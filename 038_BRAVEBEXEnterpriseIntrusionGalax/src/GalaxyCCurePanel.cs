/*
 * Represents a stored panel whose property values live in a keyed property bag on the base object,
 * read through this["Name"]-style indexers. Each getter supplies its own default when the entry is
 * unset. Validate runs per object state: a new panel gets an IP uniqueness check and a default
 * hardware folder. A modified panel rechecks a changed IP and, when its folder move crosses
 * partitions, checks the operator's privilege and then moves the panel and all its partition,
 * zone, output and secondary-device children into the new partition. Delete clears zone-link and
 * user-mapping rows keyed by ObjectID before the base deletion, and Initialize loads the panel's
 * action items into Container.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer.Import;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Shared;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using PropertyChangedEventArgs = LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs;
using Partition = LanneDex.CrossFire.Common.Objects.Partition;
using IImportableEntity = LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportableEntity;
using IImportable = LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportable;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.NextGen.Common.SecurityObjects;
using System.Runtime.CompilerServices;
using HardwareFolder = LanneDex.NextGen.Common.SecurityObjects.HardwareFolder;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects
{
    /// <summary>
    /// The Hardware Definition represents Galaxy Panel.
    /// </summary>
    [DataContract(Namespace="BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects")]
    [ClassDescription(typeof(GalaxyCCurePanel), "GalaxyCCurePanelDescription")]
    [UserSelectable(UserSelectableParams.Required), LookUpID(typeof(HardwareFolder), "HardwareFolderObjectKey", "FolderID", "ObjectID", "Name")]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast="BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel")]
    [ChildCollection("BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCurePartition", "ObjectID", "DeviceID", 32)]
    [ChildCollection("BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCureZone", "ObjectID", "DeviceID", 33)]
    [ChildCollection("BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCureOutput", "ObjectID", "DeviceID", 34)]
    [ChildCollection("BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCureSecondaryDevice", "ObjectID", "ParentId", 35)]
    public class GalaxyCCurePanel : Panel, IHardwareObject, IImportableEntity, IImportable, INotifyPropertyChanged
    {
        #region fields
        #region public fields

        /// <summary>
        /// Exposes PartitionID as an ObjectKey of the Partition type; the cache attribute ties this
        /// value to PartitionID, so both refresh together.
        /// </summary>
        [PropertyCacheEnabled("PartitionID")]
    	[ToolTipText(typeof(GalaxyCCurePanel), "PartitionKey")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.Custom)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.All)]
        public ObjectKey PartitionKey
        {
            get 
            {
                // Any ID below 1 is reported as key value 0, so PartitionID -5 and PartitionID 0
                // both give a Partition key of 0.
                if (PartitionID < 1)
                {
                    return new ObjectKey(typeof(Partition), 0);
                }
                return new ObjectKey(typeof(Partition), PartitionID);
            }
            set 
            { 
                // A null key, a key with null Values, or a null first value all fall back to
                // PartitionID 1 instead of clearing the property.
                if (value == null || value.Values == null || value.Values[0] == null)
                {
                    // Set it to the default Parititon.
                    PartitionID = 1;
                    return;
                }
                // Only the first key value is used, and the unboxing cast needs a boxed int there;
                // any other boxed type throws InvalidCastException.
                PartitionID = (int)value.Values[0];
            }
        }

        /// <summary>
        /// Unset folders read as int.MinValue. ParentObjectType treats that value as having no
        /// parent, and Validate treats it (like any value &lt;= 0) as a panel that needs a default
        /// folder.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelFolderIDDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.None)]
        public override int FolderID
        {
            get
            {
                object value = this["FolderID"];
                // The null check covers an entry that was never assigned; a non-null entry must
                // hold a boxed int for the cast to succeed.
                return value == null ? int.MinValue : (int)value;
            }
            set
            {
                this["FolderID"] = value;
            }
        }

        /// <summary>
        /// Required name, stored under the "Name" key; an unset entry reads as an empty string,
        /// which ToString then returns.
        /// </summary>
        [UserSelectable(UserSelectableParams.Required)]
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                object value = this["Name"];
                return value == null ? string.Empty : (string)value;
            }
            set
            {
                this["Name"] = value;
            }
        }

        /// <summary>
        /// Free-text description; it is one of the few values CopyTo carries over to another panel.
        /// </summary>
        [UserSelectable(UserSelectableParams.Required)]
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                object value = this["Description"];
                return value == null ? string.Empty : (string)value;
            }
            set
            {
                this["Description"] = value;
            }
        }

        /// <summary>
        /// Unset reads as false, and MonitorState checks this before anything else, so an unset or
        /// false value always shows the panel as Disabled.
        /// </summary>
        [UserSelectable(UserSelectableParams.Required)]
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelEnabledToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool Enabled
        {
            get
            {
                object value = this["Enabled"];
                return value == null ? false : (bool)value;
            }
            set
            {
                this["Enabled"] = value;
            }
        }

        /// <summary>
        /// Account number text stored under its own key; unset reads as an empty string.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelAccountNumDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.Custom)]
        public override string PanelAccountNumber
        {
            get
            {
                object value = this["PanelAccountNumber"];
                return value == null ? string.Empty : (string)value;
            }
            set
            {
                this["PanelAccountNumber"] = value;
            }
        }

        /// <summary>
        /// When nothing has been stored, the getter reports 10002 without writing it back, so the
        /// bag entry stays unset until something assigns it.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelAlarmPortToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.Custom)]
        public override int AlarmPort
        {
            get
            {
                object value = this["AlarmPort"];
                return value == null ? 10002 : (int)value;
            }
            set
            {
                this["AlarmPort"] = value;
            }
        }

        /// <summary>
        /// Same pattern as AlarmPort with a default of 10001; the two defaults differ, so reading
        /// an unset panel gives distinct command and alarm ports.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelCommandPortToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.Custom)]
        public override int CommandPort
        {
            get
            {
                object value = this["CommandPort"];
                return value == null ? 10001 : (int)value;
            }
            set
            {
                this["CommandPort"] = value;
            }
        }

        /// <summary>
        /// The value here is what ValidateIpAddress searches for, on creation and whenever the
        /// "IPAddress" key appears in the changed-property dictionary.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelIPAddressDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.Custom)]
        public override string IPAddress
        {
            get
            {
                object value = this["IPAddress"];
                return value == null ? string.Empty : (string)value;
            }
            set
            {
                this["IPAddress"] = value;
            }
        }

        /// <summary>
        /// Typed view over the bag entry keyed "PanelType"; unset reads as the enum value 0, and
        /// the unboxing cast needs a stored value compatible with the PanelType enum.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelTypeDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.None)]
        public virtual PanelType GalaxyPanelType
        {
            get
            {
                object value = this["PanelType"];
                return value == null ? 0 : (PanelType)value;
            }
            set
            {
                this["PanelType"] = value;
            }
        }
         
        public override int PanelType
        {
            get { return base.PanelType; }
            set { base.PanelType = value; }
        }

        /// <summary>
        /// Firmware version text; unset reads as an empty string.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelFirmwareVersionDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.Custom)]
        public override string FirmwareVersion
        {
            get
            {
                object value = this["FirmwareVersion"];
                return value == null ? string.Empty : (string)value;
            }
            set
            {
                this["FirmwareVersion"] = value;
            }
        }

        /// <summary>
        /// Unset reads as Unknown; only the Synchronizing value affects MonitorState, and only when
        /// the panel is enabled and its command channel is not Offline.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelSynchronizationStatusDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.Custom)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.All)]
        public override PanelSynchronizeStatus SynchronizationStatus
        {
            get
            {
                object value = this["SynchronizationStatus"];
                return value == null ? PanelSynchronizeStatus.Unknown : (PanelSynchronizeStatus)value;
            }
            set
            {
                this["SynchronizationStatus"] = value;
            }
        }

        /// <summary>
        /// Unset reads as Idle, which MonitorState maps to Offline for an enabled panel, the same
        /// result as Connecting.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelCommandChannelDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.Custom)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.All)]
        public override ChannelStatusEnum CommandChannelStatus
        {
            get
            {
                object value = this["CommandChannelStatus"];
                return value == null ? ChannelStatusEnum.Idle : (ChannelStatusEnum)value;
            }
            set
            {
                this["CommandChannelStatus"] = value;
            }
        }

        /// <summary>
        /// Stored and defaulted like CommandChannelStatus, but MonitorState does not read it, so
        /// alarm-channel changes alone never change the displayed state.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelAlarmChannelDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.Custom)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.All)]
        public override ChannelStatusEnum AlarmChannelStatus
        {
            get
            {
                object value = this["AlarmChannelStatus"];
                return value == null ? ChannelStatusEnum.Idle : (ChannelStatusEnum)value;
            }
            set
            {
                this["AlarmChannelStatus"] = value;
            }
        }

        /// <summary>
        /// MAC address text, not user selectable; unset reads as an empty string.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelMACAddressDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.None)]
        public override string MACAddress
        {
            get
            {
                object value = this["MACAddress"];
                return value == null ? string.Empty : (string)value;
            }
            set
            {
                this["MACAddress"] = value;
            }
        }

        /// <summary>
        /// Unset reads as DateTime.MinValue, which callers can use to tell "never set" apart from a
        /// real time.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelLastModifiedTimeDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.None)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.All)]
        public override DateTime LastModifiedTime
        {
            get
            {
                object value = this["LastModifiedTime"];
                return value == null ? DateTime.MinValue : (DateTime)value;
            }
            set
            {
                this["LastModifiedTime"] = value;
            }
        }

        /// <summary>
        /// Same default rule as LastModifiedTime: DateTime.MinValue when nothing is stored.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelLastSynchronizeTimeDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.None)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.All)]
        public override DateTime LastSynchronizeTime
        {
            get
            {
                object value = this["LastSynchronizeTime"];
                return value == null ? DateTime.MinValue : (DateTime)value;
            }
            set
            {
                this["LastSynchronizeTime"] = value;
            }
        }

        /// <summary>
        /// Read-only here: the override supplies no setter and returns the base ID, which Delete,
        /// Initialize-style lookups and the child queries rely on.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelObjectIDDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.None)]
        public override int ObjectID
        {
            get { return base.ObjectID; }
        }

        /// <summary>
        /// Passes straight through to the base value; the override only attaches UI and audit
        /// attributes.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelTemplateDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        [UserSelectable(UserSelectableParams.None)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.All)]
        public override bool Template
        {
            get { return base.Template; }
            set { base.Template = value; }
        }

        /// <summary>
        /// Written by the PartitionKey setter and by Validate during a partition move; storage
        /// stays in the base class.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCurePanel), "GalaxyPanelPartitionIDDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.None)]
        public override int PartitionID
        {
            get { return base.PartitionID; }
            set { base.PartitionID = value; }
        }

        /// <summary>
        /// Alias over FolderID: reading or writing it touches the same "FolderID" bag entry.
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.All)]
        public int ParentObjectID
        {
            get { return this.FolderID; }
            set { this.FolderID = value; }
        }
    
        /// <summary>
        /// The existing rule means any other value, e.g. FolderID 0 or 7, reports HardwareFolder
        /// even if no such folder exists.
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.All)]
        public Type ParentObjectType
        {
            get
            {
                // -1 and int.MinValue (no folder stored) mean no parent; any other value reports
                // HardwareFolder as the parent type.
                if (this.FolderID == -1 || this.FolderID == int.MinValue)
                {
                    return null;
                }
                return typeof(HardwareFolder);
            }
            // Assignments are discarded; the parent type is always derived from FolderID.
            set { }
        }

        /// <summary>
        /// This is a transient property that determines what the state of the panel is for display in the UI
        /// This property cannot be used in queries.
        /// </summary>
        [UserSelectable(UserSelectableParams.Custom)]
        [ToolTipText(typeof(GalaxyCCurePanel), "MonitorState")]
        [MonitorState]
        [NoAuditDetail(NoAuditDetailAttributeOptions.All)]
        [PropertyCacheEnabled("Enabled,CommandChannelStatus,SynchronizationStatus")]
        public GalaxyPanelMonitorState MonitorState
        {
            // Checks run in a fixed priority order, e.g. Enabled true, command Offline, sync
            // Synchronizing gives Offline, while command Online with sync Synchronizing gives
            // Synchronizing.
            get
            {
                if (Enabled == false)
                {
                    // Disabled
                    return GalaxyPanelMonitorState.Disabled;
                }
                else if (CommandChannelStatus == ChannelStatusEnum.Offline)
                {
                    // Offline
                    return GalaxyPanelMonitorState.Offline;
                }
                else if (SynchronizationStatus == PanelSynchronizeStatus.Synchronizing)
                {
                    // Synchronizing
                    return GalaxyPanelMonitorState.Synchronizing;
                }
                else if (CommandChannelStatus == ChannelStatusEnum.Online)
                {
                    // Online
                    return GalaxyPanelMonitorState.Online;
                }
                else // CommandChannelStatus == Connecting, Idle or account for a Template being in this state
                {
                    // Offline is the default
                    return GalaxyPanelMonitorState.Offline;
                }
            }
        }

        /// <summary>
        /// Stored like the other flags, with false when unset; its tooltip text is looked up on the
        /// Cluster type rather than on this class.
        /// </summary>
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.Custom)]
        [ToolTipText(typeof(Cluster), "ClusterMaintenanceModeToolTipText")]
        public override bool MaintenanceMode 
        {
            get
            {
                object value = this["MaintenanceMode"];
                return value == null ? false : (bool)value;
            }
            set
            {
                this["MaintenanceMode"] = value;
            }
        }
        #endregion


        #endregion

        #region methods

        /// <summary>
        /// Returns Name, so an unnamed panel prints as an empty string.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Copies the settings from the aronic composite object to the new one supplied
        /// </summary>
        /// <param name="newObject">newObject</param>
        public override void CopyTo(IDataServiceObject newObject)
        {
            // Only Description, ConnectionType, HostIPAddress and the state images are copied;
            // name, IP, ports and status stay as they were on the target. A target of any other
            // type is left untouched.
            GalaxyCCurePanel copy = newObject as GalaxyCCurePanel;
            if (copy != null)
            {
                // Copy the properties we know about...
                copy.Description = this.Description;

                copy.ConnectionType = this.ConnectionType;
                copy.HostIPAddress = this.HostIPAddress;

                ObjectUtils.CopyStateImages(this, copy);
            }
        }

        /// <summary>
        /// Removes dependent PartitionZoneLink and PartitionUserMapping rows whose DeviceID equals
        /// this ObjectID, one DeleteObject call per row, before the base deletion of the panel
        /// itself.
        /// </summary>
        protected override void Delete()
        {
            object[] args;

            //Remove the record in PartitionZoneLink table
            args = new object[] { ObjectID };
            // Each query result is iterated and deleted by its ObjectKey; an empty result simply
            // skips the loop.
            foreach (DataServiceObject link in ClientServerConnection.Instance.FindCollection(typeof(PartitionZoneLink), "DeviceID = ?", args) as DataServiceCollection)
            {
                ClientServerConnection.Instance.DeleteObject(link.ObjectKey);
            }
            
            //Remove the record in PartitionUserMapping table
            args = new object[] { ObjectID };
            foreach (DataServiceObject map in ClientServerConnection.Instance.FindCollection(typeof(PartitionUserMapping), "DeviceID = ?", args) as DataServiceCollection)
            {
                ClientServerConnection.Instance.DeleteObject(map.ObjectKey);
            }

            // Runs after both link tables are cleared, so the panel record goes last.
            base.Delete();
        }

        /// <summary>
        /// Only the New and Modified states do any work; any other state returns without checks.
        /// </summary>
        protected override void Validate(IDataServiceObject currentOperator)
        {
            if (State == ObjectState.New)
            {
                ValidateIpAddress();

                //Setup default folder id if this object is stand alone.
                if (FolderID <= 0)
                {
                    IDataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(HardwareFolder), null, null) as IDataServiceCollection;
                    if (collection != null && collection.Count > 0)
                    {
                        HardwareFolder folder = collection[0] as HardwareFolder;
                        if (folder != null)
                        {
                            FolderID = folder.ObjectID;
                        }
                    }
                }
            }
            else if (State == ObjectState.Modified)
            {
                // ChangedPropertyDictionary is keyed by property name, so IP uniqueness is
                // rechecked only when IPAddress was actually changed.
                if (ChangedPropertyDictionary.ContainsKey("IPAddress"))
                {
                    ValidateIpAddress();
                }

                if (ChangedPropertyDictionary.ContainsKey("FolderID"))
                {
                    // The recorded old value must be a boxed int; it identifies the folder the
                    // panel is leaving.
                    int oldFolderId = (int)ChangedPropertyDictionary["FolderID"].OldValue;
                    int oldPartitionId = 0;
                    int newPartitionId = 0;

                    object [] args = new object[] { oldFolderId };
                    // Both the old and the new folder must exist in the store; either lookup
                    // returning null aborts validation with HardwareFolderNotFound before anything
                    // is changed.
                    IDataServiceObject oldObject = ClientServerConnection.Instance.FindObject(typeof(HardwareFolder), "ObjectID = ?", args, false) as IDataServiceObject;
                    if (oldObject == null)
                    {
                        throw new DataServiceException("HardwareFolderNotFound", typeof(HardwareFolder)) { ReasonCode = DataServiceLayerExceptionCode.Unknown };
                    }
                    HardwareFolder oldValue = oldObject as HardwareFolder;
                    if (oldValue != null)
                    {
                        // If the lookup returns an object that is not a HardwareFolder, the
                        // partition ID stays 0.
                        oldPartitionId = oldValue.PartitionID;
                    }

                    args = new object[] { FolderID };
                    IDataServiceObject newObject = ClientServerConnection.Instance.FindObject(typeof(HardwareFolder), "ObjectID = ?", args, false) as IDataServiceObject;
                    if (newObject == null)
                    {
                        throw new DataServiceException("HardwareFolderNotFound", typeof(HardwareFolder)) { ReasonCode = DataServiceLayerExceptionCode.Unknown };
                    }
                    HardwareFolder newValue = newObject as HardwareFolder;
                    if (newValue != null)
                    {
                        newPartitionId = newValue.PartitionID;
                    }

                    // The panel and its children need to be changed to the new partition of
                    // its parent hardware folder.
                    if (oldPartitionId != newPartitionId)
                    {
                        // Change the panel's and its children's partition.
                        ValidateChangePartition(currentOperator, oldPartitionId, newPartitionId);

                        // To change the child, such as partition, zone, input, output...,
                        // the container must contain the children.
                        PartitionID = newPartitionId;

                        // Children are found by DeviceGUID matching this panel's GUID and added to
                        // Container only when not already present, so an already loaded child is
                        // not added twice.
                        object[] childArgs = new object[] { GUID };
                        IDataServiceCollection partitionCollection = ClientServerConnection.Instance.FindCollection(typeof(GalaxyCCurePartition), "DeviceGUID = ?", childArgs) as IDataServiceCollection;
                        if (partitionCollection != null)
                        {
                            foreach (IDataServiceObject obj in partitionCollection)
                            {
                                if(!Container.Contains(obj))
                                {
                                    Container.Add(obj);
                                }
                            }

                            // The query collection is disposed once its members are in Container;
                            // the loop below works only on Container.
                            partitionCollection.Dispose();
                        }

                        // Walks the whole container and acts only on partition children; each gets
                        // the new PartitionID and then runs its own ValidateAndChangePartition
                        // with the old and new IDs.
                        foreach (DataServiceObject child in Container)
                        {
                            if (child is GalaxyCCurePartition)
                            {
                                (child as GalaxyCCurePartition).PartitionID = newPartitionId;
                                (child as GalaxyCCurePartition).ValidateAndChangePartition(currentOperator, oldPartitionId, newPartitionId);
                            }
                        }

                        // Same load-then-update pattern for zones, using the same GUID filter and
                        // the same old and new partition IDs.
                        childArgs = new object[] { GUID };
                        IDataServiceCollection zoneCollection = ClientServerConnection.Instance.FindCollection(typeof(GalaxyCCureZone), "DeviceGUID = ?", childArgs) as IDataServiceCollection;
                        if (zoneCollection != null)
                        {
                            foreach (IDataServiceObject obj in zoneCollection)
                            {
                                if(!Container.Contains(obj))
                                {
                                    Container.Add(obj);
                                }
                            }

                            zoneCollection.Dispose();
                        }

                        foreach (DataServiceObject child in Container)
                        {
                            if (child is GalaxyCCureZone)
                            {
                                (child as GalaxyCCureZone).PartitionID = newPartitionId;
                                (child as GalaxyCCureZone).ValidateAndChangePartition(currentOperator, oldPartitionId, newPartitionId);
                            }
                        }

                        // Same pattern for outputs; each output gets the new PartitionID before
                        // its own validation runs.
                        childArgs = new object[] { GUID };
                        IDataServiceCollection outputCollection = ClientServerConnection.Instance.FindCollection(typeof(GalaxyCCureOutput), "DeviceGUID = ?", childArgs) as IDataServiceCollection;
                        if (outputCollection != null)
                        {
                            foreach (IDataServiceObject obj in outputCollection)
                            {
                                if(!Container.Contains(obj))
                                {
                                    Container.Add(obj);
                                }
                            }

                            outputCollection.Dispose();
                        }

                        foreach (DataServiceObject child in Container)
                        {
                            if (child is GalaxyCCureOutput)
                            {
                                (child as GalaxyCCureOutput).PartitionID = newPartitionId;
                                (child as GalaxyCCureOutput).ValidateAndChangePartition(currentOperator, oldPartitionId, newPartitionId);
                            }
                        }

                        // Same pattern for secondary devices, which finishes the cascade over the
                        // four child types declared on the class.
                        childArgs = new object[] { GUID };
                        IDataServiceCollection secondaryDeviceCollection = ClientServerConnection.Instance.FindCollection(typeof(GalaxyCCureSecondaryDevice), "DeviceGUID = ?", childArgs) as IDataServiceCollection;
                        if (secondaryDeviceCollection != null)
                        {
                            foreach (IDataServiceObject obj in secondaryDeviceCollection)
                            {
                                if(!Container.Contains(obj))
                                {
                                    Container.Add(obj);
                                }
                            }

                            secondaryDeviceCollection.Dispose();
                        }

                        foreach (DataServiceObject child in Container)
                        {
                            if (child is GalaxyCCureSecondaryDevice)
                            {
                                (child as GalaxyCCureSecondaryDevice).PartitionID = newPartitionId;
                                (child as GalaxyCCureSecondaryDevice).ValidateAndChangePartition(currentOperator, oldPartitionId, newPartitionId);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates the uniqueness of the IP-Address
        /// </summary>
        private void ValidateIpAddress()
        {
            // Throws IPAddressNotUnique when the query for stored panels with this exact IP text
            // returns at least one record; with no match, it returns without effect.
            object[] args = new object[] { IPAddress };
            IDataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(GalaxyCCurePanel), "IPAddress = ?", args) as IDataServiceCollection;
            if (collection != null && collection.Count > 0)
            {
                throw new DataServiceException("IPAddressNotUnique", typeof(GalaxyCCurePanel)) { ReasonCode = DataServiceLayerExceptionCode.Unknown };
            }
        }

        /// <summary>
        /// Initializes the container of this object when the object is locked.
        /// </summary>
        protected override void Initialize(bool loadContainer)
        {
            // A new panel is marked CommunicationStatus Online and loads nothing; an existing
            // panel loads action items only when loadContainer is true.
            try
            {
                if (State == ObjectState.New)
                {
                    CommunicationStatus = CommunicationStateEnum.Online;
                    // new object - do nothing
                    return;
                }

                if (!loadContainer)
                {
                    return;
                }

                // Get actions.
                object[] args = new object[] { (int)this.ObjectKey.Values[0], this.ObjectKey.ClassType.FullName };

                IDataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(ActionItem), "SourceID = ? and SourceType = ?", args) as IDataServiceCollection;
                if (collection != null)
                {
                    foreach (DataServiceObject actionItem in collection)
                    {
                        // Every matching action item is appended to Container with no duplicate
                        // check, unlike the child loading in Validate.
                        Container.Add(actionItem);
                    }
                    collection.Dispose();
                }
            }
            catch (DataServiceException ex)
            {
                // Failures are written to the event log and swallowed, so Initialize never throws
                // and Container may hold only the items added before the failure.
                EventLog.WriteEntry("C-Cure Panel Object", ex.Message);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("C-Cure Panel Object", ex.Message);
            }
        }

        /// <summary>
        /// A null operator skips the check entirely. Otherwise the operator needs the edit executor
        /// privilege for this panel type in the destination partition, and every CanDoType result
        /// is combined with &amp;=, so any false refuses the move.
        /// </summary>
        public void ValidateChangePartition(IDataServiceObject currentOperator, int oldPartitionId, int newPartitionId)
        {
            if (currentOperator != null)
            {
                //No General[Edit] privilege for the type in the destination partition.
                bool hasEditPriv = (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(GalaxyCCurePanel).ToString(), newPartitionId);

                // Carries the class name into the exception raised below when the privilege is
                // missing.
                object[] args = new object[] { ClassType.Name };
                hasEditPriv &= (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(GalaxyCCurePanel).ToString(), newPartitionId);

                hasEditPriv &= (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(GalaxyCCurePanel).ToString(), newPartitionId);

                hasEditPriv &= (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(GalaxyCCurePanel).ToString(), newPartitionId);

                if (!hasEditPriv)
                {
                    // Thrown before Validate assigns any partition, so a refused move leaves the
                    // panel and its children unchanged.
                    throw new DataServiceException("NoPrivToChangeToPartition", this.ClassType, args) { ReasonCode = DataServiceLayerExceptionCode.Unknown };
                }
            }
        }


        /// <summary>
        /// For "ObjectChanged" messages with field audit on and both args and auditProperties
        /// non-null, ID values in the change args are replaced with names through LookupNameWithID.
        /// Because args is passed by ref, the base audit receives the converted array; every other
        /// case passes args through unchanged.
        /// </summary>
        protected override object[] ObjectAuditInfo(string messageType, PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
        {
            if (enableFieldAudit)
            {
                if (messageType.Equals("ObjectChanged"))
                {
                    if (args != null && auditProperties != null)
                        LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
                }
            }
            return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
        }
        #endregion
    }
}
