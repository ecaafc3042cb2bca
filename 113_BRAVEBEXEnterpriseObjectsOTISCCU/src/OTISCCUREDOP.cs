/*
 * Defines a stored panel object that sits on an elevator system landing and is linked to one door.
 * Most fields are kept in the object's indexer property bag, where a missing value reads back as a
 * default. Integer IDs use Int32.MinValue for "unset", and each ObjectKey property turns that into
 * key 0 for lookups. Before save, Validate copies LandingObjectID into an unset FolderID and then
 * runs uniqueness queries that throw NotUnique DataServiceExceptions. Initialize(true) loads
 * related records into Container, and ValidateAndChangePartition depends on that load before it
 * rewrites their PartitionID.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;

namespace BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects
{
    /// <summary>
    /// Each LookUpID attribute pairs an ObjectKey property declared below with the integer ID
    /// property that its getter and setter wrap: PartitionKey/PartitionID,
    /// ElevatorSystem/ElevatorObjectID, and the two landing matrix name keys with their matrix IDs.
    /// MaintenanceMode, listed in ObjectKeyTagProperties, is defined near the end of the class.
    /// </summary>
    [UserSelectable(UserSelectableParams.Optional)]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [LookUpID(typeof(OTISCCUREES), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name")]
    [LookUpID(typeof(OTISCCUREDefaultLandingMatrix), "DefaultLandingMatrixName", "DefaultLandingMatrixID", "ObjectID", "Name")]
    [LookUpID(typeof(OTISCCUREDefaultLandingMatrix), "DefaultDisconnectedLandingMatrixName", "DefaultDisconnectedLandingMatrixID", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESDOP")]
    [ClassDescription(typeof(OTISCCUREDOP), "OTISElevatorSystemDOPDescription")]
    [ObjectKeyTagProperties(new string[] { "MaintenanceMode" })]
    public class OTISCCUREDOP : BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESDOP, IHardwareObject
    {
        // Reads and writes go straight to the base ElevatorGUID; the override only attaches the
        // UI, tooltip and selection attributes for this panel type.
        [UserSelectable(UserSelectableParams.Mandatory)]
        [ToolTipText(typeof(OTISCCUREDOP), "OTISDOPElevatorSystemIDToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override Guid ElevatorGUID
        {
            get
            {
                return base.ElevatorGUID;
            }
            set
            {
                base.ElevatorGUID = value;
            }
        }
        /// <summary>
        /// Tells the DOP which elevator it controls. This represents the OTISES object ID.
        /// This is a database link to the OTISES object
        /// </summary>
        [UserSelectable(UserSelectableParams.Default)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [PropertyCacheEnabled("ElevatorObjectID")]
        [ToolTipText(typeof(OTISCCUREDOP), "OTISElevatorSystemToolTipText")]
        public ObjectKey ElevatorSystem
        {
            get
            {
                // An unset ElevatorObjectID (Int32.MinValue) becomes key value 0, so the key never
                // carries the sentinel. For example, MinValue gives (OTISES, 0) and 42 gives
                // (OTISES, 42).
                return new ObjectKey(typeof(OTISES), (ElevatorObjectID == Int32.MinValue) ? 0 : ElevatorObjectID);
            }

            set
            {
                // Set underlying integer property
                ElevatorObjectID = (int)value.Values[0];

            }
        }
        /// <summary>
        /// This property is related to the actual door object of CCURE it represents the ID
        /// </summary>
        [UserSelectable(UserSelectableParams.Mandatory)]
        [ToolTipText(typeof(OTISCCUREDOP), "OTISDOPDoorIDToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]        
        public override int DoorID
        {
            get
            {
                // A null bag entry means DoorID was never set, and it reads back as the
                // Int32.MinValue sentinel. ValidateDoorID and DOPDoorName both test for that
                // sentinel.
                object value = this["DoorID"];
                if (value == null)
                {
                    return Int32.MinValue;
                }

                return (int)value;
            }

            set
            {
                this["DoorID"] = value;
            }
        }

        /// <summary>
        /// This property is the database link to the actual door object for CCURE
        /// </summary>
        [UserSelectable(UserSelectableParams.Default)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [PropertyCacheEnabled("DoorID")]
        [ToolTipText(typeof(OTISCCUREDOP), "OTISDoorNameToolTipText")]
        public ObjectKey DOPDoorName
        {
            get
            {
                // Same sentinel-to-zero mapping as ElevatorSystem. An unset DoorID gives (Door,
                // 0); DoorID 7 gives (Door, 7).
                return new ObjectKey(typeof(Door), (DoorID == Int32.MinValue) ? 0 : DoorID);
            }
            set
            {
                // Set underlying integer property
                DoorID = (int)value.Values[0];

            }
        }

        // Passes through to base. NoAuditDetail keeps status flips out of detailed audit messages,
        // and MonitorState below is derived from this value.
        [UserSelectable(UserSelectableParams.Default)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        [NoAuditDetailAttribute(NoAuditDetailAttributeOptions.General)]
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

        /// <summary>
        /// This property is to indicate the current state of the Kiosk with the client.
        /// </summary>
        [UserSelectable(UserSelectableParams.Mandatory)]
        [ToolTipText(typeof(OTISCCUREDOP), "KioskStateToolTipText")]
        [PropertyCacheEnabled("Enabled,CommunicationStatus")]
        [NoAuditDetailAttribute(NoAuditDetailAttributeOptions.General)]
        [MonitorState()]
        public DECState MonitorState
        {
            get
            {
                // Online and Offline map one-to-one. Every other CommunicationStatus value,
                // including any value the enum adds later, reports Unknown.
                if (CommunicationStatus == CommunicationStateEnum.Online)
                {
                    return DECState.Online;
                }
                else if (CommunicationStatus == CommunicationStateEnum.Offline)
                {
                    return DECState.Offline;
                }

                return DECState.Unknown;
            }
        }

        // Pass-through to the base LandingGUID. The override exists only to carry this panel's
        // attributes.
        [UserSelectable(UserSelectableParams.Mandatory)]
        [ToolTipText(typeof(OTISCCUREDOP), "OTISDOPLandingIDToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override Guid LandingGUID
        {
            get
            {
                return base.LandingGUID;
            }
            set
            {
                base.LandingGUID = value;
            }
        }

        /// <summary>
        /// Links to the parent object, Landing group, of this KIOSK.
        /// </summary>
        [UserSelectable(UserSelectableParams.Mandatory)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [PropertyCacheEnabled("LandingObjectID")]
        [ToolTipText(typeof(OTISCCUREDOP), "OTISLandingNameToolTipText")]
        public ObjectKey LandingName
        {
            get
            {
                // The key is typed as the floor the panel is placed under, matching the landing ID
                // held in LandingObjectID.
                return new ObjectKey(typeof(OTISCCUREFloor), (LandingObjectID == Int32.MinValue) ? 0 : LandingObjectID);
            }

            set
            {
                // Set underlying integer property
                LandingObjectID = (int)value.Values[0];

            }
        }

        [UserSelectable(UserSelectableParams.Mandatory)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [ToolTipText(typeof(OTISCCUREDOP), "OTISKioskIDToolTipText")]
        [PropertyCacheEnabled("KioskIndex")]
        [NoAuditDetailAttribute(NoAuditDetailAttributeOptions.General)]
        public string KioskID
        {
            get
            {
                // BitConverter.GetBytes uses machine byte order. On a little-endian host bytes[0]
                // is the lowest byte of KioskIndex, so 515 (0x0203) displays as "2:3". The upper
                // two bytes are dropped, so 66051 (0x010203) also shows "2:3". The property has no
                // setter and changes only through KioskIndex.
                byte[] bytes = BitConverter.GetBytes(KioskIndex);
                return bytes[1].ToString() + ":" + bytes[0].ToString();
            }
        }

        // Pass-through to base. KioskID above formats this value for display, and
        // ValidateKioskIndex checks it for uniqueness per landing.
        [UserSelectable(UserSelectableParams.Mandatory)]
        [ToolTipText(typeof(OTISCCUREDOP), "OTISKioskIDToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [NoAuditDetailAttribute(NoAuditDetailAttributeOptions.General)]
        public override int KioskIndex
        {
            get
            {
                return base.KioskIndex;
            }
            set
            {
                base.KioskIndex = value;
            }
        }

        /// <summary>
        /// Default Landing Matrix - DefaultLandingMatrix
        /// </summary>
        [UserSelectable(UserSelectableParams.Mandatory)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [ToolTipText(typeof(OTISCCUREDOP), "OTISDefaultLandingMatrixNameToolTipText")]
        public override int DefaultLandingMatrixID
        {
            get
            {
                // Missing bag entry reads as Int32.MinValue. DefaultLandingMatrixName maps that to
                // key 0.
                object value = this["DefaultLandingMatrixID"];
                if (value == null)
                {
                    return Int32.MinValue;
                }

                return (int)value;
            }

            set
            {
                this["DefaultLandingMatrixID"] = value;
            }
        }

        /// <summary>
        /// Default Disconnected Landing Matrix - DefaultDisconnectedLandingMatrix
        /// </summary> 		
        [NoAuditDetailAttribute(NoAuditDetailAttributeOptions.General)]
        public override int DefaultDisconnectedLandingMatrixID
        {
            get
            {
                // Same unset handling as DefaultLandingMatrixID.
                // DefaultDisconnectedLandingMatrixName reads this value.
                object value = this["DefaultDisconnectedLandingMatrixID"];
                if (value == null)
                {
                    return Int32.MinValue;
                }

                return (int)value;
            }

            set
            {
                this["DefaultDisconnectedLandingMatrixID"] = value;
            }
        }

        /// <summary>
        /// Default Disconnected Landing Mask ID- DisconnectedMaskID
        /// </summary>
        [NoAuditDetailAttribute(NoAuditDetailAttributeOptions.General)]
        public override DOPDisconnectLock DisconnectedMaskID
        {
            // Pass-through to base, excluded from detailed audit by the attribute above.
            get
            {
                return base.DisconnectedMaskID;
            }

            set
            {
                base.DisconnectedMaskID = value;
            }
        }

        /// <summary>
        /// Default Landing Matrix Name that links with 
        /// DefaultLandingMatrixID used for this KIOSK
        /// </summary>
        public ObjectKey DefaultLandingMatrixName
        {
            get
            {
                // The key is built with typeof(OTISESDefaultLandingMatrix), and the unset sentinel
                // becomes 0. The setter stores the key's first value as the matrix ID.
                return new ObjectKey(typeof(OTISESDefaultLandingMatrix), (DefaultLandingMatrixID == Int32.MinValue) ? 0 : DefaultLandingMatrixID);
            }

            set
            {
                // Set underlying integer property
                DefaultLandingMatrixID = (int)value.Values[0];

            }
        }
        /// <summary>
        /// Default Disconnected Landing Matrix Name that links with 
        /// DefaultDisconnectedLandingMatrixID used for this KIOSK
        /// </summary>
        public ObjectKey DefaultDisconnectedLandingMatrixName
        {
            get
            {
                // Mirrors DefaultLandingMatrixName, using the disconnected matrix ID as the key
                // value.
                return new ObjectKey(typeof(OTISESDefaultLandingMatrix), (DefaultDisconnectedLandingMatrixID == Int32.MinValue) ? 0 : DefaultDisconnectedLandingMatrixID);
            }

            set
            {
                // Set underlying integer property
                DefaultDisconnectedLandingMatrixID = (int)value.Values[0];

            }
        }

        /// <summary>
        /// Converts the KIOSK object to a string.
        /// </summary>
        /// <returns>The name of the KIOSK.</returns>
        public override string ToString()
        {
            // Name's getter turns a missing value into String.Empty, so an unnamed panel converts
            // to "" rather than null.
            return this.Name;
        }

        // Pass-through to base. Initialize matches OTISDECCardLink rows against this GUID through
        // their DecGuid column.
        [ToolTipText(typeof(OTISCCUREDOP), "GUIDToolTipText")]
        [UserSelectable(UserSelectableParams.Mandatory)]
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

        [UserSelectable(UserSelectableParams.Optional)]
        [ToolTipText(typeof(OTISCCUREDOP), "OTISDOPNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                // A missing name reads as String.Empty. ValidateKioskName queries with that value,
                // so unnamed panels on the same landing collide with each other.
                object value = this["Name"];
                if (value == null)
                {
                    return String.Empty;
                }

                return (string)value;
            }

            set
            {
                this["Name"] = value;
            }
        }

        [UserSelectable(UserSelectableParams.Optional)]
        [ToolTipText(typeof(OTISCCUREDOP), "OTISDOPDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                // Missing description reads as String.Empty rather than null.
                object value = this["Description"];
                if (value == null)
                {
                    return String.Empty;
                }

                return (string)value;
            }

            set
            {
                this["Description"] = value;
            }
        }
        /// <summary>
        /// Represents the object ID of the Floor in which the DOP is
        /// setup
        /// </summary>
        [ToolTipText(typeof(OTISCCUREDOP), "OTISDOPFolderIDToolTipText")]
        [Configurable(ConfigurableParams.NotConfigurable)]
        [UserSelectable(UserSelectableParams.Mandatory)]
        public override int FolderID
        {
            get
            {
                // Unset reads as Int32.MinValue. Validate treats that value, and any value of 0 or
                // below, as "no folder" and fills it from LandingObjectID.
                object value = this["FolderID"];
                if (value == null)
                {
                    return Int32.MinValue;
                }

                return (int)value;
            }

            set
            {
                this["FolderID"] = value;
            }
        }

        /// <summary>
        /// Device GUID.
        /// </summary>
        public override Guid DeviceGUID
        {
            // Pass-through to base DeviceGUID, with no attributes added.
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
        /// Validates the object being saved
        /// </summary>
        /// <param name="currentOperator">The current operator</param>
        protected override void Validate(IDataServiceObject currentOperator)
        {
            try
            {
                // Runs before the uniqueness checks so the panel is always filed under its landing
                // floor, which ParentObjectType reports. For example, FolderID MinValue with
                // LandingObjectID 12 becomes 12. If LandingObjectID is also unset, FolderID stays
                // MinValue.
                if (FolderID <= 0)
                {
                    this.FolderID = this.LandingObjectID;
                }

                // New panels are checked for both a unique name and a unique door. Modified panels
                // are checked only for the properties recorded in ChangedPropertyDictionary, so an
                // unchanged name or door is not re-queried on every save.
                if (this.State == ObjectState.New)
                {
                    ValidateKioskName();
                    ValidateDoorID();
                }
                else if (this.State == ObjectState.Modified)
                {
                    if (this.ChangedPropertyDictionary.ContainsKey("Name") == true)
                    {
                        LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs property;

                        property = this.ChangedPropertyDictionary["Name"];
                        // Renames that only change letter case skip the uniqueness check. A null
                        // old or new name is compared as an empty string.
                        if (Convert.ToString(property.OldValue, CultureInfo.InvariantCulture).ToUpper() != Convert.ToString(property.NewValue, CultureInfo.InvariantCulture).ToUpper())
                        {
                            ValidateKioskName();
                        }
                    }

                    // The door check runs only when DoorID itself changed. Changing DOPDoorName
                    // also lands here, because its setter writes DoorID.
                    if (this.ChangedPropertyDictionary.ContainsKey("DoorID") == true)
                    {
                        ValidateDoorID();
                    }
                }
            }
            catch (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException dataServiceException)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", dataServiceException.Message);

                // NotUnique errors from the validators leave through this branch as
                // DataServiceExceptions. Their ReasonCode is not altered, so callers can still
                // tell a duplicate apart from other failures.
                throw dataServiceException;
            }
            catch (Exception exception)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", exception.Message);
                // Only non-data-service failures are traced, at Verbose level on the shared static
                // switch. The bare throw then passes the same exception on to the caller.
                Utilities.XFFormattedTrace(_OTISKioskTraceSwitchPanel, TraceLevel.Verbose, "In OTISESDOP.Validate().");
                throw;
            }
        }

        // Uniqueness is per landing: the query matches on both Name and LandingObjectID. "Lobby"
        // can exist on landings 5 and 6, but any existing row with "Lobby" on landing 5 throws
        // NameNotUnique. The query does not exclude this object's own stored row.
        public void ValidateKioskName()
        {
            string name = this.Name;
            object[] args = new object[] { name, LandingObjectID };
            IDataServiceCollection col = ClientServerConnection.Instance.FindCollection(typeof(OTISCCUREDOP),
                                                                                  "Name = ? and LandingObjectID = ?", args) as IDataServiceCollection;
            if (col != null && col.Count > 0)
            {
                DataServiceException duplicateOType = new DataServiceException("NameNotUnique", typeof(OTISCCUREDOP));
                duplicateOType.ReasonCode = DataServiceLayerExceptionCode.NotUnique;
                throw duplicateOType;
            }
        }

        // A door may be linked to only one panel across all landings. An unset (MinValue) or zero
        // DoorID skips the query entirely, so several panels can have no door. Any existing row
        // with the same DoorID throws DoorNotUnique.
        public void ValidateDoorID()
        {
            if (DoorID != Int32.MinValue && DoorID != 0)
                if (!string.IsNullOrWhiteSpace(DoorID.ToString()))
                {
                    object[] args = new object[] { DoorID };
                    IDataServiceCollection col = ClientServerConnection.Instance.FindCollection(typeof(OTISCCUREDOP),
                    "DoorID = ?", args) as IDataServiceCollection;
                    if (col != null && col.Count > 0)
                    {
                        DataServiceException duplicateOType = new DataServiceException("DoorNotUnique", typeof(OTISCCUREDOP));
                        duplicateOType.ReasonCode = DataServiceLayerExceptionCode.NotUnique;
                        throw duplicateOType;
                    }
                }
        }
        // Same per-landing pattern as ValidateKioskName, applied to KioskIndex. Any stored row
        // with the same index and LandingObjectID throws OTISKioskIndexNotUnique.
        public void ValidateKioskIndex()
        {
            int Index = this.KioskIndex;
            object[] args = new object[] { Index, LandingObjectID };
            IDataServiceCollection col = ClientServerConnection.Instance.FindCollection(typeof(OTISCCUREDOP),
                "KioskIndex = ? " + "and LandingObjectID = ?", args) as IDataServiceCollection;
            if (col != null && col.Count > 0)
            {
                DataServiceException duplicateOType = new DataServiceException("OTISKioskIndexNotUnique", typeof(OTISCCUREDOP));
                duplicateOType.ReasonCode = DataServiceLayerExceptionCode.NotUnique;
                throw duplicateOType;
            }
        }
        /// <summary>
        /// Gets and sets the parent object ID
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        public int ParentObjectID
        {
            // Alias over FolderID in both directions. Setting ParentObjectID changes the folder
            // that Validate would otherwise fill from the landing.
            get { return FolderID; }
            set { FolderID = value; }
        }

        /// <summary>
        /// Gets the type of the parent object
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        public Type ParentObjectType
        {
            get
            {
                
                // -1 and an unset FolderID (Int32.MinValue) mean "no parent"; 0 still reports
                // a floor as the parent type.
                if (FolderID != -1 && FolderID != Int32.MinValue)
                {
                    return typeof(OTISCCUREFloor);
                }

                return null;
            }

            set
            {
            }
        }
        [PropertyCacheEnabled("PartitionID")]
        [ToolTipText(typeof(OTISCCUREES), "OTISDOPPartitionToolTipText")]
        [UserSelectable(UserSelectableParams.Default)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public ObjectKey PartitionKey
        {
            get
            {

                // Any PartitionID below 1, including the unset sentinel and 0, becomes key value
                // 0.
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
                // A null key, a null Values array or a null first value falls back to PartitionID
                // 1, instead of throwing as the other key setters do. For example, setting null
                // stores 1, and (Partition, 4) stores 4.
                if (value != null && value.Values != null && value.Values[0] != null)
                {
                    PartitionID = (int)value.Values[0];
                }
                else
                {
                    PartitionID = 1;
                }
            }
        }

        /// <summary>
        /// Gets and sets the enabled flag.
        /// </summary>
        [ToolTipText(typeof(OTISCCUREES), "OTISEnabledToolTipText")]
        [UserSelectable(UserSelectableParams.Mandatory)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool Enabled
        {
            get
            {
                // A missing value reads as false, so a panel that was never enabled reports
                // disabled.
                object value = this["Enabled"];
                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["Enabled"] = value;
            }
        }
        [ToolTipText(typeof(Cluster), "ClusterMaintenanceModeToolTipText")]
        [UserSelectable(UserSelectableParams.Default)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = false)]
        public virtual bool MaintenanceMode
        {
            get
            {
                // Missing value reads as false. The class-level ObjectKeyTagProperties attribute
                // names this property.
                object value = this["MaintenanceMode"];
                if (value == null)
                {
                    return false;
                }

                return (bool)value;
            }

            set
            {
                this["MaintenanceMode"] = value;
            }
        }
        // Loads the related records into Container through Initialize(true). It then sets
        // PartitionID to newPartitionID on each loaded object whose PartitionID entry is non-null;
        // objects without that entry are left alone. The panel's own PartitionID is not changed
        // here, and a new panel loads nothing, so nothing is updated.
        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
        {
            Initialize(true);
            foreach (DataServiceObject obj in Container)
            {
                if (obj["PartitionID"] != null)
                {
                    obj["PartitionID"] = newPartitionID;
                }
            }
        }
        protected override void Initialize(bool loadContainer)
        {
            try
            {
                // A New object has no stored ObjectID to look up by, so no related records are
                // loaded. The same is true when loadContainer is false. base.Initialize still runs
                // in both cases.
                if (State != ObjectState.New)
                {
                    if (loadContainer)
                    {
                        // ActionItems are matched by the integer first key value together with
                        // this class's full type name, so only items whose SourceType names this
                        // exact class are loaded.
                        object[] args = new object[] { (int)ObjectKey.Values[0], ObjectKey.ClassType.FullName };
                        IDataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(ActionItem), "SourceID = ? and SourceType = ?", args) as IDataServiceCollection;
                        if (collection != null)
                        {
                            foreach (DataServiceObject actionItem in collection)
                            {
                                Container.Add(actionItem);
                            }
                            // The ActionItem collection is disposed once its items are in
                            // Container.
                            collection.Dispose();
                        }

                        // The schedule maps, matrices, DEC objects, clearance maps and door maps
                        // that follow are all matched on KioskObjectID = this ObjectID. Empty
                        // results add nothing.
                        DataServiceCollection landingMatrixScheduleMapCollection = ClientServerConnection.Instance.FindCollection(typeof(LandingMatrixScheduleMap), "KioskObjectID = ?", ObjectID) as DataServiceCollection;
                        if (landingMatrixScheduleMapCollection != null && landingMatrixScheduleMapCollection.Count > 0)
                        {
                            foreach (DataServiceObject landingMatrixScheduleMap in landingMatrixScheduleMapCollection)
                            {
                                Container.Add(landingMatrixScheduleMap);
                            }
                        }

                        DataServiceCollection decOperationModeScheduleMapCollection = ClientServerConnection.Instance.FindCollection(typeof(DecOperationModeScheduleMap), "KioskObjectID = ?", ObjectID) as DataServiceCollection;
                        if (decOperationModeScheduleMapCollection != null && decOperationModeScheduleMapCollection.Count > 0)
                        {
                            foreach (DataServiceObject decOperationModeScheduleMap in decOperationModeScheduleMapCollection)
                            {
                                Container.Add(decOperationModeScheduleMap);
                            }
                        }

                        DataServiceCollection connectedDisconnectedLandingMatrix = ClientServerConnection.Instance.FindCollection(typeof(ConnectedDisconnectedLandingMatrix), "KioskObjectID = ?", ObjectID) as DataServiceCollection;
                        if (connectedDisconnectedLandingMatrix != null && connectedDisconnectedLandingMatrix.Count > 0)
                        {
                            foreach (DataServiceObject connectedDisconnectedLandingMatrixEntry in connectedDisconnectedLandingMatrix)
                            {
                                Container.Add(connectedDisconnectedLandingMatrixEntry);
                            }
                        }

                        DataServiceCollection otisDECObjectsCollection = ClientServerConnection.Instance.FindCollection(typeof(BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISDECObject), "KioskObjectID = ?", ObjectID) as DataServiceCollection;
                        if (otisDECObjectsCollection != null && otisDECObjectsCollection.Count > 0)
                        {
                            foreach (DataServiceObject decObjects in otisDECObjectsCollection)
                            {
                                Container.Add(decObjects);
                            }
                        }

                        DataServiceCollection otisDecClearanceMapObjectsCollection = ClientServerConnection.Instance.FindCollection(typeof(BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OtisDecClearanceMapObject), "KioskObjectID = ?", ObjectID) as DataServiceCollection;
                        if (otisDecClearanceMapObjectsCollection != null && otisDecClearanceMapObjectsCollection.Count > 0)
                        {
                            foreach (DataServiceObject clearanceMapObjects in otisDecClearanceMapObjectsCollection)
                            {
                                Container.Add(clearanceMapObjects);
                            }
                        }

                        // Card links are matched on DecGuid = this panel's GUID rather than on
                        // ObjectID.
                        DataServiceCollection otisDECCardLinkCollection = ClientServerConnection.Instance.FindCollection(typeof(BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISDECCardLink), "DecGuid = ?", GUID) as DataServiceCollection;
                        if (otisDECCardLinkCollection != null && otisDECCardLinkCollection.Count > 0)
                        {
                            foreach (DataServiceObject cardlink in otisDECCardLinkCollection)
                            {
                                Container.Add(cardlink);
                            }
                        }

                        DataServiceCollection otisDecDoorMapObjectsCollection = ClientServerConnection.Instance.FindCollection(typeof(BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OtisDecDoorMapObject), "KioskObjectID = ?", ObjectID) as DataServiceCollection;
                        if (otisDecDoorMapObjectsCollection != null && otisDecDoorMapObjectsCollection.Count > 0)
                        {
                            foreach (DataServiceObject doorMapObjects in otisDecDoorMapObjectsCollection)
                            {
                                Container.Add(doorMapObjects);
                            }
                        }
                    }
                }
            }
            catch (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException dataServiceException)
            {
                // A lookup's DataServiceException means no items: the panel still comes up. Any
                // other exception is raised to the caller.
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", dataServiceException.Message);
            }

            // The catch surrounds every lookup, so a DataServiceException in one lookup keeps the
            // items added before it and skips all later lookups. base.Initialize runs afterwards
            // either way.
            base.Initialize(loadContainer);
        }
        protected override object[] ObjectAuditInfo(string messageType, LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
        {
            // Name conversion happens only for ObjectChanged messages with field audit on and both
            // args and auditProperties present. args is passed by ref, so base receives whatever
            // array ConvertIdsToNames leaves in it. All other messages go to base unchanged.
            if (enableFieldAudit && messageType.Equals("ObjectChanged") && args != null && auditProperties != null)
                LanneDex.CrossFire.Common.LogMessageFormats.LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);

            return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
        }

        #region Fields

        // One static switch, named "OTISESDEC", is shared by every instance. It controls whether
        // Validate's Verbose trace for unexpected exceptions is written.
        private static TraceSwitch _OTISKioskTraceSwitchPanel = new System.Diagnostics.TraceSwitch("OTISESDEC", "OTISESDEC Trace Switch");

        #endregion
    }
}
