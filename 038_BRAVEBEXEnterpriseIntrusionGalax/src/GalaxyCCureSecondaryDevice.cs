using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer.Import;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using Partition = LanneDex.CrossFire.Common.Objects.Partition;
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects
{
    [UserSelectable(UserSelectableParams.None)]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [LookUpID(typeof(GalaxyCCurePanel), "Panel", "ParentId", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.SecondaryDevice")]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects")]
    [ClassDescription(typeof(GalaxyCCureSecondaryDevice), "GalaxyCCureSecondaryDeviceDescription")]
    
    public class GalaxyCCureSecondaryDevice : SecondaryDevice, IHardwareObject, LanneDex.CrossFire.Common.ObjectDefinitions.IImportableEntity, LanneDex.CrossFire.Common.ObjectDefinitions.IImportable, LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportable, LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportableEntity
    {
		#region Public Properties

        /// <summary>
        /// Gets or sets the <see cref="Partition" /> for this <see cref="GalaxyCCureSecondaryDevice" />.
        /// </summary>
        [PropertyCacheEnabledAttribute("PartitionID")]
        [ToolTipText(typeof(GalaxyCCurePanel), "PartitionKey")]
        [UserSelectable(UserSelectableParams.None)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [NoAuditDetail]
        public ObjectKey PartitionKey
        {
            get
            {
                // Any PartitionID below 1, including 0, negatives and int.MinValue, is reported as
                // a key with value 0 rather than the stored number.
                return (this.PartitionID < 1) ? new ObjectKey(typeof(Partition), 0) : new ObjectKey(typeof(Partition), this.PartitionID);
            }
            set
            {
                // A null key, a key with no values, or a null first value all fall back to
                // partition 1, so clearing the selection never leaves PartitionID unset.
                if (value == null || value.Values == null || value.Values[0] == null)
                {
                    this.PartitionID = 1;
                }
                else
                {
                    // Only the first value of the key is used, and it must be boxed as int or the
                    // cast throws InvalidCastException.
                    this.PartitionID = (int)value.Values[0];
                }
            }
        }

		#endregion

        #region Public Methods

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return this.Name;
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the Name of the <see cref="GalaxyCCureSecondaryDevice" /> object.
        /// </summary>
        /// <value>Display name as <see cref="System.String" /> for this <see cref="GalaxyCCureSecondaryDevice" />.</value>
        [UserSelectable(UserSelectableParams.None)]
        [ToolTipText(typeof(GalaxyCCureSecondaryDevice), "GalaxySecondaryDeviceNameDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                // Missing values read as an empty string, so Name and ToString never return null
                // from this getter.
                object obj = this["Name"];
                return (obj != null) ? ((string)obj) : "";
            }
            set
            {
                this["Name"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the description of the <see cref="GalaxyCCureSecondaryDevice" />.
        /// </summary>
        /// <value>The description of the <see cref="GalaxyCCureSecondaryDevice" />.</value>
        [UserSelectable(UserSelectableParams.None)]
        [ToolTipText(typeof(GalaxyCCureSecondaryDevice), "GalaxySecondaryDeviceDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                object obj = this["Description"];
                return (obj != null) ? ((string)obj) : "";
            }
            set
            {
                this["Description"] = value;
            }
        }

        /// <summary>
        /// Determines if this <see cref="GalaxyCCureSecondaryDevice" /> is enabled.
        /// Used to reject messages and status from obejcts that are disabled.
        /// </summary>
        /// <value>Enabled state as a <see cref="System.Boolean" />.</value>
        [UserSelectable(UserSelectableParams.None)]
        [ToolTipText(typeof(GalaxyCCureSecondaryDevice), "GalaxySecondaryDeviceEnabledDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool Enabled
        {
            get
            {
                object obj = this["Enabled"];
                // A device with no stored Enabled value is treated as disabled.
                return (obj != null) ? ((bool)obj) : false;
            }
            set
            {
                this["Enabled"] = value;
            }
        }

        [UserSelectable(UserSelectableParams.Default)]
        [ToolTipText(typeof(GalaxyCCureSecondaryDevice), "GalaxySecondaryDeviceDeviceGUIDDescriptionToolTipText")]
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
        /// Gets or sets the GUID of this <see cref="GalaxyCCureSecondaryDevice" />.
        /// </summary>
        /// <value>Object GUID as a <see cref="System.Guid" />.</value>
        [UserSelectable(UserSelectableParams.Default)]
        [ToolTipText(typeof(GalaxyCCureSecondaryDevice), "GalaxySecondaryDeviceGUIDDescriptionToolTipText")]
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
        /// Gets Object ID of the <see cref="GalaxyCCureSecondaryDevice" />.
        /// </summary>
        /// <value>Object ID for this <see cref="GalaxyCCureSecondaryDevice" /> as a <see cref="System.Int32" />.</value>
        [UserSelectable(UserSelectableParams.Default)]
        [ToolTipText(typeof(GalaxyCCureSecondaryDevice), "GalaxySecondaryDeviceObjectIDDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int ObjectID
        {
            get
            {
                return base.ObjectID;
            }
        }

        /// <summary>
        /// Gets or sets partition ID of the selected Object.
        /// </summary>
        /// <value>Partition ID for this <see cref="GalaxyCCureSecondaryDevice" /> as an <see cref="System.Int32" />.</value>
        [UserSelectable(UserSelectableParams.Default)]
        [ToolTipText(typeof(GalaxyCCureSecondaryDevice), "GalaxySecondaryDevicePartitionIDDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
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
        /// Gets or sets the ParentId property.
        /// Cache Control for Parent
        /// </summary>
        [PropertyCacheEnabled("ParentId")]
        [NoAuditDetail]
        public int ParentObjectID
        {
            get
            {
                return this.ParentId;
            }
            set
            {
                this.ParentId = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Panel" /> for this <see cref="GalaxyCCureSecondaryDevice" />.
        /// </summary>
        [UserSelectable(UserSelectableParams.ClientOnly)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [PropertyCacheEnabled("ParentId")]
		[ToolTipText(typeof(GalaxyCCureSecondaryDevice), "Panel")]
        public LanneDex.CrossFire.Common.Core.ObjectKey Panel
        {
            get
            {
                // int.MinValue is shown as 0, so an unset parent yields a key for panel 0 instead
                // of carrying the sentinel into lookups.
                return new LanneDex.CrossFire.Common.Core.ObjectKey(typeof(GalaxyCCurePanel), new object[] { (this.ParentId == int.MinValue) ? 0 : this.ParentId });
            }
            set
            {
                // No null check here, unlike PartitionKey; the key must carry a first value boxed
                // as int.
                this.ParentId = (int)value.Values[0];
            }
        }

        /// <summary>
        /// Gets or sets the Object Type of the Parent.
        /// </summary>
        /// <value>The Object Type for this <see cref="GalaxyCCureSecondaryDevice" />.</value>
        [PropertyCacheEnabled("ParentId")]
        [NoAuditDetail]
        public Type ParentObjectType
        {
            get
            {
                // Only -1 maps to no parent type; 0 and int.MinValue still report
                // GalaxyCCurePanel.
                return (this.ParentId == -1) ? null : typeof(GalaxyCCurePanel);
            }
            // Assignments are ignored; the parent type is always derived from ParentId.
            set
            {
            }
        }
        /// <summary>
        /// Gets or sets the device index. Device index is 0 based and takes into account Galaxy "Mainboard"
        /// </summary>
        [UserSelectable(UserSelectableParams.Default)]
        [ToolTipText(typeof(GalaxyCCureSecondaryDevice), "GalaxySecondaryDeviceDeviceIndexDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        [NoAuditDetail]
        public override int DeviceIndex
        {
            get
            {
                object obj = this["DeviceIndex"];
                // Zero-based per the summary; an unset value reads as 0, which cannot be told
                // apart from a stored index of 0.
                return (obj != null) ? ((int)obj) : 0;
            }
            set
            {
                this["DeviceIndex"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the device number. Device number is 1 based.
        /// </summary>
        [UserSelectable(UserSelectableParams.Default)]
        [ToolTipText(typeof(GalaxyCCureSecondaryDevice), "GalaxySecondaryDeviceDeviceNumberDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        [NoAuditDetail]
        public override int DeviceNumber
        {
            get
            {
                object obj = this["DeviceNumber"];
                // One-based per the summary, so the 0 returned when unset is outside the valid
                // range.
                return (obj != null) ? ((int)obj) : 0;
            }
            set
            {
                this["DeviceNumber"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the device type.
        /// </summary>
        [UserSelectable(UserSelectableParams.Default)]
        [ToolTipText(typeof(GalaxyCCureSecondaryDevice), "DeviceType")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        [NoAuditDetail]
        public override int DeviceType
        {
            get
            {
                object obj = this["DeviceType"];
                return (obj != null) ? ((int)obj) : 0;
            }
            set
            {
                this["DeviceType"] = value;
            }
        }

        /// <summary>
        /// Gets the Galaxy Device Module Status.
        /// </summary>
        [UserSelectable(UserSelectableParams.ClientOnly)]
        [ToolTipText(typeof(GalaxyCCureSecondaryDevice), "ModuleStatus")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        [PropertyCacheEnabled("ModuleStatus")]
        [NoAuditDetail]
        public GalaxyDeviceModuleStatus GalaxyDeviceModuleStatus
        {
            get
            {
                // Casts the raw integer directly, so a code with no matching enum member still
                // comes through as its number.
                return (GalaxyDeviceModuleStatus)this.ModuleStatus;
            }
        }

        /// <summary>
        /// Gets or sets the ModuleStatus property.
        /// </summary>
        [ToolTipText(typeof(GalaxyCCureSecondaryDevice), "ModuleStatus")]
        [NoAuditDetail]
        public override int ModuleStatus
        {
            get
            {
                return base.ModuleStatus;
            }
            set
            {
                base.ModuleStatus = value;
            }
        }

        /// <summary>
        /// Gets or sets the row parentid.
        /// </summary>
        [UserSelectable(UserSelectableParams.Default)]
        [ToolTipText(typeof(GalaxyCCureSecondaryDevice), "GalaxySecondaryDeviceParentIdDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override int ParentId
        {
            get
            {
                object obj = this["ParentId"];
                // A missing value reads as 0, so ParentId never returns int.MinValue from this
                // getter unless that value was stored.
                return (obj != null) ? ((int)obj) : 0;
            }
            set
            {
                this["ParentId"] = value;
            }
        }

        /// <summary>
        /// Gets combined Galaxy Monitor State.
        /// </summary>
        [UserSelectable(UserSelectableParams.ClientOnly)]
        [ToolTipText(typeof(GalaxyCCureSecondaryDevice), "MonitorState")]
        [PropertyCacheEnabled("Enabled,ModuleStatus")]
        [NoAuditDetail]
        [MonitorState]
        public GalaxySecondaryDeviceMonitorState MonitorState
        {
            get
            {
                // Status codes 1 to 5 map to named states; any other value, including 0 and
                // negatives, reads as Unknown. The cases are not in numeric order, so check all of
                // them when adding a code.
                switch (this.ModuleStatus)
		        {
                    case 1: return GalaxySecondaryDeviceMonitorState.Tamper;
                    case 3: return GalaxySecondaryDeviceMonitorState.Trouble;
                    case 4: return GalaxySecondaryDeviceMonitorState.ModuleMissing; 
                    case 5: return GalaxySecondaryDeviceMonitorState.ModuleRestored;
                    case 2: return GalaxySecondaryDeviceMonitorState.Normal; 
                    default: return GalaxySecondaryDeviceMonitorState.Unknown;
                }
            }
        }

        /// <summary>
        /// Gets if the Galaxy Device is in Template mode.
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
        /// Return audit information for MessageLog.
        /// </summary>
        /// <param name="messageType">Type of message being logged.</param>
        /// <param name="args">Arguments - Only used when MessageType is "ObjectChanged".</param>
        /// <param name="noAuditDetailList">Set of properties to skip.</param>
        /// <param name="auditProperties">Set of properties which the object is configured to audit.</param>
        /// <param name="enableFieldAudit">Enable or disable field auditing.</param>
        /// <param name="enableNoDetailAudit">Enable or disable inclusion of non default audit properties.</param>
        /// <param name="reserved">Reserved for future expansion.</param>
        /// <returns>
        /// Object to be passed to ObjectAuditProvider. Array contents are described
        /// by message formats defined in AuditMessageDefinitions.cs
        /// </returns>
        protected override object[] ObjectAuditInfo(string messageType, PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
        {
            //get the names of the lookup ids
            if (enableFieldAudit && messageType.Equals("ObjectChanged") && args != null && auditProperties != null)
            {
                // Converts lookup IDs in the changed-property arguments to display names, so audit
                // entries show partition and panel names rather than raw IDs. args is passed by
                // ref and may be replaced before the base call uses it.
                LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
            }
            return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
        }

        /// <summary>
        /// Enables and disables maintenance mode for this <see cref="GalaxyCCureSecondaryDevice" />
        /// </summary>
        [ToolTipText(typeof(Cluster), "ClusterMaintenanceModeToolTipText")]
        [UserSelectable(UserSelectableParams.ClientOnly)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = false)]
        public override bool MaintenanceMode
        {
            get
            {
                object obj = this["MaintenanceMode"];
                // Unset reads as not in maintenance mode.
                return (obj != null) ? ((bool)obj) : false;
            }
            set
            {
                this["MaintenanceMode"] = value;
            }
        }

        /// <summary>
        /// Deletes this <see cref="GalaxyCCureSecondaryDevice" />.
        /// </summary>
        protected override void Delete()
        {
            base.Delete();
        }

        /// <summary>
        /// Validates this <see cref="GalaxyCCureSecondaryDevice" />.
        /// </summary>
        protected override void Validate()
        {
            // Binds the device to the panel it is aggregated under before any check runs, so
            // ParentId reflects that panel even if it was set otherwise; the existence check below
            // then looks up that panel's ObjectID.
            if (this.Aggregate != null && this.Aggregate is GalaxyCCurePanel)
            {
                this.ParentId = ((GalaxyCCurePanel)Aggregate).ObjectID;
            }

            // Only new devices are checked against the database; saving an existing device does
            // not re-verify its parent, so a ParentId changed later is not looked up here.
            if (base.State == ObjectState.New)
            {
                // Throws if no panel with this ParentId is found, which stops base.Validate from
                // running and the new device from being saved.
                ParentExistanceCheck();
            }

            base.Validate();
        }

        /// <summary>
        /// Check if parent exists in database
        /// </summary>
        private void ParentExistanceCheck()
        {
            object[] args = { this.ParentId };
            // The result must be a GalaxyCCurePanel, not just any object; a null result or another
            // type both count as a missing parent.
            if (!(ClientServerConnection.Instance.FindObject(typeof(GalaxyCCurePanel), "ObjectID = ?", args, false) is GalaxyCCurePanel))
            {
                // ReasonCode ObjectNotFound lets callers tell a missing parent apart from other
                // data service failures.
                throw new DataServiceException("GalaxySecondaryDeviceParentDoesNotExist", typeof(GalaxyCCurePanel)) { ReasonCode = DataServiceLayerExceptionCode.ObjectNotFound };
            }
        }

        /// <summary>
        /// Initialize this <see cref="GalaxyCCureSecondaryDevice" />.
        /// </summary>
        /// <param name="loadContainer">if set to <c>true</c> [load container].</param>
        protected override void Initialize(bool loadContainer)
        {
            this.actionLoadException = null;
            try
            {
                // A new device has no stored ObjectKey yet, so there are no action items to load.
                if (this.State == ObjectState.New)
                {
                    return;
                }

                if (!loadContainer)
                {
                    return;
                }

                // Action items are matched on the device's first key value and its full class type
                // name; the first key value must be boxed as int.
                object[] args = { (int)((object[])this.ObjectKey.Values)[0], this.ObjectKey.ClassType.FullName };

                IDataServiceCollection actionItem = ClientServerConnection.Instance.FindCollection(typeof(ActionItem), "SourceID = ? and SourceType = ?", args) as IDataServiceCollection;
                if (actionItem == null)
                {
                    return;
                }

                foreach (DataServiceObject dataObject in actionItem)
                {
                    // Adds each action item to Container, which ValidateAndChangePartition then
                    // walks to repartition them.
                    Container.Add(dataObject);
                }

                // Dispose is skipped if enumeration or Add throws, because it is not in a finally
                // block.
                actionItem.Dispose();
            }
            catch (DataServiceException ex)
            {
                // Both catches only write to the event log, so Initialize never throws and the
                // container may be left partly filled.
                string warningString = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                // Writing to the event log under this source name can itself throw if the source
                // cannot be created or written to.
                EventLog.WriteEntry("Galaxy CCure Secondary Device Object", warningString);
            }
            catch (Exception ex)
            {
                string warningString = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                EventLog.WriteEntry("Galaxy CCure Secondary Device Object", warningString);
                this.actionLoadException = ex;
            }
        }

        private Exception actionLoadException;

        #endregion
        /// <summary>
        /// Sets the new partition ID on all contained objects that have a partition.
        /// </summary>
        /// <param name="currentOperator">The current operator.</param>
        /// <param name="oldPartitionID">The old partition ID.</param>
        /// <param name="newPartitionID">The new partition ID.</param>
        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
        {
            // Forces the attached action items into Container first; for a new device Initialize
            // returns at once, so nothing is repartitioned.
            this.Initialize(true);
            if (this.actionLoadException != null)
            {
                throw this.actionLoadException;
            }
            // oldPartitionID is not compared, so every contained object that has a partition moves
            // to newPartitionID whatever its current value.
            foreach (IDataServiceObject dataObject in this.Container)
            {
                // Objects with no PartitionID value are skipped rather than given one.
                if (dataObject["PartitionID"] != null)
                {
                    dataObject["PartitionID"] = newPartitionID;
                }
            }
        }

        public GalaxyCCureSecondaryDevice()
            : base()
        {

        }
    }
}
