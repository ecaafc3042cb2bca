using System.Collections.Concurrent;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;

    using Common;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;
    using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

    /// <summary>
    /// Holds per-zone state shared across threads. Both dictionaries are keyed by zone id and
    /// created empty in the constructor, so callers never see null unless a setter replaces them.
    /// </summary>
    public class GalaxyZonePersistence
    {
       /// <summary>
       /// Concurrent dictionary, so readers and writers on different threads need no extra lock. A
       /// ZoneStatus value itself is mutable and is not guarded.
       /// </summary>
       public ConcurrentDictionary<int,ZoneStatus> ZoneStatusCache { get; set; }

       // To store ZoneId and AreaPanelId Pair
       public ConcurrentDictionary<int, List<string>> ZoneAreaPair { get; set; }

       public GalaxyZonePersistence()
       {
          ZoneStatusCache = new ConcurrentDictionary<int, ZoneStatus>();
          // The List values are not thread-safe. Two threads that add to the same zone's list must
          // lock it themselves.
          ZoneAreaPair = new ConcurrentDictionary<int, List<string>>();
       }
    }

    /// <summary>
    /// Maintaining this Dictionary for better performance.This is used to track different status values of a zone once it is communicated
    /// with CrossFire for 1st time. [RFC 3368]
    /// </summary>
    public class ZoneStatus
    {
        public ZoneAlarmStatus zoneAlarmStatus { get; set; }
        
        public InputStateStatusEnum inputStateStatusEnum { get; set; }

        public GalaxyInputHardwareStatusEnum galaxyInputHardwareStatusEnum { get; set; }

        public GalaxyInputSupervisionStatusEnum galaxyInputSupervisionStatusEnum { get; set; }
    }
}
