// Stand-in for the JALBERIO client's health-dashboard records (namespace
// JALBERIO.Unified.Client.Core.Misc.HealthMonitoring) as the DSC add-ins (121, 132, 133) publish them
// from GetHealthInfo and GetJournalToAlertMaps: a device's name/value rows, its status properties
// with every state they can take, and the journal-message-to-alert maps. Plain data holders.
using System;
using System.Collections.Generic;

namespace JALBERIO.Unified.Client.Core.Misc.HealthMonitoring
{
    /// <summary>What the health dashboard shows for one device.</summary>
    public class HealthInfo
    {
        public List<DeviceInfoProperty> DeviceInfo { get; } = new List<DeviceInfoProperty>();
        public List<StatusInfoProperty> StatusInfo { get; } = new List<StatusInfoProperty>();
    }

    /// <summary>One name/value row about the device.</summary>
    public class DeviceInfoProperty
    {
        public string PropertyName { get; set; }
        public string DisplayName { get; set; }
        public object PropertyValue { get; set; }
    }

    /// <summary>One status property: the states it can take (by int value) and the current one.</summary>
    public class StatusInfoProperty
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public Type Type { get; set; }
        public Dictionary<int, StateInfo> States { get; set; }
        public StateInfo CurrentState { get; set; }
    }

    /// <summary>Which values of a journal message's enum raise alerts, with their translated names (paired by position).</summary>
    public class EnumInfo
    {
        public Type EnumType { get; set; }
        public string[] EnumValueNames { get; set; }
        public string[] TranslatedEnumValueNames { get; set; }
        public string TranslatedEnumTypeName { get; set; }
        public string[] DenyScheduleEnumValueNames { get; set; }
        public bool InheritTimeZoneFromParent { get; set; }
    }
}
