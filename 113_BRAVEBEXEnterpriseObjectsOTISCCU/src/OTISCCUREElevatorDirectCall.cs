/*
 * Defines an elevator direct call hardware object. Name, Description and FolderID live in the
 * object's string-keyed property store, while ElevatorGUID, PersonalGroupID, GUID and PartitionID
 * pass straight through to the base class with their own UI attributes. PersonalGroupName wraps
 * PersonalGroupID in a Group lookup key. Validate gives a new object without a folder the
 * elevator's ID as its FolderID, which ParentObjectID and ParentObjectType then report as the
 * parent link.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;

namespace BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects
{
    /// <summary>
    /// Summary description for OTISCCUREElevatorDirectCall.
    /// </summary>
	
	[UserSelectable(UserSelectableParams.SystemEditable)]
	[LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
	[LookUpID(typeof(OTISCCUREES), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name")]
	[LookUpID(typeof(Group), "PersonalGroupName", "PersonalGroupID", "ObjectID", "Name")]
	[ForceUpcastFromBaseType(BaseTypeToUpcast="BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESElevatorDirectCall")]
    [ClassDescription(typeof(OTISCCUREElevatorDirectCall), "OTISElevatorSystemEDCDescription")]
    public class OTISCCUREElevatorDirectCall : OTISESElevatorDirectCall, IHardwareObject
	{
		static private TraceSwitch otisedcTraceSwitchPanel = new TraceSwitch("OTISESElevatorDirectCall", "OTISESElevatorDirectCall Trace Switch");

        public OTISCCUREElevatorDirectCall()
        {
        }

        [UserSelectable(UserSelectableParams.SystemEditable | UserSelectableParams.UserSelectable)]
        [ToolTipText(typeof(OTISCCUREElevatorDirectCall), "OTISFloorElevatorSystemIDToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override Guid ElevatorGUID
        {
            // Re-declared only for UI attributes; the value stays in the base class.
            get { return base.ElevatorGUID; }
            set { base.ElevatorGUID = value; }
        }

		[UserSelectable(UserSelectableParams.SystemEditable | UserSelectableParams.UserSelectable)]
        [ToolTipText(typeof(OTISCCUREElevatorDirectCall), "OTISPersonalNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        public override int PersonalGroupID
		{
			get { return base.PersonalGroupID;}
            set { base.PersonalGroupID = value;}
        }

		[UserSelectable(UserSelectableParams.SystemEditable | UserSelectableParams.UserSelectable)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        [PropertyCacheEnabled("PersonalGroupID")]
        [ToolTipText(typeof(OTISCCUREElevatorDirectCall), "OTISPersonalNameToolTipText")]
        public ObjectKey PersonalGroupName
		{
            get
            {
                // An unset group (int.MinValue) becomes key 0, and group 12 becomes
                // ObjectKey(Group, 12).
                return new ObjectKey(typeof(Group), (PersonalGroupID == int.MinValue) ? 0 : PersonalGroupID);
            }
		    // The key is cast to ObjectIdentifier and its first value to int, so any other shape
		    // throws InvalidCastException.
		    set{ PersonalGroupID = (int) ((LanneDex.CrossFire.Common.Core.ObjectIdentifier)value).Values[0]; }
		}

        [UserSelectable(UserSelectableParams.SystemEditable | UserSelectableParams.UserSelectable)]
        public override Guid GUID
		{
			get { return base.GUID;}
            set { base.GUID = value;}
        }

		[UserSelectable(UserSelectableParams.SystemEditable)]
        [ToolTipText(typeof(OTISCCUREElevatorDirectCall), "OTISEDCNameToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
		{
			// An absent name reads as an empty string.
			get { return ((this["Name"] == null) ? "" : (string)this["Name"]);}
            set { this["Name"] = value;}
        }

		[UserSelectable(UserSelectableParams.SystemEditable)]
        [ToolTipText(typeof(OTISCCUREElevatorDirectCall), "OTISEDCDescriptionToolTipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
		{
			get 
			{
				if (this["Description"] == null)
				{
					return "";
				}
				// A stored value that is not a string throws InvalidCastException here.
				return (string)this["Description"];
			}
            set { this["Description"] = value;}
        }

		[UserSelectable(UserSelectableParams.SystemEditable | UserSelectableParams.UserSelectable)]
        [ToolTipText(typeof(OTISCCUREElevatorDirectCall), "FolderIDToolTipText")]
		[Configurable(ConfigurableParams.System)]
        public override int FolderID
		{
			// An absent folder reads as int.MinValue, which Validate counts as no folder.
			get { return ((this["FolderID"] == null) ? int.MinValue : (int)this["FolderID"]);}
            set { this["FolderID"] = value;}
		}

        /// <summary>
        /// Moves every object in the container that carries a partition to the new partition.
        /// </summary>
        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
        {
            // Initialize(true) runs before Container is enumerated.
            Initialize(true);
            foreach (DataServiceObject currImpliedObject in this.Container)
            {
                // Objects without a stored PartitionID keep none; only existing values are
                // overwritten.
                if (currImpliedObject["PartitionID"] != null)
                    currImpliedObject["PartitionID"] = newPartitionID;
            }
        }

        /// <summary>
        /// Object validate operation called during AddObject/UpdateObject/RemoveObject operations
        /// </summary>
        /// <param name="currentOperator">The operator performing the operation</param>
        protected override void Validate(IDataServiceObject currentOperator)
		{
			// Only new objects are filled in; an update with FolderID <= 0 keeps it. For example,
			// a new call with FolderID int.MinValue under elevator 7 gets FolderID 7.
			if((State == ObjectState.New)&& (FolderID <= 0))
			{
				FolderID = ElevatorObjectID;
			}
		}

        /// <summary>
        /// Parent Object Id
        /// </summary>
		[PropertyCacheEnabled("FolderID")]
        public int ParentObjectID
        {
            // Aliases FolderID in both directions, so after Validate this is the elevator's ID.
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
                // -1 means no parent, and so does the int.MinValue read for a missing folder.
                // Any other value yields OTISCCUREES.
                return (FolderID != -1 && FolderID != int.MinValue) ? typeof(OTISCCUREES) : null;
            }
            // Assignments are ignored; the type follows FolderID alone.
            set { ; }
        }
		[UserSelectable(UserSelectableParams.SystemEditable | UserSelectableParams.UserSelectable)]
        [ToolTipText(typeof(OTISCCUREElevatorDirectCall), "PartitionIDToolTipText")]
        [Configurable(ConfigurableParams.System)]
        public override int PartitionID
        {
            // Re-declared for UI and configuration attributes; storage stays in the base class.
            get { return base.PartitionID; }
            set { base.PartitionID = value; }
        }
	}
}
