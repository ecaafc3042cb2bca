// Stand-ins for TORLEVO client lite records our add-ins use: groups and their members, personnel
// (TORLEVO.Enterprise.Client.Core.Misc), and the device / action-source bases
// (TORLEVO.Enterprise.Client.Core.Objects). Each wraps its data-service type by full name.
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace TORLEVO.Enterprise.Client.Core.Misc
{
    /// <summary>A group of objects (e.g. a personnel group) and, in Container, its members.</summary>
    public class GroupLite : DsoLiteBase
    {
        public GroupLite() : base(typeof(CoreGroup).FullName) { }
        public GroupLite(CoreDSO dataObject) : base(dataObject, typeof(CoreGroup).FullName) { }

        public string Name { get { return _dataObject["Name"] as string ?? string.Empty; } set { _dataObject["Name"] = value; } }
        public string GroupType { get { return _dataObject["GroupType"] as string; } set { _dataObject["GroupType"] = value; } }
    }

    /// <summary>One member of a group: the member object's id and the group type.</summary>
    public class GroupMemberLite : DsoLiteBase
    {
        public const string GroupMemberDsoType = "LanneDex.CrossFire.Common.Objects.GroupMember";

        public GroupMemberLite() : base(GroupMemberDsoType) { }
        public GroupMemberLite(CoreDSO dataObject) : base(dataObject, GroupMemberDsoType) { }

        public int TargetObjectID { get { object v = _dataObject["TargetObjectID"]; return v == null ? 0 : (int)v; } set { _dataObject["TargetObjectID"] = value; } }
        public string GroupType { get { return _dataObject["GroupType"] as string; } set { _dataObject["GroupType"] = value; } }
    }

    // PersonnelLite: in SecurityLites.cs (namespace LanneDex.NextGen.Common.SecurityObjects, where 017, 126 and 129 import it).
}

namespace TORLEVO.Enterprise.Client.Core.Objects
{
    using TORLEVO.Enterprise.Client.Core.Misc;

    /// <summary>Base of the device lites (panels, controllers) kept as data-service devices.</summary>
    public abstract partial class CoreDeviceLite : JALBERIO.Unified.Client.Core.Misc.DsoLiteBase
    {
        protected CoreDeviceLite(string dsoType) : base(dsoType) { }
        protected CoreDeviceLite(CoreDSO dataObject, string dsoType) : base(dataObject, dsoType) { }
    }

    /// <summary>The source of actions attached to an object.</summary>
    public partial class ActionSourceLite : JALBERIO.Unified.Client.Core.Misc.DsoLiteBase
    {
        public const string ActionSourceDsoType = "LanneDex.CrossFire.Common.Objects.ActionSource";

        public ActionSourceLite() : base(ActionSourceDsoType) { }
        public ActionSourceLite(CoreDSO dataObject) : base(dataObject, ActionSourceDsoType) { }
    }
}
