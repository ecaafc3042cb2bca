/*
 * Defines the floor (landing) object of an elevator system as the data layer and generated UI see
 * it, with its lookup, tooltip, cache and audit settings carried by attributes. Most properties
 * either forward to the base floor or read the object's indexer, mapping an unset value to a
 * default. Validate runs on save: it first files the floor under its elevator system when no
 * folder is set. It then checks the landing index range and the uniqueness of the name per
 * elevator, for new floors or for fields an update changed. ParentObjectID and ParentObjectType
 * expose FolderID as the parent link, and ValidateAndChangePartition rewrites PartitionID across
 * the entries of Container.
 */
using ObjectIdentifier = LanneDex.CrossFire.Common.Core.ObjectIdentifier;
using System;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Enterprise.Elevator.Helper;

namespace BRAVEBEX.Enterprise.Objects.LanlaVel
{
    /// <summary>
    /// The LookUpID attributes pair a key property with its integer id property. ElevatorSystem
    /// below is built entirely from ElevatorObjectID, and MaintenanceMode, declared further down,
    /// is the one tag property named for the object key.
    /// </summary>
    [UserSelectable(UserSelectableParams.Hidden)]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [LookUpID(typeof(LanlaVelES), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESFloor")]
    [ClassDescription(typeof(LanlaVelFloor), "BelreRenElevatorSystemFloorDescription")]
    [ObjectKeyTagProperties(new string[1] { "MaintenanceMode" })]
    public class LanlaVelFloor : BelreRenESFloor, IHardwareObject
    {
        #region Static Declaration
        // Static and shared by all instances. It is read only by Validate, which writes a verbose
        // trace line through it when validation fails with an exception other than
        // DataServiceException.
        private static TraceSwitch _tkLandingTraceSwitchPanel = new TraceSwitch("BelreRenESFloor", "BelreRenESFloor Trace Switch");
        #endregion

        #region ElevatorGUID Properties Definition
        // Both accessors forward to the base property unchanged, and the override carries the
        // selection, tooltip and audit attributes. ElevatorObjectID, LandingIndex, GUID,
        // FloorStatus and PartitionID follow the same pattern.
        [UserSelectable(UserSelectableParams.UserSelectChecked)]
        [ToolTipText(typeof(LanlaVelFloor), "TKFloorElevatorSystemIDToolTipText")]
        [UserInterfaceProperty(ControlType = XFUIGenerator.TextBox)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AlwaysProhibited)]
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
        #endregion

        #region ElevatorObjectID Properties Definition
        /// <summary>
        /// Gets or Sets the ElevatorObjectID property value.
        /// </summary>
        /// <value>ElevatorObjectID of type int.</value>
        public override int ElevatorObjectID
        {
            get
            {
                return base.ElevatorObjectID;
            }
            set
            {
                base.ElevatorObjectID = value;
            }
        }
        #endregion

        #region ElevatorSystem Properties Definition
        // Key form of ElevatorObjectID for the selection control. It holds no state of its own,
        // because both accessors go through ElevatorObjectID.
        [UserSelectable(UserSelectableParams.UserSelectChecked | UserSelectableParams.UserSelectDefaultChecked)]
        [PropertyCacheEnabled("ElevatorObjectID")]
        [UserInterfaceProperty(ControlType = XFUIGenerator.SelectionControl)]
        [ToolTipText(typeof(LanlaVelKiosk), "TKElevatorSystemToolTipText")]
        public ObjectKey ElevatorSystem
        {
            get
            {
                // int.MinValue marks an unset id and becomes 0. An unset floor yields
                // ObjectKey(BelreRenES, 0), while id 12 yields ObjectKey(BelreRenES, 12).
                int id = (ElevatorObjectID == int.MinValue) ? 0 : ElevatorObjectID;
                return new ObjectKey(typeof(BelreRenES), id);
            }
            set
            {
                ObjectIdentifier id = value;
                // Only the first key value is used, and it must be a boxed int. Any other type
                // there makes the cast throw InvalidCastException, leaving ElevatorObjectID
                // unchanged.
                ElevatorObjectID = (int)((object[])id.Values)[0];
            }
        }
        #endregion

        #region LandingIndex Properties Definition
        /// <summary>
        /// Gets or Sets the LandingIndex property value.
        /// </summary>
        /// <value>LandingIndex of type int.</value>
        [UserSelectable(UserSelectableParams.UserSelectChecked | UserSelectableParams.UserSelectDefaultChecked)]
        [ToolTipText(typeof(LanlaVelFloor), "TKFloorIndexToolTipText")]
        [UserInterfaceProperty(ControlType = XFUIGenerator.TextBox)]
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
        #endregion

        #region GUID Properties Definition
        /// <summary>
        /// Gets or Sets the GUID property value.
        /// </summary>
        /// <value>GUID of type Guid.</value>
        [UserSelectable(UserSelectableParams.UserSelectChecked)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AlwaysProhibited)]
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
        #endregion

        #region FloorStatus Properties Definition
        /// <summary>
        /// Gets or Sets the FloorStatus property value.
        /// </summary>
        [UserSelectable(UserSelectableParams.UserSelectChecked)]
        [ToolTipText(typeof(LanlaVelFloor), "TKDefaultOverrideStatusToolTipText")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AlwaysProhibited)]
        [UserInterfaceProperty(ControlType = XFUIGenerator.TextBox)]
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
        #endregion

