/*
 * Defines a global landing matrix object that lives in a hardware folder and that the data service
 * layer creates, edits, copies, validates and deletes. Most properties read and write through the
 * object's string indexer and return a default when unset: empty string, false or Int32.MinValue.
 * Before a save, Validate checks the name is unique, gives a new object a folder if it has none,
 * and, when an existing object moves to a folder in another partition, checks the operator's edit
 * right there before taking the new PartitionID. Delete refuses while any VeldadexCCUREES record
 * points at this matrix as its connected or disconnected landing matrix.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer.Import;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Helper;
using HardwareFolder = LanneDex.NextGen.Common.SecurityObjects.HardwareFolder;
using Partition = LanneDex.CrossFire.Common.Objects.Partition;
using Operator = LanneDex.CrossFire.Common.Objects.Operator;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
    /// <summary>
    /// Implements both the ObjectDefinitions and the DataServiceLayer.Import versions of
    /// IImportable and IImportableEntity; the fully qualified names keep the two same-named
    /// interface pairs apart.
    /// </summary>
    [UserSelectable(UserSelectableParams.CreateOnly)]
    [LookUpID(typeof(HardwareFolder), "HardwareFolderObjectKey", "FolderID", "ObjectID", "Name")]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [ClassDescription(typeof(VeldadexCcureGlobalLandingMatrix), "VeldadexElevatorSystemGlobalLandingMatrixDescription")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexEsGlobalLandingMatrix")]
    public class VeldadexCcureGlobalLandingMatrix : VeldadexEsGlobalLandingMatrix, IHardwareObject,
        LanneDex.CrossFire.Common.ObjectDefinitions.IImportableEntity,
        LanneDex.CrossFire.Common.ObjectDefinitions.IImportable,
        LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportable,
        LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportableEntity
    {
        /// <summary>
        /// Static, so every instance shares one switch; only the general catch in Validate uses it,
        /// passing it to Utilities.XFFormattedTrace at Verbose level.
        /// </summary>
        private static readonly TraceSwitch VeldadexGlmTraceSwitchPanel = new TraceSwitch("VeldadexESGlobalLandingMatrix", "VeldadexESGlobalLandingMatrix Trace Switch");

        [UserSelectable]
        [ToolTipText(typeof(VeldadexCcureGlobalLandingMatrix), "VeldadexGlobalLandingMatrixToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.", QuickSearch = false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.HasCustomProperty)]
        public override object LandingMatrixValues
        {
            // Storage stays in the base class; this override only carries the attributes above it.
            get => base.LandingMatrixValues;
            set => base.LandingMatrixValues = value;
        }
        [UserSelectable]
        [ToolTipText(typeof(VeldadexCcureGlobalLandingMatrix), "GUIDToolTipText")]
        public override System.Guid GUID
        {
            get => base.GUID;
            set => base.GUID = value;
        }
        [UserSelectable]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override bool Template
        {
            get
            {
                // The indexer gives null for a value never set, which reads as false rather than
                // failing the bool cast.
                object o = this["Template"];
                if (o == null) return false;
                else return (bool)o;
            }
            set => this["Template"] = value;
        }
        [UserSelectable(UserSelectableParams.CreateOnly)]
        [ToolTipText(typeof(VeldadexCcureGlobalLandingMatrix), "VeldadexGlobalLandingMatrixNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                // An unset name reads as "", so ToString and ValidateLmName see an empty string,
                // never null.
                object o = this["Name"];
                if (o == null)
                    return "";
                else
                    return (string)o;
            }
            set => this["Name"] = value;
        }
        [UserSelectable(UserSelectableParams.CreateOnly)]
        [ToolTipText(typeof(VeldadexCcureGlobalLandingMatrix), "VeldadexGlobalLandingMatrixDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                object o = this["Description"];
                if (o == null)
                    return "";
                else
                    return (string)o;
            }
            set => this["Description"] = value;
        }
        [ToolTipTextAttribute(typeof(VeldadexCcureGlobalLandingMatrix), "VeldadexCCUREGlobalLandingMatrixFolderIDToolTipText")]
        [ConfigurableAttribute(ConfigurableParams.RegisteredClientValueRequired)]
        [UserSelectable]
        public override int FolderID
        {
            get
            {
                // Int32.MinValue marks an unset folder; Validate's FolderID <= 0 test and
                // ParentObjectType both treat it as no folder.
                object folderID = this["FolderID"];
                if (folderID == null)
                    return System.Int32.MinValue;
                else
                    return (int)folderID;
            }
            set => this["FolderID"] = value;
        }

        /// <summary>
        /// Copies only Name, Description, LandingMatrixValues and the state images; FolderID,
        /// PartitionID, Template and GUID are left as the target already has them. A
        /// DataServiceException raised while copying is caught here and not rethrown.
        /// </summary>
        public override void CopyTo(IDataServiceObject newObject)
        {
            try
            {
                // The 'as' cast yields null for a target of any other type, which then receives
                // nothing.
                VeldadexCcureGlobalLandingMatrix target = newObject as VeldadexCcureGlobalLandingMatrix;
                if (!Equals(target, null))
                {
                    target.Name = Name;
                    target.Description = Description;
                    target.LandingMatrixValues = LandingMatrixValues;
                    ObjectUtils.CopyStateImages(this, target);
                }
            }
            catch (DataServiceException e)
            {
                String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", e.Message);
            }
        }

        protected override void Validate(IDataServiceObject currentOperator)
        {
            try
            {
                if (State == ObjectState.New)
                {
                    // Runs before the folder default, so a duplicate name rejects the save before
                    // any folder lookup is made.
                    ValidateLmName();
                    //Set FolderID to first element of HardwareFolder if not set
                    if (FolderID <= 0)
                    {
                        // Passes no condition or values and takes the first folder in whatever
                        // order the collection comes back; if none is returned, FolderID stays
                        // unset.
                        IDataServiceCollection folders = ClientServerConnection.Instance.FindCollection(typeof(HardwareFolder), null, null) as IDataServiceCollection;
                        if (!Equals(folders, null) && folders.Count > 0)
                        {
                            FolderID = ((folders[0]) as HardwareFolder).ObjectID;
                        }
                    }
                }
                else if (State == ObjectState.Existing)
                {
                    // Only properties changed since load appear in ChangedPropertyDictionary, so
                    // an untouched name or folder skips its checks.
                    if (ChangedPropertyDictionary.ContainsKey("Name"))
                    {
                        PropertyChangedEventArgs propChange = ChangedPropertyDictionary["Name"];
                        // Names are compared ignoring case. A rename that only changes case, such
                        // as "Lobby" to "LOBBY", skips the uniqueness lookup, which would
                        // otherwise find this same record. A null name reads as empty.
                        if (Convert.ToString(propChange.OldValue, CultureInfo.InvariantCulture).ToUpper() != Convert.ToString(propChange.NewValue, CultureInfo.InvariantCulture).ToUpper())
                        {
                            ValidateLmName();
                        }
                    }

                    if (ChangedPropertyDictionary.ContainsKey("FolderID"))
                    {
                        // An old value that is not a boxed int, such as null, becomes
                        // Int32.MinValue, so a folder that was previously unset is looked up by
                        // that number.
                        int oldFolderId = (ChangedPropertyDictionary["FolderID"].OldValue as int?) ?? int.MinValue;
                        int oldPartitionId = 0;
                        int newPartitionId = 0;

                        // The same condition serves both lookups; only the argument array changes
                        // between the old and the new folder.
                        string searchCondition = $"ObjectID = ?";
                        object[] hfValue = new object[] { oldFolderId };
                        IDataServiceObject t = ClientServerConnection.Instance.FindObject(typeof(HardwareFolder), searchCondition, hfValue, false) as IDataServiceObject;
                        // A missing old folder rejects the save with ObjectDataInvalid, before the
                        // new folder is checked.
                        if (t == null)
                        {
                            throw new DataServiceException("HardwareFolderNotFound", typeof(LanneDex.NextGen.Common.SecurityObjects.HardwareFolder))
                            {
                                ReasonCode = DataServiceLayerExceptionCode.ObjectDataInvalid
                            };
                        }
                        else
                        {
                            oldPartitionId = (t as HardwareFolder).PartitionID;
                        }

                        // Reuses the condition with the new FolderID; a missing new folder is
                        // rejected the same way.
                        hfValue = new object[] { FolderID };
                        t = ClientServerConnection.Instance.FindObject(typeof(HardwareFolder), searchCondition, hfValue, false) as IDataServiceObject;
                        if (t == null)
                        {
                            throw new DataServiceException("HardwareFolderNotFound", typeof(LanneDex.NextGen.Common.SecurityObjects.HardwareFolder))
                            {
                                ReasonCode = DataServiceLayerExceptionCode.ObjectDataInvalid
                            };
                        }
                        else
                        {
                            newPartitionId = (t as HardwareFolder).PartitionID;
                        }

                        // Moving from folder 5 in partition 1 to folder 9 in partition 1 skips the
                        // check and keeps PartitionID; moving to folder 9 in partition 3 checks
                        // the operator against partition 3 and then sets PartitionID to 3.
                        if (oldPartitionId != newPartitionId)
                        {
                            // Comes before the assignment, so a refused move throws and leaves
                            // PartitionID unchanged.
                            ValidateChangePartition(currentOperator, oldPartitionId, newPartitionId);
                            PartitionID = newPartitionId;
                        }
                    }
                }
            }
            catch (DataServiceException dse)
            {
                // Validation failures propagate to the caller so the save is refused. Other
                // exceptions are traced at Verbose level and then propagate as well.
                throw dse;
            }
            catch (Exception)
            {
                // The bare throw rethrows the same exception with its stack trace after the trace
                // line is written.
                Utilities.XFFormattedTrace(VeldadexGlmTraceSwitchPanel, TraceLevel.Verbose, "In VeldadexESGlobalLandingMatrix.Validate().");
                throw;
            }
        }

        /// <summary>
        /// Only the new partition is checked; oldPartitionId is accepted but not read. A null
        /// operator skips the check entirely and the move is allowed.
        /// </summary>
        public void ValidateChangePartition(IDataServiceObject currentOperator, int oldPartitionId, int newPartitionId)
        {
            if (!Equals(currentOperator, null))
            {
                Operator operator1 = currentOperator as Operator;
                // typeof(...).ToString() gives the full type name, so the right is looked up for
                // this class specifically, within newPartitionId.
                bool hasClientAccess = operator1.CanDoType("LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", typeof(VeldadexCcureGlobalLandingMatrix).ToString(), newPartitionId);
                // ClassType.Name goes to the exception as its message argument.
                object[] args = { ClassType.Name };
                if (!hasClientAccess)
                {
                    DataServiceException error = new DataServiceException("NoPrivToChangeToPartition", ClassType, args);
                    error.ReasonCode = DataServiceLayerExceptionCode.ObjectDataInvalid;
                    throw error;
                }
            }
        }
        /// <summary>
        /// Any match rejects, and the lookup does not exclude this object's own record, so Validate
        /// calls it only for new objects or names that really changed.
        /// </summary>
        public void ValidateLmName()
        {
            string globalLandingMatrixName = Name;

            object[] lookUpValues = { globalLandingMatrixName };
            IDataServiceCollection landingMatrixCollection = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCcureGlobalLandingMatrix), "Name = ?", lookUpValues) as IDataServiceCollection;
            if (!Equals(landingMatrixCollection, null) && landingMatrixCollection.Count > 0)
            {
                DataServiceException error = new DataServiceException("GlobalLandingNotUnique", typeof(VeldadexCcureGlobalLandingMatrix));

                error.ReasonCode = DataServiceLayerExceptionCode.ObjectDataInvalid;
                throw error;
            }
        }

        [PropertyCacheEnabled("FolderID")]
        public new int ParentObjectID
        {
            // Aliases FolderID. Because 'new' hides rather than overrides, code holding a
            // base-type reference reaches the base member instead.
            get => FolderID;
            set => FolderID = value;
        }

        [PropertyCacheEnabled("FolderID")]
        public new Type ParentObjectType
        {
            get
            {
                // Both -1 and Int32.MinValue count as no parent and yield null; any other value, 0
                // included, yields HardwareFolder.
                if (FolderID != -1 && FolderID != System.Int32.MinValue)
                    return typeof(LanneDex.NextGen.Common.SecurityObjects.HardwareFolder);
                return null;
            }
            // Assignments are ignored; the parent type always follows FolderID.
            set
            {
            }
        }

        public override string ToString()
        {
            // Returns "" for an unset name, never null.
            return Name;
        }
        
        protected override void Delete()
        {
            // Both kiosk lookups run before base.Delete, so a referenced matrix is never removed;
            // each match throws with ObjectAssignedToOtherObjects.
            IDataServiceCollection kiosks = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCUREES), "GlobalConnectedLandingMatrixID = ?", new object[] { ObjectID }) as DataServiceCollection;
            if (!Equals(kiosks, null) && kiosks.Count > 0)
            {
                throw new DataServiceException("Veldadex_GlobalLandingMatrixAssignedToKiosk", typeof(VeldadexCcureGlobalLandingMatrix)) { ReasonCode = DataServiceLayerExceptionCode.ObjectAssignedToOtherObjects };
            }
            // Same check for the disconnected landing matrix reference.
            IDataServiceCollection kiosksDis = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCUREES), "GlobalDisconnectedLandingMatrixID = ?", new object[] { ObjectID }) as DataServiceCollection;
            if (!Equals(kiosksDis, null) && kiosksDis.Count > 0)            
            {
                throw new DataServiceException("Veldadex_GlobalLandingMatrixAssignedToKiosk", typeof(VeldadexCcureGlobalLandingMatrix)) { ReasonCode = DataServiceLayerExceptionCode.ObjectAssignedToOtherObjects };
            }
            base.Delete();
        }

        [PropertyCacheEnabled("PartitionID")]
        [ToolTipText(typeof(VeldadexCcureGlobalLandingMatrix), "GlobalLMPartitionToolTipText")]
        [UserSelectable(UserSelectableParams.CreateAndClone)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public ObjectKey PartitionKey
        {
            get
            {
                // Zero or negative partition IDs, such as -5, are reported as a key with value 0.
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
                // A null key, null Values, or null first value sets PartitionID to 1.
                if (value == null || (value.Values == null) || value.Values[0] == null)
                {
                    PartitionID = 1;
                }
                else
                {
                    // Only the first key value is used; it must be a boxed int or the cast throws
                    // InvalidCastException.
                    PartitionID = (int)value.Values[0];
                }
            }
        }
    }
}
