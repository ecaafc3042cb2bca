/*
 * Represents an elevator register call as a hardware object built on DRATENEXRegisterCallObject,
 * overriding inherited properties mainly to attach selection and client-control attributes. Name,
 * Description and FolderID go through the object's string indexer and default to an empty string
 * or int.MinValue when nothing is stored. FolderID is the parent link behind ParentObjectID and
 * ParentObjectType, and Validate fills it from ElevatorObjectID on a new object.
 * ValidateAndChangePartition loads the container, then moves each partitioned object in it to the
 * new partition.
 */
using System;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Enterprise.Common.IxteRex.Objects;

namespace BRAVEBEX.Enterprise.Objects.LanlaVel
{
    /// <summary>
    /// Defination of TKCCUREElevatorRegistercall
    /// </summary>
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [LookUpID(typeof(LanlaVelES), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name")]
    [UserSelectable(SelectableBy = UserSelectableParams.All)]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.IxteRex.Objects.DRATENEXRegisterCallObject")]
    [ClassDescription(typeof(TKCCUREElevatorRegistercall), "TKElevatorSystemERCDescription")]
    public class TKCCUREElevatorRegistercall : DRATENEXRegisterCallObject, IHardwareObject
    {
        [UserSelectable(SelectableBy = UserSelectableParams.AddModify)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override Guid ElevatorGUID
        {
            // Passes through to the base value; the override exists to attach the attributes
            // above.
            get { return base.ElevatorGUID; }
            set { base.ElevatorGUID = value; }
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
                // A missing Name reads as an empty string rather than null; Description below
                // works the same way.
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

        [ToolTipText(typeof(TKCCUREElevatorRegistercall), "FolderIDToolTipText")]
        [Configurable(Scope = ConfigurableParams.DefaultValueScope)]
        [UserSelectable(SelectableBy = UserSelectableParams.AddModify)]
        public override int FolderID
        {
            get
            {
                object n = this["FolderID"];
                // int.MinValue marks an unset folder, and Validate replaces it on a new object.
                return n == null ? int.MinValue : (int)n;
            }
            set
            {
                this["FolderID"] = value;
            }
        }
        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
        {
            // Initialize(true) loads Container before the loop, so the loop has the related
            // objects to update.
            Initialize(true);
            foreach (DataServiceObject dataServiceObject in Container)
            {
                // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                if (dataServiceObject["PartitionID"] != null)
                {
                    // Each object with a PartitionID value takes newPartitionID, regardless of its
                    // current value.
                    dataServiceObject["PartitionID"] = newPartitionID;
                }
            }
        }

        protected override void Validate(IDataServiceObject currentOperator)
        {
            // Existing objects return at once. For a new one, FolderID 0, -1 or int.MinValue is
            // replaced by ElevatorObjectID; for example, 0 with ElevatorObjectID 8 becomes 8.
            if (State != ObjectState.New) return;

            // if the FolderID is not set then set it to the elevator system ID
            if (FolderID <= 0)
                FolderID = ElevatorObjectID;

        }

        [PropertyCacheEnabled("FolderID")]
        public int ParentObjectID
        {
            // Reads and writes FolderID directly, so the two always agree.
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
            // Assignments are ignored because the type is computed from FolderID.
            set
            {
                // Do Nothing...
            }
        }
        [ToolTipText(typeof(TKCCUREElevatorRegistercall), "PartitionIDToolTipText")]
        [Configurable(Scope = ConfigurableParams.DefaultValueScope)]
        [UserSelectable(SelectableBy = UserSelectableParams.AddModify)]
        public override int PartitionID
        {
            // Plain pass-through to the base value; the override carries the tooltip, configurable
            // and selectable attributes.
            get { return base.PartitionID; }
            set { base.PartitionID = value; }
        }
    }
}
