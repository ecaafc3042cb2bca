/*
 * Defines a landing-matrix hardware object for an elevator system whose values live in the
 * object's string-keyed property store, where an absent key reads as int.MinValue, an empty string
 * or false. ElevatorSystem and ClearanceName wrap stored integer IDs in lookup keys, turning the
 * int.MinValue sentinel into 0, and their setters unpack the first identifier value back into the
 * integer property. Validate first fills a missing folder from the first HardwareFolder found. It
 * then refuses a Name already used under the same ElevatorObjectID, for new objects and for
 * renames. ParentObjectID and ParentObjectType expose FolderID as the parent link, and
 * ObjectAuditInfo swaps IDs for names before field changes are audited.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.LogMessageFormats;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;

namespace BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects
{
    /// <summary>
    /// Summary description for OTISCCUREDOPClearanceLandingMatrix.
    /// </summary>
	
	[UserSelectable(UserSelectableParams.SystemEditable)]
	[LookUpID(typeof(OTISCCUREES), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name")]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
	[LookUpID(typeof(Clearance), "ClearanceName", "ClearanceIndex", "ObjectID", "Name")]
	[ForceUpcastFromBaseType(BaseTypeToUpcast="BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESDOPClearanceLandingMatrix")]
    [ClassDescription(typeof(OTISCCUREDOPClearanceLandingMatrix), "OTISCCUREDOPClearanceLandingMatrixDescription")]
    public class OTISCCUREDOPClearanceLandingMatrix : OTISESDOPClearanceLandingMatrix, IHardwareObject
	{
        public OTISCCUREDOPClearanceLandingMatrix()
        {
        }

        /// <summary>
        /// Only the general catch in Validate writes to this switch, at Verbose level.
        /// </summary>
        static private TraceSwitch OTISDopclmTraceSwitchPanel = new TraceSwitch("OTISCCUREDECClearanceLandingMatrix", "OTISCCUREDECClearanceLandingMatrix Trace Switch");


        [UserSelectable(UserSelectableParams.SystemEditable | UserSelectableParams.UserSelectable)]
        [ToolTipText(typeof(OTISCCUREDOPClearanceLandingMatrix), "OTISCCUREDOPClearanceLandingMatrixClearanceIDToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
		public override int ClearanceIndex
		{
			// A missing index reads as int.MinValue, which ClearanceName then turns into key 0.
			get { return ((this["ClearanceIndex"] == null) ? int.MinValue : (int)this["ClearanceIndex"]);}
            set { this["ClearanceIndex"] = value;}
        }

        [UserSelectable(UserSelectableParams.New)]
        [ToolTipText(typeof(OTISCCUREDOP), "OTISElevatorSystemToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [PropertyCacheEnabled("ElevatorObjectID")]
        public ObjectKey ElevatorSystem
		{
			get {
                // ElevatorObjectID comes from the base class, and an unset value becomes 0 in the
                // key. For example, unset gives ObjectKey(OTISES, 0) and 42 gives
                // ObjectKey(OTISES, 42).
                return new ObjectKey(typeof(OTISES), (ElevatorObjectID == int.MinValue) ? 0 : ElevatorObjectID); }
            // The assigned key is cast to ObjectIdentifier and its first value to int, so a value
            // of another type throws InvalidCastException before anything is stored.
            set { ElevatorObjectID = (int)((LanneDex.CrossFire.Common.Core.ObjectIdentifier)value).Values[0]; }
        }

        [UserSelectable(UserSelectableParams.SystemEditable | UserSelectableParams.UserSelectable)]
        [ToolTipText(typeof(OTISCCUREDOPClearanceLandingMatrix), "GUIDToolTipText")]
        public override Guid GUID
		{
			// Re-declared only to attach UI attributes; the value is still held by the base class.
			get { return base.GUID;}
            set { base.GUID = value;}
        }


        [UserSelectable(UserSelectableParams.SystemEditable)]
        [ToolTipText(typeof(OTISCCUREDOPClearanceLandingMatrix), "OTISCCUREDOPClearanceLandingMatrixNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            // An unnamed object reads as an empty string, so Validate's uniqueness query searches
            // for that empty name.
            get { return ((this["Name"] == null) ? "" : (string)this["Name"]); }
            set { this["Name"] = value; }
        }
        [UserSelectable(UserSelectableParams.SystemEditable)]
        [ToolTipText(typeof(OTISCCUREDOPClearanceLandingMatrix), "OTISCCUREDOPClearanceLandingMatrixDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get { return ((this["Description"] == null) ? "" : (string)this["Description"]); }
            set { this["Description"] = value; }
        }

        [UserSelectable(UserSelectableParams.New)]
        [ToolTipText(typeof(OTISCCUREDOPClearanceLandingMatrix), "OTISCCUREDOPHomeFloorToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public override int HomeFloor
		{
			// A missing home floor reads as int.MinValue rather than 0.
			get { return ((this["HomeFloor"] == null) ? int.MinValue : (int)this["HomeFloor"]);}
            set { this["HomeFloor"] = value;}
        }

        [UserSelectable(UserSelectableParams.SystemEditable | UserSelectableParams.UserSelectable)]
        [ToolTipText(typeof(OTISCCUREDOPClearanceLandingMatrix), "OTISCCUREDOPFloorSideToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public override FloorSide HomeFloorSide
		{
			get { return base.HomeFloorSide;}
            set { base.HomeFloorSide = value;}
        }

        [UserSelectable(UserSelectableParams.SystemEditable)]
        [ToolTipText(typeof(OTISCCUREDOPClearanceLandingMatrix), "OTISCCUREDOPClearanceToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [PropertyCacheEnabled("ClearanceID")]
        public ObjectKey ClearanceName
        {
            get
            {
                // Same sentinel mapping as ElevatorSystem. ClearanceIndex 5 gives
                // ObjectKey(Clearance, 5), and an unset index gives key 0.
                return new ObjectKey(typeof(Clearance), (ClearanceIndex == int.MinValue) ? 0 : ClearanceIndex);
            }
            // Writes through ClearanceIndex, so the ID ends up in the "ClearanceIndex" store
            // entry.
            set { ClearanceIndex = (int)((LanneDex.CrossFire.Common.Core.ObjectIdentifier)value).Values[0]; }
        }


        [UserSelectable(UserSelectableParams.SystemEditable | UserSelectableParams.UserSelectable)]
        [ToolTipText(typeof(OTISCCUREDOPClearanceLandingMatrix), "OTISCCUREDOPClearanceLandingMatrixFolderIDToolTipText")]
        [Configurable(ConfigurableParams.System)]
        public override int FolderID
        {
            // A missing folder reads as int.MinValue, which Validate treats like any value <= 0
            // and replaces with a hardware folder.
            get { return ((this["FolderID"] == null) ? int.MinValue : (int)this["FolderID"]); }
            set { this["FolderID"] = value; }
        }


		[UserSelectable(UserSelectableParams.SystemEditable | UserSelectableParams.UserSelectable)]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
		public override bool Template
		{
			// Template is false until a value is stored.
			get { return (((this["Template"] != null) ? (bool)this["Template"] : false));}
			set { this["Template"] = value;}
		}
		
        /// <summary>
        /// Copies only Name, Description and ClearanceIndex plus state images, and does not call
        /// base.CopyTo, so this override leaves HomeFloor, FolderID and ElevatorObjectID on the
        /// target untouched.
        /// </summary>
        public override void CopyTo(IDataServiceObject newObject)
        {

            // A DataServiceException from any step ends the copy silently; assignments already
            // made to the target stay in place.
            try
            {
                // If the target is not this type, the cast yields null and nothing is copied.
                OTISCCUREDOPClearanceLandingMatrix lm = newObject as OTISCCUREDOPClearanceLandingMatrix;

                if (lm != null)
                {
                    lm.Name = Name;
                    lm.Description = Description;
                    lm.ClearanceIndex = ClearanceIndex;

                    // State images are copied after the three properties, so a failure in a
                    // property assignment skips them.
                    ObjectUtils.CopyStateImages(this, lm);
                }
            }
            catch (DataServiceException)
            {
            }

        }

        /// <summary>
        /// Object validate operation called during AddObject/UpdateObject/RemoveObject operations
        /// </summary>
        /// <param name="currentOperator">The operator performing the operation</param>
        protected override void Validate(IDataServiceObject currentOperator)
        {
            try
            {
                // The two placeholders are filled in order from the values arrays below: first the
                // Name, then the ElevatorObjectID.
                const string SelectFmtStr = "Name = ? and ElevatorObjectID = ?";

                // Both 0 and the unset int.MinValue fall here. The folder becomes the first
                // HardwareFolder in the unfiltered collection, and stays unchanged if none exist.
                if (FolderID <= 0)
                {
                    IDataServiceCollection folders = ClientServerConnection.Instance.FindCollection(typeof(HardwareFolder), null, null) as IDataServiceCollection;

                    if (folders != null && folders.Count > 0)
                    {
                        FolderID = ((HardwareFolder)(folders[0])).ObjectID;
                    }
                }

                // A new object is not stored yet, so any match for this name and elevator belongs
                // to another object and the add is rejected with ObjectExists.
                if (State == ObjectState.New)
                {
                    string lookupName = Name;
                    object[] values = new object[] { lookupName, ElevatorObjectID };
                    IDataServiceCollection lmc = ClientServerConnection.Instance.FindCollection(typeof(OTISCCUREDOPClearanceLandingMatrix), SelectFmtStr, values) as IDataServiceCollection;

                    if (lmc != null && lmc.Count > 0)
                    {
                        throw new DataServiceException("ClearanceNotUnique", typeof(OTISCCUREDOPClearanceLandingMatrix))
                        {
                            ReasonCode = DataServiceLayerExceptionCode.ObjectExists
                        };
                    }
                }
                else if (State == ObjectState.Update)
                {
                    // Only a recorded change to Name triggers the lookup. An update that keeps the
                    // name is never rechecked, even if ElevatorObjectID changed.
                    if (ChangedPropertyDictionary.ContainsKey("Name"))
                    {
                            LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs propertyChanged = ChangedPropertyDictionary["Name"] as LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs;
                        // A change of letter case only, such as "Lobby" to "LOBBY", is not treated
                        // as a rename and skips the lookup. If it were checked, the query would
                        // find this same stored object and reject it. A null old or new value
                        // compares as an empty string.
                        if (Convert.ToString(propertyChanged.OldValue).ToUpper() != Convert.ToString(propertyChanged.NewValue).ToUpper())
                        {
                            // The query uses the current, new name, so it finds only other stored
                            // objects that already hold it.
                            string lookupName = Name;
                            object[] values = new object[] { lookupName, this.ElevatorObjectID };
                            IDataServiceCollection lmc = ClientServerConnection.Instance.FindCollection(typeof(OTISCCUREDOPClearanceLandingMatrix), SelectFmtStr, values) as IDataServiceCollection;


                            if (lmc != null && lmc.Count > 0)
                            {
                                throw new DataServiceException("ClearanceNotUnique", typeof(OTISCCUREDOPClearanceLandingMatrix))
                                {
                                    ReasonCode = DataServiceLayerExceptionCode.ObjectExists
                                };
                            }
                        }
                    }
                }
            }
            catch (DataServiceException)
            {
                // Uniqueness failures are rethrown unchanged and skip the trace in the general
                // handler below.
                throw;
            }
            catch (Exception)
            {
                // Any other failure is traced at Verbose level and rethrown, so the save is refused.
                Utilities.XFFormattedTrace(OTISDopclmTraceSwitchPanel, TraceLevel.Verbose, "In OTISESClearanceLandingMatrix.Validate().");
                throw;
            }
        }


        /// <summary>
        /// Runs the same name-and-elevator query as Validate but ignores State and changed
        /// properties. Any match, including a stored record of this object, throws ObjectExists.
        /// </summary>
        public void ValidateLMName()
        {
            const string SelectFmtStr = "Name = ? and ElevatorObjectID = ?";
            string lookupName = Name;
            object[] values = new object[] { lookupName, this.ElevatorObjectID };

            IDataServiceCollection lmc = ClientServerConnection.Instance.FindCollection(typeof(OTISCCUREDOPClearanceLandingMatrix), SelectFmtStr, values) as IDataServiceCollection;

            if (lmc != null && lmc.Count > 0)
            {
                throw new DataServiceException("ClearanceNotUnique", typeof(OTISCCUREDOPClearanceLandingMatrix))
                {
                    ReasonCode = DataServiceLayerExceptionCode.ObjectExists
                };
            }
        }

		/// <summary>
        /// Moves every object in the container that carries a partition to the new partition.
		/// </summary>
        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionid, int newPartitionid)
        {
                // Initialize(true) runs before Container is walked.
                Initialize(true);
                foreach (DataServiceObject currImpliedObject in this.Container)
                {
                    // Objects with no stored PartitionID are skipped rather than given one.
                    if (currImpliedObject["PartitionID"] != null)
                        currImpliedObject["PartitionID"] = newPartitionid;
                }
        }
        /// <summary>
        /// Parent Object Id
        /// </summary>
		[PropertyCacheEnabled("FolderID")]
        public int ParentObjectID
        {
            // Reads and writes FolderID directly, so an unset folder shows here as int.MinValue.
            get { return FolderID; }
            set { FolderID = value; }
        }

        /// <summary>
        /// Parent Object Type
        /// </summary>
		[PropertyCacheEnabled("FolderID")]
        public Type ParentObjectType	
        {
            get
            {
                // -1 and int.MinValue count as having no parent. 0 still reports OTISCCUREES
                // as the parent type.
                return (FolderID != -1 && FolderID != int.MinValue) ? typeof(OTISCCUREES) : null;
            }
            // Assignments are discarded; the type is always derived from FolderID.
            set { ; }
        }

        protected override object[] ObjectAuditInfo(string messageType, LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs[] args, 
            Hashtable noAuditDetailList, Hashtable auditProperties, 
            bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
        {
            
            // Names replace IDs only for field audits of "ObjectChanged" messages that have both
            // args and auditProperties. The conversion may replace the args array through ref.
            if (enableFieldAudit && messageType.Equals("ObjectChanged") && args != null && auditProperties != null)
            {
                LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);            
            }
        
            // The base builds the audit info from args, whether converted or as received.
            return (base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved));
        
        }
	}
}
