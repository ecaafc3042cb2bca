/*
 * Represents a Galaxy intrusion partition as a data service object. It exposes the integer
 * PartitionID and DeviceID through object-key views (PartitionKey and Panel) and derives a display
 * MonitorState from Enabled and the numeric ArmedState. Several properties read and write the
 * object's string indexer and fall back to a default when nothing is stored. During Validate the
 * panel ID is copied from an aggregate panel and, for a new object, the panel's existence is
 * confirmed through the client-server connection. Initialize loads the action items whose SourceID
 * and SourceType match this object into Container, and ValidateAndChangePartition reuses that load
 * to rewrite PartitionID on those items.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer.Import;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using Partition = LanneDex.CrossFire.Common.Objects.Partition;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects
{
    /// <summary>
    /// The two LookUpID attributes pair PartitionKey with PartitionID and Panel with DeviceID, the
    /// same pairs that the key properties below convert between.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects")]
    [UserSelectable(UserSelectableParams.None)]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [LookUpID(typeof(GalaxyCCurePanel), "Panel", "DeviceID", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Partition")]
    [ClassDescription(typeof(GalaxyCCurePartition), "GalaxyCCurePartitionDescription")]
    public class GalaxyCCurePartition : BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Partition, IHardwareObject,
        LanneDex.CrossFire.Common.ObjectDefinitions.IImportableEntity,
        LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportableEntity
    {
        #region Properties

        /// <summary>
        /// Property concealed because dataservice table has a column that differs in 
        /// data type. As such, new value PartitionKey has been introduced as connection 
        /// between database column FolderID and CrossFire/dataservice PartitionID, as required
        /// when different applications share a common database (which is database table Folder in this instance).
        /// </summary>
        [PropertyCacheEnabled("PartitionID")]
        [ToolTipText(typeof(GalaxyCCurePanel), "PartitionKey")]
        [UserSelectable(UserSelectableParams.SaveRequired)]
        [NoAuditDetail( NoAuditDetailAttributeOptions.Copy |
                        NoAuditDetailAttributeOptions.Remove)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", 
            QuickSearch = false)]
        public new ObjectKey PartitionKey
        {
            // Builds a fresh key on each read, so changing PartitionID is enough to change the
            // key.
            get
            {
                // Zero and negative IDs collapse to a key value of 0, so PartitionID 5 gives a key
                // of 5 while -3 gives a key of 0.
                if (PartitionID < 1)
                {
                    return new ObjectKey(typeof(Partition), 0);
                }
                else
                {
                    return new ObjectKey(typeof(Partition), PartitionID);
                }
            }
            set
            {
                // Each null check guards the next access: a null key, a null Values array or a
                // null first value all skip the cast below.
                if (value == null || value.Values == null || value.Values[0] == null)
                {
                    // The fallback writes 1, not 0, so after setting a null key the getter reports
                    // a key of 1 rather than 0.
                    PartitionID = 1;
                }
                else
                {
                    // Only the first key value is used; it is unboxed to int, so a boxed value of
                    // any other numeric type throws InvalidCastException.
                    PartitionID = (int)(value.Values[0]);
                }
            }
        }

        /// <summary>
        /// Property Panel is used to connect galaxy database column SYSTEMID 
        /// and CrossFire/dataservice DeviceID in table Partition.
        /// Property DeviceID is then concealed because 
        /// dataservice Group requires this regardless of it being in
        /// use or not as it is part of the parent chain concept used to verify 
        /// object existence within the Active Directory.
        /// </summary>
        [UserSelectable(UserSelectableParams.SaveRequired)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", 
            QuickSearch = false)]
        [PropertyCacheEnabled("DeviceID")]
        [ToolTipText(typeof(GalaxyCCurePartition), "Panel")]
        new public ObjectKey Panel
        {
            get
            {
                // DeviceID of int.MinValue becomes a key value of 0, and any other ID passes
                // through unchanged, so DeviceID 7 gives a Panel key of 7.
                return new ObjectKey(typeof(GalaxyCCurePanel), new object[] { int.MinValue == this.DeviceID ? 0 : DeviceID });
            }
            set
            {
                // Reads Values[0] without the null checks that the PartitionKey setter makes, so
                // the key and its Values array must be non-null.
                DeviceID = (int)value.Values[0];
            }
        }

        public override string ToString()
        {
            // Name never returns null, so ToString yields an empty string rather than null for a
            // partition with no stored name.
            return Name;
        }
        #endregion


        #region Hidden

        /// <summary>
        /// Overridden to show partition group name that is kept in the galaxy database.
        /// </summary>
        [UserSelectable(UserSelectableParams.None)]
        [ToolTipText(typeof(GalaxyCCurePartition), "GalaxyPartitionNameDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", 
            QuickSearch = true)]
        public override string Name
        {
            get
            {
                // Reads from the indexer store rather than from the base property, so a missing
                // entry comes back as null.
                object val = this["Name"];
                // A missing name becomes an empty string; a stored value that is not a string
                // makes the cast throw.
                return val == null ? "" : (string)val;
            }
            set
            {
                this["Name"] = value;
            }
        }


        /// <summary>
        /// Overridden to show partition enable status kept in galaxy database.
        /// </summary>
        [UserSelectable(UserSelectableParams.None)]
        [ToolTipText(typeof(GalaxyCCurePartition), "GalaxyPartitionEnabledDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", 
            QuickSearch = true)]
        public override bool Enabled
        {
            get
            {
                object val = this["Enabled"];
                // A missing entry reads as false, so a partition whose Enabled value was never
                // stored is reported as disabled and MonitorState returns Disabled.
                return val == null ? false : (bool)val;
            }
            set
            {
                this["Enabled"] = value;
            }
        }


        /// <summary>
        /// Overridden only to show GUID that contains Panel serial number, Device index number and Partition index number.
        /// Used to be concealed.
        /// </summary>
        [UserSelectable(UserSelectableParams.ConfigAfterAdd)]
        [ToolTipText(typeof(GalaxyCCurePartition), "GalaxyPartitionDeviceGUIDDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", 
            QuickSearch = false)]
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
        /// Overridden only to show Partition index number (same as what shows in galaxy hardware certificate file). 
        /// Used to be concealed.
        /// </summary>
        [UserSelectable(UserSelectableParams.ConfigAfterAdd)]
        [ToolTipText(typeof(GalaxyCCurePartition), "GalaxyPartitionDeviceIDDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", 
            QuickSearch = false)]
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
        /// Overridden to show Galaxy Partition Group contains the Partition.
        /// </summary>
        [UserSelectable(UserSelectableParams.SaveRequired)]
        [ToolTipText(typeof(GalaxyCCurePartition), "GalaxyPartitionGroupNumberDescriptionToolTipText")]
        [NoAuditDetail( NoAuditDetailAttributeOptions.Copy | 
                        NoAuditDetailAttributeOptions.Remove)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", 
            QuickSearch = false)]
        public override int GroupNumber
        {
            get
            {
                object val = this["GroupNumber"];
                // A missing entry reads as 0; the stored value must be a boxed int for the cast to
                // succeed.
                return val == null ? 0 : (int)val;
            }
            set
            {
                this["GroupNumber"] = value;
            }
        }

        /// <summary>
        /// Property is concealed because a new property ModeStatus was introduced to show 
        /// Galaxy status by text.
        /// </summary>
        [NoAuditDetail( NoAuditDetailAttributeOptions.Copy | 
                        NoAuditDetailAttributeOptions.Remove)]
        public override int ArmedState
        {
            get
            {
                return base.ArmedState;
            }
            set
            {
                base.ArmedState = value;
            }
        }

        /// <summary>
        /// New property ModeStatus introduced to show Galaxy dataservice Partition with 
        /// value set to enumeration GalaxyModeStatus.
        /// </summary>
        [UserSelectable(UserSelectableParams.SaveRequired)]
        [ToolTipText(typeof(GalaxyCCurePartition), "GalaxyPartitionArmedStateDescriptionToolTipText")]
        [NoAuditDetail( NoAuditDetailAttributeOptions.Copy | 
                        NoAuditDetailAttributeOptions.Remove)]
        [PropertyCacheEnabled("ArmedState")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", 
            QuickSearch = false)]
        public GalaxyModeStatus ModeStatus
        {
            get
            {
                // Read-only view of ArmedState cast to the enumeration, with no range check, so
                // any integer in ArmedState yields an enum value even when no named member
                // matches.
                return (GalaxyModeStatus)this.ArmedState;
            }            
        }

        /// <summary>
        /// Overridden only to show Galaxy GUID found in galaxy hardware certificate table dbo.ObjectInfo.
        /// </summary>
        [UserSelectable(UserSelectableParams.ConfigAfterAdd)]
        [ToolTipText(typeof(GalaxyCCurePartition), "GalaxyPartitionGUIDDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", 
            QuickSearch = false)]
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
        /// Overridden only to show ID value as indexed in galaxy databank.
        /// </summary>
        [UserSelectable(UserSelectableParams.ConfigAfterAdd)]
        [ToolTipText(typeof(GalaxyCCurePartition), "GalaxyPartitionObjectIDDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", 
            QuickSearch = false)]
        public override int ObjectID
        {
            get
            {
                return base.ObjectID;
            }
        }


        /// <summary>
        /// Overridden only to show ID value as indexed in galaxy databank.
        /// </summary>
        [UserSelectable(UserSelectableParams.ConfigAfterAdd)]
        [ToolTipText(typeof(GalaxyCCurePartition), "GalaxyPartitionPartitionIDDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", 
            QuickSearch = false)]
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
        /// Overridden only to hide Galaxy terminology does not show in Galaxy configuration.
        /// </summary>
        [UserSelectable(UserSelectableParams.ConfigAfterAdd)]
        [ToolTipText(typeof(GalaxyCCurePartition), "GalaxyPartitionTemplateDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", 
            QuickSearch = false)]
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
        /// Overridden only to show description text returned from database query to get partition description.
        /// </summary>
        [UserSelectable(UserSelectableParams.None)]
        [ToolTipText(typeof(GalaxyCCurePartition), "GalaxyPartitionDescriptionDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", 
            QuickSearch = true)]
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

        /// <summary>
        /// Overridden to use different partition state according to Galaxy Dataservice specification.
        /// </summary>
        [PropertyCacheEnabled("Enabled, ArmedState")]
        [MonitorState]
        [UserSelectable(UserSelectableParams.SaveRequired)]
        [NoAuditDetail( NoAuditDetailAttributeOptions.Copy | 
                        NoAuditDetailAttributeOptions.Remove)]
        [ToolTipText(typeof(GalaxyCCurePartition), "MonitorState")]
        public new GalaxyPartitionMonitorState MonitorState
        {
            get
            {
                // The Enabled check runs before any ArmedState lookup, so a disabled partition
                // reports Disabled even when its ArmedState is listed as tamper or alarm, for
                // example 12.
                if (false == this.Enabled)
                {
                    return GalaxyPartitionMonitorState.Disabled;
                }

                // Maps each raw ArmedState value to one of four display states by listing the
                // values that belong to each state; a value may appear in only one case label.
                switch (this.ArmedState)
                {
                    case 1:
                    case 4:
                    case 6:
                    case 13:
                    case 15:
                    case 23:
                    case 25:
                    case 38:
                    case 46:
                    case 99:
                        // ArmedState values 1, 4, 6, 13, 15, 23, 25, 38, 46 and 99 are the only
                        // ones that report Set.
                        return GalaxyPartitionMonitorState.Set;

                    //tamper
                    case 12:
                    // The tamper group is the values from 12 up to 117 that are listed here, plus
                    // every value from 128 through 172.
                    case 17:
                    case 22:
                    case 27:
                    case 32:
                    case 36:
                    case 40:
                    case 44:
                    case 48:
                    case 52:
                    case 55:
                    case 58:
                    case 61:
                    case 64:
                    case 67:
                    case 69:
                    case 71:
                    case 73:
                    case 75:
                    case 77:
                    case 80:
                    case 83:
                    case 86:
                    case 89:
                    case 92:
                    case 93:
                    case 94:
                    case 95:
                    case 96:
                    case 97:
                    case 101:
                    case 104:
                    case 106:
                    case 107:
                    case 113:
                    case 114:
                    case 115:
                    case 116:
                    case 117:
                    case 128:
                    case 129:
                    case 130:
                    case 131:
                    case 132:
                    case 133:
                    case 134:
                    case 135:
                    case 136:
                    case 137:
                    case 138:
                    case 139:
                    case 140:
                    case 141:
                    case 142:
                    case 143:
                    case 144:
                    case 145:
                    case 146:
                    case 147:
                    case 148:
                    case 149:
                    case 150:
                    case 151:
                    case 152:
                    case 153:
                    case 154:
                    case 155:
                    case 156:
                    case 157:
                    case 158:
                    case 159:
                    case 160:
                    case 161:
                    case 162:
                    case 163:
                    case 164:
                    case 165:
                    case 166:
                    case 167:
                    case 168:
                    case 169:
                    case 170:
                    case 171:
                    case 172:
                        // For example, an enabled partition with ArmedState 140 falls inside the
                        // continuous 128 to 172 run and returns Tamper.
                        return GalaxyPartitionMonitorState.Tamper;


                    //Alarm
                    case 5:
                    case 9:
                    case 10:
                    case 11:
                    case 14:
                    case 16:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    case 24:
                    case 26:
                    case 29:
                    case 30:
                    case 31:
                    case 33:
                    case 34:
                    case 35:
                    case 37:
                    case 39:
                    case 41:
                    case 42:
                    case 43:
                    case 45:
                    case 47:
                    case 49:
                    case 50:
                    case 51:
                    case 53:
                    case 54:
                    case 56:
                    case 57:
                    case 59:
                    case 60:
                    case 62:
                    case 63:
                    case 65:
                    case 66:
                    case 68:
                    case 70:
                    case 72:
                    case 74:
                    case 76:
                    case 78:
                    case 79:
                    case 81:
                    case 82:
                    case 84:
                    case 85:
                    case 87:
                    case 88:
                    case 90:
                    case 91:
                    case 98:
                    case 100:
                    case 102:
                    case 103:
                    case 105:
                    case 108:
                    case 109:
                    case 110:
                    case 111:
                    case 112:
                    case 118:
                    case 119:
                    case 120:
                    case 121:
                    case 122:
                    case 123:
                    case 124:
                    case 125:
                    case 126:
                    case 127:
                        // Alarm covers the listed values from 5 to 127, so an enabled partition
                        // with ArmedState 9 returns Alarm.
                        return GalaxyPartitionMonitorState.Alarm;

                    //unset
                    case 0:
                    // The explicit Unset values 0, 3, 7, 8 and 28 give the same result as the
                    // default branch.
                    case 3:
                    case 7:
                    case 8:
                    case 28:
                        return GalaxyPartitionMonitorState.Unset;
                    // Any value not listed above, such as 2, 173 or a negative number, is treated
                    // as Unset.
                    default:
                        return GalaxyPartitionMonitorState.Unset;
                }
            }
        }

        /// <summary>
        /// Overridden to map integer ParentObjectID with DeviceID.
        /// </summary>
        [PropertyCacheEnabled("DeviceID")]
        [NoAuditDetail( NoAuditDetailAttributeOptions.Copy | 
                        NoAuditDetailAttributeOptions.Remove)]
        public int ParentObjectID
        {
            get
            {
                // ParentObjectID is an alias for DeviceID, so writing it also changes Panel and
                // ParentObjectType.
                return DeviceID;
            }
            set
            {
                DeviceID = value;
            }
        }


        /// <summary>
        /// Overridden to return type Galaxy panel for Partition.
        /// </summary>
        [PropertyCacheEnabled("DeviceID")]
        [NoAuditDetail( NoAuditDetailAttributeOptions.Copy | 
                        NoAuditDetailAttributeOptions.Remove)]
        public Type ParentObjectType
        {
            get
            {
                // Only -1 means there is no parent; int.MinValue, which Panel shows as 0, still
                // reports a panel parent type.
                if (this.DeviceID == -1)
                {
                    return null;
                }                
                return typeof(GalaxyCCurePanel);
            }
            set
            {
                //Dont actually want to allow this to be set
            }
        }

        /// <summary>
        /// Overridden to show a Galaxy Panel is aware of is currently undergoing maintenance 
        /// state when this is true.
        /// </summary>
        [ToolTipText(typeof(Cluster), "ClusterMaintenanceModeToolTipText")]
        [UserSelectable(UserSelectableParams.SaveRequired)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", 
            QuickSearch = false)]
        public override bool MaintenanceMode
        {
            get
            {
                // A missing entry reads as false, so maintenance mode is off unless it has been
                // stored explicitly.
                object val = this["MaintenanceMode"];
                return val == null ? false : (bool)val;
            }
            set
            {
                this["MaintenanceMode"] = value;
            }
        }
        #endregion

        #region Database Methods
        /// <summary>
        /// Purposely empty because galaxy dataservice does not accept CRUD methods.
        /// </summary>
        protected override void Delete()
        {
        }

        /// <summary>
        /// Part of framework as overridden.  Takes the panel ID from the aggregate panel and
        /// checks that the parent panel exists when the partition is added.
        /// </summary>
        protected override void Validate()
        {
            // Copying the aggregate panel's ObjectID into DeviceID before the existence check
            // means the check looks up the panel that actually owns this partition, not whatever
            // DeviceID held before.
            if (this.Aggregate != null)
            {
                if (this.Aggregate is GalaxyCCurePanel )
                {
                    // An aggregate of any other type leaves DeviceID unchanged.
                    this.DeviceID = (this.Aggregate as GalaxyCCurePanel).ObjectID;
                }
            }

            // Only new objects are checked, so edits to an existing partition skip the panel
            // lookup.
            if (State == ObjectState.Add)
            {
                ParentExistanceCheck();
            }

            // Base validation runs last, after DeviceID has been set and the parent has been
            // confirmed.
            base.Validate();
        }


        /// <summary>
        /// Throws when no Galaxy panel with the partition's DeviceID exists.
        /// </summary>
        private void ParentExistanceCheck()
        {
            // The single query parameter is DeviceID, matched against the panel's ObjectID.
            object[] values = new object[] { DeviceID };
            // Any result that is not a GalaxyCCurePanel becomes null through the as cast and is
            // handled the same as a missing panel.
            var parent = ClientServerConnection.Instance.FindObject(typeof(GalaxyCCurePanel),
                                                               "ObjectID = ?",
                                                               values, false) as GalaxyCCurePanel;
            if (parent == null)
            {
                DataServiceException dBnotConfigured =
                                            new DataServiceException("GalaxyPartitionParentDoesNotExist", typeof(GalaxyCCurePanel));
                // The reason code lets callers tell a missing parent apart from other data service
                // failures.
                dBnotConfigured.ReasonCode = DataServiceLayerExceptionCode.NonExistentParent;
                throw dBnotConfigured;
            }
        }
        #endregion

		#region Framework methods
		protected override void Initialize(bool loadAggregateCollection, RemoteProxyOption proxyOption)
        {
            // A partition that is still being added has no stored key to search on, so nothing is
            // loaded.
            if (State == ObjectState.Add)
            {
                return;
            }
            // Callers that do not ask for the aggregate collection get no action item query at
            // all.
            if (!loadAggregateCollection)
            {
                return;
            }
            // Only the first key value is used, unboxed to int, paired with the key's full class
            // type name; together they identify this object as the source of its action items.
            object[] values = new object[] { (int)ObjectKey.Values[0], ObjectKey.ClassType.FullName };

            // The as cast gives null for any result that is not an IDataServiceCollection, which
            // the check below treats the same as no result.
            IDataServiceCollection actionItemColl = ClientServerConnection.Instance
                .FindCollection(typeof(ActionItem), "SourceID = ? and SourceType = ?", values)
                as IDataServiceCollection;

            if (actionItemColl == null)
            {
                return;
            }
            else
            {
                // Each found action item is added to Container, which is the list that
                // ValidateAndChangePartition later walks.
                foreach (DataServiceObject item in actionItemColl)
                {
                    Container.Add(item);
                }

                // The query collection is disposed once all of its items have been added to
                // Container.
                actionItemColl.Dispose();
            }
        }
        #endregion

        public void ValidateAndChangePartition(IDataServiceObject currentOperator,
            int oldPartitionID, int newPartitionID)
        {
            // Loads the action items into Container first; without this load the loop below would
            // only see what Container already held.
            Initialize(true);
            foreach (DataServiceObject item in this.Container)
            {
                // Items with no stored PartitionID are left as they are, so the rewrite only
                // touches items that already carry a partition value.
                if (item["PartitionID"] != null)
                {
                    item["PartitionID"] = newPartitionID;
                }
            }
        }
    }
}
