// Stand-in for the TORLEVO Enterprise event-management library (TORLEVO.Enterprise.Common.EventManagement).
using System;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace TORLEVO.Enterprise.Common.EventManagement
{
    /// <summary>A persistent action item of an event (what an event does to a device).</summary>
    [DataContract]
    [Serializable]
    public class CoreActionItem : DataServiceObject { }
}
