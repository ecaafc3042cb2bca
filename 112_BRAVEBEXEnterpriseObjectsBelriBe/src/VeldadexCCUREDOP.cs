/*
 * Defines a stored elevator object that ties a kiosk index on a landing to an elevator system, a
 * door, two default landing matrices and a partition. Values live in the base class's property bag
 * or pass through to VeldadexESDOP. Integer IDs use Int32.MinValue for "not set", and the
 * ObjectKey properties turn that into key value 0 and write Values[0] back on set. Before saving,
 * Validate fills an empty FolderID from the landing and then runs the uniqueness queries, each
 * throwing DataServiceException with ObjectAlreadyExists on a clash.
 */
using LanneDex.NextGen.Common.SecurityObjects;
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;

using ObjectIdentifier = LanneDex.CrossFire.Common.Core.ObjectIdentifier;
namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
    /// <summary>
    /// Each LookUpID names a key property of this class and the integer ID property behind it,
    /// matching the pairs implemented below: PartitionKey/PartitionID,
    /// ElevatorSystem/ElevatorObjectID, DefaultLandingMatrixName and
    /// DefaultDisconnectedLandingMatrixName with their IDs, and DOPDoorName/DoorID.
    /// MaintenanceMode, listed as a key tag property, is defined near the end of the class.
    /// </summary>
    [UserSelectable(UserSelectableParams.Default)]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [LookUpID(typeof(VeldadexCCUREES), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name")]
    [LookUpID(typeof(VeldadexCCUREDefaultLandingMatrix), "DefaultLandingMatrixName", "DefaultLandingMatrixID", "ObjectID", "Name")]
    [LookUpID(typeof(VeldadexCCUREDefaultLandingMatrix), "DefaultDisconnectedLandingMatrixName", "DefaultDisconnectedLandingMatrixID", "ObjectID", "Name")]
    [LookUpID(typeof(Door), "DOPDoorName", "DoorID", "ObjectID", "Name")]
   [ForceUpcastFromBaseType (BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDOP")]
    [ClassDescription(typeof(VeldadexCCUREDOP), "VeldadexElevatorSystemDOPDescription")]
    [ObjectKeyTagProperties(new string[] { "MaintenanceMode" })]
    public class VeldadexCCUREDOP : VeldadexESDOP, IHardwareObject, LanneDex.CrossFire.Common.ObjectDefinitions.IImportableEntity, LanneDex.CrossFire.Common.ObjectDefinitions.IImportable, LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportable, LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportableEntity
    {
        // Read only by the general catch in Validate, which writes a verbose trace line through
        // it; its level comes from configuration under the switch name VeldadexESDOP.
        private static TraceSwitch _veldadexKioskTraceSwitchPanel = new TraceSwitch("VeldadexESDOP", "VeldadexESDOP Trace Switch");

        #region Properties

        // Keeps the base value unchanged and only adds search, tooltip and text box attributes for
        // the elevator GUID.
        [UserSelectable(UserSelectableParams.QuickSearchAndResult)]
        [ToolTipText(typeof(VeldadexCCUREDOP), "VeldadexDOPElevatorSystemIDToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override System.Guid ElevatorGUID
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

        // The getter builds a VeldadexES key from ElevatorObjectID, so ElevatorObjectID 42 gives
        // key 42 and an unset ID gives key 0. The setter stores the first identifier value as an
        // int, so a key whose first value is not a boxed int throws InvalidCastException.
        [UserSelectable(UserSelectableParams.ResultOnly)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [PropertyCacheEnabled("ElevatorObjectID")]
        [ToolTipText(typeof(VeldadexCCUREDOP), "VeldadexElevatorSystemToolTipText")]
        public ObjectKey ElevatorSystem
        {
            get
            {
                return new ObjectKey(
                  typeof(VeldadexES),
                  this.ElevatorObjectID == Int32.MinValue ? 0 : this.ElevatorObjectID);
            }
            set
            {
                this.ElevatorObjectID = (int)((ObjectIdentifier)value).Values[0];
            }
        }

        // Stored in the property bag under "DoorID"; a missing entry reads as Int32.MinValue,
        // which ValidateDoorID treats like 0 as "no door". The value itself is kept out of audit
        // detail.
        [UserSelectable(UserSelectableParams.QuickSearchAndResult)]
        [ToolTipText(typeof(VeldadexCCUREDOP), "VeldadexDOPDoorIDToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.DoNotAuditValue)]
        public override int DoorID
        {
            get
            {
                object propValue = this["DoorID"];
                return propValue != null ? (int)propValue : Int32.MinValue;
            }
            set
            {
                this["DoorID"] = value;
            }
        }

        // Same mapping as ElevatorSystem but over DoorID with the Door type, so an unset door
        // shows as key 0.
        [UserSelectable(UserSelectableParams.ResultOnly)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [PropertyCacheEnabled("DoorID")]
        [ToolTipText(typeof(VeldadexCCUREDOP), "VeldadexDoorNameToolTipText")]
        public ObjectKey DOPDoorName
        {
            get
            {
                return new ObjectKey(
                  typeof(Door),
                  this.DoorID == Int32.MinValue ? 0 : this.DoorID);
            }
            set
            {
                this.DoorID = (int)((ObjectIdentifier)value).Values[0];
            }
        }

        // Passes the landing GUID through to the base class and only adds search and tooltip
        // attributes.
        [UserSelectable(UserSelectableParams.QuickSearchAndResult)]
        [ToolTipText(typeof(VeldadexCCUREDOP), "VeldadexDOPLandingIDToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override System.Guid LandingGUID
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

        [UserSelectable(UserSelectableParams.QuickSearchAndResult)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [PropertyCacheEnabled("LandingObjectID")]
        [ToolTipText(typeof(VeldadexCCUREDOP), "VeldadexLandingNameToolTipText")]
        public ObjectKey LandingName
        {
            get
            {
                // The key type used here is the floor type that ParentObjectType reports for the
                // landing, and the value comes from LandingObjectID.
                return new ObjectKey(
                  typeof(VeldadexCCUREFloor),
                  this.LandingObjectID == Int32.MinValue ? 0 : this.LandingObjectID);
            }
            // Writing the key changes LandingObjectID, which is the landing that the name and
            // kiosk-index checks filter on and the value Validate copies into an empty FolderID.
            set
            {
                this.LandingObjectID = (int)((ObjectIdentifier)value).Values[0];
            }
        }

        [UserSelectable(UserSelectableParams.ResultOnly)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [ToolTipText(typeof(VeldadexCCUREDOP), "VeldadexKioskIDToolTipText")]
        [PropertyCacheEnabled("KioskIndex")]
        public string KioskID
        {
            get
            {
                // BitConverter uses the machine's byte order; on a little-endian machine byte 0 is
                // the lowest byte, so KioskIndex 258 (0x0102) gives bytes 2 and 1 and shows as
                // "1:2". The upper two bytes are not shown, so 65794 (0x010102) also shows "1:2".
                byte[] kioskIndexBytes = BitConverter.GetBytes(this.KioskIndex);
                return kioskIndexBytes[1].ToString() + ":" + kioskIndexBytes[0].ToString();
            }
        }

        // Kept in the base class; ValidateKioskIndex requires it to be unique per landing, and its
        // value is kept out of audit detail.
        [UserSelectable(UserSelectableParams.QuickSearchAndResult)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [ToolTipText(typeof(VeldadexCCUREDOP), "VeldadexKioskIDToolTipText")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.DoNotAuditValue)]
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

        // Read from the property bag; a missing entry gives Int32.MinValue, which
        // DefaultLandingMatrixName shows as key 0.
        [UserSelectable(UserSelectableParams.QuickSearchAndResult)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [ToolTipText(typeof(VeldadexCCUREDOP), "VeldadexDefaultLandingMatrixNameToolTipText")]
        public override int DefaultLandingMatrixID
        {
            get
            {
                object propValue = this["DefaultLandingMatrixID"];
                return propValue != null ? (int)propValue : Int32.MinValue;
            }
            set
            {
                this["DefaultLandingMatrixID"] = value;
            }
        }

        // Same storage rule as DefaultLandingMatrixID but with no UI attributes;
        // DefaultDisconnectedLandingMatrixName reads and writes it.
        public override int DefaultDisconnectedLandingMatrixID
        {
            get
            {
                object propValue = this["DefaultDisconnectedLandingMatrixID"];
                return propValue != null ? (int)propValue : Int32.MinValue;
            }
            set
            {
                this["DefaultDisconnectedLandingMatrixID"] = value;
            }
        }
        
        public override DOPDisconnectLock DisconnectedMaskID
        {
            get
            {
                return base.DisconnectedMaskID;
            }
            set
            {
                base.DisconnectedMaskID = value;
            }
        }

        // Builds a VeldadexESDefaultLandingMatrix key from DefaultLandingMatrixID, mapping unset
        // to 0; setting it stores the key's first value as the ID.
        public ObjectKey DefaultLandingMatrixName
        {
            get
            {
                return new ObjectKey(
                  typeof(VeldadexESDefaultLandingMatrix),
                  this.DefaultLandingMatrixID == Int32.MinValue ? 0 : this.DefaultLandingMatrixID);
            }
            set
            {
                this.DefaultLandingMatrixID = (int)((ObjectIdentifier)value).Values[0];
            }
        }

        // Same mapping as DefaultLandingMatrixName, applied to the disconnected matrix ID.
        public ObjectKey DefaultDisconnectedLandingMatrixName
        {
            get
            {
                return new ObjectKey(
                  typeof(VeldadexESDefaultLandingMatrix),
                  this.DefaultDisconnectedLandingMatrixID == Int32.MinValue ? 0 : this.DefaultDisconnectedLandingMatrixID);
            }
            set
            {
                this.DefaultDisconnectedLandingMatrixID = (int)((ObjectIdentifier)value).Values[0];
            }
        }

        #endregion

        public override string ToString()
        {
            // Name never returns null, so a nameless object prints as an empty string.
            return this.Name;
        }

        #region Overridden Attributes

        // Passes the object GUID through to the base class and only adds quick-search and tooltip
        // attributes.
        [UserSelectable(UserSelectableParams.QuickSearchAndResult)]
        [ToolTipText(typeof(VeldadexCCUREDOP), "GUIDToolTipText")]
        public override System.Guid GUID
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

        // Read from the property bag with an empty-string default; ValidateKioskName requires it
        // to be unique per landing.
        [UserSelectable(UserSelectableParams.Default)]
        [ToolTipText(typeof(VeldadexCCUREDOP), "VeldadexDOPNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                object propValue = this["Name"];
                return propValue != null ? (string)propValue : String.Empty;
            }
            set
            { this["Name"] = value; }
        }

        [UserSelectable(UserSelectableParams.Default)]
        [ToolTipText(typeof(VeldadexCCUREDOP), "VeldadexDOPDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                object propValue = this["Description"];
                return propValue != null ? (string)propValue : String.Empty;
            }
            set
            { this["Description"] = value; }
        }

        // FolderID also serves as ParentObjectID, and Validate replaces any value of zero or below
        // with LandingObjectID.
        [Configurable(ConfigurableParams.Result)]
        [UserSelectable(UserSelectableParams.QuickSearchAndResult)]
        [ToolTipText(typeof(VeldadexCCUREDOP), "VeldadexDOPFolderIDToolTipText")]
        public override int FolderID
        {
            get
            {
                object propValue = this["FolderID"];
                return propValue != null ? (int)propValue : Int32.MinValue;
            }
            set
            {
                this["FolderID"] = value;
            }
        }

        // Passes the device GUID through to the base class with no extra attributes.
        public override System.Guid DeviceGUID {get
        {
            return base.DeviceGUID;
        }
            set
            {
                base.DeviceGUID = value;
            }}

        #endregion Overridden Attributes

        protected override void Validate(IDataServiceObject currentOperator)
        {
            try
            {
                // An unset (Int32.MinValue), zero or negative FolderID takes the landing's ID, so
                // FolderID Int32.MinValue with LandingObjectID 17 becomes 17 and ParentObjectType
                // then reports a floor. This runs before the checks, for new and changed objects
                // alike.
                if (this.FolderID <= 0)
                {
                    this.FolderID = this.LandingObjectID;
                }
                // For a new object all three checks run in the order name, kiosk index, door; the
                // first one to throw stops the rest.
                if (State == ObjectState.New)
                {
                    ValidateKioskName();
                    ValidateKioskIndex();
                    ValidateDoorID();
                }
                else if (State == ObjectState.Changed)
                {
                    // For an edited object only properties recorded in ChangedPropertyDictionary
                    // are rechecked, so edits to other fields never re-query the name, index or
                    // door.
                    if (ChangedPropertyDictionary.ContainsKey("Name"))
                    {
                        var oldName = (PropertyChangedEventArgs)ChangedPropertyDictionary["Name"];
                        // The comparison ignores case, so renaming "Kiosk1" to "KIOSK1" skips the
                        // uniqueness check. A null OldValue or NewValue is read as the empty string.
                        if (Convert.ToString(oldName.OldValue, CultureInfo.InvariantCulture).ToUpper() != Convert.ToString(oldName.NewValue, CultureInfo.InvariantCulture).ToUpper())
                        {
                            ValidateKioskName();
                        }
                    }
                    if (ChangedPropertyDictionary.ContainsKey("KioskIndex"))
                    {
                        ValidateKioskIndex();
                    }
                    if (ChangedPropertyDictionary.ContainsKey("DoorID"))
                    {
                        ValidateDoorID();
                    }
                }
            }
            catch (DataServiceException dataServiceException)
            {
               string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", dataServiceException.Message);
                throw dataServiceException;
            }
            catch (Exception exception)
            {
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", exception.Message);
                // Any other exception leaves a verbose trace line and is rethrown with its
                // original stack.
                Utilities.XFFormattedTrace(_veldadexKioskTraceSwitchPanel, TraceLevel.Verbose, "In VeldadexESDOP.Validate().");
                throw;
            }
        }

        /// <summary>
        /// Validate that there's no other DOP with same name on the same landing
        /// </summary>
        public void ValidateKioskName()
        {
            // Counts every stored VeldadexCCUREDOP with this exact Name on the same
            // LandingObjectID and throws NameNotUnique on any match. The query does not exclude
            // this object's own ID, and the same name on a different landing is allowed.
            string name = this.Name;
            object[] parameters = new object[] { name, this.LandingObjectID };
            IDataServiceCollection col = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCUREDOP), "Name = ? and LandingObjectID = ?", parameters)
                as IDataServiceCollection;
            if (col != null && col.Count > 0)
            {
                throw new DataServiceException("NameNotUnique", typeof(VeldadexCCUREDOP))
                {
                    ReasonCode = DataServiceLayerExceptionCode.ObjectAlreadyExists
                };
            }
        }

        /// <summary>
        /// Validate that the door is not already used by another DOP or COP
        /// </summary>
        public void ValidateDoorID()
        {
            // Int32.MinValue and 0 both mean no door, so no query runs. The queries have no
            // landing filter, which makes a door unique across all landings.
            if (this.DoorID != Int32.MinValue && this.DoorID != 0)
            {
                if (!(string.IsNullOrWhiteSpace(this.DoorID.ToString())))
                {
                    // The same single-value parameter array serves all three queries.
                    object[] parameters = new object[] { this.DoorID };
                    // First looks for another DOP already holding this door.
                    IDataServiceCollection col = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCUREDOP), "DoorID = ?", parameters)
                        as IDataServiceCollection;
                    if (col != null && col.Count > 0)
                    {
                        throw new DataServiceException("DoorNotUnique", typeof(VeldadexCCUREDOP))
                        {
                            ReasonCode = DataServiceLayerExceptionCode.ObjectAlreadyExists
                        };
                    }

                    // Then checks COPs using the door as their front door; the exception names
                    // VeldadexCCURECOP so a caller can tell which kind of object holds the door.
                    IDataServiceCollection col2 = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCURECOP), "FrontDoorID = ?", parameters)
                      as IDataServiceCollection;
                    if (col2 != null && col2.Count > 0)
                    {
                        throw new DataServiceException("DoorNotUnique", typeof(VeldadexCCURECOP))
                        {
                            ReasonCode = DataServiceLayerExceptionCode.ObjectAlreadyExists
                        };
                    }

                    // Finally checks COP rear doors, throwing the same COP-typed exception as the
                    // front-door case.
                    IDataServiceCollection col3 = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCURECOP), "RearDoorID = ?", parameters)
                      as IDataServiceCollection;
                    if (col3 != null && col3.Count > 0)
                    {
                        throw new DataServiceException("DoorNotUnique", typeof(VeldadexCCURECOP))
                        {
                            ReasonCode = DataServiceLayerExceptionCode.ObjectAlreadyExists
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Validate that there's no other DOP with same kiosk index on the same landing
        /// </summary>
        public void ValidateKioskIndex()
        {
            // Uses the same pattern as the name check. Kiosk index 1 on landing 17 clashes only
            // with another index-1 DOP on landing 17; index 1 on landing 18 passes.
            int ThisKioskIndex = this.KioskIndex;
            object[] parameters = new object[] { ThisKioskIndex, this.LandingObjectID };
            IDataServiceCollection col = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCUREDOP), "KioskIndex = ? " +
                "and LandingObjectID = ?", parameters) as IDataServiceCollection;
            if (col != null && col.Count > 0)
            {
                throw new DataServiceException("VeldadexKioskIndexNotUnique", typeof(VeldadexCCUREDOP))
                {
                    ReasonCode = DataServiceLayerExceptionCode.ObjectAlreadyExists
                };
            }
        }

        // Another view of FolderID, so setting it overwrites FolderID and the reverse.
        [PropertyCacheEnabled("FolderID")]
        public int ParentObjectID
        {
            get
            {
                return this.FolderID;
            }

            set
            {
                this.FolderID = value;
            }
        }

        [PropertyCacheEnabled("FolderID")]
        public Type ParentObjectType
        {
            get
            {
                // Any FolderID other than -1 and the Int32.MinValue default reports a floor
                // parent.
                if (this.FolderID != -1 && this.FolderID != Int32.MinValue)
                {
                    return typeof(VeldadexCCUREFloor);
                }
                else
                {
                    return null;
                }
            }

            // Assignments are discarded; the type is always worked out from FolderID on read.
            set
            {
            }
        }

        #region Partition

        [PropertyCacheEnabled("PartitionID")]
        [ToolTipText(typeof(VeldadexCCUREES), "VeldadexDOPPartitionToolTipText")]
        [UserSelectable(UserSelectableParams.ResultOnly)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public ObjectKey PartitionKey
        {
            get
            {
                // Any PartitionID below 1 is shown as key 0; PartitionID 3 gives key 3, while 0 or
                // Int32.MinValue gives 0.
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
                // A null key, a key without Values or a null first value sets partition 1 instead
                // of clearing the partition.
                if (value == null || value.Values == null || value.Values[0] == null)
                {
                    this.PartitionID = 1;
                }
                else
                {
                    this.PartitionID = (int)(((ObjectIdentifier)value).Values[0]);
                }
            }
        }

        #endregion Partition

        #region Enabled

        // Read from the property bag; a missing entry reads as false.
        [UserSelectable(UserSelectableParams.QuickSearchAndResult)]
        [ToolTipText(typeof(VeldadexCCUREES), "VeldadexEnabledToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool Enabled
        {
            get
            {
                object propValue = this["Enabled"];
                return propValue != null ? (bool)propValue : false;
            }
            set
            { this["Enabled"] = value; }
        }

        #endregion Enabled

        // Defaults to false when the bag has no entry, and borrows its tooltip text from the
        // Cluster resources.
        [ToolTipText(typeof(Cluster), "ClusterMaintenanceModeToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.ResultOnly)]
        public virtual bool MaintenanceMode
        {
            get
            {
                {
                    object propValue = this["MaintenanceMode"];
                    return propValue != null ? (bool)propValue : false;
                }
            }
            set
            {
                this["MaintenanceMode"] = value;
            }
        }

        #region Partition

        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
        {
            // Calls Initialize(true), then sets PartitionID to newPartitionID on every object in
            // Container that already has a PartitionID entry; objects without one are left
            // unchanged.
            Initialize(true);
            foreach (DataServiceObject nestedObj in Container)
            {
                if (nestedObj["PartitionID"] != null)
                {
                    nestedObj["PartitionID"] = newPartitionID;
                }
            }
        }

        protected override object[] ObjectAuditInfo(string messageType, PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
        {
            // ID-to-name conversion applies only to field-level audit of an ObjectChanged message
            // that has both args and auditProperties. ConvertIdsToNames replaces args by
            // reference, so the base call gets the converted array; every other message reaches
            // the base unchanged.
            if (enableFieldAudit)
            {
                if (messageType.Equals(LogMessages.ObjectChangedMessage) && args != null && auditProperties != null)
                {
                   LanneDex.CrossFire.Common.LogMessageFormats.LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
                }
            }
            return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
        }
        #endregion Partition
    }
}
