// Stand-in for TORLEVO event-management objects first needed by the Galaxy driver (109):
// ChangeEventStateAction (TORLEVO.Enterprise.Common.EventManagement), the action item that changes an event's state.
using System;
using System.Runtime.Serialization;

namespace TORLEVO.Enterprise.Common.EventManagement
{
    /// <summary>An event action item that changes the state of an event; ActionItemGUID names the item.</summary>
    [DataContract]
    [Serializable]
    public class ChangeEventStateAction : CoreActionItem
    {
        public virtual Guid ActionItemGUID { get { object v = this["ActionItemGUID"]; return v == null ? Guid.Empty : (Guid)v; } set { this["ActionItemGUID"] = value; } }
    }
}
