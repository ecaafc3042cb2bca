/*
 * Defines an elevator floor (landing) object for the data service layer. It overrides base
 * properties mainly to attach UI, audit and selection attributes, and it reads its own values
 * through the object's string indexer, returning a default when an entry is unset. Validate
 * branches on the object's state. A new floor has its name checked for uniqueness within its
 * elevator system through ClientServerConnection, and a nonpositive FolderID is replaced by
 * ElevatorObjectID. A modified floor is rechecked only when its name changes other than in letter
 * case. FolderID also backs the IHardwareObject parent members, and MonitorState and
 * OverrideStatus are read-only views of FloorStatus.
 */
using System;
using System.Diagnostics;
using System.Globalization;

using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;

using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Elevator.Helper;

namespace BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects
{
    /// <summary>
    /// The LookUpID attributes tie PartitionID to Partition objects and ElevatorObjectID to
    /// OTISCCUREES objects, both matched on ObjectID with Name as the shown column.
    /// </summary>
    [UserSelectable(UserSelectableParams.IsSelectable)]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [LookUpID(typeof(OTISCCUREES), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESFloor")]
    [ClassDescription(typeof(OTISCCUREFloor), "OTISElevatorSystemFloorDescription")]
    [ObjectKeyTagProperties(new string[] { "MaintenanceMode" })]
    public class OTISCCUREFloor : OTISESFloor, IHardwareObject
    {
        #region Properties

        // Passes straight through to the base value. ValidateLandingName uses this GUID together
        // with Name as the scope for landing-name uniqueness.
        [UserSelectable(UserSelectableParams.Writeable)]
        [ToolTipText(typeof(OTISCCUREFloor), "OTISFloorElevatorSystemIDToolTipText")]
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

        // Passes through to the base value. The private ValidateLandingIndex accepts only the
        // values 1 to 63 for it.
        [UserSelectable(UserSelectableParams.Readable)]
        [ToolTipText(typeof(OTISCCUREFloor), "OTISLandingIndexToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoJournal)]
        public override int LandingIndex
        {
            get
            {
                return base.LandingIndex;
            }
            set
            {
                base.LandingIndex = value;
            }
        }

        [UserSelectable(UserSelectableParams.Writeable)]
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

        // Holds the base status value that both OverrideStatus and MonitorState are computed from
        // on every read.
        [UserSelectable(UserSelectableParams.Writeable)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [ToolTipText(typeof(OTISCCUREFloor), "OverrideStatusToolTipText")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoAudit | NoAuditDetailAttributeOptions.NoJournal)]
        public override BRAVEBEX.Enterprise.Common.ElevatorObjects.FloorStatus FloorStatus
        {
            get
            {
                return base.FloorStatus;
            }

            set
            {
                base.FloorStatus = value;
            }
        }

        // Gives the enum member name of FloorStatus as text, so a Secure status reads as "Secure".
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [ToolTipText(typeof(OTISCCUREFloor), "OverrideStatusToolTipText")]
        [PropertyCacheEnabled("FloorStatus")]
        [UserSelectable(UserSelectableParams.Readable)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoAudit | NoAuditDetailAttributeOptions.NoJournal)]
        public string OverrideStatus
        {
            get
            {
                return FloorStatus.ToString();            }
        }

        // Translates the shared elevator FloorStatus enum into the FloorStatus enum of this
        // namespace, which has a Normal member for every other status.
        [PropertyCacheEnabled("Enabled,FloorStatus")]
        [MonitorState]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoAudit | NoAuditDetailAttributeOptions.NoJournal)]
        [UserSelectable(UserSelectableParams.Writeable)]
        [ToolTipText(typeof(OTISCCUREFloor), "KioskStateToolTipText")]
        public FloorStatus MonitorState
        {
            get
            {
                // Only Secure and Unsecure have direct counterparts. Any other status falls to the
                // default branch and is reported as Normal.
                switch(FloorStatus)
                {
                    case BRAVEBEX.Enterprise.Common.ElevatorObjects.FloorStatus.Secure:
                        return BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.FloorStatus.Secure;
                    case BRAVEBEX.Enterprise.Common.ElevatorObjects.FloorStatus.Unsecure:
                        return BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.FloorStatus.Unsecure;
                    default:
                        return BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.FloorStatus.Normal;
                }
            }
        }


        // A missing "Name" entry reads as an empty string rather than null, so callers such as
        // ValidateLandingName always get a string.
        [UserSelectable(UserSelectableParams.IsSelectable)]
        [ToolTipText(typeof(OTISCCUREFloor), "OTISFloorNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                object value = this["Name"];
                if (value == null)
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

        // A missing "Template" entry reads as false.
        [UserSelectable(UserSelectableParams.Writeable)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool Template
        {
            get
            {
                object value = this["Template"];
                if (value == null)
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
                this["Template"] = value;
            }
        }

        [UserSelectable(UserSelectableParams.IsSelectable)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        [ToolTipText(typeof(OTISCCUREFloor), "OTISFloorDescriptionToolTipText")]
        public override string Description
        {
            get
            {
                object value = this["Description"];
                if (value == null)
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

        // A missing "FolderID" entry reads as Int32.MinValue. Validate treats that value as unset
        // through its <= 0 test, and ParentObjectType treats it as having no parent.
        [ToolTipText(typeof(OTISCCUREFloor), "FolderIDToolTipText")]
        [Configurable(ConfigurableParams.Writeable)]
        [UserSelectable(UserSelectableParams.Writeable)]
        public override int FolderID
        {
            get
            {
                object value = this["FolderID"];
                if (value == null)
                {
                    return Int32.MinValue;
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

        // Runs the landing-name uniqueness check in one of two ways. A new floor is checked every
        // time. A modified floor is checked only when its Name entry appears in
        // ChangedPropertyDictionary with a different value.
        protected override void Validate(IDataServiceObject currentOperator)
        {
            try
            {                
                if (State == ObjectState.New)
                {
                    // The name check runs before FolderID is defaulted, so a duplicate name throws
                    // LandingNotUnique and leaves FolderID as it was.
                    ValidateLandingName();

                    // This test covers an unset FolderID (Int32.MinValue), 0 and -1. Each of them
                    // is replaced by ElevatorObjectID, so ParentObjectType then reports
                    // OTISCCUREES for the floor.
                    if (FolderID <= 0)
                    {
                        FolderID = ElevatorObjectID;
                    }
                }
                else if (State == ObjectState.Modified)
                {
                    // The uppercase comparison skips case-only renames. For example, "Lobby" to
                    // "LOBBY" is not rechecked, while "Lobby" to "Roof" is.
                    if (ChangedPropertyDictionary.ContainsKey("Name"))
                    {
                        PropertyChangedEventArgs propertyChangedEventArg = ChangedPropertyDictionary["Name"];
                        // A null old or new name compares as an empty string.
                        if (Convert.ToString(propertyChangedEventArg.OldValue).ToUpper() != Convert.ToString(propertyChangedEventArg.NewValue).ToUpper())
                        {
                            ValidateLandingName();
                        }
                    }
                }
            }
            catch (DataServiceException ex)
            {
                string str = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                // Validation failures such as LandingNotUnique are rethrown so the save is
                // refused. Any other exception is traced and rethrown as well.
                throw ex;
            }
            catch (Exception ex)
            {
                string str = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                // The message is traced at Verbose level on this class's switch. The bare throw
                // then rethrows the same exception object with its original stack trace.
                Utilities.XFFormattedTrace(_OTISLandingTraceSwitchPanel, TraceLevel.Verbose, "In OTISFloor.Validate().");
                throw;
            }
        }

        // Sets every object in Container that already has a PartitionID entry to newPartitionID.
        // Initialize(true) is called first, before the loop reads Container.
        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
        {
            this.Initialize(true);
            foreach (DataServiceObject dataServiceObject in this.Container)
            {
                // Objects whose "PartitionID" entry is null are left without one instead of
                // gaining a partition.
                if (dataServiceObject["PartitionID"] != null)
                {
                    dataServiceObject["PartitionID"] = newPartitionID;
                }
            }

        }

        // Serves as an alias for FolderID, so reading or writing the parent ID goes through the
        // FolderID indexer entry.
        [PropertyCacheEnabled("FolderID")]
        public int ParentObjectID
        {
            get
            {
                return FolderID;
            }
            set 
            {
                FolderID = value;
            }
        }

        [PropertyCacheEnabled("FolderID")]
        public Type ParentObjectType
        {
            get
            {
                // -1 counts as having no parent, and so does an unset FolderID, which reads as
                // Int32.MinValue. Any other value reports the elevator system type.
                if (FolderID != -1 && FolderID != Int32.MinValue)
                {
                    return typeof(OTISCCUREES);
                }
                else
                {
                    return null;
                }
            }
            // Assigning this property has no effect, because the parent type always follows from
            // FolderID.
            set { }
        }        

        // Passes straight through to the base partition value.
        [ToolTipText(typeof(OTISCCUREFloor), "PartitionIDToolTipText")]
        [Configurable(ConfigurableParams.Writeable)]
        [UserSelectable(UserSelectableParams.Writeable)]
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

        // A missing "MaintenanceMode" entry reads as false. The class-level ObjectKeyTagProperties
        // attribute also names this property.
        [ToolTipText(typeof(Cluster), "ClusterMaintenanceModeToolTipText")]
        [UserSelectable(UserSelectableParams.Readable)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = false)]
        public virtual bool MaintenanceMode
        {
            get
            {
                object value = this["MaintenanceMode"];
                if (value == null)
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
                this["MaintenanceMode"] = value;
            }
        }

        #endregion

        #region Methods

        // Converts LandingIndex to invariant-looking digits and accepts only 1 through 63, with an
        // optional leading zero on single digits. Anything else throws OTIS_LandingIndexValidate.
        private void ValidateLandingIndex()
        {
            string landingIndex = LandingIndex.ToString();
            if (!string.IsNullOrEmpty(landingIndex))
            {
                // For example, 12 matches 1[0-9] and passes. The values 0, 64 and any negative
                // number match no alternative and throw.
                if (!System.Text.RegularExpressions.Regex.IsMatch(landingIndex, "^(0?[1-9]|1[0-9]|2[0-9]|3[0-9]|4[0-9]|5[0-9]|6[0-3])$"))
                {
                    throw new DataServiceException("OTIS_LandingIndexValidate", typeof(OTISCCUREFloor));
                }
            }
            else
            {
                throw new DataServiceException("OTIS_LandingIndexValidate", typeof(OTISCCUREFloor));
            }
        }

        // Throws LandingNotUnique with reason NameExists when a stored floor already has the same
        // Name under the same ElevatorGUID.
        public void ValidateLandingName()
        {
            var parameterValues = new object[]
            {
                Name,
                ElevatorGUID
            };            
            // The two "?" placeholders in the query take Name and then ElevatorGUID, in the order
            // of parameterValues.
            var OTISLandingList = ClientServerConnection.Instance.FindCollection(typeof(OTISCCUREFloor),
                            "Name = ? and ElevatorGUID = ?", parameterValues) as IDataServiceCollection;
            // A null result and an empty collection both count as no duplicate, so validation
            // passes.
            if (OTISLandingList != null && OTISLandingList.Count > 0)
            {
                throw new DataServiceException("LandingNotUnique", typeof(OTISCCUREFloor)) { ReasonCode = DataServiceLayerExceptionCode.NameExists };
            }
        }

        #endregion

        #region Fields

        // This static switch is shared by all instances. Validate's general catch is the only
        // place in this class that writes through it.
        static TraceSwitch _OTISLandingTraceSwitchPanel = new TraceSwitch("OTISESFloor", "OTISESFloor Trace Switch");

        #endregion
    }
}
