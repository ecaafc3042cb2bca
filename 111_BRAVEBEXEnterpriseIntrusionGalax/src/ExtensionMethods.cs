/*
 * Maps Galaxy panel status values (channel connection, panel synchronization, partition mode,
 * input supervision, input hardware, input state, zone alarm, output activity and secondary module
 * status) onto HealthMonitoring.StateInfo records. Each record holds a value, a HealthStates
 * level, an image key and a translated display name. Each of the nine enums has a pair of
 * extension methods: GetHealthStateInfo builds a fresh StateInfo through a switch, and
 * GetHealthStatus calls it and keeps only its HealthState. The image key follows the level in
 * every case: Ok goes with Health_Green, Warning with Health_Yellow, Critical and Error with
 * Health_Red, and HealthUnknown with Health_Gray. Display names come from
 * ManagedResources.GetTranslatedEnumValue, given the enum type and a member name as text. The
 * class has no fields, so no state is shared and the methods can be called in any order.
 */
using System;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using System.Diagnostics.CodeAnalysis;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using HealthMonitoring = JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// Every method is a static extension, so a status converts with value.GetHealthStateInfo()
    /// wherever this namespace is imported. The overloads differ only in the receiver's enum type,
    /// so the compiler picks the mapping from the static type of the value. A value typed as Enum
    /// or int binds to none of them.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Marked Obsolete, so each call site gets a build-time warning that points to
        /// GetHealthStateInfo. The method delegates there and keeps only the HealthState, dropping
        /// the value, image key and display name. For example, Offline yields Critical and Disabled
        /// yields HealthUnknown.
        /// </summary>
        [Obsolete(@"Please use method GetHealthStateInfo")]
        public static HealthStates GetHealthStatus(this ChannelStatusEnum onlineStatus)
        {
            // Delegating keeps the level in one place: changing a case in GetHealthStateInfo
            // changes what this method returns as well.
            var stateInfo = GetHealthStateInfo(onlineStatus);
            if (stateInfo == null)
            {
                return HealthStates.HealthUnknown;
            }
            return stateInfo.HealthState;
        }

        /// <summary>
        /// Builds a new StateInfo and fills it from a switch with one case per listed member, each
        /// storing the member it matched as Value. There is no default branch, so a value outside
        /// Offline, Online, Disabled and Unknown (for example an undefined number cast to the enum)
        /// returns the StateInfo with the Value, HealthState, image key and name its constructor
        /// gave it. Disabled and Unknown share the gray HealthUnknown result but keep their own
        /// Value and DisplayName.
        /// </summary>
        public static HealthMonitoring.StateInfo GetHealthStateInfo(this ChannelStatusEnum onlineStatus)
        {
            // Created before the switch, so a path that matches no case still returns this object
            // with its constructor values.
            var stateInfo = new HealthMonitoring.StateInfo();

            switch (onlineStatus)
            {
                case ChannelStatusEnum.Offline:
                    // Offline is the only Critical case in this mapping, shown with the red image.
                    stateInfo.Value = ChannelStatusEnum.Offline;
                    stateInfo.HealthState = HealthStates.Critical;
                    stateInfo.ResourceImageKey = @"Health_Red";
                    // ToString on a defined member gives its name, here "Offline", which is passed
                    // with the enum type to get the translated text. Renaming the member changes
                    // the text passed to the lookup.
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ChannelStatusEnum), ChannelStatusEnum.Offline.ToString());
                    break;
                case ChannelStatusEnum.Online:
                    stateInfo.Value = ChannelStatusEnum.Online;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ChannelStatusEnum), ChannelStatusEnum.Online.ToString());
                    break;
                case ChannelStatusEnum.Disabled:
                    stateInfo.Value = ChannelStatusEnum.Disabled;
                    // A disabled channel counts as unknown health rather than a fault, so it shows
                    // gray, not red.
                    stateInfo.HealthState = HealthStates.HealthUnknown;
                    stateInfo.ResourceImageKey = @"Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ChannelStatusEnum), ChannelStatusEnum.Disabled.ToString());
                    break;
                case ChannelStatusEnum.Unknown:
                    stateInfo.Value = ChannelStatusEnum.Unknown;
                    stateInfo.HealthState = HealthStates.HealthUnknown;
                    stateInfo.ResourceImageKey = @"Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ChannelStatusEnum), ChannelStatusEnum.Unknown.ToString());
                    break;
            }

            return stateInfo;
        }

        /// <summary>
        /// Obsolete wrapper that returns only the HealthState. SynchronizationFailed gives
        /// Critical; Synchronized, Synchronizing and StartSynchronization give Ok; Unknown gives
        /// HealthUnknown.
        /// </summary>
        [Obsolete(@"Please use method GetHealthStateInfo")]
        public static HealthStates GetHealthStatus(this PanelSynchronizeStatus synchronizationStatus)
        {
            var stateInfo = GetHealthStateInfo(synchronizationStatus);
            if (stateInfo == null)
            {
                return HealthStates.HealthUnknown;
            }

            return stateInfo.HealthState;
        }

        /// <summary>
        /// There is no default branch, so any value not among the five cases keeps the
        /// constructor's field values. Synchronizing and StartSynchronization count as healthy, so
        /// a panel part-way through synchronization shows green just like a synchronized one. Only
        /// SynchronizationFailed shows red.
        /// </summary>
        public static HealthMonitoring.StateInfo GetHealthStateInfo(this PanelSynchronizeStatus synchronizationStatus)
        {
            var stateInfo = new HealthMonitoring.StateInfo();

            switch (synchronizationStatus)
            {
                // Only a failed synchronization is Critical. It uses the same red image as an
                // offline channel.
                case PanelSynchronizeStatus.SynchronizationFailed:
                    stateInfo.Value = PanelSynchronizeStatus.SynchronizationFailed;
                    stateInfo.HealthState = HealthStates.Critical;
                    stateInfo.ResourceImageKey = @"Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PanelSynchronizeStatus), PanelSynchronizeStatus.SynchronizationFailed.ToString());
                    break;

                case PanelSynchronizeStatus.Synchronized:
                    stateInfo.Value = PanelSynchronizeStatus.Synchronized;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PanelSynchronizeStatus), PanelSynchronizeStatus.Synchronized.ToString());
                    break;

                // Keeps its own Value and display name, so a caller can tell a running
                // synchronization from a finished one even though the health level and image
                // match.
                case PanelSynchronizeStatus.Synchronizing:
                    stateInfo.Value = PanelSynchronizeStatus.Synchronizing;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PanelSynchronizeStatus), PanelSynchronizeStatus.Synchronizing.ToString());
                    break;

                case PanelSynchronizeStatus.StartSynchronization:
                    stateInfo.Value = PanelSynchronizeStatus.StartSynchronization;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PanelSynchronizeStatus), PanelSynchronizeStatus.StartSynchronization.ToString());
                    break;

                case PanelSynchronizeStatus.Unknown:
                    stateInfo.Value = PanelSynchronizeStatus.Unknown;
                    stateInfo.HealthState = HealthStates.HealthUnknown;
                    stateInfo.ResourceImageKey = @"Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PanelSynchronizeStatus), PanelSynchronizeStatus.Unknown.ToString());
                    break;
            }

            return stateInfo;
        }
        
        /// <summary>
        /// Unlike the other GetHealthStatus overloads, this one has no Obsolete attribute, so
        /// calling it raises no build warning. It returns only the HealthState; for example,
        /// AlarmAndSet gives Warning and Setting gives Ok.
        /// </summary>
        public static HealthStates GetHealthStatus(this GalaxyModeStatusLiteEnum partitionArmedState)
        {
            var stateInfo = GetHealthStateInfo(partitionArmedState);
            if (stateInfo == null)
            {
                return HealthStates.HealthUnknown;
            }
            return stateInfo.HealthState;
        }

        /// <summary>
        /// Returns a new StateInfo on every call, so the result is never null. Several reported
        /// modes are folded into one shown value. Set, Armed, Setting and Suspend are all reported
        /// as Armed, and Disarmed, Unset and Unsetting are all reported as Disarmed, so callers
        /// reading Value cannot tell them apart. Combined alarm or tamper modes keep their own value and are
        /// Warning. A value that matches no case leaves every field as the StateInfo constructor
        /// set it.
        /// </summary>
        public static HealthMonitoring.StateInfo GetHealthStateInfo(this GalaxyModeStatusLiteEnum partitionArmedState)
        {
            var stateInfo = new HealthMonitoring.StateInfo();

            // The cases form five groups: Unknown (gray), the armed group and the disarmed group
            // (both green), a run of combined modes that each have a case of their own, and one
            // long shared case that copies the incoming value. Every mode in the last two groups
            // ends as Warning with Health_Yellow.
            switch (partitionArmedState)
            {
                // Unknown is the only gray case in this mapping.
                case GalaxyModeStatusLiteEnum.Unknown:
                    stateInfo.Value = GalaxyModeStatusLiteEnum.Unknown;
                    stateInfo.HealthState = HealthStates.HealthUnknown;
                    stateInfo.ResourceImageKey = @"Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof (GalaxyModeStatusLiteEnum), GalaxyModeStatusLiteEnum.Unknown.ToString());
                    break;

                case GalaxyModeStatusLiteEnum.Set:
                case GalaxyModeStatusLiteEnum.Armed:
                case GalaxyModeStatusLiteEnum.Setting:
                case GalaxyModeStatusLiteEnum.Suspend:
                    // Value is always Armed here, not the incoming state. The display name is
                    // therefore the translation of Armed for all four of these modes.
                    stateInfo.Value = GalaxyModeStatusLiteEnum.Armed;
                    // The armed group counts as Ok even when the partition is still Setting or is
                    // in Suspend, so neither a transition nor a suspension raises the health
                    // level.
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatusLiteEnum), GalaxyModeStatusLiteEnum.Armed.ToString());
                    break;

                case GalaxyModeStatusLiteEnum.Disarmed:
                case GalaxyModeStatusLiteEnum.Unset:
                case GalaxyModeStatusLiteEnum.Unsetting:
                    // Disarmed, Unset and Unsetting are healthy just like the armed group. They
                    // are all shown as Disarmed.
                    stateInfo.Value = GalaxyModeStatusLiteEnum.Disarmed;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatusLiteEnum), GalaxyModeStatusLiteEnum.Disarmed.ToString());
                    break;

                // Each case from here through SystemPAAlarmTamperAndSet writes a constant equal to
                // its own label. Its result is therefore the same as the shared case at the end
                // would give. A member may appear under only one case label in a switch; listing
                // it again in the shared group is a compile error.
                case GalaxyModeStatusLiteEnum.AlarmAndSet:
                    stateInfo.Value = GalaxyModeStatusLiteEnum.AlarmAndSet;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof (GalaxyModeStatusLiteEnum), GalaxyModeStatusLiteEnum.AlarmAndSet.ToString());
                    break;

                case GalaxyModeStatusLiteEnum.AlarmSystemAndSet:
                    stateInfo.Value = GalaxyModeStatusLiteEnum.AlarmSystemAndSet;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatusLiteEnum), GalaxyModeStatusLiteEnum.AlarmSystemAndSet.ToString());
                    break;

                // A partition that is only Set is Ok, but TamperAndSet is Warning, so adding a
                // tamper to an armed mode turns the image from green to yellow.
                case GalaxyModeStatusLiteEnum.TamperAndSet:
                    stateInfo.Value = GalaxyModeStatusLiteEnum.TamperAndSet;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof (GalaxyModeStatusLiteEnum), GalaxyModeStatusLiteEnum.TamperAndSet.ToString());
                    break;

                case GalaxyModeStatusLiteEnum.AlarmTamperAndSet:
                    stateInfo.Value = GalaxyModeStatusLiteEnum.AlarmTamperAndSet;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof (GalaxyModeStatusLiteEnum), GalaxyModeStatusLiteEnum.AlarmTamperAndSet.ToString());
                    break;

                case GalaxyModeStatusLiteEnum.SystemTamperAndSet:
                    stateInfo.Value = GalaxyModeStatusLiteEnum.SystemTamperAndSet;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatusLiteEnum), GalaxyModeStatusLiteEnum.SystemTamperAndSet.ToString());
                    break;

                case GalaxyModeStatusLiteEnum.PartSetAndTamper:
                    stateInfo.Value = GalaxyModeStatusLiteEnum.PartSetAndTamper;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof (GalaxyModeStatusLiteEnum), GalaxyModeStatusLiteEnum.PartSetAndTamper.ToString());
                    break;

                // AlarmAndTamper has no Set or Unset part in its name, yet it is handled exactly
                // like the set-based combined cases above it.
                case GalaxyModeStatusLiteEnum.AlarmAndTamper:
                    stateInfo.Value = GalaxyModeStatusLiteEnum.AlarmAndTamper;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof (GalaxyModeStatusLiteEnum), GalaxyModeStatusLiteEnum.AlarmAndTamper.ToString());
                    break;

                case GalaxyModeStatusLiteEnum.SystemAndTamper:
                    stateInfo.Value = GalaxyModeStatusLiteEnum.SystemAndTamper;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatusLiteEnum), GalaxyModeStatusLiteEnum.SystemAndTamper.ToString());
                    break;

                case GalaxyModeStatusLiteEnum.PAAlarmTamperAndSet:
                    stateInfo.Value = GalaxyModeStatusLiteEnum.PAAlarmTamperAndSet;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof (GalaxyModeStatusLiteEnum), GalaxyModeStatusLiteEnum.PAAlarmTamperAndSet.ToString());
                    break;

                case GalaxyModeStatusLiteEnum.AlarmPAAlarmTamperAndSet:
                    stateInfo.Value = GalaxyModeStatusLiteEnum.AlarmPAAlarmTamperAndSet;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof (GalaxyModeStatusLiteEnum), GalaxyModeStatusLiteEnum.AlarmPAAlarmTamperAndSet.ToString());
                    break;

                case GalaxyModeStatusLiteEnum.AlarmSystemTamperAndSet:
                    stateInfo.Value = GalaxyModeStatusLiteEnum.AlarmSystemTamperAndSet;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatusLiteEnum), GalaxyModeStatusLiteEnum.AlarmSystemTamperAndSet.ToString());
                    break;

                case GalaxyModeStatusLiteEnum.SystemPAAlarmTamperAndSet:
                    stateInfo.Value = GalaxyModeStatusLiteEnum.SystemPAAlarmTamperAndSet;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyModeStatusLiteEnum), GalaxyModeStatusLiteEnum.SystemPAAlarmTamperAndSet.ToString());
                    break;

                // Shared case for the remaining combined modes. Value and DisplayName come from
                // the incoming partitionArmedState, not a constant. For example,
                // PartSetAlarmAndSet yields Value PartSetAlarmAndSet, Warning, Health_Yellow, and
                // a lookup with "PartSetAlarmAndSet". Unset, Suspend and Setting combinations land
                // here too, so a mode that pairs an alarm or tamper with disarming is Warning,
                // while plain Unset is Ok.
                case GalaxyModeStatusLiteEnum.AlarmAndUnset:
                case GalaxyModeStatusLiteEnum.AlarmAndSuspend:
                case GalaxyModeStatusLiteEnum.PAAlarmAndUnset:
                case GalaxyModeStatusLiteEnum.TamperAndUnset:
                case GalaxyModeStatusLiteEnum.PartSetAlarmAndUnset:
                case GalaxyModeStatusLiteEnum.PartSetTamperAndUnset:
                case GalaxyModeStatusLiteEnum.PartSetAlarmAndSet:
                case GalaxyModeStatusLiteEnum.PartSetPAAlarmAndSet:
                case GalaxyModeStatusLiteEnum.PartSetTamperAndSet:
                case GalaxyModeStatusLiteEnum.AlarmSystemAndUnset:
                case GalaxyModeStatusLiteEnum.AlarmPAAlarmAndUnset:
                case GalaxyModeStatusLiteEnum.AlarmTamperAndUnset:
                case GalaxyModeStatusLiteEnum.AlarmSystemAndSetting:
                case GalaxyModeStatusLiteEnum.AlarmTamperAndSuspend:
                case GalaxyModeStatusLiteEnum.AlarmPAAlarmAndSet:
                case GalaxyModeStatusLiteEnum.SystemTamperAndUnset:
                case GalaxyModeStatusLiteEnum.SystemTamperAndSuspend:
                case GalaxyModeStatusLiteEnum.PartSetAlarmTamperAndUnset:
                case GalaxyModeStatusLiteEnum.PartSetAlarmPAAlarmAndSet:
                case GalaxyModeStatusLiteEnum.PartSetAlarmTamperAndSet:
                case GalaxyModeStatusLiteEnum.PartSetAlarmSystemTamperAndUnset:
                case GalaxyModeStatusLiteEnum.PartSetAlarmSystemTamperAndSet:
                case GalaxyModeStatusLiteEnum.PartSetAndPAAlarm:
                case GalaxyModeStatusLiteEnum.AlarmAndSystem:
                case GalaxyModeStatusLiteEnum.AlarmAndPAAlarm:
                case GalaxyModeStatusLiteEnum.PartSetAlarmSystemPAAlarmAndTamper:
                case GalaxyModeStatusLiteEnum.PartSetAlarmSystemPAAlarmAndSet:
                case GalaxyModeStatusLiteEnum.AlarmSystemPAAlarmTamperAndUnset:
                case GalaxyModeStatusLiteEnum.AlarmSystemPAAlarmTamperAndSetting:
                case GalaxyModeStatusLiteEnum.AlarmSystemPAAlarmTamperAndSet:
                case GalaxyModeStatusLiteEnum.AlarmSystemPAAlarmAndUnset:
                case GalaxyModeStatusLiteEnum.AlarmSystemAndPAAlarmAndSuspend:
                case GalaxyModeStatusLiteEnum.PartSetSystemPAAlarmAndUnset:
                case GalaxyModeStatusLiteEnum.PartSetSystemPAAlarmAndSet:
                case GalaxyModeStatusLiteEnum.PAAlarmTamperAndUnset:
                case GalaxyModeStatusLiteEnum.PAAlarmTamperAndSuspend:
                case GalaxyModeStatusLiteEnum.AlarmPAAlarmTamperAndUnset:
                case GalaxyModeStatusLiteEnum.AlarmSystemTamperAndUnset:
                // The member name is spelled AlarmSystemTamperAndsetting with a lowercase s, and
                // ToString passes that exact spelling to the translation lookup.
                case GalaxyModeStatusLiteEnum.AlarmSystemTamperAndsetting:
                case GalaxyModeStatusLiteEnum.AlarmSystemTamperAndSuspend:
                case GalaxyModeStatusLiteEnum.PartSetSystemTamperAndUnset:
                case GalaxyModeStatusLiteEnum.PartSetSystemTamperAndSet:
                case GalaxyModeStatusLiteEnum.PartSetAlarmPAAlarmTamperAndUnset:
                    // Using the parameter instead of a constant is what lets this one block serve
                    // all forty-three labels above it.
                    stateInfo.Value = partitionArmedState;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof (GalaxyModeStatusLiteEnum), partitionArmedState.ToString());
                    break;
            }
            
            return stateInfo;
        }             
        
        /// <summary>
        /// Obsolete wrapper. ClosedLoop gives Ok and each of the other six listed supervision
        /// states gives Warning.
        /// </summary>
        [Obsolete(@"Please use method GetHealthStateInfo")]
        public static HealthStates GetHealthStatus(this GalaxyInputSupervisionStatus zoneSupervisionStatus)
        {
            var stateInfo = GetHealthStateInfo(zoneSupervisionStatus);
            if (stateInfo == null)
            {
                return HealthStates.HealthUnknown;
            }
            return stateInfo.HealthState;
        }

        /// <summary>
        /// No supervision state here is Critical. Tamper, Trouble, ZoneFaulted, ZoneMasked,
        /// OpenLoop and Bypass are all Warning, and only ClosedLoop is Ok. There is no default
        /// branch, so an unlisted value returns the constructor's field values.
        /// </summary>
        public static HealthMonitoring.StateInfo GetHealthStateInfo(this GalaxyInputSupervisionStatus zoneSupervisionStatus)
        {
            var stateInfo = new HealthMonitoring.StateInfo();

            switch (zoneSupervisionStatus)
            {
                // A tampered input is Warning here, whereas ZoneAlarmStatus.Alarm is Critical, so
                // tampering on its own never reaches red in this mapping.
                case GalaxyInputSupervisionStatus.Tamper:
                    stateInfo.Value = GalaxyInputSupervisionStatus.Tamper;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputSupervisionStatus), GalaxyInputSupervisionStatus.Tamper.ToString());
                    break;
                case GalaxyInputSupervisionStatus.Trouble:
                    stateInfo.Value = GalaxyInputSupervisionStatus.Trouble;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputSupervisionStatus), GalaxyInputSupervisionStatus.Trouble.ToString());
                    break;
                case GalaxyInputSupervisionStatus.ZoneFaulted:
                    stateInfo.Value = GalaxyInputSupervisionStatus.ZoneFaulted;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof (GalaxyInputSupervisionStatus), GalaxyInputSupervisionStatus.ZoneFaulted.ToString());
                    break;
                case GalaxyInputSupervisionStatus.ZoneMasked:
                    stateInfo.Value = GalaxyInputSupervisionStatus.ZoneMasked;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof (GalaxyInputSupervisionStatus), GalaxyInputSupervisionStatus.ZoneMasked.ToString());
                    break;
                // OpenLoop is Warning and ClosedLoop is Ok, so for these two the loop state alone
                // decides between yellow and green.
                case GalaxyInputSupervisionStatus.OpenLoop:
                    stateInfo.Value = GalaxyInputSupervisionStatus.OpenLoop;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof (GalaxyInputSupervisionStatus), GalaxyInputSupervisionStatus.OpenLoop.ToString());
                    break;
                case GalaxyInputSupervisionStatus.Bypass:
                    stateInfo.Value = GalaxyInputSupervisionStatus.Bypass;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputSupervisionStatus), GalaxyInputSupervisionStatus.Bypass.ToString());
                    break;
                case GalaxyInputSupervisionStatus.ClosedLoop:
                    stateInfo.Value = GalaxyInputSupervisionStatus.ClosedLoop;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputSupervisionStatus), GalaxyInputSupervisionStatus.ClosedLoop.ToString());
                    break;
            }
            return stateInfo;
        }
        
        /// <summary>
        /// Obsolete wrapper. Closed gives Ok and each other listed hardware state gives Warning.
        /// </summary>
        [Obsolete(@"Please use method GetHealthStateInfo")]
        public static HealthStates GetHealthStatus(this GalaxyInputHardwareStatus hardwareStatus)
        {
            var stateInfo = GetHealthStateInfo(hardwareStatus);
            if (stateInfo == null)
            {
                return HealthStates.HealthUnknown;
            }
            return stateInfo.HealthState;
        }

        /// <summary>
        /// Of the eight listed states, seven are Warning and only Closed is Ok; as with
        /// supervision, none is Critical. Open and OpenCircuit are separate members with separate
        /// cases and display names but the same Warning result. There is no default branch, so
        /// unlisted values keep the constructor's fields.
        /// </summary>
        public static HealthMonitoring.StateInfo GetHealthStateInfo(this GalaxyInputHardwareStatus hardwareStatus)
        {
            var stateInfo = new HealthMonitoring.StateInfo();

            switch (hardwareStatus)
            {
                case GalaxyInputHardwareStatus.ShortCircuit:
                    stateInfo.Value = GalaxyInputHardwareStatus.ShortCircuit;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputHardwareStatus), GalaxyInputHardwareStatus.ShortCircuit.ToString());
                    break;
                case GalaxyInputHardwareStatus.Open:
                    stateInfo.Value = GalaxyInputHardwareStatus.Open;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputHardwareStatus), GalaxyInputHardwareStatus.Open.ToString());
                    break;
                case GalaxyInputHardwareStatus.OpenCircuit:
                    stateInfo.Value = GalaxyInputHardwareStatus.OpenCircuit;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputHardwareStatus), GalaxyInputHardwareStatus.OpenCircuit.ToString());
                    break;
                // Low and high resistance both map to Warning with the yellow image. Only Value
                // and DisplayName tell them apart.
                case GalaxyInputHardwareStatus.LowResistance:
                    stateInfo.Value = GalaxyInputHardwareStatus.LowResistance;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputHardwareStatus), GalaxyInputHardwareStatus.LowResistance.ToString());
                    break;
                case GalaxyInputHardwareStatus.HighResistance:
                    stateInfo.Value = GalaxyInputHardwareStatus.HighResistance;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputHardwareStatus), GalaxyInputHardwareStatus.HighResistance.ToString());
                    break;
                case GalaxyInputHardwareStatus.Masked:
                    stateInfo.Value = GalaxyInputHardwareStatus.Masked;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputHardwareStatus), GalaxyInputHardwareStatus.Masked.ToString());
                    break;
                case GalaxyInputHardwareStatus.Faulted:
                    stateInfo.Value = GalaxyInputHardwareStatus.Faulted;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputHardwareStatus), GalaxyInputHardwareStatus.Faulted.ToString());
                    break;
                case GalaxyInputHardwareStatus.Closed:
                    stateInfo.Value = GalaxyInputHardwareStatus.Closed;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputHardwareStatus), GalaxyInputHardwareStatus.Closed.ToString());
                    break;
            }
            return stateInfo;
        }
        
        /// <summary>
        /// Obsolete wrapper. Active gives Ok, Inactive and Disabled give Critical, Unknown gives
        /// HealthUnknown, and any other value gives Ok through the default branch.
        /// </summary>
        [Obsolete(@"Please use method GetHealthStateInfo")]
        public static HealthStates GetHealthStatus(this InputStateStatus stateStatus)
        {
            var stateInfo = GetHealthStateInfo(stateStatus);
            if (stateInfo == null)
            {
                return HealthStates.HealthUnknown;
            }
            return stateInfo.HealthState;
        }

        /// <summary>
        /// Unlike the channel mapping, Disabled here is Critical with the red image, and an
        /// Inactive input is Critical too. The same member name does not carry the same health
        /// level across these enums. The default branch means every input value gets a filled
        /// StateInfo, with unnamed values treated as healthy.
        /// </summary>
        public static HealthMonitoring.StateInfo GetHealthStateInfo(this InputStateStatus stateStatus)
        {
            var stateInfo = new HealthMonitoring.StateInfo();

            switch (stateStatus)
            {
                // An active input is the healthy case here.
                case InputStateStatus.Active:
                    stateInfo.Value = InputStateStatus.Active;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(InputStateStatus), InputStateStatus.Active.ToString());
                    break;

                case InputStateStatus.Inactive:
                    stateInfo.Value = InputStateStatus.Inactive;
                    stateInfo.HealthState = HealthStates.Critical;
                    stateInfo.ResourceImageKey = @"Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(InputStateStatus), InputStateStatus.Inactive.ToString());
                    break;

                case InputStateStatus.Disabled:
                    stateInfo.Value = InputStateStatus.Disabled;
                    stateInfo.HealthState = HealthStates.Critical;
                    stateInfo.ResourceImageKey = @"Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(InputStateStatus), InputStateStatus.Disabled.ToString());
                    break;

                case InputStateStatus.Unknown:
                    stateInfo.Value = InputStateStatus.Unknown;
                    stateInfo.HealthState = HealthStates.HealthUnknown;
                    stateInfo.ResourceImageKey = @"Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(InputStateStatus), InputStateStatus.Unknown.ToString());
                    break;

                // Covers values not named above. The display name comes from
                // stateStatus.ToString(); for a number with no matching member, .NET returns the
                // digits, so a value of 42 is looked up as "42".
                default:
                    stateInfo.Value = stateStatus;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(InputStateStatus), stateStatus.ToString());
                    break;
            }
            return stateInfo;
        }
        
        /// <summary>
        /// Obsolete wrapper. Alarm gives Critical, AlarmRestore and unlisted values give Ok, and
        /// Unknown gives HealthUnknown.
        /// </summary>
        [Obsolete(@"Please use method GetHealthStateInfo")]
        public static HealthStates GetHealthStatus(this ZoneAlarmStatus stateStatus)
        {
            var stateInfo = GetHealthStateInfo(stateStatus);
            if (stateInfo == null)
            {
                return HealthStates.HealthUnknown;
            }
            return stateInfo.HealthState;
        }

        /// <summary>
        /// Alarm is the only red case, and AlarmRestore brings the zone back to green. The default
        /// branch copies the incoming value and treats it as Ok, so any member without a case of
        /// its own shows green.
        /// </summary>
        public static HealthMonitoring.StateInfo GetHealthStateInfo(this ZoneAlarmStatus stateStatus)
        {
            var stateInfo = new HealthMonitoring.StateInfo();

            switch (stateStatus)
            {
                case ZoneAlarmStatus.Alarm:
                    stateInfo.Value = ZoneAlarmStatus.Alarm;
                    stateInfo.HealthState = HealthStates.Critical;
                    stateInfo.ResourceImageKey = @"Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneAlarmStatus), ZoneAlarmStatus.Alarm.ToString());
                    break;

                case ZoneAlarmStatus.AlarmRestore:
                    stateInfo.Value = ZoneAlarmStatus.AlarmRestore;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneAlarmStatus), ZoneAlarmStatus.AlarmRestore.ToString());
                    break;

                case ZoneAlarmStatus.Unknown:
                    stateInfo.Value = ZoneAlarmStatus.Unknown;
                    stateInfo.HealthState = HealthStates.HealthUnknown;
                    stateInfo.ResourceImageKey = @"Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneAlarmStatus), ZoneAlarmStatus.Unknown.ToString());
                    break;

                // Same fallback as for InputStateStatus: the incoming value, Ok, the green image,
                // and a name looked up from its ToString().
                default:
                    stateInfo.Value = stateStatus;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneAlarmStatus), stateStatus.ToString());
                    break;
            }
            return stateInfo;
        }
        
        /// <summary>
        /// Obsolete wrapper. Every branch in the matching GetHealthStateInfo sets Ok, so the health
        /// level returned here does not vary with the output state.
        /// </summary>
        [Obsolete(@"Please use method GetHealthStateInfo")]
        public static HealthStates GetHealthStatus(this OutputActiveStatusLiteEnum outputActiveStatus)
        {
            var stateInfo = GetHealthStateInfo(outputActiveStatus);
            if (stateInfo == null)
            {
                return HealthStates.HealthUnknown;
            }
            return stateInfo.HealthState;
        }

        /// <summary>
        /// Active, Inactive and the default branch all produce Ok with Health_Green and differ only
        /// in Value and DisplayName. The output state therefore never changes the health level or
        /// the image. An Inactive output is green here, whereas an Inactive input is Critical.
        /// </summary>
        public static HealthMonitoring.StateInfo GetHealthStateInfo(this OutputActiveStatusLiteEnum outputActiveStatus)
        {
            var stateInfo = new HealthMonitoring.StateInfo();

            switch (outputActiveStatus)
            {
                case OutputActiveStatusLiteEnum.Active:
                    stateInfo.Value = OutputActiveStatusLiteEnum.Active;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(OutputActiveStatusLiteEnum), OutputActiveStatusLiteEnum.Active.ToString());
                    break;

                case OutputActiveStatusLiteEnum.Inactive:
                    stateInfo.Value = OutputActiveStatusLiteEnum.Inactive;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(OutputActiveStatusLiteEnum), OutputActiveStatusLiteEnum.Inactive.ToString());
                    break;

                default:
                    stateInfo.Value = outputActiveStatus;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(OutputActiveStatusLiteEnum), outputActiveStatus.ToString());
                    break;
            }

            return stateInfo;
        }
        
        /// <summary>
        /// Obsolete wrapper. Its parameter is named moduleStatus while GetHealthStateInfo names it
        /// deviceModuleStatus, but both take GalaxySecondaryDeviceModuleStatus. ModuleMissing gives
        /// Error, Tamper and Trouble give Warning, and the rest give Ok.
        /// </summary>
        [Obsolete(@"Please use method GetHealthStateInfo")]
        public static HealthStates GetHealthStatus(this GalaxySecondaryDeviceModuleStatus moduleStatus)
        {
            var stateInfo = GetHealthStateInfo(moduleStatus);
            if (stateInfo == null)
            {
                return HealthStates.HealthUnknown;
            }
            return stateInfo.HealthState;
        }

        /// <summary>
        /// This is the only mapping in the class that uses HealthStates.Error. ModuleMissing gets
        /// it, with the red image that elsewhere goes with Critical. ModuleRestored returns to Ok,
        /// and the default branch treats any other value as Ok and green.
        /// </summary>
        public static HealthMonitoring.StateInfo GetHealthStateInfo(this GalaxySecondaryDeviceModuleStatus deviceModuleStatus)
        {
            var stateInfo = new HealthMonitoring.StateInfo();

            switch (deviceModuleStatus)
            {
                // Normal and ModuleRestored produce the same level and image, so only Value and
                // DisplayName show whether the module has just come back.
                case GalaxySecondaryDeviceModuleStatus.Normal:
                    stateInfo.Value = GalaxySecondaryDeviceModuleStatus.Normal;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxySecondaryDeviceModuleStatus), GalaxySecondaryDeviceModuleStatus.Normal.ToString());
                    break;

                case GalaxySecondaryDeviceModuleStatus.Tamper:
                    stateInfo.Value = GalaxySecondaryDeviceModuleStatus.Tamper;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxySecondaryDeviceModuleStatus), GalaxySecondaryDeviceModuleStatus.Tamper.ToString());
                    break;

                case GalaxySecondaryDeviceModuleStatus.Trouble:
                    stateInfo.Value = GalaxySecondaryDeviceModuleStatus.Trouble;
                    stateInfo.HealthState = HealthStates.Warning;
                    stateInfo.ResourceImageKey = @"Health_Yellow";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxySecondaryDeviceModuleStatus), GalaxySecondaryDeviceModuleStatus.Trouble.ToString());
                    break;

                // A caller testing HealthState against Critical will not catch a missing module,
                // because it is Error, and the image key alone cannot separate the two since both
                // use Health_Red.
                case GalaxySecondaryDeviceModuleStatus.ModuleMissing:
                    stateInfo.Value = GalaxySecondaryDeviceModuleStatus.ModuleMissing;
                    stateInfo.HealthState = HealthStates.Error;
                    stateInfo.ResourceImageKey = @"Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxySecondaryDeviceModuleStatus), GalaxySecondaryDeviceModuleStatus.ModuleMissing.ToString());
                    break;

                case GalaxySecondaryDeviceModuleStatus.ModuleRestored:
                    stateInfo.Value = GalaxySecondaryDeviceModuleStatus.ModuleRestored;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxySecondaryDeviceModuleStatus), GalaxySecondaryDeviceModuleStatus.ModuleRestored.ToString());
                    break;

                // Any value other than the five named members, including an undefined number, is
                // shown as healthy, with a display name looked up from its ToString().
                default:
                    stateInfo.Value = deviceModuleStatus;
                    stateInfo.HealthState = HealthStates.Ok;
                    stateInfo.ResourceImageKey = @"Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(GalaxySecondaryDeviceModuleStatus), deviceModuleStatus.ToString());
                    break;
            }
            return stateInfo;
        }
    }
}
