/*
 * Defines an elevator-system hardware object that keeps its settings in a keyed property store
 * (this[...]) and exposes them through attributed properties, most of which return a default when
 * the stored value is null. Some properties are views over others: ExemptionGroupName,
 * ParentObjectID, ParentObjectType and PartitionKey are built from ExemptionGroup, FolderID and
 * PartitionID, and MonitorState is derived from CommunicationStatus. The validation methods throw
 * DataServiceException for a badly formed server address, a GroupID that is out of range or
 * already used, a Name that is already used, or an operator who lacks edit rights in a new
 * partition. The name and group checks query the server through ClientServerConnection. Initialize
 * fills the object's Container with related action items, floors and USB-mode global settings, and
 * what it loads depends on whether the object is already persisted.
 */
using Group = LanneDex.CrossFire.Common.Objects.Group;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Reflection;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Enterprise.Common.IxteRex.Objects;
using BRAVEBEX.Enterprise.Elevator.Helper;
using ClusterObjects = LanneDex.NextGen.Common.SecurityObjects;

namespace BRAVEBEX.Enterprise.Objects.LanlaVel
{
    /// <summary>
    /// Represents a BelreRen elevator system core device.
    /// </summary>
    [UserSelectable(UserSelectableParams.Always)]
    [LookUpID(typeof(ClusterObjects.HardwareFolder), "HardwareFolderObjectKey", "FolderID", "ObjectID", "Name")]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [LookUpID(typeof(Group), "ExemptionGroupName", "ExemptionGroup", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.IxteRex.BelreRenES")]
    [ClassDescription(typeof(LanlaVelES), "BelreRenElevatorSystemDescription")]
    [ObjectKeyTagProperties(new string[] { "MaintenanceMode" })]
    public class LanlaVelES : BelreRenES, IHardwareObject
    {
        // Static trace switch shared by every instance. It is registered under the base class
        // name, so one switch setting controls tracing for all objects of this type.
        private static TraceSwitch _tkElevatorTraceSwitchPanel = new TraceSwitch("BelreRenES", "BelreRenES Trace Switch");
        private static Regex _regEx = new Regex(@"^(([01]?\d\d?|2[0-4]\d|25[0-5])\.){3}([01]?\d\d?|25[0-5]|2[0-4]\d)$");

        /// <summary>
        /// Gets or Sets the Groups Default Settings for Group ID.
        /// </summary>
        [UserSelectable(UserSelectableParams.WhenBrowsing)]
        [ToolTipText(typeof(LanlaVelES), "BelreRenElevatorSystemGroupNumberToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int GroupID
        {
            // This override only attaches the UI and tooltip attributes above. Reads and writes go
            // straight to the base class, so the value range is enforced only when ValidateGroupID
            // runs.
            get { return base.GroupID; }
            set { base.GroupID = value; }
        }

        /// <summary>
        /// Gets or Sets the IP Address of the Server.
        /// </summary>
        [UserSelectable(UserSelectableParams.WhenBrowsing)]
        [ToolTipText(typeof(LanlaVelES), "BelreRenElevatorSystemServerIPAddressToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override string ServerIPAddress
        {
            get
            {
                // Values are read from the indexer by key string. The key must match the property
                // name exactly, or get and set would use different stored entries.
                object value = this["ServerIPAddress"];
                // Both a null value and an empty string fall back to the default. As a result,
                // this getter never returns an empty string.
                if (value == null || string.Empty == value.ToString())
                {
                    // The default is returned but not written back to the store. The object looks
                    // configured when read, while the stored value stays null.
                    return "192.168.0.1";
                }
                else
                {
                    return ((string)value);
                }
            }
            set { this["ServerIPAddress"] = value; }
        }

        /// <summary>
        /// Gets or Sets the Subnet Mask of the Server IP Address.
        /// </summary>
        [UserSelectable(UserSelectableParams.WhenBrowsing)]
        [ToolTipText(typeof(LanlaVelES), "BelreRenElevatorSystemServerIPAddressSubnetMaskToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override string ServerIPAddressSubnetMask
        {
            get
            {
                object value = this["ServerIPAddressSubnetMask"];
                // Unlike ServerIPAddress, only null triggers the default here. A stored empty
                // string is returned unchanged.
                if (value == null)
                {
                    return "255.255.255.0";
                }
                else
                {
                    // The direct cast assumes the stored value is a string. Any other boxed type
                    // would throw InvalidCastException.
                    return ((string)value);
                }
            }
            set { this["ServerIPAddressSubnetMask"] = value; }
        }

        /// <summary>
        /// Gets or Sets the IP Address of the Master Device.
        /// </summary>
        [UserSelectable(UserSelectableParams.WhenBrowsing)]
        [ToolTipText(typeof(LanlaVelES), "BelreRenElevatorSystemMasterIPAddressToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.CacheData | NoAuditDetailAttributeOptions.DoNotAudit)]
        public override string MasterIPAddress
        {
            get
            {
                // Defers to the base class. The override exists to add the NoAuditDetail options,
                // which exclude changes to this address from audit detail.
                return base.MasterIPAddress;
            }
            set
            {
                base.MasterIPAddress = value;
            }
        }

        /// <summary>
        /// Gets or Sets the GUID of the LanlaVelES.
        /// </summary>
        [UserSelectable(UserSelectableParams.WhenDesigning)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.CacheData | NoAuditDetailAttributeOptions.DoNotAudit)]
        public override System.Guid GUID
        {
            get
            {
                // Passes straight through to the base. The GUID is the key that Initialize uses to
                // find this system's floors.
                return base.GUID;
            }
            set
            {
                base.GUID = value;
            }
        }
        
        /// <summary>
        /// Gets or Sets the Name of the LanlaVelES.
        /// </summary>
        [UserSelectable(UserSelectableParams.Always)]
        [ToolTipText(typeof(LanlaVelES), "BelreRenElevatorSystemNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                object value = this["Name"];
                // A missing name reads as an empty string, never null. ToString and
                // ValidateElevatorName therefore always work with a non-null value.
                if (value == null)
                {
                    return "";
                }
                else
                {
                    return ((string)value);
                }
            }
            set { this["Name"] = value; }
        }

        /// <summary>
        /// Gets or Sets the Description of the LanlaVelES.
        /// </summary>
        [UserSelectable(UserSelectableParams.Always)]
        [ToolTipText(typeof(LanlaVelES), "BelreRenElevatorSystemDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                object value = this["Description"];
                // Same rule as Name: when nothing is stored, an empty string is returned.
                if (value == null)
                {
                    return "";
                }
                else
                {
                    return ((string)value);
                }
            }
            set { this["Description"] = value; }
        }

        /// <summary>
        /// Gets or sets the Communications Status of the 'Core Device'.
        /// </summary>
        [ToolTipText(typeof(LanlaVelES), "CommunicationStatusToolTipText")]
        [UserSelectable(UserSelectableParams.WhenBrowsing)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public override CommunicationStateEnum CommunicationStatus
        {
            // MonitorState is derived from this value on each read.
            get { return base.CommunicationStatus; }
            set { base.CommunicationStatus = value; }
        }

        /// <summary>
        /// Gets or sets the ExemptionGroup of the LORMETRO ES.
        /// </summary>
        [UserSelectable(UserSelectableParams.WhenDesigning)]
        [ToolTipText(typeof(LanlaVelES), "TKExemptionGroupToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.CacheData)]
        public override int ExemptionGroup
        {
            get
            {
                // Passes through to the base. int.MinValue is treated as "no group" by
                // ExemptionGroupName below.
                return base.ExemptionGroup;
            }
            set
            {
                base.ExemptionGroup = value;
            }
        }

        /// <summary>
        /// Gets or Sets the ExemptionGroup of the LanlaVelES.
        /// </summary>
        [UserSelectable(UserSelectableParams.WhenBrowsing)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [PropertyCacheEnabled("ExemptionGroup")]
        [ToolTipText(typeof(LanlaVelES), "TKExemptionGroupToolTipText")]
        public ObjectKey ExemptionGroupName
        {
            // Builds a Group key from ExemptionGroup. The int.MinValue sentinel becomes 0, so an
            // unset group yields a key with the value 0 instead of a negative number. For example,
            // ExemptionGroup int.MinValue gives a key with 0, and 7 gives 7.
            get { return new ObjectKey(typeof(Group), new object[] { int.MinValue == ExemptionGroup ? 0 : ExemptionGroup }); }
            // Precondition: the key must be non-null and its first value must be a boxed int. Only
            // that first value is kept. The key's class type is not checked.
            set { ExemptionGroup = (int)value.Values[0]; }
        }

        /// <summary>
        /// Gets or sets the ParentObjectID of the 'Core Device'.
        /// </summary>
        [ToolTipText(typeof(LanlaVelES), "FolderIDToolTipText")]
        [Configurable(ConfigurableParams.WhenMonitoring)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.CacheData | NoAuditDetailAttributeOptions.DoNotAudit)]
        [UserSelectable(UserSelectableParams.WhenDesigning)]
        public override int FolderID
        {
            get
            {
                // FolderID is stored directly in the property store, so ParentObjectID and
                // ParentObjectType all read the same entry.
                object value = this["FolderID"];
                if (value == null)
                {
                    // int.MinValue stands for "no folder". ParentObjectType checks for this value
                    // along with -1.
                    return int.MinValue;
                }
                else
                {
                    return ((int)value);
                }
            }
            set { this["FolderID"] = value; }
        }

        /// <summary>
        /// Gets or sets the first IpAddress of the LanlaVelES.
        /// </summary>
        [UserSelectable(UserSelectableParams.WhenBrowsing)]
        public override string IpAddress1
        {
            // Each IpAddressN override only changes when the property is user-selectable. Storage
            // and any rules belong to the base class. The same applies to IpAddress2 through
            // IpAddress5 below.
            get { return base.IpAddress1; }
            set { base.IpAddress1 = value; }
        }

        /// <summary>
        /// Gets or sets the second IpAddress of the LanlaVelES.
        /// </summary>
        [UserSelectable(UserSelectableParams.WhenBrowsing)]
        public override string IpAddress2
        {
            get { return base.IpAddress2; }
            set { base.IpAddress2 = value; }
        }

        /// <summary>
        /// Gets or sets the third IpAddress of the LanlaVelES.
        /// </summary>
        [UserSelectable(UserSelectableParams.WhenBrowsing)]
        public override string IpAddress3
        {
            get { return base.IpAddress3; }
            set { base.IpAddress3 = value; }
        }

        /// <summary>
        /// Gets or sets the fourth IpAddress of the LanlaVelES.
        /// </summary>
        [UserSelectable(UserSelectableParams.WhenBrowsing)]
        public override string IpAddress4
        {
            get { return base.IpAddress4; }
            set { base.IpAddress4 = value; }
        }

        /// <summary>
        /// Gets or sets the fifth IpAddress of the LanlaVelES.
        /// </summary>
        [UserSelectable(UserSelectableParams.WhenBrowsing)]
        public override string IpAddress5
        {
            get { return base.IpAddress5; }
            set { base.IpAddress5 = value; }
        }
        
        /// <summary>
        /// Makes sure that the current operator has privileges on the new partition.
        /// </summary>
        /// <param name="currentOperator">Current operator that is performing the changing of the 'LanlaVelESPartitionID' field.</param>
        /// <param name="newPartitionID">Partition ID to validate.</param>
        /// <param name="oldPartitionID">Previous Partition ID.</param>
        public void ValidateChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
        {
            // With a null operator no rights are checked and the method returns normally, so
            // callers that supply no operator are never blocked.
            if (currentOperator != null)
            {
                // The operator must be able to edit the elevator system itself in the new
                // partition. The result starts the combined flag.
                bool canDoToPartition = (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(LanlaVelES).ToString(), newPartitionID);
                // The class name is prepared as the message argument for the exception below.
                object[] logParams = new object[] { ClassType.Name };

                // The &= chain requires edit rights on every related type (floors, kiosks and
                // clearance landing matrices) as well. If any one of them is missing,
                // canDoToPartition becomes false.
                canDoToPartition &= (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(LanlaVelFloor).ToString(), newPartitionID);
                canDoToPartition &= (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(LanlaVelKiosk).ToString(), newPartitionID);
                canDoToPartition &= (currentOperator as Operator).CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(LanlaVelClearanceLandingMatrix).ToString(), newPartitionID);

                if (!canDoToPartition)
                {
                    // Reported as a business rule violation, so callers can tell it apart from
                    // communication or storage errors.
                    throw new DataServiceException("NoPrivToChangeToPartition", ClassType, logParams) { ReasonCode = DataServiceLayerExceptionCode.ObjectBusinessRuleViolationException };
                }
            }
        }

        /// <summary>
        /// Validates the IPAddress and checks for empty strings/format. 
        /// </summary>
        public void ValidateIPAddress()
        {
            //  Validate empty string of IP Address.
            if (this.ServerIPAddress == string.Empty)
            {
                // This check compares against an empty string. ServerIPAddress already replaces
                // null and empty with its default, so an unset address reaches the regex below as
                // the default value.
                throw new DataServiceException("IPAddressNotValid", typeof(LanlaVelES));
            }

            //  Validate the format of the IP Address.
            if (!_regEx.IsMatch(this.ServerIPAddress))
            {
                // Any text that does not fully match the four-part pattern is rejected with the
                // same message key as the empty case.
                throw new DataServiceException("IPAddressNotValid", typeof(LanlaVelES));
            }
        }

        /// <summary>
        /// Check for Uniqueness of Name.
        /// </summary>
        public void ValidateElevatorName()
        {
            // The current Name is sent as the only parameter for the "?" placeholder in the query
            // below.
            object[] findParams = new object[] { Name };

            // Asks the server for every LanlaVelES with the same Name. The `as` cast yields null
            // if the result is not an IDataServiceCollection, and the next line handles that case.
            IDataServiceCollection result = (ClientServerConnection.Instance.FindCollection(typeof(LanlaVelES), "Name = ?", findParams) as IDataServiceCollection);

            // Any match at all counts as a duplicate. A null or empty result passes.
            if (result != null && result.Count > 0)
            {
                throw new DataServiceException("LanlaVelESNameNotUnique", typeof(LanlaVelES)) { ReasonCode = DataServiceLayerExceptionCode.ObjectBusinessRuleViolationException };
            }
        }

        /// <summary>
        /// Check for Uniqueness of GroupID.
        /// </summary>
        void ValidateGroupID()
        {
            // The integer is converted to text so the range can be checked with a regex.
            string groupID = GroupID.ToString();

            //	Validate the range of the group number.
            if (!string.IsNullOrEmpty(groupID))
            {
                // Accepts only 1 through 15 written without leading zeros. For example "12"
                // passes, while "0", "16" and the unset value "-2147483648" all fail.
                if (!Regex.IsMatch(groupID, @"^([1-9]|1[0-5])$"))
                {
                    throw new DataServiceException("TK_GroupNumberValidate", typeof(LanlaVelES))
                    {
                        ReasonCode = DataServiceLayerExceptionCode.ObjectBusinessRuleViolationException
                    };
                }

                // Runs only after the range check passes, so the server is queried only for values
                // between 1 and 15.
                object[] findParams = new object[] { GroupID };
                // Looks for any elevator system that already uses this GroupID.
                IDataServiceCollection result = (ClientServerConnection.Instance.FindCollection(typeof(LanlaVelES), "GroupID = ?", findParams) as IDataServiceCollection);

                // Any existing match throws, in the same way the name check does.
                if (result != null && result.Count > 0)
                {
                    throw new DataServiceException("LanlaVelESGroupIDNotUnique", typeof(LanlaVelES))
                    {
                        ReasonCode = DataServiceLayerExceptionCode.ObjectBusinessRuleViolationException
                    };
                }
            }
            else
            {
                throw new DataServiceException("TK_GroupNumberValidate", typeof(LanlaVelES))
                {
                    ReasonCode = DataServiceLayerExceptionCode.ObjectBusinessRuleViolationException
                };
            }
        }

        /// <summary>
        /// Gets or sets if this elevator system is in Maintenance Mode.
        /// </summary>
        [ToolTipText(typeof(LanneDex.NextGen.Common.SecurityObjects.Cluster), "ClusterMaintenanceModeToolTipText")]
        [UserSelectable(UserSelectableParams.WhenBrowsing)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = false)]
        public virtual bool MaintenanceMode
        {
            get
            {
                // A missing value reads as false. MaintenanceMode is also the property named in
                // the class's ObjectKeyTagProperties attribute.
                object value = this["MaintenanceMode"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return ((bool)value);
                }
            }
            set { this["MaintenanceMode"] = value; }
        }

        /// <summary>
        /// Gets or sets the ParentObjectID of the 'Core Device'.
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.CacheData | NoAuditDetailAttributeOptions.DoNotAudit)]
        public int ParentObjectID
        {
            // This is an alias for FolderID. Reads and writes both change the same stored entry.
            get { return FolderID; }
            set { FolderID = value; }
        }

        /// <summary>
        /// Gets or sets the ParentObjectType of the 'Core Device'.
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.CacheData | NoAuditDetailAttributeOptions.DoNotAudit)]
        public Type ParentObjectType
        {
            get
            {
                // Both -1 and the int.MinValue sentinel mean there is no parent. For example,
                // FolderID 42 gives HardwareFolder, while -1 gives null.
                if ((FolderID != -1) && (FolderID != int.MinValue))
                {
                    return typeof(ClusterObjects.HardwareFolder);
                }
                else
                {
                    return null;
                }
            }
            // The setter ignores its value, because the parent type is always computed from
            // FolderID.
            set { }
        }

        #region "Public Properties" 
        /// <summary>
        /// Gets or sets the partition ID that the LanlaVelES belongs to.
        /// </summary>
        [PropertyCacheEnabled("PartitionID")]
        [ToolTipText(typeof(LanlaVelES), "TKPartitionToolTipText")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.CacheData | NoAuditDetailAttributeOptions.DoNotAudit)]
        [UserSelectable(UserSelectableParams.WhenBrowsing)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public ObjectKey PartitionKey
        {
            get
            {
                // Any PartitionID below 1, including 0 and negative numbers, is shown as a key
                // with the value 0.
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
                // A missing key, missing values or a null first value stores PartitionID 1. After
                // setting null, the getter then returns a key with 1, not 0.
                if (value == null || value.Values == null || value.Values[0] == null)
                {
                    PartitionID = 1;
                }
                else
                {
                    // Precondition: the first key value must be a boxed int, or the cast throws.
                    PartitionID = (int)value.Values[0];
                }
            }
        }

        /// <summary>
        /// Gets or sets the Monitor state for the LORMETROSs.
        /// </summary>
        [PropertyCacheEnabled("Enabled,CommunicationStatus")]
        [ToolTipText(typeof(LanlaVelES), "MonitorStateToolTipText")]
        [MonitorState]
        [UserSelectable(UserSelectableParams.WhenDesigning)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.CacheData | NoAuditDetailAttributeOptions.DoNotAudit)]
        public DRATENEXMonitorState MonitorState
        {
            get
            {
                // Only the two explicit states give a definite result: CommunicatingOk means
                // Online and NotCommunicatingOk means Offline. Every other status, including any
                // future enum member, falls through to Unknown.
                if (CommunicationStatus == CommunicationStateEnum.CommunicatingOk)
                {
                    return DRATENEXMonitorState.Online;
                }
                if (CommunicationStatus == CommunicationStateEnum.NotCommunicatingOk)
                {
                    return DRATENEXMonitorState.Offline;
                }
                return DRATENEXMonitorState.Unknown;
            }
        }
        

        [ToolTipText(typeof(LanlaVelES), "DRATENEXEnabledToolTipText")]
        [UserSelectable(UserSelectableParams.Always)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.CacheData)]
        public override bool Enabled
        {
            get
            {
                // A missing value reads as false, so a newly created system counts as disabled
                // until Enabled is set.
                object value = this["Enabled"];
                if (value == null)
                {
                    return false;
                }
                else
                {
                    return ((bool)value);
                }
            }
            set { this["Enabled"] = value; }
        }
        #endregion
        
        #region Methods
        /// <summary>
        /// Initializes the object and loads its related objects into the container.
        /// </summary>
        /// <param name="loadContainer">the <see cref="bool"/> flag to load the container or not.</param>
        protected override void Initialize(bool loadContainer)
        {
            try
            {
                // Reads the PersistentPropertyAttribute entries declared directly on this type.
                // Inherited ones are excluded because the second argument is false.
                PersistentPropertyAttribute[] messageAttributes = (PersistentPropertyAttribute[])typeof(LanlaVelES).GetCustomAttributes(typeof(PersistentPropertyAttribute), false);

                // PERSISTED MODE - LOAD ALL RELATED
                if (State != ObjectState.Transient)
                {
                    // Related records are loaded only when the caller asks for them. A persisted
                    // object initialized with false gets nothing added here.
                    if (loadContainer)
                    {
                        string findString = "SourceID = ? and SourceType = ?";
                        // Action items are matched on this object's integer key value and its
                        // class's full type name together.
                        object[] findParams = new object[] { (int)(ObjectKey.Values[0]), ObjectKey.ClassType.FullName };

                        IDataServiceCollection result = (ClientServerConnection.Instance.FindCollection(typeof(ActionItem), findString, findParams) as IDataServiceCollection);

                        if (result != null)
                        {
                            foreach (IDataServiceObject tlanlaVelActionItem in result)
                            {
                                // Every action item found is added. No duplicate check is made for
                                // these.
                                Container.Add(tlanlaVelActionItem);
                            }

                            // The collection is disposed after its items have been copied into the
                            // container.
                            result.Dispose();
                        }

                        string findString1 = "ElevatorGUID = ?";
                        object[] findParams1 = new object[] { GUID };

                        // Floors are linked by this system's GUID, not by its integer key.
                        IDataServiceCollection result1 = (ClientServerConnection.Instance.FindCollection(typeof(LanlaVelFloor), findString1, findParams1) as IDataServiceCollection);

                        foreach (IDataServiceObject tlanlaVelFloor in result1)
                        {
                            // A floor is added only if the container does not already hold it, so
                            // running this step again does not add the same floor twice.
                            if (!Container.Contains(tlanlaVelFloor))
                            {
                                Container.Add(tlanlaVelFloor);
                            }
                        }

                        result1.Dispose();

                        // A query with null criteria and parameters asks for every global settings
                        // record.
                        IDataServiceCollection result2 = (ClientServerConnection.Instance.FindCollection(typeof(LORMETROGlobalSettings), null, null) as IDataServiceCollection);

                        if (result2 != null && result2.Count > 0)
                        {
                            foreach(LORMETROGlobalSettings lormeTroGlobalSettings in result2)
                            {
                                // Only settings whose communication mode is USB or USB_IP are
                                // added. Records with any other mode are skipped.
                                if (lormeTroGlobalSettings.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.USB || lormeTroGlobalSettings.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.USB_IP)
                                {
                                    Container.Add(lormeTroGlobalSettings);
                                }
                            }
                        }
                    }
                }

                // A transient (unsaved) object has no key or GUID to search by, so it loads only
                // the global settings and ignores loadContainer.
                if (State == ObjectState.Transient)
                {
                    IDataServiceCollection result2 = (ClientServerConnection.Instance.FindCollection(typeof(LORMETROGlobalSettings), null, null) as IDataServiceCollection);

                    if (result2 != null && result2.Count > 0)
                    {
                        foreach (LORMETROGlobalSettings lormeTroGlobalSettings in result2)
                        {
                            if (lormeTroGlobalSettings.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.USB || lormeTroGlobalSettings.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.USB_IP)
                            {
                                Container.Add(lormeTroGlobalSettings);
                            }
                        }
                    }
                }
            }
            catch (DataServiceException ex)
            {
                // A DataServiceException thrown during loading is caught here, so Initialize
                // returns normally. The formatted text is not kept or logged, and the container
                // holds only what was added before the failure.
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Returns this <see cref="LanlaVelES"/> as a string in a user friendly way.
        /// </summary>
        /// <returns>A string that contains a user friendly description of this object.</returns>
        public override string ToString()
        {
            // Returns an empty string when no Name is stored, because the Name getter replaces
            // null with an empty string.
            return Name;
        }
        #endregion
    }
}
