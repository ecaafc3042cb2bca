// Stand-in for the JALBERIO unified client's health-monitoring and display metadata types
// (namespaces JALBERIO.Unified.Client.Core.Misc and .Core.Misc.HealthMonitoring, kept in this
// assembly so the TORLEVO lite bases can name HealthStates): the health levels a lite reports,
// the per-state info add-ins publish, and the ClientDisplay attribute lite classes carry.
// Added for the DSC add-ins (121, 132, 133, 135).
using System;
using System.Collections.Generic;

namespace JALBERIO.Unified.Client.Core.Misc
{
    /// <summary>Health of a device as a bit mask; a set of states folds to its most severe one.</summary>
    [Flags]
    public enum HealthStates : uint
    {
        Unknown = 0,
        Normal = 1,
        Warning = 2,
        Error = 4,
        Critical = 8,
        NotMonitored = 16,
        HealthUnknown = Unknown,
        Ok = Normal,
        DeviceAlert = Error,
        AtRisk = Warning,
        deviceAlert = Error,
        NotApplicable = NotMonitored,
        // named by the ITV2 lite objects (126)
        OK = Normal,
        Offline = Error,
        Undetermined = Unknown,
        // named by the TK elevator add-in (104)
        DEVICE_ERROR = Error,
        NORMAL = Normal,
        UNKNOWN = Unknown,
        // named by the TK kiosk add-in (106)
        Healthy = Normal,
        Disabled = 32,
        ExcludeChildren = 64,
    }

    public static class HealthMonitoringHelper
    {
        /// <summary>The most severe state set in the mask (Error, then Warning, then Normal); Unknown when none is.</summary>
        public static HealthStates GetHealthStateBitMask(HealthStates states)
        {
            if ((states & HealthStates.Error) != 0) { return HealthStates.Error; }
            if ((states & HealthStates.Warning) != 0) { return HealthStates.Warning; }
            if ((states & HealthStates.Normal) != 0) { return HealthStates.Normal; }
            return HealthStates.Unknown;
        }

        /// <summary>The health of a communication state: Online is normal, Unknown/Uninitialized unknown, any other an error.</summary>
        public static HealthStates GetHealthStatus(LanneDex.CrossFire.Common.DataServiceLayer.CommunicationStateEnum state)
        {
            switch (state)
            {
                case LanneDex.CrossFire.Common.DataServiceLayer.CommunicationStateEnum.Online: return HealthStates.Normal;
                case LanneDex.CrossFire.Common.DataServiceLayer.CommunicationStateEnum.Unknown:
                case LanneDex.CrossFire.Common.DataServiceLayer.CommunicationStateEnum.Uninitialized: return HealthStates.Unknown;
                default: return HealthStates.Error;
            }
        }

        /// <summary>The health-dashboard record of a communication state (value, health, "enum full name_member" key).</summary>
        public static HealthMonitoring.StateInfo GetHealthStateInfo(LanneDex.CrossFire.Common.DataServiceLayer.CommunicationStateEnum state)
        {
            string key = typeof(LanneDex.CrossFire.Common.DataServiceLayer.CommunicationStateEnum).FullName + "_" + state;
            return new HealthMonitoring.StateInfo { Value = (int)state, HealthState = GetHealthStatus(state), ResourceImageKey = key, DisplayName = key };
        }
    }

    public enum ColumnSortOrder
    {
        None,
        Ascending,
        Descending,
        ASC = Ascending,
        // named by the ITV2 lite objects (126)
        ActiveAsc_BitmaskTitle,
    }

    /// <summary>How a lite class or property is shown in dynamic views, maps and the health dashboard.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ClientDisplayAttribute : Attribute
    {
        public bool ReadOnly { get; set; }
        public bool DisplayInDynamicView { get; set; }
        public bool DisplayInDefaultDynamicView { get; set; }
        public int DefaultDynamicViewDisplayIndex { get; set; }
        public bool ShowInMaps { get; set; }
        public bool HideMapsDynamicText { get; set; }
        public bool MapsPolygon { get; set; }
        public bool UserSelectable { get; set; }
        public bool InitNewShimProperty { get; set; }
        public object InitialPropertyValue { get; set; }
        public object[] JournalFilterExclusions { get; set; }
        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        public int ColumnSortOrderIndex { get; set; }
        public ColumnSortOrder ColumnSortOrder { get; set; }
        public bool AllowAssociations { get; set; }
        public bool SupportClassFoldersInDeviceList { get; set; }
        public bool DisplayAsFilterInHealthDashboard { get; set; }
        public bool EnableHealthMonitoring { get; set; }
        // named by the Veldadex lite objects (056)
        public bool GroupObjectsforAssociationView { get; set; }
        public bool DisplayAsFilterInDeviceList { get; set; }
        public bool EnableAlertConfiguration { get; set; }
        public bool Validate { get; set; }
        public bool ExcludeFromDeviceList { get; set; }
        public bool ExcludeFromObjectSelector { get; set; }
        // named by the ITV2 lite objects (126)
        public string DescriptionId { get; set; }
        public bool NotLoadOnDemand { get; set; }
    }
}

namespace JALBERIO.Unified.Client.Core.Misc.HealthMonitoring
{
    /// <summary>One state of a status property: its value, health level, image key and display name.</summary>
    public class StateInfo
    {
        public object Value { get; set; }
        public HealthStates HealthState { get; set; }
        public string ResourceImageKey { get; set; }
        public string DisplayName { get; set; }
    }
}
