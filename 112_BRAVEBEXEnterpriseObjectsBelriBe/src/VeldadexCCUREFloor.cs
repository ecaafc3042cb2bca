/*
 * Models one floor (landing) of an elevator system as a data-service object whose values live in a
 * keyed property store. That store is read through this[...], with a default when a value is
 * missing. Most properties override the base floor only to attach UI, tooltip and audit attributes
 * while forwarding to the base. Before a save, Validate checks that the landing index is in range
 * and that the floor name is unique within its elevator system, and it fills an unset folder from
 * the elevator object ID. The folder ID then links the floor to its parent elevator system through
 * ParentObjectID and ParentObjectType, and ValidateAndChangePartition writes a new partition onto
 * the objects in the container.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer.Import;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Elevator.Helper;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
/// <summary>
/// Includes any set of properties and methods that are used to modify functionality 
/// of the cached object on the Server OM.
/// </summary>
[UserSelectable(UserSelectableParams.Partition)]
[LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
[LookUpID(typeof(VeldadexCCUREES), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name")]
[ForceUpcastFromBaseType(BaseTypeToUpcast="BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESFloor")]
[ClassDescription(typeof(VeldadexCCUREFloor), "VeldadexElevatorSystemFloorDescription")]
[ObjectKeyTagProperties("MaintenanceMode")]
public class VeldadexCCUREFloor : VeldadexESFloor, IHardwareObject,
    LanneDex.CrossFire.Common.ObjectDefinitions.IImportableEntity,
    LanneDex.CrossFire.Common.ObjectDefinitions.IImportable,
    LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportable,
    LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportableEntity
{
/// <summary>
/// Shared by every floor instance; in the shown code it is written to only when Validate fails with
/// an exception other than DataServiceException, at verbose level.
/// </summary>
private static TraceSwitch _veldadexLandingTraceSwitchPanel = new TraceSwitch("VeldadexESFloor", "VeldadexESFloor Trace Switch");

#region Constructor

/// <summary>
/// Default Constructor.
/// </summary>
public VeldadexCCUREFloor()
{
}
#endregion

        #region Properties
        /// <summary>
        /// Overridden only to attach viewable UI attributes, with storage left in the base class;
        /// ElevatorGUID is also the second key of the name uniqueness query in ValidateLandingName.
        /// </summary>
        [UserSelectable(UserSelectableParams.Viewable)]
        [ToolTipText(typeof(VeldadexCCUREFloor), "VeldadexFloorElevatorSystemIDToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override Guid ElevatorGUID
        {
            get { return base.ElevatorGUID; }
            set { base.ElevatorGUID = value; }
        }

        /// <summary>
        /// Editable here, but any value outside 1 to 255 fails ValidateLandingIndex on save.
        /// </summary>
        [UserSelectable(UserSelectableParams.Editable)]
        [ToolTipText(typeof(VeldadexCCUREFloor), "VeldadexLandingIndexToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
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

        [UserSelectable(UserSelectableParams.Viewable)]
        public override Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        [UserSelectable(UserSelectableParams.Viewable)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [ToolTipText(typeof(VeldadexCCUREFloor), "OverrideStatusToolTipText")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.WebProperty | NoAuditDetailAttributeOptions.IEClientProperty)]
        public override BRAVEBEX.Enterprise.Common.ElevatorObjects.FloorStatus FloorStatus
        {
            get { return base.FloorStatus; }
            set { base.FloorStatus = value; }
        }

        /// <summary>
        /// Read-only text form of FloorStatus, so it shows the enum member name, for example
        /// Secure; it has no setter, so it cannot be assigned directly.
        /// </summary>
        [UserSelectable(UserSelectableParams.Editable)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [ToolTipText(typeof(VeldadexCCUREFloor), "OverrideStatusToolTipText")]
        [PropertyCacheEnabled("FloorStatus")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.WebProperty | NoAuditDetailAttributeOptions.IEClientProperty)]
        public string OverrideStatus
        {
            get { return FloorStatus.ToString(); }
        }

        /// <summary>
        /// Maps the shared elevator FloorStatus onto this namespace's own FloorStatus enum for
        /// monitoring: Secure and Unsecure carry over, and every other status reads as Normal.
        /// </summary>
        [UserSelectable(UserSelectableParams.Viewable)]
        [PropertyCacheEnabled("Enabled,FloorStatus")]
        [MonitorState]
        [NoAuditDetail(NoAuditDetailAttributeOptions.WebProperty | NoAuditDetailAttributeOptions.IEClientProperty)]
        [ToolTipText(typeof(VeldadexCCUREFloor), "KioskStateToolTipText")]
        public BRAVEBEX.Enterprise.Objects.BelriBex.FloorStatus MonitorState
        {
            get
            {
                BRAVEBEX.Enterprise.Objects.BelriBex.FloorStatus retValue = BRAVEBEX.Enterprise.Objects.BelriBex.FloorStatus.Normal;
                switch (this.FloorStatus)
                {
                    case BRAVEBEX.Enterprise.Common.ElevatorObjects.FloorStatus.Secure:
                        retValue = BRAVEBEX.Enterprise.Objects.BelriBex.FloorStatus.Secure;
                        break;
                    case BRAVEBEX.Enterprise.Common.ElevatorObjects.FloorStatus.Unsecure:
                        retValue = BRAVEBEX.Enterprise.Objects.BelriBex.FloorStatus.Unsecure;
                        break;
                    default:
                        retValue = BRAVEBEX.Enterprise.Objects.BelriBex.FloorStatus.Normal;
                        break;
                }
                return retValue;
            }
        }
        [UserSelectable(UserSelectableParams.SessionVariable)]
        [ToolTipText(typeof(VeldadexCCUREFloor), "VeldadexFloorNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name { get
            {
                // A floor that was never given a name reads as an empty string rather than null,
                // and that empty string is what ValidateLandingName then queries with.
                object tmpObj = this["Name"];
                return (tmpObj == null) ? "" : (string)tmpObj;
            }
            set { this["Name"] = value; }
        }
        
        [UserSelectable(UserSelectableParams.Viewable)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool Template { get
            {
                // A missing stored flag reads as false.
                object tmpObj = this["Template"];
                return (tmpObj == null) ? false : (bool)tmpObj;
            }
            set { this["Template"] = value; }
        }

        [UserSelectable(UserSelectableParams.SessionVariable)]
        [ToolTipText(typeof(VeldadexCCUREFloor), "VeldadexFloorDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                object tmpObj = this["Description"];
                return (tmpObj == null) ? "" : (string)tmpObj;
            }
            set { this["Description"] = value; }
        }   

        [ToolTipText(typeof(VeldadexCCUREFloor), "FolderIDToolTipText")]
        [Configurable(ConfigurableParams.ReadOnly)]
        [UserSelectable(UserSelectableParams.Viewable)]
        public override int FolderID { get
            {
                // int.MinValue marks an unset folder: Validate treats it as not positive and
                // replaces it on new floors, and ParentObjectType reports no parent for it.
                object tmpObj = this["FolderID"];
                return (tmpObj == null) ? int.MinValue : (int)tmpObj;
            }
            set { this["FolderID"] = value; }
        }

        #endregion


        #region Validate
        /// <summary>
        /// Runs the checks that fit the object's state. A new floor has both its name and its
        /// landing index checked. An existing floor has its index checked on every save and its
        /// name checked only when it is renamed. Any failure leaves as an exception, so the save
        /// does not continue.
        /// </summary>
        protected override void Validate(IDataServiceObject currentOperator)
        {
            try
            {
                if (this.State == ObjectState.New)
                {
                    ValidateLandingName();
                    ValidateLandingIndex();

                    // Both 0 and the int.MinValue default count as unset here, so the new floor is
                    // filed under its elevator system's object ID, which ParentObjectType then
                    // reports as a VeldadexCCUREES parent.
                    if (this.FolderID <= 0)
                    {
                        this.FolderID = this.ElevatorObjectID;
                    }
                }
                else if (this.State == ObjectState.Existing)
                {
                    if (this.ChangedPropertyDictionary.ContainsKey("Name"))
                    {
                        PropertyChangedEventArgs prop = this.ChangedPropertyDictionary["Name"];
                        // The rename is compared without regard to case, so changing "lobby" to
                        // "LOBBY" skips the uniqueness check. Any other rename is checked against
                        // every floor in the same elevator system. A null name reads as empty.
                        if (Convert.ToString(prop.OldValue, CultureInfo.InvariantCulture).ToUpper() != Convert.ToString(prop.NewValue, CultureInfo.InvariantCulture).ToUpper())
                        {
                            ValidateLandingName();
                        }
                    }
                    // Runs on every save of an existing floor, even when LandingIndex itself was
                    // not changed.
                    ValidateLandingIndex();
                }
            }
            catch (DataServiceException dse)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", dse.Message);
                throw dse;
            }
            catch (Exception e)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", e.Message);
                // Only failures other than DataServiceException are traced; both kinds are
                // rethrown to the caller.
                Utilities.XFFormattedTrace(_veldadexLandingTraceSwitchPanel, TraceLevel.Verbose, "In VeldadexFloor.Validate().");
                throw;
            }
        }
        #endregion

        /// <summary>
        /// After Initialize(true) runs, walks Container and writes newPartitionID into each object
        /// that already holds a PartitionID value; objects whose PartitionID is null are left
        /// untouched. For example, two children in partition 3 and one with no partition end up as
        /// two in newPartitionID and one still without a partition.
        /// </summary>
        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
        {
            Initialize(true);
            foreach (DataServiceObject dsoChild in this.Container)
            {
                if (dsoChild["PartitionID"] != null)
                {
                    dsoChild["PartitionID"] = newPartitionID;
                }
            }            
        }
        /// <summary>
        /// propert used to link the CCURE parent object. 
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        public int ParentObjectID
        {
            // Another name for FolderID: reading or writing either one uses the same stored value.
            get { return this.FolderID; }
            set { this.FolderID = value; }
        }

        /// <summary>
        /// property used to tell which parent object the linked object is called to.
        /// returns null if there is no parent object.
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        public Type ParentObjectType
        {
            get
            {
                // Any FolderID other than -1 reports the elevator system as the parent type, except
                // the int.MinValue returned when the folder is unset, which reports none.
                if (this.FolderID != -1 && this.FolderID != int.MinValue)
                {
                    return typeof(VeldadexCCUREES);
                }
                return null;
            }
            // Assignments are ignored; the type is always derived from FolderID.
            set { }
        }


[ToolTipText(typeof(VeldadexCCUREFloor), "PartitionIDToolTipText")]
[Configurable(ConfigurableParams.ReadOnly)]
[UserSelectable(UserSelectableParams.Viewable)]
public override int PartitionID {
// Overridden only to attach tooltip, read-only configuration and viewable attributes.
get
{
        return base.PartitionID;
}
set
{
        base.PartitionID = value;
}
}

    [ToolTipText(typeof(Cluster), "ClusterMaintenanceModeToolTipText")]
    [UserSelectable(UserSelectableParams.Editable)]
    [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = false)]
    public virtual bool MaintenanceMode
    {
        get
        {
            // A missing stored flag reads as false.
            object tmpObj = this["MaintenanceMode"];
            return (tmpObj == null) ? false : (bool)tmpObj;
        }
        set
        {
            this["MaintenanceMode"] = value;
        }
    }

        /// <summary>
        /// Checks LandingIndex by its decimal text against a pattern that accepts 1 to 255 only.
        /// Zero, negative values (the minus sign cannot match) and values above 255 throw
        /// Veldadex_LandingIndexValidate. For example, 7, 42, 199 and 255 pass, while 0, -3 and 256
        /// fail.
        /// </summary>
        private void ValidateLandingIndex()
        {
            string landingIndex = LandingIndex.ToString();
            if (!string.IsNullOrEmpty(landingIndex))
            {
                // The alternatives split the range into 1-9, 10-99, 100-199, 200-249 and 250-255;
                // the optional leading zero never shows up here, because integer ToString output
                // has no padding.
                if (!Regex.IsMatch(landingIndex, "^(0?[1-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])$"))
                {
                    throw new DataServiceException("Veldadex_LandingIndexValidate", typeof(VeldadexCCUREFloor));
                }
            }
            else
            {
                throw new DataServiceException("Veldadex_LandingIndexValidate", typeof(VeldadexCCUREFloor));
            }
        }

        /// <summary>
        /// Asks the server for any stored floor whose Name and ElevatorGUID both equal this
        /// floor's, and throws LandingNotUnique with ObjectValidationFailed if at least one is
        /// found; a null result or an empty collection passes. A name is therefore unique per
        /// elevator system, not globally, so "Lobby" may exist once in each system.
        /// </summary>
        public void ValidateLandingName()
        {
            object[] parameters = { this.Name, this.ElevatorGUID };
            IDataServiceCollection dsc = ClientServerConnection.Instance.FindCollection(
                typeof(VeldadexCCUREFloor), "Name = ? and ElevatorGUID = ?",
                parameters) as IDataServiceCollection;
            if (dsc != null && dsc.Count > 0)
            {
                DataServiceException ex = new DataServiceException("LandingNotUnique", typeof(VeldadexCCUREFloor));
                ex.ReasonCode = DataServiceLayerExceptionCode.ObjectValidationFailed;
                throw ex;
            }
        }

}
}
