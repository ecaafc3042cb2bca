/*
 * Maps DSC panel, zone and partition status enums to health-monitoring records for display. Each
 * enum type has a pair of extension methods: GetHealthStateInfo builds a new StateInfo that holds
 * the enum value, a HealthStates level, an image resource key naming a colour, and a display name
 * looked up through ManagedResources.GetTranslatedEnumValue. GetHealthStatus calls that builder
 * for the same enum and returns only its HealthState, falling back to HealthStates.Unknown if it
 * gets null. The methods keep no state, so they can be called in any order.
 */
using JALBERIO.Unified.Client.Core.Misc;
using ConnectedPro.Common.DSC.Objects;
using JALBERIO.Unified.Client.Framework;

namespace BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite
{
    /// <summary>
    /// Every method takes the status by value and creates its StateInfo with new on each call, so
    /// two callers never receive the same record object.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Reduces a panel online status to its health level alone, taken from the record built by
        /// the overload below; for example, Offline gives Error and Disabled gives Normal.
        /// </summary>
        public static JALBERIO.Unified.Client.Core.Misc.HealthStates GetHealthStatus(this DSCPanelOnlineStatus onlineStatus)
        {
            var info = GetHealthStateInfo(onlineStatus);
            if (info == null)
            {
                return JALBERIO.Unified.Client.Core.Misc.HealthStates.Unknown;
            }
            return info.HealthState;
        }
        /// <summary>
        /// Builds the full display record for a panel's online status. Each case sets all four
        /// fields together, so a new case must set Value, HealthState, ResourceImageKey and
        /// DisplayName, or the fields it skips stay as StateInfo's constructor left them.
        /// DisplayName is found by passing the enum's type and the member's name string to
        /// ManagedResources.
        /// </summary>
        public static JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StateInfo GetHealthStateInfo(this DSCPanelOnlineStatus onlineStatus)
        {
            var info = new JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StateInfo();
            // A value that matches none of the four cases, such as an integer cast to the enum,
            // skips every assignment and returns the StateInfo as constructed, not null.
            switch (onlineStatus)
            {
                case DSCPanelOnlineStatus.Offline:          //Red
                    info.Value = DSCPanelOnlineStatus.Offline;
                    info.HealthState = HealthStates.Error;
                    info.ResourceImageKey = "Health_Red";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPanelOnlineStatus), DSCPanelOnlineStatus.Offline.ToString());
                    break;
                case DSCPanelOnlineStatus.Online:           //Green
                    info.Value = DSCPanelOnlineStatus.Online;
                    info.HealthState = HealthStates.Normal;
                    info.ResourceImageKey = "Health_Green";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPanelOnlineStatus), DSCPanelOnlineStatus.Online.ToString());
                    break;
                // A disabled panel counts as Normal health for GetHealthStatus, but it shows the
                // gray image rather than Online's green.
                case DSCPanelOnlineStatus.Disabled:         //Gray
                    info.Value = DSCPanelOnlineStatus.Disabled;
                    info.HealthState = HealthStates.Normal;
                    info.ResourceImageKey = "Health_Gray";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPanelOnlineStatus), DSCPanelOnlineStatus.Disabled.ToString());
                    break;
                // Unknown shares the gray image with Disabled, so only HealthState and DisplayName
                // tell the two apart.
                case DSCPanelOnlineStatus.Unknown:          //Unknown
                    info.Value = DSCPanelOnlineStatus.Unknown;
                    info.HealthState = HealthStates.Unknown;
                    info.ResourceImageKey = "Health_Gray";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPanelOnlineStatus), DSCPanelOnlineStatus.Unknown.ToString());
                    break;
            }
            return info;


        }

        /// <summary>
        /// Reduces a panel tamper status to its health level: Tamper gives Warning, Normal gives
        /// Normal, and Unknown gives Unknown.
        /// </summary>
        public static JALBERIO.Unified.Client.Core.Misc.HealthStates GetHealthStatus(this DSCPanelTamperStatus tamperStatus)
        {
            var info = GetHealthStateInfo(tamperStatus);
            if (info == null)
            {
                return JALBERIO.Unified.Client.Core.Misc.HealthStates.Unknown;
            }
            return info.HealthState;
        }
        /// <summary>
        /// Builds the display record for a panel tamper status. It has three cases, and a value
        /// outside them returns the unfilled StateInfo in the same way as the online-status
        /// builder.
        /// </summary>
        public static JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StateInfo GetHealthStateInfo(this DSCPanelTamperStatus tamperStatus)
        {
            var info = new JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StateInfo();
            switch (tamperStatus)
            {
                // A tampered panel is a Warning, not an Error; in this class only panel Offline,
                // zone Alarm and partition Alarm reach Error.
                case DSCPanelTamperStatus.Tamper:          //Yellow
                    info.Value = DSCPanelTamperStatus.Tamper;
                    info.HealthState = HealthStates.Warning;
                    info.ResourceImageKey = "Health_Yellow";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPanelTamperStatus), DSCPanelTamperStatus.Tamper.ToString());
                    break;
                case DSCPanelTamperStatus.Normal:           //Green
                    info.Value = DSCPanelTamperStatus.Normal;
                    info.HealthState = HealthStates.Normal;
                    info.ResourceImageKey = "Health_Green";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPanelTamperStatus), DSCPanelTamperStatus.Normal.ToString());
                    break;
                case DSCPanelTamperStatus.Unknown:          //Unknown
                    info.Value = DSCPanelTamperStatus.Unknown;
                    info.HealthState = HealthStates.Unknown;
                    info.ResourceImageKey = "Health_Gray";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPanelTamperStatus), DSCPanelTamperStatus.Unknown.ToString());
                    break;
            }
            return info;


        }

        /// <summary>
        /// Reduces a panel trouble status to its health level through the record built by the
        /// overload below, with the same Warning, Normal and Unknown split as the tamper status.
        /// </summary>
        public static JALBERIO.Unified.Client.Core.Misc.HealthStates GetHealthStatus(this DSCPanelTroubleStatus troubleStatus)
        {
            var info = GetHealthStateInfo(troubleStatus);
            if (info == null)
            {
                return JALBERIO.Unified.Client.Core.Misc.HealthStates.Unknown;
            }
            return info.HealthState;
        }
        /// <summary>
        /// Builds the display record for a panel trouble status using three cases. Like the other
        /// builders, it returns the unfilled StateInfo for any value outside them.
        /// </summary>
        public static JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StateInfo GetHealthStateInfo(this DSCPanelTroubleStatus troubleStatus)
        {
            var info = new JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StateInfo();
            switch (troubleStatus)
            {
                // Trouble uses the same Warning level and yellow image as a panel Tamper.
                case DSCPanelTroubleStatus.Trouble:          //Yellow
                    info.Value = DSCPanelTroubleStatus.Trouble;
                    info.HealthState = HealthStates.Warning;
                    info.ResourceImageKey = "Health_Yellow";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPanelTroubleStatus), DSCPanelTroubleStatus.Trouble.ToString());
                    break;
                case DSCPanelTroubleStatus.Normal:           //Green
                    // Value is set from the trouble enum here. Consumers that
                    // compare Value by type see a DSCPanelTroubleStatus for this case.
                    info.Value = DSCPanelTroubleStatus.Normal;
                    info.HealthState = HealthStates.Normal;
                    info.ResourceImageKey = "Health_Green";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPanelTroubleStatus), DSCPanelTroubleStatus.Normal.ToString());
                    break;
                case DSCPanelTroubleStatus.Unknown:          //Unknown
                    info.Value = DSCPanelTroubleStatus.Unknown;
                    info.HealthState = HealthStates.Unknown;
                    info.ResourceImageKey = "Health_Gray";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPanelTroubleStatus), DSCPanelTroubleStatus.Unknown.ToString());
                    break;
            }
            return info;

        }

        /// <summary>
        /// Reduces a zone status to its health level; for example, Alarm gives Error, while Fault,
        /// Tamper and Open all give Warning.
        /// </summary>
        public static JALBERIO.Unified.Client.Core.Misc.HealthStates GetHealthStatus(this DSCZoneStatus zoneStatus)
        {
            var info = GetHealthStateInfo(zoneStatus);
            if (info == null)
            {
                return JALBERIO.Unified.Client.Core.Misc.HealthStates.Unknown;
            }
            return info.HealthState;
        }
        /// <summary>
        /// Builds the display record for a zone status. With seven cases it covers the most members
        /// of any builder here, and a value outside them still returns the unfilled StateInfo. Two
        /// colours share the Warning level, so the image key carries a distinction that HealthState
        /// does not.
        /// </summary>
        public static JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StateInfo GetHealthStateInfo(this DSCZoneStatus zoneStatus)
        {
            var info = new JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StateInfo();
            switch (zoneStatus)
            {
                case DSCZoneStatus.Alarm:                   //Red
                    info.Value = DSCZoneStatus.Alarm;
                    info.HealthState = HealthStates.Error;
                    info.ResourceImageKey = "Health_Red";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCZoneStatus), DSCZoneStatus.Alarm.ToString());
                    break;
                // Fault is the only case in this class that uses the orange image, which sets it
                // apart from the yellow Warnings, Tamper and Open.
                case DSCZoneStatus.Fault:                   //Orange
                    info.Value = DSCZoneStatus.Fault;
                    info.HealthState = HealthStates.Warning;
                    info.ResourceImageKey = "Health_Orange";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCZoneStatus), DSCZoneStatus.Fault.ToString());
                    break;
                case DSCZoneStatus.Tamper:                  //Yellow
                    info.Value = DSCZoneStatus.Tamper;
                    info.HealthState = HealthStates.Warning;
                    info.ResourceImageKey = "Health_Yellow";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCZoneStatus), DSCZoneStatus.Tamper.ToString());
                    break;
                case DSCZoneStatus.Normal:                  //Green
                    // Value holds the zone enum for this case.
                    info.Value = DSCZoneStatus.Normal;
                    info.HealthState = HealthStates.Normal;
                    info.ResourceImageKey = "Health_Green";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCZoneStatus), DSCZoneStatus.Normal.ToString());
                    break;
                // An open zone has the same Warning level and yellow image as Tamper, so only
                // Value and the translated DisplayName tell the two apart.
                case DSCZoneStatus.Open:                    //Yellow
                    info.Value = DSCZoneStatus.Open;
                    info.HealthState = HealthStates.Warning;
                    info.ResourceImageKey = "Health_Yellow";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCZoneStatus), DSCZoneStatus.Open.ToString());
                    break;
                case DSCZoneStatus.Unknown:                 //Unknown
                    // Value holds the zone enum for this case.
                    info.Value = DSCZoneStatus.Unknown;
                    info.HealthState = HealthStates.Unknown;
                    info.ResourceImageKey = "Health_Gray";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCZoneStatus), DSCZoneStatus.Unknown.ToString());
                    break;
                // A disabled zone counts as Normal and shows green. A disabled panel is Normal
                // with gray, and a disabled partition is Unknown with gray.
                case DSCZoneStatus.Disabled:                 //Green
                    info.Value = DSCZoneStatus.Disabled;
                    info.HealthState = HealthStates.Normal;
                    info.ResourceImageKey = "Health_Green";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCZoneStatus), DSCZoneStatus.Disabled.ToString());
                    break;
            }
            return info;

        }

        /// <summary>
        /// Reduces a partition status to its health level: Alarm gives Error, NotReady gives
        /// Warning, Disabled and Unknown give Unknown, and every other case gives Normal.
        /// </summary>
        public static JALBERIO.Unified.Client.Core.Misc.HealthStates GetHealthStatus(this DSCPartitionStatus PartitionStatus)
        {
            var info = GetHealthStateInfo(PartitionStatus);
            if (info == null)
            {
                return JALBERIO.Unified.Client.Core.Misc.HealthStates.Unknown;
            }
            return info.HealthState;
        }
        /// <summary>
        /// Builds the display record for a partition status across nine cases. The armed, disarmed,
        /// ready and busy states are all Normal and green, NotReady is the only Warning, and Alarm
        /// is the only Error. A value outside the cases returns the unfilled StateInfo.
        /// </summary>
        public static JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StateInfo GetHealthStateInfo(this DSCPartitionStatus PartitionStatus)
        {
            var info = new JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StateInfo();
            switch (PartitionStatus)
            {
                case DSCPartitionStatus.Alarm:                  //Red
                    info.Value = DSCPartitionStatus.Alarm;
                    info.HealthState = HealthStates.Error;
                    info.ResourceImageKey = "Health_Red";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPartitionStatus), DSCPartitionStatus.Alarm.ToString());
                    break;
                // Both armed states, AwayArmed here and StayArmed below, count as Normal; being
                // armed is not reported as a problem.
                case DSCPartitionStatus.AwayArmed:              //Green
                    info.Value = DSCPartitionStatus.AwayArmed;
                    info.HealthState = HealthStates.Normal;
                    info.ResourceImageKey = "Health_Green";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPartitionStatus), DSCPartitionStatus.AwayArmed.ToString());
                    break;
                case DSCPartitionStatus.Busy:                   //Green
                    info.Value = DSCPartitionStatus.Busy;
                    info.HealthState = HealthStates.Normal;
                    info.ResourceImageKey = "Health_Green";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPartitionStatus), DSCPartitionStatus.Busy.ToString());
                    break;
                case DSCPartitionStatus.Disarmed:               //Green
                    info.Value = DSCPartitionStatus.Disarmed;
                    info.HealthState = HealthStates.Normal;
                    info.ResourceImageKey = "Health_Green";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPartitionStatus), DSCPartitionStatus.Disarmed.ToString());
                    break;
                // NotReady is the only partition state that gives a Warning, and it shows the
                // yellow image.
                case DSCPartitionStatus.NotReady:               //Yellow
                    info.Value = DSCPartitionStatus.NotReady;
                    info.HealthState = HealthStates.Warning;
                    info.ResourceImageKey = "Health_Yellow";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPartitionStatus), DSCPartitionStatus.NotReady.ToString());
                    break;
                case DSCPartitionStatus.StayArmed:              //Green
                    info.Value = DSCPartitionStatus.StayArmed;
                    info.HealthState = HealthStates.Normal;
                    info.ResourceImageKey = "Health_Green";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPartitionStatus), DSCPartitionStatus.StayArmed.ToString());
                    break;
                case DSCPartitionStatus.Ready:                  //Green
                    info.Value = DSCPartitionStatus.Ready;
                    info.HealthState = HealthStates.Normal;
                    info.ResourceImageKey = "Health_Green";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPartitionStatus), DSCPartitionStatus.Ready.ToString());
                    break;
                // A disabled partition gives the Unknown level, not Normal, so GetHealthStatus
                // returns the same result for Disabled and Unknown; only Value and DisplayName
                // separate them.
                case DSCPartitionStatus.Disabled:               //Gray
                    // Value holds the partition enum for this case.
                    info.Value = DSCPartitionStatus.Disabled;
                    info.HealthState = HealthStates.Unknown;
                    info.ResourceImageKey = "Health_Gray";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPartitionStatus), DSCPartitionStatus.Disabled.ToString());
                    break;
                case DSCPartitionStatus.Unknown:                //Unknown
                    info.Value = DSCPartitionStatus.Unknown;
                    info.HealthState = HealthStates.Unknown;
                    info.ResourceImageKey = "Health_Gray";
                    info.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(DSCPartitionStatus), DSCPartitionStatus.Unknown.ToString());
                    break;
            }
            return info;

        }
    }
}
