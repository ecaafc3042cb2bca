/*
 * Defines the VeldadexCCURECOP panel record, which ties a panel to an elevator system, front and
 * rear doors, two default landing matrices, a folder and a partition. Its integer IDs live in the
 * object's string indexer, and ObjectKey properties wrap them for the LookUpID attributes. Getters
 * return int.MinValue, an empty string or false when the indexer holds nothing, and the key
 * wrappers turn int.MinValue into 0. Validate runs the name, index and door uniqueness queries
 * through ClientServerConnection: all four for a new object, and for a changed object only those
 * whose property appears in ChangedPropertyDictionary. Any match throws a DataServiceException
 * with the NameNotUnique reason code.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer.Import;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Objects;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Helper;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
    /// <summary>
    /// Each LookUpID attribute pairs a key property of this class with the integer ID property its
    /// getter and setter use, as with DoorName over FrontDoorID and RearDoorName over RearDoorID.
    /// Both landing matrix keys and both door keys point at the same target type, so they differ
    /// only in the ID property they carry.
    /// </summary>
    [LookUpIDAttribute(typeof(LanneDex.CrossFire.Common.Objects.Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
   
    
    [UserSelectable(UserSelectableParams.KeepAlive)]
    [LookUpID(typeof(VeldadexCCUREES), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name")]
    [LookUpID(typeof(VeldadexCCUREDefaultLandingMatrix), "DefaultLandingMatrixName", "DefaultLandingMatrixID", "ObjectID", "Name")]
    [LookUpID(typeof(VeldadexCCUREDefaultLandingMatrix), "DefaultDisconnectedLandingMatrixName", "DefaultDisconnectedLandingMatrixID", "ObjectID", "Name")]
    [LookUpID(typeof(LanneDex.NextGen.Common.SecurityObjects.Door), "DoorName", "FrontDoorID", "ObjectID", "Name")]
    [LookUpID(typeof(LanneDex.NextGen.Common.SecurityObjects.Door), "RearDoorName", "RearDoorID", "ObjectID", "Name")]

    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESCOP")]
    [ClassDescription(typeof(VeldadexCCURECOP), "VeldadexElevatorSystemCOPDescription")]
    public class VeldadexCCURECOP : VeldadexESCOP, IHardwareObject, LanneDex.CrossFire.Common.ObjectDefinitions.IImportableEntity, LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportableEntity
    {
        #region properties
        #region public
        /// <summary>
        /// Only attributes are added here. The value is stored and read by the base class.
        /// ValidateCOPName and ValidateCOPIndex both use this GUID to scope their queries to one
        /// elevator system.
        /// </summary>
        [UserSelectable(UserSelectableParams.AllowInsert)]
        [ToolTipText(typeof(VeldadexCCURECOP), "VeldadexDOPElevatorSystemIDToolTipText")]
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

        [UserSelectable(UserSelectableParams.AllowUpdate)]


        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [PropertyCacheEnabled("ElevatorObjectID")]
        [ToolTipText(typeof(VeldadexCCURECOP), "VeldadexElevatorSystemToolTipText")]
        public ObjectKey ElevatorSystem
        {
            get
            {
                // An unset ElevatorObjectID (int.MinValue) gives a key of 0 rather than the
                // sentinel. For example, int.MinValue gives key 0, and 12 gives key 12.
                return new ObjectKey(typeof(VeldadexES), this.ElevatorObjectID == int.MinValue ? 0 : this.ElevatorObjectID);
            }
            set
            {
                // Only the first element of the key's Values array is read, and it must box an
                // int. A key whose Values is not an object[] or holds another type throws
                // InvalidCastException, and a null key throws before any assignment.
                this.ElevatorObjectID = (int)((object[])value.Values)[0];
            }
        }

        [UserSelectable(UserSelectableParams.AllowInsert)]
        [ToolTipText(typeof(VeldadexCCURECOP), "VeldadexDOPDoorIDToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditDisable)]
        public override int FrontDoorID
        {
            get
            {
                // A missing value becomes the int.MinValue sentinel. ValidateFrontDoorID treats
                // that sentinel, like 0, as no front door and skips every check.
                object value = this["FrontDoorID"];
                if (value == null) // Valid when peeking into an object
                {
                    return int.MinValue;
                }
                else
                {
                    return (int)value;
                }
            }

            set
            {
                this["FrontDoorID"] = value;
            }
        }

        [UserSelectable(UserSelectableParams.AllowUpdate)]

        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [PropertyCacheEnabled("FrontDoorID")]
        [ToolTipText(typeof(VeldadexCCURECOP), "VeldadexDoorNameToolTipText")]
        public ObjectKey DoorName
        {
            get
            {
                // Same mapping as ElevatorSystem: a front door ID of int.MinValue reads as key 0,
                // and the setter writes the key's first value straight back to FrontDoorID.
                return new ObjectKey(typeof(Door), this.FrontDoorID == int.MinValue ? 0 : this.FrontDoorID);
            }
            set
            {
                this.FrontDoorID = (int)((object[])value.Values)[0];
            }
        }

        [UserSelectable(UserSelectableParams.AllowInsert)]
        [ToolTipText(typeof(VeldadexCCURECOP), "VeldadexDOPDoorIDToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AuditDisable)]
        public override int RearDoorID
        {
            get
            {
                // Read the same way as FrontDoorID. ValidateRearDoorID skips every check for
                // int.MinValue and 0.
                object value = this["RearDoorID"];
                if (value == null) // Valid when peeking into an object
                {
                    return int.MinValue;
                }
                else
                {
                    return (int)value;
                }
            }

            set
            {
                this["RearDoorID"] = value;
            }
        }

        [UserSelectable(UserSelectableParams.AllowUpdate)]

        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [PropertyCacheEnabled("RearDoorID")]
        [ToolTipText(typeof(VeldadexCCURECOP), "VeldadexDoorNameToolTipText")]
        public ObjectKey RearDoorName
        {
            get
            {
                // The rear door key mirrors DoorName: int.MinValue becomes 0, and the setter casts
                // the first key value to int.
                return new ObjectKey(typeof(Door), this.RearDoorID == int.MinValue ? 0 : this.RearDoorID);
            }
            set
            {
                this.RearDoorID = (int)((object[])value.Values)[0];
            }
        }

        /// <summary>
        /// The number of the ESCOP that will be displayed on the Panel.
        /// </summary>
        [UserSelectable(UserSelectableParams.AllowUpdate)]
        [ToolTipText(typeof(VeldadexCCURECOP), "VeldadexCOPIDToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override int ElevatorID
        {
            // This is the panel index within one elevator system. ValidateCOPIndex rejects an
            // index that another panel with the same ElevatorGUID already holds.
            get
            {
                return base.ElevatorID;
            }
            set
            {
                base.ElevatorID = value;
            }
        }

        [UserSelectable(UserSelectableParams.AllowInsert)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [ToolTipText(typeof(VeldadexCCURECOP), "VeldadexDefaultLandingMatrixNameToolTipText")]
        public override int DefaultLandingMatrixID
        {
            get
            {
                // An unset matrix ID reads as int.MinValue, which DefaultLandingMatrixName turns
                // into key 0.
                object value = this["DefaultLandingMatrixID"];
                if (value == null) // Valid when peeking into an object
                {
                    return int.MinValue;
                }
                else
                {
                    return (int)value;
                }
            }

            set
            {
                this["DefaultLandingMatrixID"] = value;
            }
        }

        [UserSelectable(UserSelectableParams.AllowInsert)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [ToolTipText(typeof(VeldadexCCURECOP), "VeldadexDefaulDisconnectedtLandingMatrixNameToolTipText")]
        public override int DefaultDisconnectedLandingMatrixID
        {
            get
            {
                // Stored separately from DefaultLandingMatrixID under its own indexer name, with
                // the same int.MinValue sentinel when unset.
                object value = this["DefaultDisconnectedLandingMatrixID"];
                if (value == null) // Valid when peeking into an object
                {
                    return int.MinValue;
                }
                else
                {
                    return (int)value;
                }
            }

            set
            {
                this["DefaultDisconnectedLandingMatrixID"] = value;
            }
        }

        [UserSelectable(UserSelectableParams.AllowUpdate)]

        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [PropertyCacheEnabled("DefaultLandingMatrixID")]
        [ToolTipText(typeof(VeldadexCCURECOP), "VeldadexDefaultLandingMatrixIdToolTipText")]
        public ObjectKey DefaultLandingMatrixName
        {
            get
            {
                // The key is built from DefaultLandingMatrixID. An unset value (int.MinValue)
                // becomes 0, so a panel without a matrix yields key 0 rather than a negative ID.
                return new ObjectKey(typeof(VeldadexESDefaultLandingMatrix), this.DefaultLandingMatrixID == int.MinValue ? 0 : this.DefaultLandingMatrixID);
            }
            set
            {
                this.DefaultLandingMatrixID = (int)((object[])value.Values)[0];
            }
        }

        [UserSelectable(UserSelectableParams.AllowUpdate)]

        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [PropertyCacheEnabled("DefaultDisconnectedLandingMatrixID")]
        [ToolTipText(typeof(VeldadexCCURECOP), "VeldadexDefaultLandingMatrixIdToolTipText")]
        public ObjectKey DefaultDisconnectedLandingMatrixName
        {
            get
            {
                // Same conversion as DefaultLandingMatrixName, applied to the disconnected matrix
                // ID.
                return new ObjectKey(typeof(VeldadexESDefaultLandingMatrix), this.DefaultDisconnectedLandingMatrixID == int.MinValue ? 0 : this.DefaultDisconnectedLandingMatrixID);
            }
            set
            {
                this.DefaultDisconnectedLandingMatrixID = (int)((object[])value.Values)[0];
            }
        }

        /// <summary>
        /// The number of Floors for the ESCOP that will be displayed on the Panel.
        /// </summary>
        [UserSelectable(UserSelectableParams.AllowUpdate)]
        [ToolTipText(typeof(VeldadexCCURECOP), "VeldadexCopNumberOfFloorsToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.NumericUpDown", QuickSearch = false)]
        public override int NumberOfFloors
        {
            // Only attributes are added here. The floor count is stored by the base class.
            get
            {
                return base.NumberOfFloors;
            }
            set
            {
                base.NumberOfFloors = value;
            }
        }

        /// <summary>
        /// Returns Name, so an unnamed panel prints as an empty string rather than null.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
        #endregion

        #region private
        /// <summary>
        /// Only attributes are added here. The GUID is stored and read by the base class.
        /// </summary>
        [UserSelectable(UserSelectableParams.AllowInsert)]
        [ToolTipText(typeof(VeldadexCCURECOP), "GUIDToolTipText")]
        public override Guid GUID
        {
            set
            {
                base.GUID = value;
            }

            get
            {
                return base.GUID;
            }
        }

        [UserSelectable(UserSelectableParams.KeepAlive)]
        [ToolTipText(typeof(VeldadexCCURECOP), "VeldadexCOPNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                // A missing name reads as "", and ValidateCOPName queries with that empty string,
                // so at most one unnamed panel passes per elevator system.
                object value = this["Name"];
                if (value == null) // Valid when peeking into an object
                {
                    return "";
                }
                else
                {
                    return (string)value;
                }
            }

            set
            {
                this["Name"] = value;
            }
        }

        [UserSelectable(UserSelectableParams.KeepAlive)]
        [ToolTipText(typeof(VeldadexCCURECOP), "VeldadexCOPDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                // A missing description reads as "". No validation checks this property.
                object value = this["Description"];
                if (value == null) // Valid when peeking into an object
                {
                    return "";
                }
                else
                {
                    return (string)value;
                }
            }

            set
            {
                this["Description"] = value;
            }
        }

        /// <summary>
        /// Hidden in the configuration UI and editable only on insert. On a new object, Validate
        /// fills it from ElevatorObjectID when it is 0 or less. ParentObjectID and ParentObjectType
        /// both read it.
        /// </summary>
        [ConfigurableAttribute(ConfigurableParams.Hide | ConfigurableParams.EditOnInsert)]
        [UserSelectable(UserSelectableParams.AllowInsert)]
        [ToolTipText(typeof(VeldadexCCURECOP), "VeldadexDOPFolderIDToolTipText")]
        public override int FolderID
        {
            get
            {
                // An unset FolderID reads as int.MinValue. Validate counts that as not set (0 or
                // less), and ParentObjectType reports no parent for it.
                object value = this["FolderID"];
                if (value == null) // Valid when peeking into an object
                {
                    return int.MinValue;
                }
                else
                {
                    return (int)value;
                }
            }
            set
            {
                this["FolderID"] = value;
            }
        }

        /// <summary>
        /// Passes straight through to the base class. No validation checks it.
        /// </summary>
        public override Guid DeviceGUID
        {
            set
            {
                base.DeviceGUID = value;
            }

            get
            {
                return base.DeviceGUID;
            }
        }
        #endregion
        #endregion

        #region methods		
        #region public
        /// <summary>
        /// Each uniqueness check throws on its first conflict, so later checks do not run once one
        /// fails. On a new object the FolderID default is applied only after all four checks pass.
        /// </summary>
        protected override void Validate(IDataServiceObject currentOperator)
        {
            try
            {
                // A new object gets every check in this order: name, index, front door, rear door.
                if (this.State == ObjectState.New)
                {
                    ValidateCOPName();
                    ValidateCOPIndex();
                    ValidateFrontDoorID();
                    ValidateRearDoorID();

                    // Example: FolderID is int.MinValue and ElevatorObjectID is 12, so FolderID
                    // becomes 12 and ParentObjectID then reports 12. A FolderID already above 0 is
                    // kept.
                    if (this.FolderID <= 0)
                    {
                        this.FolderID = this.ElevatorObjectID;
                    }
                }
                else if (this.State == ObjectState.Changed)
                {
                    // Only changed properties are checked again, so editing just the description
                    // runs no queries.
                    if (ChangedPropertyDictionary.ContainsKey("Name"))
                    {
                        PropertyChangedEventArgs eventArgs = ChangedPropertyDictionary["Name"];

                        // The comparison ignores case, so a rename from "cop1" to "COP1" skips the
                        // name query, while "cop1" to "cop2" runs it. A null name reads as empty.
                        if (Convert.ToString(eventArgs.OldValue, CultureInfo.InvariantCulture).ToUpper() != Convert.ToString(eventArgs.NewValue, CultureInfo.InvariantCulture).ToUpper())
                            ValidateCOPName();
                    }
                    // Only a change to ElevatorID runs the index check. A change to ElevatorGUID
                    // alone does not appear among these keys and triggers none of them.
                    if (ChangedPropertyDictionary.ContainsKey("ElevatorID"))
                        ValidateCOPIndex();

                    // A changed front door ID goes through the same four queries and the
                    // front-equals-rear test that a new object gets.
                    if (ChangedPropertyDictionary.ContainsKey("FrontDoorID"))
                        ValidateFrontDoorID();

                    // A changed rear door ID is checked against both door columns, the door-only
                    // panels and the direct door maps.
                    if (ChangedPropertyDictionary.ContainsKey("RearDoorID"))
                        ValidateRearDoorID();

                }
            }
            catch (DataServiceException dataServiceException)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", dataServiceException.Message);
                throw dataServiceException;
            }
            catch (Exception exception)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", exception.Message);
                // Any other exception is traced at Verbose level through the panel trace switch
                // and rethrown with throw, which keeps its stack trace.
                Utilities.XFFormattedTrace(_veldadexCOPTraceSwitchPanel, TraceLevel.Verbose, "In VeldadexCCURECOP.Validate().");
                throw;
            }
        }

        /// <summary>
        /// Looks for any stored panel with this name and ElevatorGUID. Example: a second panel
        /// named Lobby under the same elevator system fails, while Lobby under another system
        /// passes.
        /// </summary>
        public void ValidateCOPName()
        {
            object[] findParams;

            findParams = new object[] { this.Name, this.ElevatorGUID };

            // The result is cast with as, so a result that is not an IDataServiceCollection
            // becomes null and the count test is skipped.
            var panels = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCURECOP), "Name = ? and ElevatorGUID = ?", findParams) as IDataServiceCollection;

            if (panels != null)
            {
                // The collection is cast to ICollection<DataServiceObject> to read Count. One
                // match is enough to throw.
                if (((ICollection<DataServiceObject>)panels).Count > 0)
                {
                    throw new DataServiceException("NameNotUnique", typeof(VeldadexCCUREFloor)) { ReasonCode = DataServiceLayerExceptionCode.NameNotUnique };
                }
            }
        }


        /// <summary>
        /// A door may serve only one place. The front door ID is matched against the front and rear
        /// doors of every panel, against VeldadexCCUREDOP door IDs and against
        /// ElevatorDirectDoorMap entries, and finally compared with this panel's own rear door.
        /// </summary>
        public void ValidateFrontDoorID()
        {
            // int.MinValue (unset) and 0 both mean no front door, and in that case no query runs.
            if (this.FrontDoorID != int.MinValue && this.FrontDoorID != 0)
            {
                if (!String.IsNullOrWhiteSpace(this.FrontDoorID.ToString()))
                {
                    object[] findParams;
                    findParams = new object[] { this.FrontDoorID };

                    // Example: FrontDoorID 7 fails here if any stored panel already has front door
                    // 7.
                    var veldadexCOPes = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCURECOP), "FrontDoorID = ?", findParams) as IDataServiceCollection;
                    if (veldadexCOPes != null)
                    {
                        if (((ICollection<DataServiceObject>)veldadexCOPes).Count > 0)
                        {
                            throw new DataServiceException("DoorNotUnique", typeof(VeldadexCCURECOP)) { ReasonCode = DataServiceLayerExceptionCode.NameNotUnique };
                        }
                    }

                    // The same ID is matched against the RearDoorID column, so door 7 cannot be
                    // the front door here and the rear door of another panel.
                    var rearDoorVeldadexCOPes = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCURECOP), "RearDoorID = ?", findParams) as IDataServiceCollection;
                    if (rearDoorVeldadexCOPes != null)
                    {

                        if (((ICollection<DataServiceObject>)rearDoorVeldadexCOPes).Count > 0)
                        {

                            throw new DataServiceException("DoorNotUnique", typeof(VeldadexCCURECOP)) { ReasonCode = DataServiceLayerExceptionCode.NameNotUnique };
                        }
                    }

                    // The same search runs over VeldadexCCUREDOP records, whose door field is
                    // named DoorID.
                    var doorVeldadexPanels = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCUREDOP), "DoorID = ?", findParams) as IDataServiceCollection;
                    if (doorVeldadexPanels != null)
                    {

                        if (((ICollection<DataServiceObject>)doorVeldadexPanels).Count > 0)
                        {

                            throw new DataServiceException("DoorNotUnique", typeof(VeldadexCCUREDOP)) { ReasonCode = DataServiceLayerExceptionCode.NameNotUnique };
                        }
                    }

                    // Check to See if the Door Is Used in One of the Created Settings for One Car
                    // Direct door maps are searched too, so a door already set up for one car
                    // cannot also be a panel door.
                    var elevatorDirectDoorMaps = ClientServerConnection.Instance.FindCollection(typeof(ElevatorDirectDoorMap), "DoorID = ?",
                                                     new object[] { this.FrontDoorID }) as DataServiceCollection;
                    if (elevatorDirectDoorMaps != null)
                    {

                        if (elevatorDirectDoorMaps.Count > 0)
                        {

                            throw new DataServiceException("DoorNotUnique", typeof(VeldadexESElevatorDirectDoorMap)) { ReasonCode = DataServiceLayerExceptionCode.NameNotUnique };
                        }
                    }
                    // Reached only when FrontDoorID is set and non-zero, so two unset doors never
                    // match here. Example: front 7 and rear 7 throw DoorNotUnique.
                    if (this.FrontDoorID == this.RearDoorID)
                    {
                        throw new DataServiceException("DoorNotUnique", typeof(VeldadexCCURECOP)) { ReasonCode = DataServiceLayerExceptionCode.NameNotUnique };
                    }

                }
            }
        }

        /// <summary>
        /// Mirrors ValidateFrontDoorID for the rear door. The ID is searched in both door columns
        /// of all panels, in VeldadexCCUREDOP door IDs and in direct door maps, and then compared
        /// with the front door.
        /// </summary>
        public void ValidateRearDoorID()
        {
            // An unset (int.MinValue) or zero rear door skips every query, so a panel with only a
            // front door passes this method.
            if (this.RearDoorID != int.MinValue && this.RearDoorID != 0)
            {
                if (!String.IsNullOrWhiteSpace(this.RearDoorID.ToString()))
                {
                    object[] findParams;
                    findParams = new object[] { this.RearDoorID };

                    // Example: RearDoorID 9 fails here if any panel already uses door 9 as its
                    // front door.
                    var veldadexCOPes = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCURECOP), "FrontDoorID = ?", findParams) as IDataServiceCollection;
                    if (veldadexCOPes != null)
                    {
                        if (((ICollection<DataServiceObject>)veldadexCOPes).Count > 0)
                        {
                            throw new DataServiceException("DoorNotUnique", typeof(VeldadexCCURECOP)) { ReasonCode = DataServiceLayerExceptionCode.NameNotUnique };
                        }
                    }

                    // Also matches this panel's own stored row when its rear door is unchanged,
                    // because the query has no filter on GUID or object ID.
                    var rearDoorVeldadexCOPes = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCURECOP), "RearDoorID = ?", findParams) as IDataServiceCollection;
                    if (rearDoorVeldadexCOPes != null)
                    {

                        if (((ICollection<DataServiceObject>)rearDoorVeldadexCOPes).Count > 0)
                        {

                            throw new DataServiceException("DoorNotUnique", typeof(VeldadexCCURECOP)) { ReasonCode = DataServiceLayerExceptionCode.NameNotUnique };
                        }
                    }

                    // Door-only panels (VeldadexCCUREDOP) are searched by their DoorID column with
                    // the rear door value.
                    var doorVeldadexPanels = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCUREDOP), "DoorID = ?", findParams) as IDataServiceCollection;
                    if (doorVeldadexPanels != null)
                    {

                        if (((ICollection<DataServiceObject>)doorVeldadexPanels).Count > 0)
                        {

                            throw new DataServiceException("DoorNotUnique", typeof(VeldadexCCUREDOP)) { ReasonCode = DataServiceLayerExceptionCode.NameNotUnique };
                        }
                    }
                    // Check to See if the Door Is Used in One of the Created Settings for One Car
                    var elevatorDirectDoorMaps = ClientServerConnection.Instance.FindCollection(typeof(ElevatorDirectDoorMap), "DoorID = ?",
                                                     new object[] { this.RearDoorID }) as DataServiceCollection;
                    if (elevatorDirectDoorMaps != null)
                    {

                        if (elevatorDirectDoorMaps.Count > 0)
                        {

                            throw new DataServiceException("DoorNotUnique", typeof(VeldadexESElevatorDirectDoorMap)) { ReasonCode = DataServiceLayerExceptionCode.NameNotUnique };
                        }
                    }
                    // Same comparison as in ValidateFrontDoorID. On a new object the front door
                    // check runs first, so when only this test fails it throws there.
                    if (this.FrontDoorID == this.RearDoorID)
                    {
                        throw new DataServiceException("DoorNotUnique", typeof(VeldadexCCURECOP)) { ReasonCode = DataServiceLayerExceptionCode.NameNotUnique };
                    }
                }
            }
        }

        

        /// <summary>
        /// The panel index, ElevatorID, must be unique within one elevator system, matched on
        /// ElevatorID and ElevatorGUID. A match raises VeldadexCOPIndexNotUnique with the NameNotUnique
        /// reason code.
        /// </summary>
        public void ValidateCOPIndex()
        {            
            object[] findParams;

            findParams = new object[] { this.ElevatorID, this.ElevatorGUID };

            // Example: index 3 under ElevatorGUID A fails if another panel under A already has
            // index 3, but passes if index 3 exists only under a different GUID.
            var veldadexCOPes = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCURECOP), "ElevatorID = ? and ElevatorGUID = ?", findParams) as IDataServiceCollection;

            if (veldadexCOPes != null)
            {
                if (((ICollection<DataServiceObject>)veldadexCOPes).Count > 0)
                {
                    throw new DataServiceException("VeldadexCOPIndexNotUnique", typeof(VeldadexCCUREFloor)) { ReasonCode = DataServiceLayerExceptionCode.NameNotUnique };
                }
            }
        }
        #endregion

        #region private

        #endregion
        #endregion

        /// <summary>
        /// An alias for FolderID. Reading or writing the parent ID reads or writes the folder ID
        /// directly.
        /// </summary>
        [PropertyCacheEnabled(PropertyName = "FolderID")]
        public int ParentObjectID
        {
            set
            {
                this.FolderID = value;
            }
            get
            {
                return this.FolderID;
            }
        }

        /// <summary>
        /// The parent type is derived from FolderID alone, and the setter discards any value given
        /// to it.
        /// </summary>
        [PropertyCacheEnabled(PropertyName = "FolderID")]
        public Type ParentObjectType
        {
            set
            {
                // left blank
            }
            get
            {
                // -1 and the int.MinValue sentinel report no parent. Any other FolderID, including
                // 0, reports the elevator system type as parent.
                return this.FolderID != -1 && this.FolderID != int.MinValue ? typeof(VeldadexCCUREES) : null;
            }
        }

        [PropertyCacheEnabled(PropertyName="PartitionID")]
        [ToolTipText(typeof(VeldadexCCUREES), "VeldadexCOPPartitionToolTipText")]
        [UserSelectable(UserSelectableParams.AllowUpdate)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public ObjectKey PartitionKey
        {
            // Any PartitionID below 1 reports key 0. Example: 0 or -5 gives key 0, while 4 gives
            // key 4.
            get
            {
                if (this.PartitionID < 1)
                    return new ObjectKey(typeof(Partition), 0/*zero being the root partition*/);
                else
                    return new ObjectKey(typeof(Partition), this.PartitionID);
            }
            set
            {
                // A null key, a null Values array or a null first value stores PartitionID 1.
                // Otherwise the first value is cast to int, and a non-int value throws
                // InvalidCastException.
                if ((value == null) ||  (((object[])value.Values)== null) ||  (((object[])value.Values)[0] == null))
                {
                    this.PartitionID = 1;
                }
                else
                {
                    this.PartitionID =(int)((object[])value.Values)[0];
                }
            }
        }

        [ToolTipText(typeof(VeldadexCCUREES), "VeldadexEnabledToolTipText")]
        [UserSelectable(UserSelectableParams.AllowInsert)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool Enabled
        {
            get
            {
                // An unset Enabled flag reads as false, so a panel is reported as disabled until
                // the flag is stored.
                object value = this["Enabled"];
                if (value == null) // Valid when peeking into an object
                {
                    return false;
                }
                else
                {
                    return (bool)value;
                }
            }
            set
            {
                this["Enabled"] = value;
            }
        }

        /// <summary>
        /// Runs Initialize(true) and then sets newPartitionID on every object in Container whose
        /// PartitionID is not null. Entries without a PartitionID value keep theirs unchanged.
        /// </summary>
        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
        {
            Initialize(true);
            foreach (DataServiceObject link in this.Container)
            {
                if (link["PartitionID"] != null)
                {
                    link["PartitionID"] = newPartitionID;
                }
            }
        }
        /// <override>
        /// ObjectAuditInfo
        /// </override>
        protected override object[] ObjectAuditInfo(String messageType, PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties, bool enableFieldAudit,
                               bool enableNoDetailAudit, object reserved)
        {
            // Conversion happens only when field audit is enabled, the message is an object-change
            // audit, and both args and auditProperties are non-null. args is passed by reference,
            // so the converted array is what the base call receives.
            try
            {
                if (enableFieldAudit && messageType.Equals(LanneDex.CrossFire.Common.Shared.Constants.OBJECT_AUDIT_OBJECT_CHANGE) && args != null && auditProperties != null)
                {
                    // Convert ID value to Name for Audit display
                    LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
                }
            }
            catch (Exception ex)
            {
                // A failed conversion is traced at Verbose level and swallowed, so the base audit
                // below still runs with args as they were.
                Utilities.XFFormattedTrace(_veldadexCOPTraceSwitchPanel, TraceLevel.Verbose, "VeldadexESCOP: RearDoorID audit {0}.", ex);
            }

            // The base class builds the audit data from the possibly converted args and the given
            // tables.
            return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
        }

        #region Trace Switches
        /// <summary>
        /// The trace switch is configured under the name "VeldadexESCOP", and that name is what sets
        /// its level. Validate and the audit code both write verbose traces through it.
        /// </summary>
        static TraceSwitch _veldadexCOPTraceSwitchPanel = new TraceSwitch("VeldadexESCOP", "VeldadexESCOP Trace Switch");
        #endregion
    }
}
