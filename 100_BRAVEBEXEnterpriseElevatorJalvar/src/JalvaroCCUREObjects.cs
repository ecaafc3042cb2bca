/*
 * Defines an enum-description helper and two data-service object types for the CCURE side of the
 * Jalvaro elevator integration: call types and clearance/landing matrix entries. Each property
 * reads and writes the object's string indexer. A missing integer reads as Int32.MinValue and a
 * missing string reads as an empty string. ObjectKey properties wrap the stored integer IDs so
 * selection controls can show the referenced door, clearance or schedule. Before a save, each
 * Validate override queries ClientServerConnection for rows with the same name on the same
 * elevator, and for call types also the same door, and throws a DataServiceException with
 * ReasonCode DuplicateRecord on any match.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.DataServiceLayer.Import;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using PropertyChangedEventArgs = LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects
{
    #region EnumHelper
    /// <summary>
    /// Converts between enum values, their member names and their DescriptionAttribute text by
    /// reflection, holding no state of its own.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// Finds the enum field whose name equals value.ToString() and reads its
        /// DescriptionAttribute entries, ignoring inherited ones. Example: a member Lobby marked
        /// [Description("Main lobby")] yields "Main lobby", and an unmarked member Garage yields
        /// "Garage".
        /// </summary>
        public static string GetDescriptionString(Enum value)
        {
            System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            if (attributes.Length != 0)
            {
                // Only the first DescriptionAttribute counts if a member carries several.
                return attributes[0].Description;
            }

            // Without a description, the member name itself is the display text, so callers always
            // get a string back.
            return value.ToString();
        }

        /// <summary>
        /// Parses a member name into T; the match is case-sensitive.
        /// </summary>
        public static T StringToEnum<T>(string name)
        {
            // Enum.Parse throws ArgumentException for a name that is not a member, and also
            // accepts a numeric string such as "2".
            return (T)Enum.Parse(typeof(T), name);
        }

        /// <summary>
        /// The inverse of GetDescriptionString: maps display text back to the enum member that
        /// carries it.
        /// </summary>
        public static T GetEnumValueFromDescription<T>(string description)
        {
            Type type = typeof(T);
            // Only enum types can be searched; any other T is rejected with an ArgumentException
            // before reflection runs.
            if (!type.IsEnum)
            {
                throw new ArgumentException();
            }

            // Pairs every field with each of its DescriptionAttributes and keeps the pair whose
            // text equals description by ordinal, case-sensitive comparison. SingleOrDefault
            // throws InvalidOperationException if two members share the same description text.
            var match = type.GetFields()
                .SelectMany(f => f.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false), (f, a) => new { Field = f, Att = a })
                .SingleOrDefault(a => ((System.ComponentModel.DescriptionAttribute)a.Att).Description == description);

            if (match != null)
            {
                // GetRawConstantValue returns the member's stored constant, which is then unboxed
                // back to T.
                return (T)match.Field.GetRawConstantValue();
            }

            // With no match the enum's zero value comes back, which cannot be told apart from a
            // real member whose value is 0.
            return default(T);
        }
    }
    #endregion

    #region CallType
    [UserSelectable(UserSelectableParams.Never)]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [LookUpID(typeof(JalvaroCCUREElevatorObject), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name")]
    [LookUpID(typeof(iStarDoor), "DoorName", "DoorID", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroCallTypeObject")]
    [ClassDescription(typeof(JalvaroCCURECallTypeObject), "JalvaroCallTypeDescription")]
    public class JalvaroCCURECallTypeObject : JalvaroCallTypeObject, IHardwareObject, LanneDex.CrossFire.Common.ObjectDefinitions.IImportableEntity, LanneDex.CrossFire.Common.ObjectDefinitions.IImportable, LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportable, LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportableEntity

    {
        #region Properties
        /// <summary>
        /// Gets or sets the Guid of the elevator.
        /// </summary>
        [UserSelectable(UserSelectableParams.Insert)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override System.Guid ElevatorGuid
        {
            get { return base.ElevatorGuid; }
            set { base.ElevatorGuid = value; }
        }

        [UserSelectable(UserSelectableParams.Insert)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.OneWhenUpdated)]
        public override int DoorID
        {
            get
            {
                // A null stored value reads as Int32.MinValue, the sentinel for no door assigned.
                return (int?)this["DoorID"] ?? Int32.MinValue;
            }
            set
            {
                this["DoorID"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the Door
        /// </summary>
        [UserSelectable(UserSelectableParams.InsertAndUpdate)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [PropertyCacheEnabled("DoorID")]
        [ToolTipText(typeof(JalvaroCCURECallTypeObject), "DoorNameToolTipText")]
        public ObjectKey DoorName
        {
            get
            {
                // The unset sentinel is turned into key 0, so the selection control always gets a
                // real integer key. Example: DoorID Int32.MinValue gives ObjectKey(iStarDoor, 0),
                // and DoorID 12 gives ObjectKey(iStarDoor, 12).
                return new ObjectKey(typeof(iStarDoor), Int32.MinValue == this.DoorID ? 0 : this.DoorID);
            }

            set
            {
                // A null key, or a key whose first value is null, is ignored and leaves DoorID
                // unchanged, so clearing the selection does not reset the door.
                if (value != null && value.Values[0] != null)
                {
                    // The first key value must be a boxed int; any other type throws
                    // InvalidCastException.
                    this.DoorID = (int)value.Values[0];
                }
            }
        }

        /// <summary>
        /// Gets or sets the Guid.
        /// </summary>
        [UserSelectable(UserSelectableParams.Insert)]
        public override System.Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        [UserSelectable(UserSelectableParams.Never)]
        [ToolTipText(typeof(JalvaroCCURECallTypeObject), "JalvaroCallTypeNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                // A missing name reads as an empty string, so ToString and the uniqueness query
                // never see null from this getter.
                return (string)this["Name"] ?? String.Empty;
            }

            set
            {
                this["Name"] = value;
            }
        }

        [UserSelectable(UserSelectableParams.Never)]
        [ToolTipText(typeof(JalvaroCCURECallTypeObject), "JalvaroCallTypePortToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = true)]
        public override int CallTypePort
        {
            // Same sentinel rule as DoorID: a port that was never stored reads as Int32.MinValue.
            get { return (int?)this["CallTypePort"] ?? Int32.MinValue; }
            set { this["CallTypePort"] = value; }
        }

        [UserSelectable(UserSelectableParams.Never)]
        [ToolTipText(typeof(JalvaroCCURECallTypeObject), "JalvaroCallTypeDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                // A missing description reads as an empty string rather than null.
                return (string)this["Description"] ?? String.Empty;
            }

            set
            {
                this["Description"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the Folder ID.
        /// </summary>
        [ToolTipText(typeof(JalvaroCCURECallTypeObject), "FolderIDToolTipText")]
        [Configurable(ConfigurableParams.Insert)]
        [UserSelectable(UserSelectableParams.InsertAndUpdate)]
        public override int FolderID
        {
            // Int32.MinValue marks an unset folder. ParentObjectType treats it like -1, so an
            // unset folder reports no parent.
            get { return (int?)this["FolderID"] ?? int.MinValue; }
            set { this["FolderID"] = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Shows the call type by its Name, which is an empty string when none is stored.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Moves this object and the objects it contains into another partition. Initialize(true)
        /// runs first, then the loop walks Container.
        /// </summary>
        public void ValidateAndChangePartition(int newPartitionID)
        {
            this.Initialize(true);

            foreach (DataServiceObject dataServiceObject in this.Container)
            {
                // Only objects that already hold a PartitionID value are moved. Those with null in
                // that slot are left untouched rather than given a partition.
                if (dataServiceObject["PartitionID"] != null)
                {
                    dataServiceObject["PartitionID"] = newPartitionID;
                }
            }
        }

        /// <summary>
        /// Parent folder objects ID property used to created object.
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        public int ParentObjectID
        {
            // Alias for FolderID, so writing ParentObjectID changes FolderID and the value
            // ParentObjectType reports.
            get { return this.FolderID; }
            set { this.FolderID = value; }
        }

        /// <summary>
        /// Parent folder objects type property, used to created object. Called from DataServices.
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        public Type ParentObjectType
        {
            get
            {
                // A FolderID of -1 or Int32.MinValue (unset) means no parent, and null is
                // returned. Any other value names the elevator object as the parent type.
                if (this.FolderID != -1 && this.FolderID != Int32.MinValue)
                    return typeof(JalvaroCCUREElevatorObject);
                else return null;
            }
            // Writes are discarded; the parent type is always derived from FolderID.
            set { }    
        }

        [ToolTipText(typeof(JalvaroCCURECallTypeObject), "PartitionIDToolTipText")]
        [Configurable(ConfigurableParams.Insert)]
        [UserSelectable(UserSelectableParams.Insert)]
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
        /// Rejects a door that any stored call type already uses, so each door backs at most one
        /// call type.
        /// </summary>
        public void ValidateDoorID()
        {
            // DoorID Int32.MinValue (never set) and 0 (the empty-selection key from DoorName) both
            // mean no door, so no lookup is made.
            if ((this.DoorID != Int32.MinValue) && (this.DoorID != 0))
            {
                if (!String.IsNullOrWhiteSpace(this.DoorID.ToString(CultureInfo.InvariantCulture)))
                {
                    // The single key binds positionally to the "?" placeholder in the filter
                    // below.
                    object[] Keys = { this.DoorID };
                    // If FindCollection returns something other than an IDataServiceCollection,
                    // the check passes without raising an error.
                    if (ClientServerConnection.Instance.FindCollection(typeof(JalvaroCCURECallTypeObject), "DoorID = ?", Keys) is IDataServiceCollection iDataServiceCollection)
                    {
                        if (iDataServiceCollection.Count > 0)
                        {
                            // Any match at all counts as a duplicate; the message key is
                            // "DoorNotUnique".
                            throw new DataServiceException("DoorNotUnique", typeof(JalvaroCCURECallTypeObject)) { ReasonCode = DataServiceLayerExceptionCode.DuplicateRecord };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enforces a unique Name per elevator: the same Name may appear on different
        /// ElevatorObjectID values but not twice on one.
        /// </summary>
        public void ValidateTerminalIDName()
        {
            // Key order must follow the placeholders: Name first, then ElevatorObjectID.
            object[] Keys = { this.Name, this.ElevatorObjectID };
            if (ClientServerConnection.Instance.FindCollection(typeof(JalvaroCCURECallTypeObject), "Name=? AND ElevatorObjectID= ?", Keys) is IDataServiceCollection iDataServiceCollection)
            {
                if (iDataServiceCollection.Count > 0)
                {
                    // Any existing row with this Name and elevator raises the
                    // "TerminalIDNotUnique" duplicate error.
                    throw new DataServiceException("TerminalIDNotUnique", typeof(JalvaroCCURECallTypeObject)) { ReasonCode = DataServiceLayerExceptionCode.DuplicateRecord };
                }
            }
        }

        /// <summary>
        /// Runs the uniqueness checks according to the object's state; states other than Create and
        /// Changed skip validation entirely.
        /// </summary>
        protected override void Validate(IDataServiceObject currentOperator)
        {
          

            if (this.State == ObjectState.Create)
            {
                // On create the name check runs before the door check, so when both clash the name
                // error is the one thrown.
                this.ValidateTerminalIDName();
                this.ValidateDoorID();
            }
            else if (this.State == ObjectState.Changed)
            {
                if (this.ChangedPropertyDictionary.ContainsKey("Name"))
                {
                    PropertyChangedEventArgs propertyChangedEventArgs = this.ChangedPropertyDictionary["Name"];
                    // Only a change beyond letter case triggers the lookup. Example: "Lobby" to
                    // "LOBBY" compares "LOBBY" with "LOBBY" and skips it, while "Lobby" to
                    // "Garage" runs ValidateTerminalIDName.
                    if (propertyChangedEventArgs.OldValue.ToString().ToUpper(CultureInfo.InvariantCulture) != propertyChangedEventArgs.NewValue.ToString().ToUpper(CultureInfo.InvariantCulture))
                    {
                        this.ValidateTerminalIDName();
                    }
                }

                // Any recorded DoorID change re-runs the door uniqueness check, with no case or
                // value filtering.
                if (this.ChangedPropertyDictionary.ContainsKey("DoorID"))
                {
                    this.ValidateDoorID();
                }
            }
        }

        #endregion Methods
    }
    #endregion

    #region Clearance & Landing Matrix
    /// <summary>
    /// CCURE Clearance - CCURE Landing
    /// </summary>
    [UserSelectable(UserSelectableParams.Never)]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [LookUpID(typeof(JalvaroCCUREElevatorObject), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name")]
    [LookUpID(typeof(Clearance), "ClearanceName", "ClearanceIndex", "ObjectID", "Name")]
    [LookUpID(typeof(ScheduleTimeZonePair), "ScheduleName", "ScheduleIndex", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroClearanceLandingMatrixObject")]
    [ClassDescription(typeof(JalvaroCCUREClearanceLandingMatrix), "JalvaroCCUREClearanceLandingMatrixDescription")]
    public class JalvaroCCUREClearanceLandingMatrix : JalvaroClearanceLandingMatrixObject, IHardwareObject
    {
        #region Properties
        /// <summary>
        /// Gets or sets the clearance index.
        /// </summary>
        [UserSelectable(UserSelectableParams.Insert)]
        [ToolTipText(typeof(JalvaroCCUREClearanceLandingMatrix), "SchClearanceLandingMatrixClearanceIDToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.OneWhenUpdated)]
        public override int ClearanceIndex
        {
            get
            {
                // A missing clearance index reads as Int32.MinValue, the unset sentinel.
                return (int?)this["ClearanceIndex"] ?? Int32.MinValue;
            }
            set
            {
                this["ClearanceIndex"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the clearance.
        /// </summary>
        [UserSelectable(UserSelectableParams.InsertAndUpdate)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [PropertyCacheEnabled("ClearanceIndex")]
        [ToolTipText(typeof(JalvaroCCUREClearanceLandingMatrix), "SchClearanceToolTipText")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.OneWhenUpdated)]
        public ObjectKey ClearanceName
        {
            get
            {
                // An unset clearance becomes key 0 for the selection control. Example:
                // ClearanceIndex 7 gives ObjectKey(Clearance, 7).
                return new ObjectKey(typeof(Clearance), Int32.MinValue == this.ClearanceIndex ? 0 : this.ClearanceIndex);
            }

            set
            {
                // Expects a non-null key whose first value is a boxed int, which becomes
                // ClearanceIndex.
                this.ClearanceIndex = (int)value.Values[0];
            }
        }

        /// <summary>
        /// Gets or sets the schedule index.
        /// </summary>
        [UserSelectable(UserSelectableParams.Insert)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [ToolTipText(typeof(JalvaroCCUREClearanceLandingMatrix), "SchClearanceLandingMatrixScheduleToolTipText")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.OneWhenUpdated)]
        public override int ScheduleIndex
        {
            get
            {
                // A missing schedule index reads as Int32.MinValue.
                return (int?)this["ScheduleIndex"] ?? Int32.MinValue;
            }
            set
            {
                this["ScheduleIndex"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the schedule.
        /// </summary>
        [UserSelectable(UserSelectableParams.InsertAndUpdate)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [PropertyCacheEnabled("ScheduleIndex")]
        [ToolTipText(typeof(JalvaroCCUREClearanceLandingMatrix), "SchScheduleNameToolTipText")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.OneWhenUpdated)]
        public ObjectKey ScheduleName
        {
            get
            {
                // Same mapping as ClearanceName: the unset sentinel becomes key 0 and any other
                // index passes through.
                return new ObjectKey(typeof(ScheduleTimeZonePair), Int32.MinValue == this.ScheduleIndex ? 0 : this.ScheduleIndex);

            }

            set
            {
                // Expects a non-null key whose first value is a boxed int, which becomes
                // ScheduleIndex.
                this.ScheduleIndex = (int)value.Values[0];
            }
        }

        /// <summary>
        /// Gets or sets the Guid of the elevator.
        /// </summary>
        [UserSelectable(UserSelectableParams.Insert)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [ToolTipText(typeof(JalvaroCCUREClearanceLandingMatrix), "SchClearanceLandingMatrixElevatorSystemIDToolTipText")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AlwaysZero)]
        public override Guid ElevatorGUID
        {
            get { return base.ElevatorGUID; }
            set { base.ElevatorGUID = value; }
        }

        /// <summary>
        /// Gets or sets the elevator object ID.
        /// </summary>
        public override int ElevatorObjectID
        {
            get { return base.ElevatorObjectID;}
            set
            {
                // Passes straight through to the base, which owns the storage. ValidateZoneName
                // reads this value to scope name uniqueness to one elevator.
                base.ElevatorObjectID = value;
            }
        }

        /// <summary>
        /// Gets or sets the landing matrix values.
        /// </summary>
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.", QuickSearch = false)]
        [ToolTipText(typeof(JalvaroCCUREClearanceLandingMatrix), "LandingMatrixValues")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.OneWhenUpdated)]
        public override object LandingMatrixValues
        {
            get { return base.LandingMatrixValues; }
            // Storage and format of the matrix values belong to the base class; this override only
            // attaches UI and audit attributes.
            set { base.LandingMatrixValues = value; }
        }
        /// <summary>
        /// Gets or sets the Guid.
        /// </summary>
        [UserSelectable(UserSelectableParams.Insert)]
        [ToolTipText(typeof(JalvaroCCUREClearanceLandingMatrix), "GUIDToolTipText")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AlwaysZero)]
        public override Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [UserSelectable(UserSelectableParams.Never)]
        [ToolTipText(typeof(JalvaroCCUREClearanceLandingMatrix), "SchClearanceLandingMatrixNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                // A missing name reads as an empty string, which is what ValidateZoneName then
                // queries for.
                return (string)this["Name"] ?? String.Empty;
            }

            set
            {
                this["Name"] = value;
            }
        }

        /// <summary>
        /// Enforces a unique Name per elevator for matrix entries, mirroring the call type name
        /// check.
        /// </summary>
        public void ValidateZoneName()
        {
            // Key order must follow the placeholders: Name first, then ElevatorObjectID.
            object[] Keys = { this.Name, this.ElevatorObjectID};
            if (ClientServerConnection.Instance.FindCollection(typeof(JalvaroCCUREClearanceLandingMatrix), "Name=? AND ElevatorObjectID= ?", Keys) is IDataServiceCollection iDataServiceCollection)
            {
                if (iDataServiceCollection.Count > 0)
                {
                    // Any existing entry with this Name on the same elevator raises the
                    // "ZoneNameNotUnique" duplicate error.
                    throw new DataServiceException("ZoneNameNotUnique", typeof(JalvaroCCUREClearanceLandingMatrix)) { ReasonCode = DataServiceLayerExceptionCode.DuplicateRecord };
                }
            }
        }

        /// <summary>
        /// Only the name is checked here. Clearance, schedule and matrix values are not checked for
        /// uniqueness.
        /// </summary>
        protected override void Validate(IDataServiceObject currentOperator)
        {
            if (this.State == ObjectState.Create)
            {
                // New entries always run the name check, even when Name is empty.
                this.ValidateZoneName();
            }
            else if (this.State == ObjectState.Changed)
            {
                if (this.ChangedPropertyDictionary.ContainsKey("Name"))
                {
                    PropertyChangedEventArgs propertyChangedEventArgs = this.ChangedPropertyDictionary["Name"];
                    // Only a change beyond letter case triggers the lookup. Example: "Zone A" to
                    // "zone a" is skipped, while "Zone A" to "Zone B" runs ValidateZoneName.
                    if (propertyChangedEventArgs.OldValue.ToString().ToUpper(CultureInfo.InvariantCulture) != propertyChangedEventArgs.NewValue.ToString().ToUpper(CultureInfo.InvariantCulture))
                    {
                        this.ValidateZoneName();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        [ToolTipText(typeof(JalvaroCCUREClearanceLandingMatrix), "SchClearanceLandingMatrixDescriptionToolTipText")]
        [UserSelectable(UserSelectableParams.Never)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            // A missing description reads as an empty string rather than null.
            get { return (string)this["Description"] ?? String.Empty; }
            set
            {
                this["Description"] = value;
            }
        }

        /// <summary>
        /// Parent folder objects ID property used to created object, required to assign object to a folder.
        /// </summary>
        [NoAuditDetail(NoAuditDetailAttributeOptions.AlwaysZero)]
        [PropertyCacheEnabled("FolderID")]
        public int ParentObjectID
        {
            // Alias for the inherited FolderID, so assigning a folder through ParentObjectID also
            // changes what ParentObjectType returns.
            get { return this.FolderID; }
            set { this.FolderID = value; }
        }

        /// <summary>
        /// Parent folder objects type property, used to created object, required to assign object to a folder.
        /// </summary>
        [NoAuditDetail(NoAuditDetailAttributeOptions.AlwaysZero)]
        [PropertyCacheEnabled("FolderID")]
        public Type ParentObjectType
        {
            get
            {
                // A FolderID of -1 or Int32.MinValue (unset) gives no parent. Any other value
                // yields the elevator object type.
                if (this.FolderID != -1 && this.FolderID != Int32.MinValue)
                    return typeof(JalvaroCCUREElevatorObject);
                else return null;
            }
            // Writes are discarded; the parent type always follows FolderID.
            set { }
        }
        #endregion Properties

    }
    #endregion
}