        #region OverrideStatus Properties Definition
        /// <summary>
        /// Gets the OverrideStatus value.
        /// </summary>
        /// <value>OverrideStatus of type string.</value>
        [UserInterfaceProperty(ControlType = XFUIGenerator.TextBox)]
        [ToolTipText(typeof(LanlaVelFloor), "OverrideStatusToolTipText")]
        [PropertyCacheEnabled("FloorStatus")]
        [UserSelectable(UserSelectableParams.UserSelectChecked | UserSelectableParams.UserSelectDefaultChecked)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AlwaysProhibited)]
        public string OverrideStatus
        {
            get
            {
                // Read-only text of the current FloorStatus, so it changes whenever FloorStatus
                // does; it has no setter.
                return FloorStatus.ToString();
            }
        }
        #endregion OverrideStatus Properties Definition

        #region MonitorState Property Definition

        [PropertyCacheEnabled("Enabled,FloorStatus")]
        [MonitorState]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AlwaysProhibited)]
        [UserSelectable(UserSelectableParams.UserSelectChecked)]
        [ToolTipText(typeof(LanlaVelFloor), "KioskStateToolTipText")]
        public FloorStatus MonitorState
        {
            get
            {
                // Reduces the status to three monitor states. The base value is cast to this
                // namespace's FloorStatus, AccessAndEgress and AccessOnly pass through, and every
                // other value reports Disabled.
                switch ((BRAVEBEX.Enterprise.Objects.LanlaVel.FloorStatus)FloorStatus)
                {
                    case BRAVEBEX.Enterprise.Objects.LanlaVel.FloorStatus.AccessAndEgress:
                        return BRAVEBEX.Enterprise.Objects.LanlaVel.FloorStatus.AccessAndEgress;
                    case BRAVEBEX.Enterprise.Objects.LanlaVel.FloorStatus.AccessOnly:
                        return BRAVEBEX.Enterprise.Objects.LanlaVel.FloorStatus.AccessOnly;
                    default:
                        return BRAVEBEX.Enterprise.Objects.LanlaVel.FloorStatus.Disabled;
                }
            }
        }

        #endregion

        #region Name Properties Definition
        /// <summary>
        /// Gets or Sets the Name property value.
        /// </summary>
        /// <value>Name of type string.</value>
        [UserSelectable(UserSelectableParams.Hidden)]
        [ToolTipText(typeof(LanlaVelFloor), "TKFloorNameToolTipText")]
        [UserInterfaceProperty(ControlType = XFUIGenerator.TextBox, QuickSearch = true)]
        public override string Name
        {
            get
            {
                // An unset name comes back from the indexer as null and is reported as an empty
                // string. A stored value of another type would make the string cast throw.
                object o = this["Name"];

                if (o == null)
                {
                    return "";
                }

                return (string)o;
            }
            set
            {
                this["Name"] = value;
            }
        }
        #endregion

        #region Description Properties Definition
        /// <summary>
        /// Gets or Sets the Description property value.
        /// </summary>
        /// <value>Description of type string.</value>
        [UserSelectable(UserSelectableParams.Hidden)]
        [ToolTipText(typeof(LanlaVelFloor), "TKFloorDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = XFUIGenerator.TextBox, QuickSearch = true)]
        public override string Description
        {
            get
            {
                // Same null-to-empty-string rule as Name, applied to the Description slot.
                object o = this["Description"];

                if (o == null)
                {
                    return "";
                }

                return (string)o;
            }
            set
            {
                this["Description"] = value;
            }
        }
        #endregion

        #region FolderID Properties Definition
        /// <summary>
        /// Gets or Sets the FolderID property value.
        /// </summary>
        /// <value>FolderID of type int.</value>
        [UserSelectable(UserSelectableParams.UserSelectChecked)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AlwaysProhibited)]
        [ToolTipText(typeof(LanlaVelFloor), "FolderIDToolTipText")]
        [Configurable(ConfigurableParams.ConfigurableAndBrowsable)]
        public override int FolderID
        {
            get
            {
                // A missing folder reads as int.MinValue. Validate treats that, like any value of
                // 0 or below, as no folder, and ParentObjectType treats it as no parent.
                object o = this["FolderID"];

                if (o == null)
                {
                    return int.MinValue;
                }

                return (int)o;
            }
            set
            {
                this["FolderID"] = value;
            }
        }
        #endregion

        #region Validate()
        /// <summary>
        /// Called every time the object is saved. 
        /// An exception will prevent the object being saved.
        /// </summary>
        protected override void Validate(IDataServiceObject currentOperator)
        {

            try
            {
                // Runs before the state checks, so it applies to new and updated floors alike. A
                // missing or non-positive folder is replaced by the elevator system id; for
                // example, FolderID int.MinValue with ElevatorObjectID 7 becomes 7.
                if (FolderID <= 0)
                {
                    FolderID = ElevatorObjectID;
                }

                // New floors check both rules unconditionally. Updates check only the properties
                // that ChangedPropertyDictionary records as changed, and other states skip
                // validation here.
                if (this.State == ObjectState.New)
                {
                    ValidateLandingName();
                    ValidateLandingIndex();
                }
                else if (this.State == ObjectState.Update)
                {
                    if (this.ChangedPropertyDictionary.ContainsKey("Name"))
                    {
                        PropertyChangedEventArgs propertyArgs = (PropertyChangedEventArgs)this.ChangedPropertyDictionary["Name"];

                        // Old and new names are compared after upper-casing. A rename that changes
                        // only letter case, such as lobby to Lobby, therefore skips the uniqueness
                        // query.
                        if (Convert.ToString(propertyArgs.OldValue, CultureInfo.InvariantCulture).ToUpper() != Convert.ToString(propertyArgs.NewValue, CultureInfo.InvariantCulture).ToUpper())
                        {
                            ValidateLandingName();
                        }
                    }
                    // A recorded change to LandingIndex re-runs the range check independently of
                    // the name check.
                    if (this.ChangedPropertyDictionary.ContainsKey("LandingIndex"))
                    {
                        ValidateLandingIndex();
                    }

                }
            }
            catch (DataServiceException optExp)
            {
                // Validation failures such as the index and name rules raise DataServiceException,
                // which passes back to the caller without a trace line.
                string errorDesc = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", optExp.Message);
                throw optExp;
            }
            catch (Exception exp)
            {
                string errorDesc = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", exp.Message);
                // Any other exception is logged at Verbose level on the class trace switch and
                // then rethrown, so the save is still refused.
                Utilities.XFFormattedTrace(_tkLandingTraceSwitchPanel, TraceLevel.Verbose, "In BelreRenFloor.Validate().", new object[0]);
                throw;
            }
        }
        #endregion

        #region ValidateAndChangePartition()
        /// <summary>
        ///  This method change the Panel objects associated to change of Partition on Elevator system
        /// </summary>
        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
        {
            this.Initialize(true);
            // Moves each entry of Container whose PartitionID is set to newPartitionID, while
            // entries with a null PartitionID stay unassigned. The foreach casts each element to
            // DataServiceObject, so an element of another type throws InvalidCastException.
            foreach (DataServiceObject objLanding in this.Container)
            {
                if (objLanding["PartitionID"] != null)
                {
                    objLanding["PartitionID"] = newPartitionID;
                }
            }

        }
        #endregion

        #region ParentObjectID Properties Definition
        // Alias of FolderID in both directions, so reading or setting the parent id reads or sets
        // the folder.
        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AlwaysProhibited)]
        /// <summary>
        /// Gets or Sets the ParentObjectID property value.
        /// </summary>
        /// <value>ParentObjectID of type int.</value>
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

        #endregion ParentObjectID Properties Definition

        #region ParentObjectType Properties Definition

        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AlwaysProhibited)]
        /// <summary>
        /// Gets the ParentObjectType value.
        /// </summary>
        /// <value>ParentObjectType of type Type.</value>
        public Type ParentObjectType
        {
            get
            {
                // -1 and the unset int.MinValue yield no parent type. Any other FolderID reports
                // the elevator system type as parent.
                if (FolderID != -1 && FolderID != int.MinValue)
                {
                    return typeof(LanlaVelES);
                }
                else
                {
                    return null;
                }
            }
            // Assignments are ignored, because the getter always computes the value from FolderID.
            set
            {
                //do nothing.
            }
        }

        #endregion ParentObjectType Properties Definition

        #region PartitionID Properties Definition

        /// <summary>
        /// Gets or Sets the PartitionID property value.
        /// </summary>
        [ToolTipText(typeof(LanlaVelFloor), "PartitionIDToolTipText")]
        [Configurable(ConfigurableParams.ConfigurableAndBrowsable)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.AlwaysProhibited)]
        [UserSelectable(UserSelectableParams.UserSelectChecked)]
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

        #endregion
        #region MaintenanceMode Properties Definition
        [ToolTipText(typeof(LanneDex.NextGen.Common.SecurityObjects.Cluster), "ClusterMaintenanceModeToolTipText")]
        [UserSelectable(UserSelectableParams.UserSelectChecked | UserSelectableParams.UserSelectDefaultChecked)]
        [UserInterfaceProperty(ControlType =XFUIGenerator.CheckBox)]
        public virtual Boolean MaintenanceMode
        {
            get
            {
                // A floor that never had the flag set reports false. A non-bool stored value would
                // make the cast throw.
                object o = this["MaintenanceMode"];

                if (o == null)
                {
                    return false;
                }

                return (bool)o;
            }
            set
            {
                this["MaintenanceMode"] = value;
            }
        }
        #endregion

        #region Validation Methods : Internal Methods
        /// <summary>
        /// Validate for Landing Index.
        /// </summary>
        private void ValidateLandingIndex()
        {
            // The int is validated as text. int.ToString never yields leading zeros, so the
            // pattern accepts exactly 1 through 128. That is one digit 1–9, two digits 10–99, then
            // 100–108, 110–118 and 120–128, plus 109 and 119. Values 0 and 129 and negatives such
            // as -5 fail.
            string strLandingIndex = LandingIndex.ToString();

            if (!string.IsNullOrEmpty(strLandingIndex))
            {
                string pattern = @"^([1-9]|[1-9][0-9]|1[0-2][0-8]|[1][0][9]|[1][1][9])$";
                if (!System.Text.RegularExpressions.Regex.IsMatch(strLandingIndex, pattern))
                {
                    // An out-of-range index rejects the save with the TK_LandingIndexValidate
                    // message key.
                    throw new DataServiceException("TK_LandingIndexValidate", typeof(LanlaVelFloor));
                }
            }
            else
            {
                throw new DataServiceException("TK_LandingIndexValidate", typeof(LanlaVelFloor));
            }
        }

        /// <summary>
        /// Validates for Landing Name
        /// </summary>
        public void ValidateLandingName()
        {
            // A floor's name must be unique within its elevator. Any stored LanlaVelFloor with the
            // same Name and ElevatorGUID, queried through the shared client connection, makes this
            // throw with reason Denied.
            object[] oParms = { Name, ElevatorGUID };
            IDataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(LanlaVelFloor), "Name = ? and ElevatorGUID = ?", oParms) as IDataServiceCollection;
            // A null result, including one that does not implement IDataServiceCollection and so
            // fails the as cast, counts as no duplicate.
            if (collection != null && collection.Count > 0)
            {
                DataServiceException exception = new DataServiceException("LandingNotUnique", typeof(LanlaVelFloor));
                exception.ReasonCode = DataServiceLayerExceptionCode.Denied;
                throw exception;
            }
        }
        #endregion
        }
}
