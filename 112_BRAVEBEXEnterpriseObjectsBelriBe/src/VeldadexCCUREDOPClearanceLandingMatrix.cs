using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;

using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer.Import;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.NextGen.Common.SecurityObjects;

using BRAVEBEX.Enterprise.Common.ElevatorObjects;

using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;

using FloorSide = BRAVEBEX.Enterprise.VeldadexDataServiceObjects.FloorSide;
namespace BRAVEBEX.Enterprise.Objects.BelriBex
{      
    /// <summary>
    /// Defines a Data Service Object class for Clearance Landing Matrix for Destination Operating Panel.
    /// </summary>
    [UserSelectable(UserSelectableParams.Required)]
    [LookUpID(typeof(VeldadexCCUREES), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name")]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [LookUpID(typeof(Clearance), "ClearanceName", "ClearanceIndex", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDOPClearanceLandingMatrix")]
    [ClassDescription(typeof(VeldadexCCUREDOPClearanceLandingMatrix), "VeldadexCCUREDOPClearanceLandingMatrixDescription")]
    public class VeldadexCCUREDOPClearanceLandingMatrix : VeldadexESDOPClearanceLandingMatrix, IHardwareObject,
        LanneDex.CrossFire.Common.ObjectDefinitions.IImportableEntity,
        LanneDex.CrossFire.Common.ObjectDefinitions.IImportable,
        LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportable,
        LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportableEntity
    {                
        /// <summary>
        /// The switch is looked up by the name "VeldadexCCUREDOPClearanceLandingMatrix", so
        /// configuration must use that exact name to enable tracing.
        /// </summary>
        private static readonly TraceSwitch VeldadexDopclmTraceSwitchPanel =
    new TraceSwitch("VeldadexCCUREDOPClearanceLandingMatrix",
    "VeldadexCCUREDOPClearanceLandingMatrix Trace Switch");
        
        /// <summary>
        /// Gets / Sets the clearance index.
        /// </summary>
        [UserSelectable(UserSelectableParams.Indexed)]
        [ToolTipText(typeof(VeldadexCCUREDOPClearanceLandingMatrix), "VeldadexCCUREDOPClearanceLandingMatrixClearanceIDToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.ObjectCreated)]
        public override Int32 ClearanceIndex
        {
            get
            {
                object value = this["ClearanceIndex"];
                if (value == null)
                {
                    // Int32.MinValue marks an unset clearance. ClearanceName turns it into 0.
                    return Int32.MinValue;
                }
                return (Int32)value;
            }

            set
            {
                this["ClearanceIndex"] = value;
            }
        }

        /// <summary>
        /// Gets / Sets the GUID of the elevator.
        /// </summary>
        [UserSelectable(UserSelectableParams.Indexed)]
        [ToolTipText(typeof(VeldadexCCUREClearanceLandingMatrix), "VeldadexClearanceLandingMatrixElevatorSystemIDToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override Guid ElevatorGUID
        {
            get
            {
                object value = this["ElevatorGUID"];
                if (value == null)
                {
                    // Guid.Empty is returned when no elevator GUID is stored.
                    return Guid.Empty;
                }
                return (Guid)value;
            }

            set
            {
                this["ElevatorGUID"] = value;
            }
        }

        /// <summary>
        /// Gets / Sets the key of the elevator system.
        /// </summary>
        [UserSelectable(UserSelectableParams.Configurable)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [PropertyCacheEnabled("ElevatorObjectID")]
        [ToolTipText(typeof(VeldadexCCUREDOP), "VeldadexElevatorSystemToolTipText")]
        public ObjectKey ElevatorSystem
        {
            get
            {
                // An unset ElevatorObjectID (Int32.MinValue) is exposed as key value 0 rather than
                // as the sentinel.
                return new ObjectKey(
                typeof(VeldadexES),
                (ElevatorObjectID == Int32.MinValue) ? 0 : ElevatorObjectID);
            }
            set
            {
                // The value must be an ObjectIdentifier whose first value is an Int32. Otherwise
                // either cast throws InvalidCastException.
                ElevatorObjectID = (Int32)value.Values[0];
            }
        }

        /// <summary>
        /// Gets / Sets the key of the clearance.
        /// </summary>
        [UserSelectable(UserSelectableParams.Required)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [PropertyCacheEnabled("ClearanceID")]
        [ToolTipText(typeof(VeldadexCCUREDOPClearanceLandingMatrix), "VeldadexCCUREDOPClearanceToolTipText")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.ObjectCreated)]
        public ObjectKey ClearanceName
        {
            get
            {
                // An unset ClearanceIndex (Int32.MinValue) maps to a Clearance key of 0.
                return new ObjectKey(
                    typeof(Clearance),
                    (ClearanceIndex == Int32.MinValue) ? 0 : ClearanceIndex);
            }

            set
            {
                // As with ElevatorSystem, the first identifier value must be an Int32, or the cast
                // throws.
                ClearanceIndex = (Int32)value.Values[0];
            }
        }

        /// <summary>
        /// Gets / Sets the value of the HomeFloor property.
        /// </summary>
        [UserSelectable(UserSelectableParams.Configurable)]
        [ToolTipText(typeof(VeldadexCCUREDOPClearanceLandingMatrix), "VeldadexCCUREDOPHomeFloorToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public override Int32 HomeFloor
        {
            get
            {
                object value = this["HomeFloor"];
                if (value == null)
                {
                    // Int32.MinValue marks an unset home floor.
                    return Int32.MinValue;
                }
                return (Int32)value;
            }
            set
            {
                this["HomeFloor"] = value;
            }
        }

        /// <summary>
        /// Gets / Sets the value of the RCGIFCallType property.
        /// </summary>
        [UserSelectable(UserSelectableParams.Configurable)]
        [ToolTipText(typeof(VeldadexCCUREDOPClearanceLandingMatrix), "VeldadexCCUREDOPRCGIFCallTypeToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public virtual Int32 RCGIFCallType
        {
            get
            {
                object value = this["RCGIFCallType"];
                if (value == null)
                {
                    // When RCGIFCallType has never been stored, it reads as 20 rather than a
                    // sentinel. This means an unset value cannot be told apart from an explicit
                    // 20.
                    return 20;
                }
                return (Int32)value;
            }
            set
            {
                this["RCGIFCallType"] = value;
            }
        }
        
        /// <summary>
        /// Gets / Sets the home floor side.
        /// </summary>
        [UserSelectable(UserSelectableParams.Indexed)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        [ToolTipText(typeof(VeldadexCCUREDOPClearanceLandingMatrix), "VeldadexCCUREDOPFloorSideToolTipText")]
        public override FloorSide HomeFloorSide
        {
            get
            {
                // This override only forwards to the base property so that the UI, tooltip and
                // selection attributes can be attached here.
                return base.HomeFloorSide;
            }
            set
            {
                base.HomeFloorSide = value;
            }
        }
        /// <summary>
        /// Gets/Sets the GUID of the object.
        /// </summary>
        [UserSelectable(UserSelectableParams.Indexed)]
        [ToolTipText(typeof(VeldadexCCUREDOPClearanceLandingMatrix), "GUIDToolTipText")]
        public override Guid GUID
        {
            get
            {
                // This override only forwards to the base GUID, so that it can be indexed and
                // given a tooltip.
                return base.GUID;
            }
            set
            {
                base.GUID = value;
            }
        }
        /// <summary>
        /// Gets/Sets the Template flag.
        /// </summary>
        [UserSelectable(UserSelectableParams.Indexed)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        public override Boolean Template
        {
            get
            {
                object value = this["Template"];
                if (value == null)
                {
                    // A Template flag that was never stored reads as false.
                    return false;
                }
                return (Boolean)value;
            }
            set
            {
                this["Template"] = value;
            }
        }
        /// <summary>
        /// Overridden from ElevatorObject
        /// </summary>
        [UserSelectable(UserSelectableParams.Required)]
        [ToolTipText(typeof(VeldadexCCUREDOPClearanceLandingMatrix), "VeldadexCCUREDOPClearanceLandingMatrixNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                object value = this["Name"];
                if (value == null)
                {
                    // A missing Name reads as an empty string, so ValidateLMName then queries for
                    // an empty name.
                    return "";
                }
                return (String)value;
            }
            set
            {
                this["Name"] = value;
            }
        }        
        
        /// <summary>
        /// Overridden from ElevatorObject
        /// </summary>
        [UserSelectable(UserSelectableParams.Required)]
        [ToolTipText(typeof(VeldadexCCUREDOPClearanceLandingMatrix), "VeldadexCCUREDOPClearanceLandingMatrixDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                object value = this["Description"];
                if (value == null)
                {
                    // A missing Description reads as an empty string, never null.
                    return "";
                }
                return (String)value;
            }
            set
            {
                this["Description"] = value;
            }
        }

        /// <summary>
        /// Overridden from ElevatorObject
        /// </summary>
        [UserSelectable(UserSelectableParams.Indexed)]
        [ConfigurableAttribute(ConfigurableParams.NotConfigurable)]
        [ToolTipText(typeof(VeldadexCCUREDOPClearanceLandingMatrix), "VeldadexCCUREDOPClearanceLandingMatrixFolderIDToolTipText")]
        public override int FolderID
        {
            get
            {
                object value = this["FolderID"];
                if (value == null)
                {
                    // Int32.MinValue marks an unset folder. Validate treats it, like any value of
                    // zero or less, as missing.
                    return Int32.MinValue;
                }
                return (Int32)value;
            }
            set
            {
                this["FolderID"] = value;
            }
        }

        /// <summary>
        /// Method that takes an existing object's field property values and copies them to the referenced newObject.
        /// </summary>
        /// <param name="newObject">The object to copy the property values to. The object should be of type VeldadexCCUREDOPClearanceLandingMatrix</param>
        public override void CopyTo(
            IDataServiceObject newObject)
        {
            try
            {
                // If newObject is not a VeldadexCCUREDOPClearanceLandingMatrix, nothing is copied and
                // no error is raised.
                VeldadexCCUREDOPClearanceLandingMatrix dataServiceObject = newObject as VeldadexCCUREDOPClearanceLandingMatrix;

                // first deal with the local fields

                if (dataServiceObject != null)
                {
                    // Only Name, Description, ClearanceIndex and the state images are copied.
                    // HomeFloor, RCGIFCallType, ElevatorGUID, FolderID and partition are left
                    // unchanged on the target.
                    dataServiceObject.Name = this.Name;
                    dataServiceObject.Description = this.Description;
                    dataServiceObject.ClearanceIndex = this.ClearanceIndex;

                    // copy all the state images
                    ObjectUtils.CopyStateImages(this, dataServiceObject);
                }
            }
            catch (DataServiceException)
            {
            }
        }

#region Validation
        /// <summary>
        /// Overridden from DataServiceObject. 
        /// </summary>  
        /// <param name="currentOperator"> operator object. You can get the current connected operator 
        /// by calling OperatorObject operators = DataServiceObject.CurrentOperator</param>
        protected override void Validate(IDataServiceObject currentOperator)
        {
            try
            {
                // A FolderID of zero or less, including the Int32.MinValue returned when unset, is
                // replaced by ElevatorObjectID. This puts the matrix under its elevator system,
                // which ParentObjectID reports to the tree.
                if (FolderID <= 0)
                {
                    FolderID = ElevatorObjectID;
                }

                // FIRST TIME ADD
                if (State == ObjectState.New)
                {
                    ValidateLMName();
                }
                else if (State == ObjectState.Changed && ChangedPropertyDictionary.ContainsKey("Name"))
                {
                    PropertyChangedEventArgs args;
                    args = ChangedPropertyDictionary["Name"];

                    // Case-only renames such as "Lobby" to "LOBBY" skip the uniqueness query,
                    // because both values are upper-cased before comparing. Any other name change
                    // re-checks the new name. A null name reads as empty.
                    if (Convert.ToString(args.OldValue).ToUpper() != Convert.ToString(args.NewValue).ToUpper())
                    {
                        ValidateLMName();
                    }
                }
            }
            catch (DataServiceException)
            {
                // DataServiceException, including the duplicate-name rejection, is rethrown so the
                // save fails. Any other exception is traced at Verbose level and rethrown too.
                throw;
            }
            catch (Exception)
            {
                Utilities.XFFormattedTrace(VeldadexDopclmTraceSwitchPanel, TraceLevel.Verbose, "In VeldadexESClearanceLandingMatrix.Validate().");
                throw;
            }
        }

        /// <summary>
        /// Validate Name
        /// </summary>
        public void ValidateLMName()
        {
            String name = Name;

            object[] parameters = { name };            

            // This is an exact "Name = ?" query across every VeldadexCCUREDOPClearanceLandingMatrix.
            // Any match at all, one or more, rejects the save.
            IDataServiceCollection dspCollection = ClientServerConnection.Instance.FindCollection(typeof(VeldadexCCUREDOPClearanceLandingMatrix), "Name = ?", parameters) as IDataServiceCollection;

            if (dspCollection != null && dspCollection.Count > 0)
            
            {
                // ReasonCode DuplicatedObject lets callers tell a name clash apart from other data
                // service failures.
                throw new DataServiceException("ClearanceNotUnique", typeof(VeldadexCCUREDOPClearanceLandingMatrix))

                {
                    ReasonCode = DataServiceLayerExceptionCode.DuplicatedObject
                };
            }
        }

        /// <summary>
        /// Validate And Change Partition
        /// </summary>
        /// <param name="currentOperator"></param>
        /// <param name="oldPartitionid"></param>
        /// <param name="newPartitionid"></param>
        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionid, int newPartitionid)
        {
            // Initialize(true) runs before the loop so that Container is populated when its
            // entries are enumerated.
            Initialize(true);

            // Only entries that already hold a PartitionID receive newPartitionid. Entries whose
            // PartitionID is null stay as they are. oldPartitionid is not consulted.
            foreach (DataServiceObject dataServiceObject in Container)
            {
                if (dataServiceObject["PartitionID"] != null)
                {
                    dataServiceObject["PartitionID"] = newPartitionid;
                }
            }
        }
#endregion
        /// <summary>
        /// Override to replace IDs with names in the object's changed audit entries.
        /// </summary>
        protected override object[] ObjectAuditInfo(String messageType, PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties, Boolean enableFieldAudit, Boolean enableNoDetailAudit, Object reserved)
        {
            // Replace IDs with Names if the audit message is a changed object message.
            if (enableFieldAudit && messageType.Equals("ObjectChanged") && args != null && auditProperties != null)
            {
                // The args array is passed by ref and may be replaced with name-bearing entries
                // before the base call builds the audit record. This happens only for
                // "ObjectChanged" messages with field audit enabled and non-null args and
                // auditProperties.
                LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
            }

            // Every message type still reaches the base implementation, with or without the name
            // conversion.
            return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
        }

        #region Parent Container Objects

        /// <summary>
        /// Related ObjectIDs
        /// These methods are used by the MCV client tree to show the object in the correct child containers.
        /// These are required if this data service object is to display in the Data Service MCV Object Tree.
        /// </summary>
        [PropertyCacheEnabledAttribute("FolderID")]        
        public int ParentObjectID
        {
            // ParentObjectID and FolderID share the same stored field, so setting either one
            // changes both.
            get { return this.FolderID; }
            set { this.FolderID = value; }
        }

        /// <summary>
        /// Related ObjectTypes
        /// These methods are used by the MCV client tree to show the object in the correct child containers.
        /// These are required if this data service object is to display in the Data Service MCV Object Tree.
        /// </summary>
        [PropertyCacheEnabledAttribute("FolderID")]
        public Type ParentObjectType
        {
            get 
            {
                // -1 and an unset FolderID (Int32.MinValue) yield no parent type. Any other
                // FolderID reports VeldadexCCUREES as the parent type.
                if (this.FolderID != -1 && this.FolderID != Int32.MinValue)
                {
                    return typeof(VeldadexCCUREES);
                }
                else
                {
                    return null;
                }
            }
            // The setter ignores its value, because the parent type follows from FolderID alone.
            set { ; }
        }

        /// <summary>
        /// Gets / Sets the value of the PartitionKey property.
        /// </summary>        
        [PropertyCacheEnabled("PartitionID")]        
        [ToolTipText(typeof(VeldadexCCUREClearanceLandingMatrix), "VeldadexCCUREClearanceLandingMatrixPartitionToolTipText")]
        [UserSelectable(UserSelectableParams.Configurable)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public ObjectKey PartitionKey
        {
            get
            {
                // Any PartitionID below 1 is exposed as a Partition key of 0.
                if (this.PartitionID < 1)
                {
                    return new ObjectKey(typeof(Partition), 0);
                }
                else
                {
                    return new ObjectKey(typeof(Partition), this.PartitionID);
                }
            }
            set
            {
                // A null key, or one with no first identifier value, sets partition 1 instead of
                // clearing the partition.
                if (value == null || value.Values == null || value.Values[0] == null)
                {
                    this.PartitionID = 1;
                }
                else
                {
                    // The first identifier value must be an Int32, or the cast throws.
                    this.PartitionID = (Int32)value.Values[0];
                }
            }
        }
        #endregion
    }
}
