/*
 * Defines an unrestricted clearance landing matrix for the CCURE elevator integration. Its
 * settings sit in the base object's keyed property store and are read back with defaults when
 * absent: Int32.MinValue for integers, 0 for the call type and an empty string for text.
 * Class-level LookUpID attributes pair displayed keys such as ScheduleName and ElevatorSystem with
 * the stored IDs ScheduleIndex and ElevatorObjectID. Validate runs a name uniqueness check per
 * elevator for new objects and for renames that change more than letter case. Parent information
 * is derived from FolderID.
 */
using System;
using System.Globalization;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;

using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects
{
    /// <summary>
    /// Jalvaro CCURE Unrestricted Clearance Matrix Object
    /// </summary>
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name"),
    LookUpID(typeof(JalvaroCCUREElevatorObject), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name"),
    LookUpID(typeof(ScheduleTimeZonePair), "ScheduleName", "ScheduleIndex", "ObjectID", "Name"),
    ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroUnrestrictedCLMObject"),
    UserSelectable, ClassDescription(typeof(JalvaroCCUREUnrestrictedCLM), "JalvaroCCURECULandingMatrixDescription")]
    public class JalvaroCCUREUnrestrictedCLM : JalvaroUnrestrictedCLMObject, IHardwareObject
    {
        /// <summary>
        /// ScheduleIndex
        /// </summary>
        [UserSelectable(UserSelectableParams.DefinedAsChild)]
        [ToolTipText(typeof(JalvaroCCUREUnrestrictedCLM), "SchClearanceLandingMatrixScheduleToolTipText")]
        [UserInterfaceProperty(QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Event)]
        public override int ScheduleIndex
        {
            // An unset schedule reads as Int32.MinValue; ScheduleName below maps that marker to a
            // key with ID 0.
            get { object value = this["ScheduleIndex"]; return value == null ? Int32.MinValue : (int)value; }
            set { this["ScheduleIndex"] = value; }
        }

        /// <summary>
        /// CallTypeID
        /// </summary>
        [UserSelectable]
        [ToolTipText(typeof(JalvaroCCUREUnrestrictedCLM), "SchClearanceLandingMatrixScheduleToolTipText")]
        [UserInterfaceProperty(QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Event)]
        public override CallType CallTypeID
        {
            // The setter stores a plain int, and C# allows unboxing a boxed int directly to an
            // int-based enum such as CallType; a missing value gives CallType 0.
            get { object value = this["CallTypeID"]; return value == null ? 0 : (CallType)value; }
            // The enum is converted to int before storing, so the property store holds an integer
            // rather than a CallType value.
            set { this["CallTypeID"] = (int)value; }
        }

        /// <summary>
        /// TerminalID
        /// </summary>
        [UserSelectable(UserSelectableParams.DefinedAsChild)]
        [ToolTipText(typeof(JalvaroCCUREUnrestrictedCLM), "SchClearanceLandingMatrixScheduleToolTipText")]
        [UserInterfaceProperty(QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Event)]
        public override int TerminalID
        {
            get { object value = this["TerminalID"]; return value == null ? Int32.MinValue : (int)value; }
            set { this["TerminalID"] = value; }
        }

        /// <summary>
        /// Schedule of the Clearance Matrix.
        /// </summary>
        [UserSelectable(UserSelectableParams.LabelToTopToRight)]
        [ToolTipText(typeof(JalvaroCCUREUnrestrictedCLM), "SchUnrestrictedScheduleNameToolTipText")]
        [UserInterfaceProperty(QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl")]
        [PropertyCacheEnabled("ScheduleIndex")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Event)]
        public ObjectKey ScheduleName
        {
            // Builds a ScheduleTimeZonePair lookup key from ScheduleIndex: index 7 gives key 7,
            // and an unset index (Int32.MinValue) gives key 0.
            get { return new ObjectKey(typeof(ScheduleTimeZonePair), (Int32.MinValue == this.ScheduleIndex) ? 0 : this.ScheduleIndex); }
            set
            {
                // Takes the first element of the key's Values, which must be an object array
                // holding a boxed Int32; a null key or any other shape makes a cast or the
                // dereference throw.
                this.ScheduleIndex = (Int32)((object[])value.Values)[0];
            }
        }

        /// <summary>
        /// Landing Matrix ElevatorGUID value
        /// </summary>
        [UserSelectable(UserSelectableParams.DefinedAsChild)]
        [ToolTipText(typeof(JalvaroCCUREUnrestrictedCLM), "SchClearanceLandingMatrixElevatorSystemIDToolTipText")]
        [UserInterfaceProperty(QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Event | NoAuditDetailAttributeOptions.DataChange)]
        public override Guid ElevatorGUID
        {
            // Only delegates to the base property, so the stored value and its behaviour are the
            // base's; the attributes here also exclude data changes from audit detail.
            get { return base.ElevatorGUID; }
            set { base.ElevatorGUID = value; }
        }

        /// <summary>
        /// The ElevatorObjectID value
        /// </summary>
        public override int ElevatorObjectID
        {
            // Delegates to the base value; this is the ID the uniqueness query in ValidateZoneName
            // filters by, so names only need to be unique within one elevator.
            get { return base.ElevatorObjectID; }
            set { base.ElevatorObjectID = value; }
        }

        /// <summary>
        /// Landing Matrix Values
        /// </summary>
        [ToolTipText(typeof(JalvaroCCUREUnrestrictedCLM), "UnrestrictedLandingMatrixValues")]
        [UserInterfaceProperty(QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Event)]
        public override object UnrestrictedLandingMatrixValues
        {
            // The matrix values are passed through untyped as object; their shape is whatever the
            // base property holds.
            get { return base.UnrestrictedLandingMatrixValues; }
            set { base.UnrestrictedLandingMatrixValues = value; }
        }

        /// <summary>
        /// GUID for each Landing Matrix.
        /// </summary>
        [UserSelectable(UserSelectableParams.DefinedAsChild)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Event | NoAuditDetailAttributeOptions.DataChange)]
        [ToolTipText(typeof(JalvaroCCUREUnrestrictedCLM), "GUIDToolTipText")]
        public override Guid GUID
        {
            // Delegates to the base GUID and, like ElevatorGUID, is excluded from both event and
            // data-change audit detail.
            get { return base.GUID; }
            set { base.GUID = value; }
        }
        
        /// <summary>
        /// CallTypePort
        /// </summary>
        [UserSelectable]
        [ToolTipText(typeof(JalvaroCCUREUnrestrictedCLM), "SchUnrestrictedZoneMatrixCallTypePortToolTipText")]
        [UserInterfaceProperty(QuickSearch = true, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
        public override int CallTypePort
        {
            // Int32.MinValue means no port is stored; RedundantCallTypePort below follows the same
            // rule.
            get { object value = this["CallTypePort"]; return value == null ? Int32.MinValue : (int)value; }
            set { this["CallTypePort"] = value; }
        }

        /// <summary>
        /// RedundantCallTypePort
        /// </summary>
        [UserSelectable]
        [ToolTipText(typeof(JalvaroCCUREUnrestrictedCLM), "SchUnrestrictedZoneMatrixRedundantCallTypePortToolTipText")]
        [UserInterfaceProperty(QuickSearch = true, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
        public override int RedundantCallTypePort
        {
            get { object value = this["RedundantCallTypePort"]; return value == null ? Int32.MinValue : (int)value; }
            set { this["RedundantCallTypePort"] = value; }
        }

        /// <summary>
        /// SecureTemplate for each Landing Matrix.
        /// </summary>
        [ToolTipText(typeof(JalvaroCCUREClearanceLandingMatrix), "SchClearanceSecureTemplateToolTipText")]
        [UserInterfaceProperty(QuickSearch = true, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        public override string SecureTemplate
        {
            // An unset template reads as an empty string, as does FreeTemplate below.
            get { object value = this["SecureTemplate"]; return value == null ? string.Empty : (string)value; }
            set { this["SecureTemplate"] = value; }
        }

        /// <summary>
        /// FreeTemplate for each Landing Matrix.
        /// </summary>
        [ToolTipText(typeof(JalvaroCCUREClearanceLandingMatrix), "SchClearanceFreeTemplateToolTipText")]
        [UserInterfaceProperty(QuickSearch = true, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        public override string FreeTemplate
        {
            get { object value = this["FreeTemplate"]; return value == null ? string.Empty : (string)value; }
            set { this["FreeTemplate"] = value; }
        }

        [UserSelectable]
        [ToolTipText(typeof(JalvaroCCUREUnrestrictedCLM),"SchUnrestrictedZoneMatrixNameToolTipText")]
        [UserInterfaceProperty(QuickSearch = true, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        public override string Name
        {
            // Reads as "" when unset, and this is the value ValidateZoneName sends as the first
            // query parameter.
            get { object value = this["Name"]; return value == null ? "" : (string)value; }
            set { this["Name"] = value; }
        }

        [UserSelectable]
        [ToolTipText(typeof(JalvaroCCUREUnrestrictedCLM), "SchUnrestrictedMatrixDescriptionToolTipText")]
        [UserInterfaceProperty(QuickSearch = true, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
        public override string Description
        {
            get { object value = this["Description"]; return value == null ? "" : (string)value; }
            set { this["Description"] = value; }
        }

        /// <summary>
        /// Queries the server connection for matrices of this type whose Name and ElevatorObjectID
        /// equal this object's, and rejects the name if any match comes back.
        /// </summary>
        public void ValidateZoneName()
        {
            // The order must match the placeholders in the query text: Name binds to the first ?,
            // ElevatorObjectID to the second.
            object[] queryValues = new object[] { this.Name, this.ElevatorObjectID };
            // The result is taken with an as cast, so a returned object that is not an
            // IDataServiceCollection is treated like null, meaning no match.
            IDataServiceCollection existCollection = ClientServerConnection.Instance.FindCollection(typeof(JalvaroCCUREUnrestrictedCLM),
                "Name=? AND ElevatorObjectID= ?", queryValues) as IDataServiceCollection;

            // Any count above zero means the name is already used on this elevator; the same name
            // under a different ElevatorObjectID passes.
            if (existCollection != null && existCollection.Count > 0)
            {
                // The exception carries both the resource key and the NameMustBeUnique reason
                // code.
                throw new DataServiceException("UnrestrictedZoneNameNotUnique", typeof(JalvaroCCUREUnrestrictedCLM)) { ReasonCode = DataServiceLayerExceptionCode.NameMustBeUnique };
            }
        }

        /// <summary>
        /// Decides from the object state whether the name needs checking; objects in any state
        /// other than New or Changed are not checked here.
        /// </summary>
        protected override void Validate(IDataServiceObject currentOperator)
        {           
            // A new object is always checked, whatever its name.
            if (this.State == ObjectState.New)
            {
                ValidateZoneName();
            }
            else if (this.State == ObjectState.Changed)
            {
                // A changed object is checked only when Name is among its changed properties;
                // edits to other fields skip the query.
                if (this.ChangedPropertyDictionary.ContainsKey("Name"))
                {
                    PropertyChangedEventArgs changedValue = this.ChangedPropertyDictionary["Name"];

                    // Old and new names are upper-cased with the invariant culture before
                    // comparing, so renaming "lobby" to "Lobby" skips the query, while "Lobby" to
                    // "Lobby 2" runs it.
                    if (changedValue.OldValue.ToString().ToUpper(CultureInfo.InvariantCulture) != changedValue.NewValue.ToString().ToUpper(CultureInfo.InvariantCulture))
                    {
                        ValidateZoneName();
                    }
                }
            }
        }

        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Event | NoAuditDetailAttributeOptions.DataChange)]
        public int ParentObjectID
        {
            // ParentObjectID is FolderID under another name; writing it changes FolderID.
            get { return this.FolderID; }
            set { this.FolderID = value; }

        }
        /// <summary>
        /// The parent type is derived from FolderID and shares its property cache entry.
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.Event | NoAuditDetailAttributeOptions.DataChange)]
        public Type ParentObjectType
        {
            // A FolderID of -1 or Int32.MinValue (unset) means no parent, and the type is then
            // null. Any other value reports an elevator object as the parent.
            get { if (this.FolderID != -1 && this.FolderID != Int32.MinValue)
                    return (typeof(JalvaroCCUREElevatorObject));
                else
                    return null; }
            // Assignments are accepted and have no effect; the reported type always follows
            // FolderID.
            set
            {
            }
        }
    }
}
