namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Resources;
    using System.Runtime.Serialization;
    using System.Threading;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.DataServiceLayer.Import;
    using LanneDex.CrossFire.Common.LogMessageFormats;
    using LanneDex.CrossFire.Common.Objects;
    using LanneDex.CrossFire.Common.Shared;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;

    [UserSelectableAttribute(UserSelectableParams.None)]
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects")]
    [ClassDescription(typeof(Itv2CCureUser), "Itv2UserDescription")]
    [LookUpIDAttribute(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [LookUpIDAttribute(typeof(Itv2CCurePanel), "PanelName", "DeviceID", "ObjectID", "Name")]
    [LookUpIDAttribute(typeof(Itv2CCurePanel), "DeviceKey", "DeviceID", "ObjectID", "Name")]
    [LookUpIDAttribute(typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel), "PersonnelKey", "PersonnelGUID", "GUID", "Text12")]
    [LookUpIDAttribute(typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel), "PersonnelName", "PersonnelGUID", "GUID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionUsers")]
    public class Itv2CCureUser : Itv2IntrusionUsers, IHardwareObject, IImportableEntity, IImportable
    {
        /// <summary>
        /// Gets or sets the partition key.
        /// </summary>
        /// <value>The partition key.</value>
        [UserSelectableAttribute(UserSelectableParams.ReadOnly)]
        [ConfigurableAttribute(ConfigurableParams.ReadOnly)]
        [PropertyCacheEnabled("PartitionID")]
        [ToolTipText(typeof(Itv2CCurePanel), "Itv2CCureUserToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public ObjectKey PartitionKey
        {
            get
            {
                // IDs below 1 are shown as key 0 rather than as the stored value.
                if (this.PartitionID < 1)
                {
                    return new ObjectKey(typeof(Partition), 0);
                }

                return new ObjectKey(typeof(Partition), this.PartitionID);
            }

            set
            {
                // An empty key resets the partition to 1, not to 0.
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
            return Name;
        }

        /// <summary>
        /// Gets or sets the device key.
        /// </summary>
        /// <value>The device key.</value>
        [ConfigurableAttribute(ConfigurableParams.ReadOnly)]
        [PropertyCacheEnabled("DeviceID")]
        public ObjectKey DeviceKey
        {
            get
            {
                if (this.DeviceID < 1)
                {
                    return new ObjectKey(typeof(Itv2CCurePanel), 0);
                }

                return new ObjectKey(typeof(Itv2CCurePanel), this.DeviceID);
            }

            set
            {
                // An empty key sets DeviceID to 1.
                if (value == null || value.Values == null || value.Values[0] == null)
                {
                    this.DeviceID = 1;
                }
                else
                {
                    this.DeviceID = (int)value.Values[0];
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the personnel record
        /// </summary>
        [UserSelectableAttribute(UserSelectableParams.None)]
        [PropertyCacheEnabled("PersonnelGUID")]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2UserNameDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public ObjectKey PersonnelName
        {
            get
            {
                return new ObjectKey(typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel), this.PersonnelGUID);
            }

            set
            {
                // An empty key clears the link to the empty GUID, which the import checks treat as
                // no person.
                if (value == null || value.Values == null || value.Values[0] == null)
                {
                    this.PersonnelGUID = new Guid();
                }
                else
                {
                    this.PersonnelGUID = (Guid)value.Values[0];
                }
            }
        }

        /// <summary>
        /// Gets or sets the personnel key.
        /// </summary>
        /// <value>The personnel key.</value>
        [PropertyCacheEnabled("PersonnelGUID")]
        [ConfigurableAttribute(ConfigurableParams.ReadOnly)]
        public ObjectKey PersonnelKey
        {
            get
            {
                return new ObjectKey(typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel), this.PersonnelGUID);
            }

            set
            {
                if (value == null || value.Values == null || value.Values[0] == null)
                {
                    this.PersonnelGUID = new Guid();
                }
                else
                {
                    this.PersonnelGUID = (Guid)value.Values[0];
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the CCure user.
        /// </summary>
        /// <value>The name of the CCure user.</value>
        [UserSelectableAttribute(UserSelectableParams.None)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2UserNameDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                // A stored name that is missing is returned as an empty string, never null.
                object obj = this["Name"];

                if (obj == null)
                {
                    return string.Empty;
                }

                return (string)obj;
            }

            set
            {
                this["Name"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the description of the CCure user.
        /// </summary>
        /// <value>The description of the CCure user.</value>
        [UserSelectableAttribute(UserSelectableParams.None)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2UserDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                object obj = this["Description"];

                if (obj == null)
                {
                    return string.Empty;
                }

                return (string)obj;
            }

            set
            {
                this["Description"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the Altitude of the  user.
        /// </summary>
        /// <value>The Altitude of  user.</value>
        [UserSelectableAttribute(UserSelectableParams.Mandatory)]
        [ConfigurableAttribute(ConfigurableParams.Hidden)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2UserAltitudeDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override string Altitude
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

        /// <summary>
        /// Gets or sets the Device of the  user.
        /// </summary>
        /// <value>The Device of  user.</value>
        [UserSelectableAttribute(UserSelectableParams.Mandatory)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2UserDeviceDescriptionToolTipText")]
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
        /// Gets or sets the Device GUID of the  user.
        /// </summary>
        /// <value>The Device GUID of  user.</value>
        [UserSelectableAttribute(UserSelectableParams.Mandatory)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2UserDeviceGUIDDescriptionToolTipText")]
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
        /// Gets or sets the GUID of the  user.
        /// </summary>
        /// <value>The GUID of  user.</value>
        [UserSelectableAttribute(UserSelectableParams.Mandatory)]
        [ConfigurableAttribute(ConfigurableParams.Hidden)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2UserGUIDDescriptionToolTipText")]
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
        /// Gets or sets the latitude of the  user.
        /// </summary>
        /// <value>The latitude of  user.</value>
        [UserSelectableAttribute(UserSelectableParams.Mandatory)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2UserLatitudeDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override string Latitude
        {
            get
            {
                return base.Latitude;
            }

            set
            {
                base.Latitude = value;
            }
        }

        /// <summary>
        /// Gets or sets the longitude of the  user.
        /// </summary>
        /// <value>The longitude of  user.</value>
        [UserSelectableAttribute(UserSelectableParams.Mandatory)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2UserLongitudeDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override string Longitude
        {
            get
            {
                return base.Longitude;
            }

            set
            {
                base.Longitude = value;
            }
        }

        /// <summary>
        /// Gets  the ID of the  user.
        /// </summary>
        [UserSelectableAttribute(UserSelectableParams.Mandatory)]
        [ConfigurableAttribute(ConfigurableParams.Hidden)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2UserObjectIDDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int ObjectID
        {
            get
            {
                return base.ObjectID;
            }
        }

        /// <summary>
        /// Gets or sets the partition ID of the Zone.  Used for Partitioning.
        /// </summary>
        [UserSelectableAttribute(UserSelectableParams.Mandatory)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2UserPartitionIDDescriptionToolTipText")]
        [ConfigurableAttribute(ConfigurableParams.Hidden)]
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
        /// Gets or sets the device ID - the panel device ID to which this user is assigned
        /// </summary>
        [ConfigurableAttribute(ConfigurableParams.Hidden)]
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
        /// Gets or sets a value indicating whether this user is a template.
        /// </summary>
        [UserSelectableAttribute(UserSelectableParams.Mandatory)]
        [ConfigurableAttribute(ConfigurableParams.Hidden)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2UserTemplateToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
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
        /// Gets or sets the name of the panel.  User across network.
        /// </summary>
        [UserSelectableAttribute(UserSelectableParams.ReadOnly)]
        [PropertyCacheEnabled("DeviceID")]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2UserPanelNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public ObjectKey PanelName
        {
            get
            {
                // int.MinValue stands for a DeviceID that was never set and is shown as 0.
                return new ObjectKey(typeof(Itv2CCurePanel), new object[] { (int.MinValue == this.DeviceID) ? 0 : this.DeviceID });
            }

            set
            {
                // This setter has no null check, unlike the other key setters, so an empty key
                // throws.
                this.DeviceID = (int)((object[])value.Values)[0];
            }
        }

        /// <summary>
        /// Gets or sets the object ID of the parent object of this object. This property is used internally by the framework.
        /// </summary>
        /// <value>The object ID of the parent object of this object.</value>
        [PropertyCacheEnabled("DeviceID")]
        [ConfigurableAttribute(ConfigurableParams.Hidden)]
        [NoAuditDetail]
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
        /// Gets or sets the class of the parent object of this object. This property is used internally by the framework.
        /// </summary>
        /// <value>The object ID of the parent object of this object.</value>
        [PropertyCacheEnabled("DeviceID")]
        [ConfigurableAttribute(ConfigurableParams.Hidden)]
        [NoAuditDetail]
        public Type ParentObjectType
        {
            get
            {
                // Only -1 counts as having no parent; any other ID, including 0, reports the panel
                // type.
                if (this.DeviceID == -1)
                {
                    return null;
                }

                return typeof(Itv2CCurePanel);
            }

            set
            {
            }
        }

        /// <summary>
        /// Gets or sets User Index.
        /// </summary>
        [UserSelectableAttribute(UserSelectableParams.Mandatory)]
        [ConfigurableAttribute(ConfigurableParams.UserDefined)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2UserIndexToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int UserIndex
        {
            get
            {
                return base.UserIndex;
            }

            set
            {
                base.UserIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets User Pin.
        /// </summary>
        [UserSelectableAttribute(UserSelectableParams.Mandatory)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2UserPinToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override string UserPin
        {
            get
            {
                return base.UserPin;
            }

            set
            {
                base.UserPin = value;
            }
        }

        /// <summary>
        /// Gets or sets is the user is Supervisor or not
        /// </summary>
        [UserSelectableAttribute(UserSelectableParams.None)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2IsSupervisorToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool IsSupervisor
        {
            get
            {
                return base.IsSupervisor;
            }

            set
            {
                base.IsSupervisor = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is zone bypass.
        /// </summary>
        /// <value><c>true</c> if this instance is zone bypass; otherwise, <c>false</c>.</value>
        [UserSelectableAttribute(UserSelectableParams.None)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2IsZoneBypassToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool IsZoneBypass
        {
            get
            {
                return base.IsZoneBypass;
            }

            set
            {
                base.IsZoneBypass = value;
            }
        }

        /// <summary>
        /// /Gets or sets a value indicating whether this instance is bell squack.
        /// </summary>
        /// <value><c>true</c> if this instance is bell squack; otherwise, <c>false</c>.</value>
        [UserSelectableAttribute(UserSelectableParams.None)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2IsBellSquackToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool IsBellSquack
        {
            get
            {
                return base.IsBellSquack;
            }

            set
            {
                base.IsBellSquack = value;
            }
        }

        /// <summary>
        /// /Gets or sets a value indicating whether this instance is duress code.
        /// </summary>
        /// <value><c>true</c> if this instance is duress code; otherwise, <c>false</c>.</value>
        [UserSelectableAttribute(UserSelectableParams.None)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2IsDuressCodeToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool IsDuressCode
        {
            get
            {
                return base.IsDuressCode;
            }

            set
            {
                base.IsDuressCode = value;
            }
        }

        /// <summary>
        ///  /Gets or sets a value indicating whether this instance is remote access.
        /// </summary>
        /// <value><c>true</c> if this instance is remote access; otherwise, <c>false</c>.</value>
        [UserSelectableAttribute(UserSelectableParams.None)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2IsRemoteAccessToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool IsRemoteAccess
        {
            get
            {
                return base.IsRemoteAccess;
            }

            set
            {
                base.IsRemoteAccess = value;
            }
        }

        /// <summary>
        /// /Gets or sets a value indicating whether this instance is one time user.
        /// </summary>
        /// <value><c>true</c> if this instance is one time user; otherwise, <c>false</c>.</value>
        [UserSelectableAttribute(UserSelectableParams.None)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2IsOneTimeUseToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool IsOneTimeUse
        {
            get
            {
                return base.IsOneTimeUse;
            }

            set
            {
                base.IsOneTimeUse = value;
            }
        }

        /// <summary>
        /// Gets or sets Personnel GUID
        /// </summary>
        [UserSelectableAttribute(UserSelectableParams.Mandatory)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2PersonnelGuidToolTipText")]
        [ConfigurableAttribute(ConfigurableParams.Hidden)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override Guid PersonnelGUID
        {
            get
            {
                return base.PersonnelGUID;
            }

            set
            {
                base.PersonnelGUID = value;
            }
        }

        /// <summary>
        /// /Gets or sets a value indicating whether this instance system contact.
        /// </summary>
        /// <value><c>true</c> if this instance system contact; otherwise, <c>false</c>.</value>
        [UserSelectableAttribute(UserSelectableParams.None)]
        [ToolTipText(typeof(Itv2CCureUser), "Itv2IsSystemContactToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool SystemContact
        {
            get
            {
                return base.SystemContact;
            }

            set
            {
                base.SystemContact = value;
            }
        }

        /// <summary>
        /// Gets the type description of current object
        /// </summary>
        public string TypeDescription
        {
            get { return "ITV2 User"; }
        }

        protected override void Delete()
        {
            base.Delete();
        }

        /// <summary>
        /// Checks whether the personnel is already associated with a user on the same device.
        /// </summary>
        /// <returns>True if such an association already exists.</returns>
        internal bool IsDuplicatePersonnelAssociationForDevice()
        {
            object[] param = new object[] { this.PersonnelGUID, this.DeviceID, this.ObjectID };
            // Every user type stored as Itv2IntrusionUsers on this device is searched, except
            // this record itself.
            if (ClientServerConnection.Instance.FindObject(typeof(Itv2IntrusionUsers), "PersonnelGUID = ? and DeviceID = ? and ObjectID <> ?", param) is Itv2IntrusionUsers)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// check for duplicate user for device.
        /// </summary>
        /// <returns>IsDuplicate status.</returns>
        internal bool IsDuplicateUserForDevice()
        {
            object[] param = new object[] { this.UserIndex, this.DeviceID, this.ObjectID };
            // This record itself is excluded, so re-saving an existing import row with the same
            // index is not reported as a duplicate.
            if (ClientServerConnection.Instance.FindObject(typeof(Itv2IntrusionUsers), "UserIndex = ? and DeviceID = ? and ObjectID <> ?", param) is Itv2IntrusionUsers)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether [has server default PIN code mismatched with personnel credential].
        /// </summary>
        /// <param name="personnel">The personnel.</param>
        /// <returns>
        ///   <c>true</c> if [has server default PIN code mismatched with personnel credential]; otherwise, <c>false</c>.
        /// </returns>
        internal bool IsPersonnelPINValid(LanneDex.NextGen.Common.SecurityObjects.Personnel personnel)
        {
            // A null person, a PIN of zero or less, or a DeviceID below 1 makes the result false.
            if (personnel != null && personnel.DecodedPIN > 0 && this.DeviceID > 0)
            {
                Itv2CCurePanel panelObj = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), new object[] { this.DeviceID }), false) as Itv2CCurePanel;

                if (panelObj != null)
                {
                    // Example: with AccessCode "1234", PIN 5678 passes, 1234 fails for being
                    // equal, and 567 fails for having a different length.
                    if (personnel.DecodedPIN.ToString(CultureInfo.InvariantCulture).Length == panelObj.AccessCode.Length)
                    {
                        if (personnel.DecodedPIN.ToString(CultureInfo.InvariantCulture) != panelObj.AccessCode)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether personnel is disabled.
        /// </summary>
        /// <param name="personnel">The personnel.</param>
        /// <returns>
        ///   <c>true</c> if [is personnel disabled]; otherwise, <c>false</c>.
        /// </returns>
        internal bool IsPersonnelDisabled(LanneDex.NextGen.Common.SecurityObjects.Personnel personnel)
        {
            if (personnel != null && personnel.Disabled == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the personnel.
        /// </summary>
        /// <returns>Return personnel object.</returns>
        internal LanneDex.NextGen.Common.SecurityObjects.Personnel getPersonnel()
        {
            // A Guid can never be null, so only the empty GUID check has any effect.
            if (this.PersonnelGUID != null && this.PersonnelGUID != new Guid())
            {
                LanneDex.NextGen.Common.SecurityObjects.Personnel personnel = ClientServerConnection.Instance.FindObject(typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel), "GUID = ?", new object[] { this.PersonnelGUID }) as LanneDex.NextGen.Common.SecurityObjects.Personnel;

                if (personnel != null)
                {
                    return personnel;
                }
            }

            return null;
        }

        /// <summary>
        /// Update the derived property on the base object for ASSET, all done & validated ready for write.
        /// </summary>
        protected override void Validate()
        {
            // When the user is saved as part of a panel, the user takes that panel's ObjectID as
            // DeviceID, so the checks below run against the owning panel.
            if (this.Aggregate != null && this.Aggregate is Itv2CCurePanel)
            {
                this.DeviceID = ((Itv2CCurePanel)this.Aggregate).ObjectID;
            }

            // The parent panel is checked for records being written that are not saved as part of a panel.
            if (this.State != ObjectState.Unchanged && !(this.Aggregate is Itv2CCurePanel))
            {
                this.ParentExistanceCheck();
            }

            // Personnel validation runs only when both UseCCureAsMasterUser and
            // UseGeneralPINForPINOnly are on; otherwise any import is rejected below.
            if (this.isCCureMasterAndPINFeatureEnabled())
            {
                this.ValidateAndAssociatePersonnel();
            }
            else
            {
                System.Diagnostics.Trace.TraceInformation("ITV2CCureUser: Validate UseCCureAsMasterUser feature is disabled ");
                this.UpdateDefaultUserNameAndPIn();
            }
            // The base validation runs last, after DeviceID, Name and UserPin have been filled in
            // here.
            base.Validate();
        }

        /// <summary>
        /// Validates and throws exception in import context
        /// </summary>
        private void UpdateDefaultUserNameAndPIn()
        {
            // With the feature turned off, users cannot be imported at all; records from other
            // contexts pass.
            if (this.ContextId == ImportProcessor.Context)
            {
                throw new DataServiceException(Rm.GetString("ITv2User_UseGeneralPINForPINOnlyfeature_disabled"), typeof(Itv2CCureUser)) { ReasonCode = DataServiceLayerExceptionCode.ObjectInvalid };
            }
        }

        /// <summary>
        /// Validates and associate personnel.
        /// </summary>
        private void ValidateAndAssociatePersonnel()
        {
            try
            {
                if (mutex != null)
                {
                    // Only one validation at a time in this process may run the duplicate checks,
                    // index assignment and PIN update, so two imports cannot both find the same
                    // slot or PIN free; the release in the finally block runs even when a check
                    // throws.
                    mutex.WaitOne();
                }

                ////do not validate PIN and personnel for other context(Locak editor/PC Addin) than CCURE import
                if (this.ContextId == ImportProcessor.Context)
                {
                    // An import without a linked person is rejected outright, so the check below
                    // always sees a non-empty GUID.
                    if (PersonnelGUID == new Guid())
                    {
                        throw new DataServiceException(Rm.GetString("ITv2User_MissingPersonnelCredentials_UserAssociation"), typeof(Itv2CCureUser)) { ReasonCode = DataServiceLayerExceptionCode.ObjectInvalid };
                    }

                    if (PersonnelGUID != new Guid())
                    {
                        LanneDex.NextGen.Common.SecurityObjects.Personnel personnel = this.getPersonnel();
                        // If no person matches the GUID, nothing is checked and the record is
                        // saved as given.
                        if (personnel != null)
                        {
                            // A taken user index is checked before the personnel link, so a record
                            // failing both reports the index clash.
                            if (this.IsDuplicateUserForDevice())
                            {
                                throw new DataServiceException("Duplicate User for panel", typeof(Itv2CCureUser)) { ReasonCode = DataServiceLayerExceptionCode.ObjectInvalid };
                            }
                            else if (this.IsDuplicatePersonnelAssociationForDevice())
                            {
                                throw new DataServiceException(Rm.GetString("ITv2User_PersonnelwithUserExistsInPanel_UserAssociation"), typeof(Itv2CCureUser)) { ReasonCode = DataServiceLayerExceptionCode.ObjectInvalid };
                            }

                            this.UpdateItv2User_NameAndUserPin(personnel);
                        }
                    }
                }
            }
            finally
            {
                if (mutex != null)
                {
                    mutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Updates the name and user pin.
        /// </summary>
        /// <param name="personnel">The personnel.</param>
        private void UpdateItv2User_NameAndUserPin(LanneDex.NextGen.Common.SecurityObjects.Personnel personnel)
        {
            if (personnel == null)
            {
                return;
            }

            // IsPersonnelPINValid is true only when the person's PIN is positive, a panel exists,
            // and the PIN has the same number of digits as the panel's AccessCode but differs from
            // it; every other case ends in the missing credentials error at the bottom.
            if (this.IsPersonnelPINValid(personnel))
            {
                ////validate personnel disabled status
                if (this.ContextId == ImportProcessor.Context && personnel.Disabled == true)
                {
                    throw new DataServiceException(Rm.GetString("Itv2UserAssociationWithDisablePersonnelError"), typeof(Itv2CCureUser)) { ReasonCode = DataServiceLayerExceptionCode.ObjectInvalid };
                }

                string whereClause = "GUID = ?";
                object[] argument = new object[] { this.PersonnelGUID };
                string personnelPinReceived = string.Empty;

                LanneDex.NextGen.Common.SecurityObjects.Personnel personnelObj = ClientServerConnection.Instance.FindObject(typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel), whereClause, argument) as LanneDex.NextGen.Common.SecurityObjects.Personnel;

                if (personnelObj != null)
                {
                    // personnelPinReceived stays empty unless the person has a non-empty GUID and
                    // a positive PIN, and that empty string is then checked as the PIN.
                    if (personnelObj.GUID != new Guid() && personnelObj.DecodedPIN > 0)
                    {
                        personnelPinReceived = personnelObj.DecodedPIN.ToString();
                    }
                }

                if (!this.ValidateDuplicatUserPin(personnelPinReceived))
                {
                    // int.MinValue marks an index that was never assigned; only then is a free
                    // slot picked, so an index given by the import is kept.
                    if (this.UserIndex == int.MinValue)
                    {
                        this.UserIndex = this.ValidateUserIndex();
                    }

                    // An existing PIN is never overwritten; the name and PIN are filled in from
                    // the person only when the PIN is empty.
                    if (string.IsNullOrEmpty(this.UserPin) && PersonnelGUID != new Guid())
                    {
                        this.UpdateNameAndUserpin(personnel);
                    }
                }
                else
                {
                    throw new DataServiceException(Rm.GetString("ITv2User_DuplicatePIN_UserAssociation"), typeof(Itv2CCureUser)) { ReasonCode = DataServiceLayerExceptionCode.ObjectInvalid };
                }
            }
            else
            {
                throw new DataServiceException(Rm.GetString("ITv2User_MissingPersonnelCredentials_UserAssociation"), typeof(Itv2CCureUser)) { ReasonCode = DataServiceLayerExceptionCode.ObjectInvalid };
            }
        }

        /// <summary>
        /// Checks for C-Cure system variable UseCCureAsMasterUser.
        /// Value of UseCCureAsMasterUser by default is false
        /// </summary>
        /// <returns>
        /// Boolean value
        /// </returns>
        private bool isCCureMasterAndPINFeatureEnabled()
        {
            // Both personnel system settings must be true; either one false turns the feature off.
            if (LanneDex.NextGen.Common.SecurityObjects.CCureSystemVariables.GetSystemVariableBool("Personnel", "UseCCureAsMasterUser")
                && LanneDex.NextGen.Common.SecurityObjects.CCureSystemVariables.GetSystemVariableBool("Personnel", "UseGeneralPINForPINOnly"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Validates the user index.
        /// </summary>
        private int ValidateUserIndex()
        {
            int newUserIndex = 0;
            List<int> userIndexSet = new List<int>();
            CollectionCriteria criteria = null;
            IDataServiceCollection itv2UserCollection = null;
            // The panel lookup result is used unchecked further down, so a DeviceID without a
            // matching panel ends in an exception when MaxUsers is read.
            Itv2CCurePanel panelObj = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), new object[] { this.DeviceID }), false) as Itv2CCurePanel;

            criteria = new CollectionCriteria(typeof(Itv2IntrusionUsers), null, null);
            criteria.WhereClause = "DeviceID = ?";
            criteria.Arguments = new object[] { this.DeviceID };
            criteria.PageNumber = 1;
            // Page size int.MaxValue pulls every user of this panel in one page, so the used index
            // set is complete.
            criteria.PageSize = int.MaxValue;

            itv2UserCollection = ClientServerConnection.Instance.FindCollection(criteria) as IDataServiceCollection;
            if (itv2UserCollection != null)
            {
                itv2UserCollection.LoadContainerOnEnumeration = false;
            }

            // This assumes the collection is not null and holds only Itv2IntrusionUsers; a null
            // collection or an item of another type would throw here before the count check below
            // is reached.
            userIndexSet = ((IEnumerable<DataServiceObject>)itv2UserCollection).Select(item => item as Itv2IntrusionUsers).ToList().Select(user => user.UserIndex).ToList();

            if (itv2UserCollection != null && ((ICollection<DataServiceObject>)itv2UserCollection).Count > 0)
            {
                ((IDisposable)itv2UserCollection).Dispose();
            }

            // A free slot is searched only while the panel holds fewer than MaxUsers - 1 users;
            // with MaxUsers = 4 a fourth user is refused once three exist, which keeps the search
            // range above from running out.
            if (userIndexSet.Count < panelObj.MaxUsers - 1)
            {
                // Enumerable.Range(2, MaxUsers + 1) yields MaxUsers + 1 candidates starting at 2;
                // with MaxUsers = 4 that is 2,3,4,5,6, so the lowest index not already used on
                // this panel is picked, and slot 1 is never handed out.
                newUserIndex = Enumerable.Range(2, panelObj.MaxUsers + 1).Except(userIndexSet).FirstOrDefault();
            }
            else
            {
                if (panelObj.MaxUsers == 0)
                {
                    throw new DataServiceException(Rm.GetString("ITv2User_MaxUserlimitZero_UserAssociation"), typeof(Itv2CCureUser)) { ReasonCode = DataServiceLayerExceptionCode.ObjectInvalid };
                }
                else
                {
                    throw new DataServiceException(Rm.GetString("ITv2User_MaxUserlimitMaxUsers_UserAssociation"), typeof(Itv2CCureUser)) { ReasonCode = DataServiceLayerExceptionCode.ObjectInvalid };
                }
            }

            return newUserIndex;
        }

        /// <summary>
        /// Validates the duplicat user pin.
        /// </summary>
        /// <param name="userCode">The user code.</param>
        /// <returns>True if duplicate</returns>
        private bool ValidateDuplicatUserPin(string userCode)
        {
            try
            {
                // PINs are stored encrypted, so the candidate is encrypted the same way before it
                // is compared in the query; the query can only match if both sides use the same
                // encryption.
                string encryptedUserCode = EncryptDecryptEngine.Encrypt(userCode, true);
                CollectionCriteria criteria = null;
                List<string> usercodes = new List<string>();
                DataServiceCollection userCondificationCol = null;

                criteria = new CollectionCriteria(typeof(Itv2IntrusionUsers), null, null);
                criteria.WhereClause = "UserPin = ? and DeviceID = ?";
                criteria.Arguments = new object[] { encryptedUserCode, this.DeviceID };
                criteria.PageNumber = 1;
                criteria.PageSize = int.MaxValue;

                userCondificationCol = ClientServerConnection.Instance.FindCollection(criteria) as DataServiceCollection;

                if (userCondificationCol != null)
                {
                    userCondificationCol.LoadContainerOnEnumeration = false;
                }

                if (userCondificationCol != null && userCondificationCol.Count > 0)
                {
                    // The record being validated is excluded by ObjectID, so saving an existing
                    // user with its own unchanged PIN does not count as a duplicate.
                    foreach (Itv2IntrusionUsers itv2User in userCondificationCol.Cast<Itv2IntrusionUsers>().Cast<Itv2IntrusionUsers>().Where(pType => pType.ObjectID != this.ObjectID))
                    {
                        if (!usercodes.Contains(itv2User.UserPin))
                        {
                            usercodes.Add(itv2User.UserPin);
                        }
                    }

                    userCondificationCol.Dispose();
                }

                // Any other user on the same panel holding this PIN makes the result true.
                if (usercodes.Any())
                {
                    return true;
                }
            }
            catch (Exception)
            {
                // Any failure while searching is reported as a duplicate, so the caller refuses
                // the PIN rather than accepting one it could not check.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the default name and user pin.
        /// </summary>
        /// <param name="personnel">The personnel.</param>
        private void UpdateNameAndUserpin(LanneDex.NextGen.Common.SecurityObjects.Personnel personnel)
        {
            if (personnel == null)
            {
                return;
            }

            string panelName = string.Empty;
            if (this.PanelName != null && this.DeviceID > 0)
            {
                Itv2CCurePanel panelObj = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), new object[] { this.DeviceID }), false) as Itv2CCurePanel;
                if (panelObj != null)
                {
                    panelName = panelObj.Name;
                }
            }

            if (personnel != null && personnel.GUID != new Guid())
            {
                // The name is built as last_first_panel_index, for example Smith_Ann_Panel1_5 for
                // index 5 on a panel named Panel1; panelName stays empty when DeviceID is not
                // above 0 or the panel is missing.
                this.Name = personnel.LastName + "_" + personnel.FirstName + "_" + panelName + "_" + this.UserIndex.ToString();
                // The PIN is taken from the person's decoded PIN as decimal text.
                this.UserPin = personnel.DecodedPIN.ToString();
                this.Enabled = true;

                if (this.ContextId == ImportProcessor.Context)
                {
                    System.Diagnostics.Trace.TraceInformation("ITv2 user import in Progress for user : link to personnel " + this.UserIndex.ToString() + " For Panel" + panelName.ToString());
                }

                // When the two system settings are not both on, the person's name is replaced by
                // the generic User_index_panel form.
                if (!this.isCCureMasterAndPINFeatureEnabled())
                {
                    System.Diagnostics.Trace.TraceInformation("ITv2 user import in Progress for user : link to personnel " + this.UserIndex.ToString() + " For Panel" + panelName.ToString());
                    this.Name = "User_" + this.UserIndex.ToString() + "_" + panelName;
                }
            }
        }

        /// <summary>
        /// Check Parent exists
        /// </summary>
        /// <exception cref="DataServiceException">Exception</exception>
        private void ParentExistanceCheck()
        {
            object[] param = new object[] { this.DeviceID };

            // The panel is looked up by DeviceID; if no panel is found, the save is refused.
            if (!(ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePanel), this.DeviceID, false) is Itv2CCurePanel))
            {
                throw new DataServiceException("Itv2UserParentDoesNotExist", typeof(Itv2CCureOutput)) { ReasonCode = DataServiceLayerExceptionCode.ObjectInvalid };
            }
        }

        /// <summary>
        /// Processes the audit data.
        /// </summary>
        /// <param name="messageType">Type of the message.</param>
        /// <param name="args">The args.</param>
        /// <param name="noAuditDetailList">The no audit detail list.</param>
        /// <param name="auditProperties">The audit properties.</param>
        /// <param name="enableFieldAudit">The bit to indicate whether to field audit is on or off .</param>
        /// <param name="enableNoDetailAudit">The bit to indicate whether to no detail audit is on or off.</param>
        /// <param name="reserved">The reserved.</param>
        /// <returns>Returns the object audit details</returns>
        protected override object[] ObjectAuditInfo(string messageType, PropertyChangedEventArgs[] args, System.Collections.Hashtable noAuditDetailList, System.Collections.Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
        {
            // Lookup IDs are turned into readable names only for field audits of changed objects
            // that carry arguments.
            if (enableFieldAudit && (messageType.Equals("ObjectChanged")) && (args != null) && (auditProperties != null))
            {
                LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
            }

            return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
        }

        /// <summary>
        /// Validates the and change partition.
        /// </summary>
        /// <param name="currentOperator">The current operator.</param>
        /// <param name="oldPartitionID">The old partition ID.</param>
        /// <param name="newPartitionID">The new partition ID.</param>
        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
        {
            // The operator and the old partition are not used; the new partition ID is written
            // straight to the stored object.
            ClientServerConnection.Instance.UpdateObjectById(this.ObjectKey, new string[] { "PartitionID" }, new object[] { newPartitionID }, false);
        }

        private static readonly System.Resources.ResourceManager Rm = new System.Resources.ResourceManager("BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());
        private static readonly Object locks = new Object();
        private static readonly Mutex mutex = new Mutex(); //// This mutex is used to prevent duplicate PIN entries
    }
}
