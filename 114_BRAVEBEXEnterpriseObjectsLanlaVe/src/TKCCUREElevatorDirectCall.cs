/*
 * Represents an elevator direct call as a hardware object built on DRATENEXElevatorDirectCall.
 * Most members override inherited properties mainly to attach attributes that set who may select
 * them and which client control edits them. Name, Description and FolderID use the object's string
 * indexer and return an empty string or int.MinValue when nothing is stored. FolderID is also the
 * parent link: ParentObjectID reads and writes it, ParentObjectType is derived from it, and
 * Validate fills it from ElevatorObjectID on a new object. ValidateAndChangePartition loads the
 * container first, then rewrites PartitionID on each object in it.
 */
using System;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Shared;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.IxteRex;

namespace BRAVEBEX.Enterprise.Objects.LanlaVel
{
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [LookUpID(typeof(LanlaVelES), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name")]
    [LookUpID(typeof(Group), "PersonalGroupName", "PersonalGroupID", "ObjectID", "Name")]
    [UserSelectable(SelectableBy = UserSelectableParams.All)]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.IxteRex.DRATENEXElevatorDirectCall")]
    [ClassDescription(typeof(TKCCUREElevatorDirectCall), "TKElevatorSystemEDCDescription")]
    public class TKCCUREElevatorDirectCall : DRATENEXElevatorDirectCall, IHardwareObject
    {
        [UserSelectable(SelectableBy = UserSelectableParams.AddModify)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override Guid ElevatorGUID
        {
            // Reads and writes go straight to the base value; the override exists to attach the
            // attributes above.
            get { return base.ElevatorGUID; }
            set { base.ElevatorGUID = value; }
        }

        [UserSelectable(SelectableBy = UserSelectableParams.AddModify)]//Writable
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false)]
        public override int PersonalGroupID
        {
            get { return base.PersonalGroupID; }
            set { base.PersonalGroupID = value; }
        }

        [UserSelectable(SelectableBy = UserSelectableParams.AddModify)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl",
            QuickSearch = false)]
        [PropertyCacheEnabled("PersonalGroupID")]
        public ObjectKey PersonalGroupName
        {
            // An unset ID (int.MinValue) becomes 0, so the key always holds a usable int. An unset
            // ID gives a Group key of 0, while PersonalGroupID 7 gives a Group key of 7.
            get { return new ObjectKey(typeof(Group), (PersonalGroupID == int.MinValue ? 0 : PersonalGroupID)); }
            // Takes the key's first value and unboxes it as int, so it expects a non-null key
            // whose first value is an int; any other type throws InvalidCastException.
            set { PersonalGroupID = (int)value.Values[0]; }
        }

        [UserSelectable(SelectableBy = UserSelectableParams.AddModify)]
        public override Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        [UserSelectable(SelectableBy = UserSelectableParams.All)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
            {
                object n = this["Name"];
                // A missing value reads as an empty string, so callers never get null; Description
                // below follows the same pattern.
                return n == null ? "" : (string)n;
            }
            set
            {
                this["Name"] = value;
            }
        }

        [UserSelectable(SelectableBy = UserSelectableParams.All)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
            {
                object n = this["Description"];
                return n == null ? "" : (string)n;
            }
            set
            {
                this["Description"] = value;
            }
        }

        [ToolTipText(typeof(TKCCUREElevatorDirectCall), "FolderIDToolTipText")]
        [Configurable(Scope = ConfigurableParams.DefaultValueScope)]
        [UserSelectable(SelectableBy = UserSelectableParams.AddModify)]
        public override int FolderID
        {
            get
            {
                object n = this["FolderID"];
                // An unset folder reads as int.MinValue, which Validate's <= 0 test counts as
                // unset.
                return n == null ? int.MinValue : (int)n;
            }
            set
            {
                this["FolderID"] = value;
            }
        }
       

        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
        {
            // Passing true asks Initialize to load the container, so the loop below has the
            // related objects to visit.
            Initialize(true);
            foreach (DataServiceObject dataServiceObject in Container)
            {
                // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                if (dataServiceObject["PartitionID"] != null)
                {
                    // Every contained object that has a PartitionID value gets newPartitionID,
                    // whatever its current value; objects returning null are left alone.
                    dataServiceObject["PartitionID"] = newPartitionID;
                }
            }
        }

        protected override void Validate(IDataServiceObject currentOperator)
        {
            // Only new objects are adjusted, so saving an edited object never moves it. For a new
            // object with FolderID int.MinValue, 0 or -1 and ElevatorObjectID 12, FolderID becomes
            // 12, so a new object never keeps the -1 marker.
            if (State != ObjectState.New) return;

            // if the FolderID is not set then set it to the elevator system ID
            if (FolderID <= 0)
                FolderID = ElevatorObjectID;

        }

        [PropertyCacheEnabled("FolderID")]
        public int ParentObjectID
        {
            // ParentObjectID is FolderID under another name, so setting either one changes both.
            get => FolderID;
            set => FolderID = value;
        }

        [PropertyCacheEnabled("FolderID")]
        public Type ParentObjectType
        {
            get
            {
                // -1 and an unset folder (int.MinValue) mean no parent; 0 still reports the
                // elevator system type.
                return FolderID != -1 && FolderID != int.MinValue ? typeof(LanlaVelES) : null;
            }
            // The type is always derived from FolderID, so an assigned value is ignored.
            set
            {
                // Do Nothing
            }
        }

        [ToolTipText(typeof(TKCCUREElevatorDirectCall), "PartitionIDToolTipText")]
        [Configurable(Scope = ConfigurableParams.DefaultValueScope)]
        [UserSelectable(SelectableBy = UserSelectableParams.AddModify)]
        public override int PartitionID
        {
            // Passes through to the base value; like the other plain overrides, it exists to
            // attach the tooltip, configurable and selectable attributes.
            get { return base.PartitionID; }
            set { base.PartitionID = value; }
        }

    }
}
