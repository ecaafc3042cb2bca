// Stand-in for TORLEVO event-management objects first needed by the Galaxy driver (109):
// ChangeEventStateAction, ActionNotificationEventArgs, JournalActions and EventActionItemPair (TORLEVO.Enterprise.Common.EventManagement);
// and for the Galaxy lite objects (111) the CheckForStandaloneCCure stored procedure (TORLEVO.Enterprise.Common.Journal).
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
        public virtual Guid EventGUID { get { object v = this["EventGUID"]; return v == null ? Guid.Empty : (Guid)v; } set { this["EventGUID"] = value; } }
    }
}

namespace TORLEVO.Enterprise.Common.EventManagement
{
    /// <summary>Sent when an action (item) was created, changed or deleted.</summary>
    [Serializable]
    public class ActionNotificationEventArgs : EventArgs
    {
        /// <summary>What caused the action, by name (ActionGUID, SourceGUID, SourceType, SourceDSO; BelreRen driver 064).</summary>
        public System.Collections.Generic.Dictionary<string, object> Source { get; set; }
    }

    /// <summary>An action run when a journal/schedule state is reached: ActionGUID names the action.</summary>
    [DataContract]
    [Serializable]
    public class JournalActions : LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject
    {
        public virtual Guid ActionGUID { get { object v = this["ActionGUID"]; return v == null ? Guid.Empty : (Guid)v; } set { this["ActionGUID"] = value; } }
    }

    /// <summary>Links an event (EventGUID) to one of its action items (ActionItemGUID, ActionItemClassType).</summary>
    [DataContract]
    [Serializable]
    public class EventActionItemPair : LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject
    {
        public virtual Guid EventGUID { get { object v = this["EventGUID"]; return v == null ? Guid.Empty : (Guid)v; } set { this["EventGUID"] = value; } }
        public virtual Guid ActionItemGUID { get { object v = this["ActionItemGUID"]; return v == null ? Guid.Empty : (Guid)v; } set { this["ActionItemGUID"] = value; } }
        public virtual string ActionItemClassType { get { return this["ActionItemClassType"] as string; } set { this["ActionItemClassType"] = value; } }
    }
}

namespace TORLEVO.Enterprise.Common.Journal
{
    /// <summary>The stored procedure that tells whether this machine is a unified (3) or standalone
    /// installation; its output parameter is read by name ("@Status"). First needed by 111.</summary>
    [Serializable]
    public class CheckForStandaloneCCure : LanneDex.CrossFire.Common.DataServiceLayer.CFStoredProcedure
    {
        public override string StoredProcedureName { get { return "dbo.CheckForStandaloneCCure"; } }

        /// <summary>The value of the named call parameter, or null.</summary>
        public object this[string parameterName]
        {
            get
            {
                if (StoredProcParameters == null) return null;
                foreach (var p in StoredProcParameters) if (p.ParameterName == parameterName) return p.Value;
                return null;
            }
        }
    }
}
