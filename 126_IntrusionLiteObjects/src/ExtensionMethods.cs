/*
 * Maps each intrusion status enumeration to a health summary for display: a HealthStates level, a
 * colour image key, a translated display name and the original enum value. Each enumeration gets a
 * pair of extension methods: GetHealthStateInfo builds a new StateInfo through a switch on the
 * value, and GetHealthStatus calls it and returns only the HealthState from it. The pairs share no
 * state and need no call order, so any overload can be called alone at any time. Across every case
 * the level and image key move together: OK with Health_Green, Offline with Health_Red,
 * Undetermined with Health_Gray.
 */
using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
using JALBERIO.Unified.Client.Framework;
using Core = JALBERIO.Unified.Client.Core;

namespace IntrusionLiteObjects
{
    /// <summary>
    /// Holds only static extension methods, one GetHealthStatus/GetHealthStateInfo pair per
    /// enumeration type; C# picks the overload from the static type of the receiver, so a value
    /// must be typed as the specific enumeration, not as int or Enum, to reach these methods.
    /// </summary>
    public static class ExtensionMethods
    {
        #region HealthState, StateInfo
        /// <summary>
        /// Gets the level by delegating to the OnlineStatusLiteEnum overload of GetHealthStateInfo
        /// and reading its HealthState; for example Online yields an info whose HealthState is OK,
        /// so OK is returned, while Unknown yields Undetermined.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this OnlineStatusLiteEnum onlineStatus)
        {
            // The call binds to the OnlineStatusLiteEnum overload below because of the receiver's
            // type, so any change to the mapping there changes the level returned here too.
            StateInfo healthInfo = onlineStatus.GetHealthStateInfo();
            // A null info is turned into Undetermined, the same level the switch gives the Unknown
            // member, so callers see one neutral level in both cases.
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the full display record for an online status; the Value, HealthState,
        /// ResourceImageKey and DisplayName set here are what GetHealthStatus and any display code
        /// read back.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this OnlineStatusLiteEnum onlineStatus)
        {
            // A new StateInfo is created on each call, so the caller owns the returned object and
            // can change it without affecting later calls or other callers.
            StateInfo stateInfo = new StateInfo();
            // A value with no matching case, such as an integer cast to the enum, skips every
            // assignment and comes back with whatever StateInfo holds after construction.
            switch (onlineStatus)
            {
                case OnlineStatusLiteEnum.Offline:
                    // Value is set to the case constant, which equals the switch input, so the
                    // original enum value travels with its derived level and texts.
                    stateInfo.Value = OnlineStatusLiteEnum.Offline;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    // The display text is looked up by the enum type and the member name from
                    // ToString, here "Offline"; renaming a member changes this lookup key, so its
                    // translation entry must follow the new name.
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(OnlineStatusLiteEnum), OnlineStatusLiteEnum.Offline.ToString());
                    break;
                case OnlineStatusLiteEnum.Online:
                    stateInfo.Value = OnlineStatusLiteEnum.Online;
                    // Online is the one healthy connection state, so it gets OK with the green
                    // key, matching the OK/green pairing kept by every case in this class.
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(OnlineStatusLiteEnum), OnlineStatusLiteEnum.Online.ToString());
                    break;
                // Disabled is deliberately shown as healthy: it maps to OK and green like Online,
                // so a disabled item does not raise an Offline level.
                case OnlineStatusLiteEnum.Disabled:
                    stateInfo.Value = OnlineStatusLiteEnum.Disabled;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(OnlineStatusLiteEnum), OnlineStatusLiteEnum.Disabled.ToString());
                    break;
                // Unknown maps to Undetermined with the gray key; this is the only case in this
                // switch that yields Undetermined.
                case OnlineStatusLiteEnum.Unknown:
                    stateInfo.Value = OnlineStatusLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(OnlineStatusLiteEnum), OnlineStatusLiteEnum.Unknown.ToString());
                    break;
            }
            // The object is returned whether or not a case matched, so a matched value leaves all
            // four fields set and an unmatched one leaves them untouched.
            return stateInfo;
        }     

        /// <summary>
        /// Returns the level for a synchronization status via the matching GetHealthStateInfo
        /// overload; for example SynchronizationFailed gives Offline and Synchronized gives OK.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this SynchronizationStatusLiteEnum synchronizationStatus)
        {
            StateInfo healthInfo = synchronizationStatus.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for a synchronization status; only a failed synchronization is
        /// treated as unhealthy, while every in-progress or finished state is OK.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this SynchronizationStatusLiteEnum synchronizationStatus)
        {
            StateInfo stateInfo = new StateInfo();
            switch (synchronizationStatus)
            {
                // SynchronizationFailed is the one red case here, mapped to Offline so a failed
                // synchronization shows with the same level as a lost connection.
                case SynchronizationStatusLiteEnum.SynchronizationFailed:
                    stateInfo.Value = SynchronizationStatusLiteEnum.SynchronizationFailed;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SynchronizationStatusLiteEnum), SynchronizationStatusLiteEnum.SynchronizationFailed.ToString());
                    break;
                // Synchronized is the settled healthy state: OK with the green key, and its
                // translated name is looked up under the "Synchronized" member name.
                case SynchronizationStatusLiteEnum.Synchronized:
                    stateInfo.Value = SynchronizationStatusLiteEnum.Synchronized;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SynchronizationStatusLiteEnum), SynchronizationStatusLiteEnum.Synchronized.ToString());
                    break;
                // Synchronizing is still counted as healthy, so an item in the middle of a sync
                // shows green instead of gray or red.
                case SynchronizationStatusLiteEnum.Synchronizing:
                    stateInfo.Value = SynchronizationStatusLiteEnum.Synchronizing;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SynchronizationStatusLiteEnum), SynchronizationStatusLiteEnum.Synchronizing.ToString());
                    break;
                // StartSynchronization gets the same OK/green result as Synchronizing, so the
                // start of a sync cannot be told apart from the sync itself by level or image key,
                // only by Value and DisplayName.
                case SynchronizationStatusLiteEnum.StartSynchronization:
                    stateInfo.Value = SynchronizationStatusLiteEnum.StartSynchronization;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SynchronizationStatusLiteEnum), SynchronizationStatusLiteEnum.StartSynchronization.ToString());
                    break;
                // Unknown is the only case that gives Undetermined and the gray key for this
                // enumeration.
                case SynchronizationStatusLiteEnum.Unknown:
                    stateInfo.Value = SynchronizationStatusLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SynchronizationStatusLiteEnum), SynchronizationStatusLiteEnum.Unknown.ToString());
                    break;
            }
            return stateInfo;
        }
        /// <summary>
        /// Returns the level for a communication trouble; every named trouble gives Offline, and
        /// Unknown gives Undetermined, for example GsmTrouble becomes Offline.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this CommunicationTroubleLiteEnum communicationTrouble)
        {
            StateInfo healthInfo = communicationTrouble.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for a communication trouble. Each of the ten named troubles maps to
        /// Offline with the red key; they differ only in Value and the translated name.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this CommunicationTroubleLiteEnum communicationTrouble)
        {
            StateInfo stateInfo = new StateInfo();
            // The switch has eleven cases in total; since each trouble gets the same level and
            // key, DisplayName and Value are the only fields that tell them apart to a caller.
            switch (communicationTrouble)
            {
                // AllReceiverNotAvailableStatus is keyed for translation by its full member name,
                // so the resource entry must match that exact text.
                case CommunicationTroubleLiteEnum.AllReceiverNotAvailableStatus:
                    stateInfo.Value = CommunicationTroubleLiteEnum.AllReceiverNotAvailableStatus;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(CommunicationTroubleLiteEnum), CommunicationTroubleLiteEnum.AllReceiverNotAvailableStatus.ToString());
                    break;
                case CommunicationTroubleLiteEnum.AllReceiverSupervisionTrouble:
                    stateInfo.Value = CommunicationTroubleLiteEnum.AllReceiverSupervisionTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(CommunicationTroubleLiteEnum), CommunicationTroubleLiteEnum.AllReceiverSupervisionTrouble.ToString());
                    break;
                // The member named CommunicationTrouble shares its name with the enum's own theme
                // but is handled like the other troubles: Offline and red.
                case CommunicationTroubleLiteEnum.CommunicationTrouble:
                    stateInfo.Value = CommunicationTroubleLiteEnum.CommunicationTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(CommunicationTroubleLiteEnum), CommunicationTroubleLiteEnum.CommunicationTrouble.ToString());
                    break;
                case CommunicationTroubleLiteEnum.EthernetTrouble:
                    stateInfo.Value = CommunicationTroubleLiteEnum.EthernetTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(CommunicationTroubleLiteEnum), CommunicationTroubleLiteEnum.EthernetTrouble.ToString());
                    break;
                case CommunicationTroubleLiteEnum.FailToCommunicate:
                    stateInfo.Value = CommunicationTroubleLiteEnum.FailToCommunicate;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(CommunicationTroubleLiteEnum), CommunicationTroubleLiteEnum.FailToCommunicate.ToString());
                    break;
                // PrinterOffline is also treated as a communication trouble here, so a printer
                // problem raises the same Offline level as a network failure.
                case CommunicationTroubleLiteEnum.PrinterOffline:
                    stateInfo.Value = CommunicationTroubleLiteEnum.PrinterOffline;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(CommunicationTroubleLiteEnum), CommunicationTroubleLiteEnum.PrinterOffline.ToString());
                    break;
                case CommunicationTroubleLiteEnum.GsipReceiverTrouble:
                    stateInfo.Value = CommunicationTroubleLiteEnum.GsipReceiverTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(CommunicationTroubleLiteEnum), CommunicationTroubleLiteEnum.GsipReceiverTrouble.ToString());
                    break;
                case CommunicationTroubleLiteEnum.GsmTrouble:
                    stateInfo.Value = CommunicationTroubleLiteEnum.GsmTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(CommunicationTroubleLiteEnum), CommunicationTroubleLiteEnum.GsmTrouble.ToString());
                    break;
                // SimLockTrouble maps to Offline and red; like every case in this switch,
                // HealthState and ResourceImageKey are set as a matching pair.
                case CommunicationTroubleLiteEnum.SimLockTrouble:
                    stateInfo.Value = CommunicationTroubleLiteEnum.SimLockTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(CommunicationTroubleLiteEnum), CommunicationTroubleLiteEnum.SimLockTrouble.ToString());
                    break;
                case CommunicationTroubleLiteEnum.TelephoneLineMonitoringTrouble:
                    stateInfo.Value = CommunicationTroubleLiteEnum.TelephoneLineMonitoringTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(CommunicationTroubleLiteEnum), CommunicationTroubleLiteEnum.TelephoneLineMonitoringTrouble.ToString());
                    break;
                // Unknown is the only communication value that yields Undetermined and gray rather
                // than Offline and red.
                case CommunicationTroubleLiteEnum.Unknown:
                    stateInfo.Value = CommunicationTroubleLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(CommunicationTroubleLiteEnum), CommunicationTroubleLiteEnum.Unknown.ToString());
                    break;
            }
            // Returns the populated object; for example EthernetTrouble comes back with Value
            // EthernetTrouble, HealthState Offline, key Health_Red and the text translated for
            // "EthernetTrouble".
            return stateInfo;
        }

        /// <summary>
        /// Returns the level for a system trouble via the matching GetHealthStateInfo overload; for
        /// example ACLoss gives Offline and Unknown gives Undetermined.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this SystemTroubleLiteEnum systemTrouble)
        {
            StateInfo healthInfo = systemTrouble.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for a system trouble. Fifteen named troubles all map to Offline
        /// with the red key, and only Unknown maps to Undetermined with gray.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this SystemTroubleLiteEnum systemTrouble)
        {
            StateInfo stateInfo = new StateInfo();
            // Because every named trouble shares one result, adding a new trouble member means
            // adding a case here too; without one, that value comes back with the fields left as
            // construction set them.
            switch (systemTrouble)
            {
                // ACLoss is treated as a full trouble, Offline and red, like the device and fire
                // troubles below.
                case SystemTroubleLiteEnum.ACLoss:
                    stateInfo.Value = SystemTroubleLiteEnum.ACLoss;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemTroubleLiteEnum), SystemTroubleLiteEnum.ACLoss.ToString());
                    break;
                // CarbonMonoxideTrouble is translated under its own member name, so its display
                // text comes from the "CarbonMonoxideTrouble" entry for this enum type.
                case SystemTroubleLiteEnum.CarbonMonoxideTrouble:
                    stateInfo.Value = SystemTroubleLiteEnum.CarbonMonoxideTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemTroubleLiteEnum), SystemTroubleLiteEnum.CarbonMonoxideTrouble.ToString());
                    break;
                case SystemTroubleLiteEnum.ConfigurationTrouble:
                    stateInfo.Value = SystemTroubleLiteEnum.ConfigurationTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemTroubleLiteEnum), SystemTroubleLiteEnum.ConfigurationTrouble.ToString());
                    break;
                // DeviceDelinquency, DeviceFault and DeviceTamper are separate cases with the same
                // level and key, so only Value and DisplayName distinguish them.
                case SystemTroubleLiteEnum.DeviceDelinquency:
                    stateInfo.Value = SystemTroubleLiteEnum.DeviceDelinquency;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemTroubleLiteEnum), SystemTroubleLiteEnum.DeviceDelinquency.ToString());
                    break;
                case SystemTroubleLiteEnum.DeviceFault:
                    stateInfo.Value = SystemTroubleLiteEnum.DeviceFault;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemTroubleLiteEnum), SystemTroubleLiteEnum.DeviceFault.ToString());
                    break;
                case SystemTroubleLiteEnum.DeviceTamper:
                    stateInfo.Value = SystemTroubleLiteEnum.DeviceTamper;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemTroubleLiteEnum), SystemTroubleLiteEnum.DeviceTamper.ToString());
                    break;
                // SystemTrouble and SystemTroubleLevel1 are distinct members but give the same
                // Offline/red result; the level is not graded by the trouble level.
                case SystemTroubleLiteEnum.SystemTrouble:
                    stateInfo.Value = SystemTroubleLiteEnum.SystemTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemTroubleLiteEnum), SystemTroubleLiteEnum.SystemTrouble.ToString());
                    break;
                case SystemTroubleLiteEnum.SystemTroubleLevel1:
                    stateInfo.Value = SystemTroubleLiteEnum.SystemTroubleLevel1;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemTroubleLiteEnum), SystemTroubleLiteEnum.SystemTroubleLevel1.ToString());
                    break;
                // TimeDateTrouble raises Offline just like a device fault; no system trouble here
                // is marked as a lesser level.
                case SystemTroubleLiteEnum.TimeDateTrouble:
                    stateInfo.Value = SystemTroubleLiteEnum.TimeDateTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemTroubleLiteEnum), SystemTroubleLiteEnum.TimeDateTrouble.ToString());
                    break;
                // ServiceRequestTroubles keeps its plural member name as the translation lookup
                // key.
                case SystemTroubleLiteEnum.ServiceRequestTroubles:
                    stateInfo.Value = SystemTroubleLiteEnum.ServiceRequestTroubles;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemTroubleLiteEnum), SystemTroubleLiteEnum.ServiceRequestTroubles.ToString());
                    break;
                case SystemTroubleLiteEnum.DeviceLowSensitivity:
                    stateInfo.Value = SystemTroubleLiteEnum.DeviceLowSensitivity;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemTroubleLiteEnum), SystemTroubleLiteEnum.DeviceLowSensitivity.ToString());
                    break;
                case SystemTroubleLiteEnum.DeviceInternalFault:
                    stateInfo.Value = SystemTroubleLiteEnum.DeviceInternalFault;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemTroubleLiteEnum), SystemTroubleLiteEnum.DeviceInternalFault.ToString());
                    break;
                // FireTrouble, GroundFault and OutputFault follow the same Offline/red pattern as
                // every other named system trouble.
                case SystemTroubleLiteEnum.FireTrouble:
                    stateInfo.Value = SystemTroubleLiteEnum.FireTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemTroubleLiteEnum), SystemTroubleLiteEnum.FireTrouble.ToString());
                    break;
                case SystemTroubleLiteEnum.GroundFault:
                    stateInfo.Value = SystemTroubleLiteEnum.GroundFault;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemTroubleLiteEnum), SystemTroubleLiteEnum.GroundFault.ToString());
                    break;
                case SystemTroubleLiteEnum.OutputFault:
                    stateInfo.Value = SystemTroubleLiteEnum.OutputFault;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemTroubleLiteEnum), SystemTroubleLiteEnum.OutputFault.ToString());
                    break;
                // Unknown gives Undetermined and the gray key, the neutral result used for Unknown
                // across every enumeration in this class.
                case SystemTroubleLiteEnum.Unknown:
                    stateInfo.Value = SystemTroubleLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemTroubleLiteEnum), SystemTroubleLiteEnum.Unknown.ToString());
                    break;
            }
            // For example DeviceLowSensitivity returns Value DeviceLowSensitivity, HealthState
            // Offline, key Health_Red and the text found for "DeviceLowSensitivity".
            return stateInfo;
        }

        /// <summary>
        /// Returns the level for a sensor trouble; RFJamTrouble and RFTransmitterLowBattery both
        /// give Offline, Unknown gives Undetermined.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this SensorTroubleLiteEnum sensorTrouble)
        {
            StateInfo healthInfo = sensorTrouble.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for a sensor trouble with three cases: two named troubles that are
        /// Offline/red and Unknown that is Undetermined/gray.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this SensorTroubleLiteEnum sensorTrouble)
        {
            StateInfo stateInfo = new StateInfo();
            switch (sensorTrouble)
            {
                // RFJamTrouble is treated as unhealthy, mapped to Offline with the red key.
                case SensorTroubleLiteEnum.RFJamTrouble:
                    stateInfo.Value = SensorTroubleLiteEnum.RFJamTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SensorTroubleLiteEnum), SensorTroubleLiteEnum.RFJamTrouble.ToString());
                    break;
                // A low transmitter battery is rated the same as jamming, Offline and red, so the
                // two are told apart only by Value and DisplayName.
                case SensorTroubleLiteEnum.RFTransmitterLowBattery:
                    stateInfo.Value = SensorTroubleLiteEnum.RFTransmitterLowBattery;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SensorTroubleLiteEnum), SensorTroubleLiteEnum.RFTransmitterLowBattery.ToString());
                    break;
                // Unknown is the neutral case here, Undetermined with the gray key.
                case SensorTroubleLiteEnum.Unknown:
                    stateInfo.Value = SensorTroubleLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SensorTroubleLiteEnum), SensorTroubleLiteEnum.Unknown.ToString());
                    break;
            }
            // For example RFTransmitterLowBattery comes back with HealthState Offline and key
            // Health_Red, which GetHealthStatus then reduces to Offline.
            return stateInfo;
        }

        /// <summary>
        /// Returns the level for a relay trouble; Bell1 gives Offline and Unknown gives
        /// Undetermined.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this RelayTroubleLiteEnum relayTrouble)
        {
            StateInfo healthInfo = relayTrouble.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for a relay trouble; the switch has only two cases, Unknown and
        /// Bell1.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this RelayTroubleLiteEnum relayTrouble)
        {
            StateInfo stateInfo = new StateInfo();
            // Case order has no effect on the result because each case compares for equality;
            // Unknown is simply listed first here.
            switch (relayTrouble)
            {
                // Unknown gives Undetermined with the gray key, the same neutral mapping as for
                // the other enumerations.
                case RelayTroubleLiteEnum.Unknown:
                    stateInfo.Value = RelayTroubleLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(RelayTroubleLiteEnum), RelayTroubleLiteEnum.Unknown.ToString());
                    break;
                // Bell1 is the only named relay trouble handled, mapped to Offline and red; any
                // other relay value has no case and returns with the fields left as construction
                // set them.
                case RelayTroubleLiteEnum.Bell1:
                    stateInfo.Value = RelayTroubleLiteEnum.Bell1;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(RelayTroubleLiteEnum), RelayTroubleLiteEnum.Bell1.ToString());
                    break;
            }
            return stateInfo;
        }

        /// <summary>
        /// Returns the level for a system peripheral trouble; every module trouble gives Offline
        /// and Unknown gives Undetermined, for example ModuleTamper becomes Offline.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this SystemPeripheralTroubleLiteEnum systemPeripheralTrouble)
        {
            StateInfo healthInfo = systemPeripheralTrouble.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for a peripheral trouble; eight module troubles map to Offline with
        /// the red key, and Unknown maps to Undetermined with gray.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this SystemPeripheralTroubleLiteEnum systemPeripheralTrouble)
        {
            StateInfo stateInfo = new StateInfo();
            // The module troubles cover power, battery, bus, supervision and tamper conditions,
            // yet all share one level; callers that need to tell them apart must read Value or
            // DisplayName.
            switch (systemPeripheralTrouble)
            {
                // ModuleAcTrouble is looked up for translation under its member name together with
                // the SystemPeripheralTroubleLiteEnum type.
                case SystemPeripheralTroubleLiteEnum.ModuleAcTrouble:
                    stateInfo.Value = SystemPeripheralTroubleLiteEnum.ModuleAcTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemPeripheralTroubleLiteEnum), SystemPeripheralTroubleLiteEnum.ModuleAcTrouble.ToString());
                    break;
                case SystemPeripheralTroubleLiteEnum.ModuleAuxTrouble:
                    stateInfo.Value = SystemPeripheralTroubleLiteEnum.ModuleAuxTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemPeripheralTroubleLiteEnum), SystemPeripheralTroubleLiteEnum.ModuleAuxTrouble.ToString());
                    break;
                case SystemPeripheralTroubleLiteEnum.ModuleBatteryChargerTrouble:
                    stateInfo.Value = SystemPeripheralTroubleLiteEnum.ModuleBatteryChargerTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemPeripheralTroubleLiteEnum), SystemPeripheralTroubleLiteEnum.ModuleBatteryChargerTrouble.ToString());
                    break;
                // A missing battery and a low battery are separate cases with identical
                // Offline/red results.
                case SystemPeripheralTroubleLiteEnum.ModuleBatteryMissingTrouble:
                    stateInfo.Value = SystemPeripheralTroubleLiteEnum.ModuleBatteryMissingTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemPeripheralTroubleLiteEnum), SystemPeripheralTroubleLiteEnum.ModuleBatteryMissingTrouble.ToString());
                    break;
                case SystemPeripheralTroubleLiteEnum.ModuleBusLowVoltage:
                    stateInfo.Value = SystemPeripheralTroubleLiteEnum.ModuleBusLowVoltage;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemPeripheralTroubleLiteEnum), SystemPeripheralTroubleLiteEnum.ModuleBusLowVoltage.ToString());
                    break;
                case SystemPeripheralTroubleLiteEnum.ModuleLowBatteryTrouble:
                    stateInfo.Value = SystemPeripheralTroubleLiteEnum.ModuleLowBatteryTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemPeripheralTroubleLiteEnum), SystemPeripheralTroubleLiteEnum.ModuleLowBatteryTrouble.ToString());
                    break;
                case SystemPeripheralTroubleLiteEnum.ModuleSupervisoryTrouble:
                    stateInfo.Value = SystemPeripheralTroubleLiteEnum.ModuleSupervisoryTrouble;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemPeripheralTroubleLiteEnum), SystemPeripheralTroubleLiteEnum.ModuleSupervisoryTrouble.ToString());
                    break;
                // ModuleTamper is treated like the other module troubles, Offline and red.
                case SystemPeripheralTroubleLiteEnum.ModuleTamper:
                    stateInfo.Value = SystemPeripheralTroubleLiteEnum.ModuleTamper;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemPeripheralTroubleLiteEnum), SystemPeripheralTroubleLiteEnum.ModuleTamper.ToString());
                    break;
                // Unknown is the only peripheral value that yields Undetermined and gray.
                case SystemPeripheralTroubleLiteEnum.Unknown:
                    stateInfo.Value = SystemPeripheralTroubleLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(SystemPeripheralTroubleLiteEnum), SystemPeripheralTroubleLiteEnum.Unknown.ToString());
                    break;
            }
            return stateInfo;
        }

        /// <summary>
        /// Returns the level for a partition armed state; every named arming mode and Disarm give
        /// OK, only Unknown gives Undetermined, for example NightArm becomes OK.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this PartitionArmedStateLiteEnum partitionArmedState)
        {
            StateInfo healthInfo = partitionArmedState.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for a partition armed state; the armed state is shown as
        /// information, not as a fault, so no case here yields Offline.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this PartitionArmedStateLiteEnum partitionArmedState)
        {
            StateInfo stateInfo = new StateInfo();
            // Thirteen named states map to OK with the green key; only Unknown maps to
            // Undetermined with gray, and a value without a case keeps the fields as construction
            // set them.
            switch (partitionArmedState)
            {
                // Variants with no entry delay get the same OK/green result as their plain
                // versions; the difference shows only in Value and DisplayName.
                case PartitionArmedStateLiteEnum.ArmWithNoEntryDelay:
                    stateInfo.Value = PartitionArmedStateLiteEnum.ArmWithNoEntryDelay;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateLiteEnum), PartitionArmedStateLiteEnum.ArmWithNoEntryDelay.ToString());
                    break;
                case PartitionArmedStateLiteEnum.AwayArm:
                    stateInfo.Value = PartitionArmedStateLiteEnum.AwayArm;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateLiteEnum), PartitionArmedStateLiteEnum.AwayArm.ToString());
                    break;
                case PartitionArmedStateLiteEnum.AwayArmWithNoEntryDelay:
                    stateInfo.Value = PartitionArmedStateLiteEnum.AwayArmWithNoEntryDelay;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateLiteEnum), PartitionArmedStateLiteEnum.AwayArmWithNoEntryDelay.ToString());
                    break;
                // Disarm is also OK and green, so an armed and a disarmed partition share one
                // level and cannot be separated by HealthState alone.
                case PartitionArmedStateLiteEnum.Disarm:
                    stateInfo.Value = PartitionArmedStateLiteEnum.Disarm;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateLiteEnum), PartitionArmedStateLiteEnum.Disarm.ToString());
                    break;
                case PartitionArmedStateLiteEnum.NightArm:
                    stateInfo.Value = PartitionArmedStateLiteEnum.NightArm;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateLiteEnum), PartitionArmedStateLiteEnum.NightArm.ToString());
                    break;
                case PartitionArmedStateLiteEnum.NightArmWithNoEntryDelay:
                    stateInfo.Value = PartitionArmedStateLiteEnum.NightArmWithNoEntryDelay;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateLiteEnum), PartitionArmedStateLiteEnum.NightArmWithNoEntryDelay.ToString());
                    break;
                case PartitionArmedStateLiteEnum.QuickArm:
                    stateInfo.Value = PartitionArmedStateLiteEnum.QuickArm;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateLiteEnum), PartitionArmedStateLiteEnum.QuickArm.ToString());
                    break;
                case PartitionArmedStateLiteEnum.StayArm:
                    stateInfo.Value = PartitionArmedStateLiteEnum.StayArm;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateLiteEnum), PartitionArmedStateLiteEnum.StayArm.ToString());
                    break;
                case PartitionArmedStateLiteEnum.StayArmWithNoEntryDelay:
                    stateInfo.Value = PartitionArmedStateLiteEnum.StayArmWithNoEntryDelay;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateLiteEnum), PartitionArmedStateLiteEnum.StayArmWithNoEntryDelay.ToString());
                    break;
                case PartitionArmedStateLiteEnum.UserArm:
                    stateInfo.Value = PartitionArmedStateLiteEnum.UserArm;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateLiteEnum), PartitionArmedStateLiteEnum.UserArm.ToString());
                    break;
                // GlobalAwayArm and GlobalStayArm get their own cases, each mapped to OK like the
                // local away and stay modes.
                case PartitionArmedStateLiteEnum.GlobalAwayArm:
                    stateInfo.Value = PartitionArmedStateLiteEnum.GlobalAwayArm;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateLiteEnum), PartitionArmedStateLiteEnum.GlobalAwayArm.ToString());
                    break;
                case PartitionArmedStateLiteEnum.GlobalStayArm:
                    stateInfo.Value = PartitionArmedStateLiteEnum.GlobalStayArm;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateLiteEnum), PartitionArmedStateLiteEnum.GlobalStayArm.ToString());
                    break;
                // InstantStayArm is OK and green like StayArm; it is translated under its own
                // member name.
                case PartitionArmedStateLiteEnum.InstantStayArm:
                    stateInfo.Value = PartitionArmedStateLiteEnum.InstantStayArm;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateLiteEnum), PartitionArmedStateLiteEnum.InstantStayArm.ToString());
                    break;
                // Unknown is the only armed state that yields Undetermined and the gray key.
                case PartitionArmedStateLiteEnum.Unknown:
                    stateInfo.Value = PartitionArmedStateLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateLiteEnum), PartitionArmedStateLiteEnum.Unknown.ToString());
                    break;
            }
            // For example AwayArm returns Value AwayArm, HealthState OK, key Health_Green and the
            // text for "AwayArm".
            return stateInfo;
        }

        /// <summary>
        /// Returns the level for a partition ready state; Ready gives OK, NotReady gives Offline
        /// and Unknown gives Undetermined.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this PartitionReadyStateLiteEnum partitionReadyStatus)
        {
            StateInfo healthInfo = partitionReadyStatus.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for a partition ready state with three cases, one for each level.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this PartitionReadyStateLiteEnum partitionReadyStatus)
        {
            StateInfo stateInfo = new StateInfo();
            switch (partitionReadyStatus)
            {
                // Ready is the healthy case, OK with the green key.
                case PartitionReadyStateLiteEnum.Ready:
                    stateInfo.Value = PartitionReadyStateLiteEnum.Ready;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionReadyStateLiteEnum), PartitionReadyStateLiteEnum.Ready.ToString());
                    break;
                // NotReady is mapped to Offline with the red key, so a partition that is not ready
                // shows with the same level as a trouble.
                case PartitionReadyStateLiteEnum.NotReady:
                    stateInfo.Value = PartitionReadyStateLiteEnum.NotReady;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionReadyStateLiteEnum), PartitionReadyStateLiteEnum.NotReady.ToString());
                    break;
                // Unknown gives Undetermined and gray.
                case PartitionReadyStateLiteEnum.Unknown:
                    stateInfo.Value = PartitionReadyStateLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionReadyStateLiteEnum), PartitionReadyStateLiteEnum.Unknown.ToString());
                    break;
            }
            return stateInfo;
        }

        /// <summary>
        /// Returns the level for a partition's alarm-memory status; NoAlarmsInMemory gives OK and
        /// AlarmsInMemory gives Offline.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this PartitionAlarmInMemoryStatusLiteEnum partitionAlarmInMemoryStatus)
        {
            StateInfo healthInfo = partitionAlarmInMemoryStatus.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for alarm-memory status; a stored alarm is treated as unhealthy
        /// until the status changes back.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this PartitionAlarmInMemoryStatusLiteEnum partitionAlarmInMemoryStatus)
        {
            StateInfo stateInfo = new StateInfo();
            switch (partitionAlarmInMemoryStatus)
            {
                // NoAlarmsInMemory is the healthy case, OK with the green key.
                case PartitionAlarmInMemoryStatusLiteEnum.NoAlarmsInMemory:
                    stateInfo.Value = PartitionAlarmInMemoryStatusLiteEnum.NoAlarmsInMemory;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionAlarmInMemoryStatusLiteEnum), PartitionAlarmInMemoryStatusLiteEnum.NoAlarmsInMemory.ToString());
                    break;
                // AlarmsInMemory maps to Offline and red, so a partition with a remembered alarm
                // is shown at the trouble level.
                case PartitionAlarmInMemoryStatusLiteEnum.AlarmsInMemory:
                    stateInfo.Value = PartitionAlarmInMemoryStatusLiteEnum.AlarmsInMemory;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionAlarmInMemoryStatusLiteEnum), PartitionAlarmInMemoryStatusLiteEnum.AlarmsInMemory.ToString());
                    break;
                // Unknown gives Undetermined and the gray key.
                case PartitionAlarmInMemoryStatusLiteEnum.Unknown:
                    stateInfo.Value = PartitionAlarmInMemoryStatusLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionAlarmInMemoryStatusLiteEnum), PartitionAlarmInMemoryStatusLiteEnum.Unknown.ToString());
                    break;
            }
            return stateInfo;
        }

        /// <summary>
        /// Returns the level for a partition trouble status; NoTroublesPresent gives OK,
        /// TroublesPresent gives Offline, Unknown gives Undetermined.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this PartitionTroubleStatusLiteEnum partitionTroubleStatus)
        {
            StateInfo healthInfo = partitionTroubleStatus.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for a partition trouble status with one case per level.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this PartitionTroubleStatusLiteEnum partitionTroubleStatus)
        {
            StateInfo stateInfo = new StateInfo();
            switch (partitionTroubleStatus)
            {
                // NoTroublesPresent is OK with the green key.
                case PartitionTroubleStatusLiteEnum.NoTroublesPresent:
                    stateInfo.Value = PartitionTroubleStatusLiteEnum.NoTroublesPresent;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionTroubleStatusLiteEnum), PartitionTroubleStatusLiteEnum.NoTroublesPresent.ToString());
                    break;
                // TroublesPresent is Offline with the red key; this status only says that troubles
                // exist, and the individual trouble enums above carry the detail.
                case PartitionTroubleStatusLiteEnum.TroublesPresent:
                    stateInfo.Value = PartitionTroubleStatusLiteEnum.TroublesPresent;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionTroubleStatusLiteEnum), PartitionTroubleStatusLiteEnum.TroublesPresent.ToString());
                    break;
                // Unknown gives Undetermined and gray.
                case PartitionTroubleStatusLiteEnum.Unknown:
                    stateInfo.Value = PartitionTroubleStatusLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionTroubleStatusLiteEnum), PartitionTroubleStatusLiteEnum.Unknown.ToString());
                    break;
            }
            return stateInfo;
        }

        /// <summary>
        /// Returns the level for a partition's zone-bypass status; NoZonesBypassed gives OK and
        /// ZonesBypassed gives Offline.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this PartitionZoneBypassStatusLiteEnum partitionZoneBypassStatus)
        {
            StateInfo healthInfo = partitionZoneBypassStatus.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for whether any zone in a partition is bypassed.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this PartitionZoneBypassStatusLiteEnum partitionZoneBypassStatus)
        {
            StateInfo stateInfo = new StateInfo();
            switch (partitionZoneBypassStatus)
            {
                // NoZonesBypassed is the healthy case, OK with the green key.
                case PartitionZoneBypassStatusLiteEnum.NoZonesBypassed:
                    stateInfo.Value = PartitionZoneBypassStatusLiteEnum.NoZonesBypassed;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionZoneBypassStatusLiteEnum), PartitionZoneBypassStatusLiteEnum.NoZonesBypassed.ToString());
                    break;
                // A partition with bypassed zones is shown as Offline and red, matching the
                // per-zone Bypassed mapping further below.
                case PartitionZoneBypassStatusLiteEnum.ZonesBypassed:
                    stateInfo.Value = PartitionZoneBypassStatusLiteEnum.ZonesBypassed;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionZoneBypassStatusLiteEnum), PartitionZoneBypassStatusLiteEnum.ZonesBypassed.ToString());
                    break;
                // Unknown gives Undetermined and gray.
                case PartitionZoneBypassStatusLiteEnum.Unknown:
                    stateInfo.Value = PartitionZoneBypassStatusLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionZoneBypassStatusLiteEnum), PartitionZoneBypassStatusLiteEnum.Unknown.ToString());
                    break;
            }
            return stateInfo;
        }

        /// <summary>
        /// Returns the level for a partition alarm state; Normal gives OK, Alarm gives Offline,
        /// Unknown gives Undetermined.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this PartitionAlarmStateLiteEnum partitionAlarmState)
        {
            StateInfo healthInfo = partitionAlarmState.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for a partition alarm state with three cases.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this PartitionAlarmStateLiteEnum partitionAlarmState)
        {
            StateInfo stateInfo = new StateInfo();
            switch (partitionAlarmState)
            {
                // Normal is the healthy case, OK with the green key.
                case PartitionAlarmStateLiteEnum.Normal:
                    stateInfo.Value = PartitionAlarmStateLiteEnum.Normal;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionAlarmStateLiteEnum), PartitionAlarmStateLiteEnum.Normal.ToString());
                    break;
                // Alarm maps to Offline and red; the same Offline level is used for alarms and for
                // troubles throughout this class.
                case PartitionAlarmStateLiteEnum.Alarm:
                    stateInfo.Value = PartitionAlarmStateLiteEnum.Alarm;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionAlarmStateLiteEnum), PartitionAlarmStateLiteEnum.Alarm.ToString());
                    break;
                // Unknown gives Undetermined and gray.
                case PartitionAlarmStateLiteEnum.Unknown:
                    stateInfo.Value = PartitionAlarmStateLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(PartitionAlarmStateLiteEnum), PartitionAlarmStateLiteEnum.Unknown.ToString());
                    break;
            }
            return stateInfo;
        }

        /// <summary>
        /// Returns the level for a single zone's bypass status; NotBypassed gives OK, Bypassed
        /// gives Offline.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this ZoneBypassStatusLiteEnum zonesBypassStatus)
        {
            StateInfo healthInfo = zonesBypassStatus.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for a zone bypass status; it mirrors the partition-level bypass
        /// mapping but uses ZoneBypassStatusLiteEnum for Value and translation.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this ZoneBypassStatusLiteEnum zonesBypassStatus)
        {
            StateInfo stateInfo = new StateInfo();
            switch (zonesBypassStatus)
            {
                // NotBypassed is OK with the green key.
                case ZoneBypassStatusLiteEnum.NotBypassed:
                    stateInfo.Value = ZoneBypassStatusLiteEnum.NotBypassed;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneBypassStatusLiteEnum), ZoneBypassStatusLiteEnum.NotBypassed.ToString());
                    break;
                // Bypassed maps to Offline and red, so a bypassed zone is shown at the same level
                // as a faulted one.
                case ZoneBypassStatusLiteEnum.Bypassed:
                    stateInfo.Value = ZoneBypassStatusLiteEnum.Bypassed;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneBypassStatusLiteEnum), ZoneBypassStatusLiteEnum.Bypassed.ToString());
                    break;
                // Unknown gives Undetermined and gray.
                case ZoneBypassStatusLiteEnum.Unknown:
                    stateInfo.Value = ZoneBypassStatusLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneBypassStatusLiteEnum), ZoneBypassStatusLiteEnum.Unknown.ToString());
                    break;
            }
            return stateInfo;
        }

        /// <summary>
        /// Returns the level for a zone fault status; NoFault gives OK, Fault gives Offline.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this ZoneFaultStatusLiteEnum faultStatus)
        {
            StateInfo healthInfo = faultStatus.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for a zone fault status with one case per level.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this ZoneFaultStatusLiteEnum faultStatus)
        {
            StateInfo stateInfo = new StateInfo();
            switch (faultStatus)
            {
                // NoFault is OK with the green key.
                case ZoneFaultStatusLiteEnum.NoFault:
                    stateInfo.Value = ZoneFaultStatusLiteEnum.NoFault;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneFaultStatusLiteEnum), ZoneFaultStatusLiteEnum.NoFault.ToString());
                    break;
                // Fault is Offline with the red key.
                case ZoneFaultStatusLiteEnum.Fault:
                    stateInfo.Value = ZoneFaultStatusLiteEnum.Fault;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneFaultStatusLiteEnum), ZoneFaultStatusLiteEnum.Fault.ToString());
                    break;
                // Unknown gives Undetermined and gray.
                case ZoneFaultStatusLiteEnum.Unknown:
                    stateInfo.Value = ZoneFaultStatusLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneFaultStatusLiteEnum), ZoneFaultStatusLiteEnum.Unknown.ToString());
                    break;
            }
            return stateInfo;
        }

        /// <summary>
        /// Returns the level for a zone tamper status; NotInTamper gives OK, Tamper gives Offline.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this ZoneTamperStatusLiteEnum tamperStatus)
        {
            StateInfo healthInfo = tamperStatus.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for a zone tamper status with three cases.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this ZoneTamperStatusLiteEnum tamperStatus)
        {
            StateInfo stateInfo = new StateInfo();
            switch (tamperStatus)
            {
                // NotInTamper is OK with the green key.
                case ZoneTamperStatusLiteEnum.NotInTamper:
                    stateInfo.Value = ZoneTamperStatusLiteEnum.NotInTamper;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneTamperStatusLiteEnum), ZoneTamperStatusLiteEnum.NotInTamper.ToString());
                    break;
                // Tamper is Offline with the red key, the same level given to device and module
                // tamper in the trouble enums.
                case ZoneTamperStatusLiteEnum.Tamper:
                    stateInfo.Value = ZoneTamperStatusLiteEnum.Tamper;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneTamperStatusLiteEnum), ZoneTamperStatusLiteEnum.Tamper.ToString());
                    break;
                // Unknown gives Undetermined and gray.
                case ZoneTamperStatusLiteEnum.Unknown:
                    stateInfo.Value = ZoneTamperStatusLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneTamperStatusLiteEnum), ZoneTamperStatusLiteEnum.Unknown.ToString());
                    break;
            }
            return stateInfo;
        }

        /// <summary>
        /// Returns the level for a zone alarm status; Alarm gives Offline, AlarmRestore gives OK,
        /// Unknown gives Undetermined.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this ZoneAlarmStatusLiteEnum zoneInAlarmStatus)
        {
            StateInfo healthInfo = zoneInAlarmStatus.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for a zone alarm status; the level reflects only the latest status,
        /// so a restore after an alarm reads as healthy.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this ZoneAlarmStatusLiteEnum zoneInAlarmStatus)
        {
            StateInfo stateInfo = new StateInfo();
            switch (zoneInAlarmStatus)
            {
                // Alarm maps to Offline and red.
                case ZoneAlarmStatusLiteEnum.Alarm:
                    stateInfo.Value = ZoneAlarmStatusLiteEnum.Alarm;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneAlarmStatusLiteEnum), ZoneAlarmStatusLiteEnum.Alarm.ToString());
                    break;
                // AlarmRestore maps to OK and green, so once a zone reports a restore its level
                // returns to healthy.
                case ZoneAlarmStatusLiteEnum.AlarmRestore:
                    stateInfo.Value = ZoneAlarmStatusLiteEnum.AlarmRestore;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneAlarmStatusLiteEnum), ZoneAlarmStatusLiteEnum.AlarmRestore.ToString());
                    break;
                // Unknown gives Undetermined and gray.
                case ZoneAlarmStatusLiteEnum.Unknown:
                    stateInfo.Value = ZoneAlarmStatusLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneAlarmStatusLiteEnum), ZoneAlarmStatusLiteEnum.Unknown.ToString());
                    break;
            }
            return stateInfo;
        }

        /// <summary>
        /// Returns the level for a zone open/close status; Close gives OK, Open gives Offline.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this ZoneOpenCloseStatusLiteEnum zoneOpenCloseStatus)
        {
            StateInfo healthInfo = zoneOpenCloseStatus.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for whether a zone is open or closed.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this ZoneOpenCloseStatusLiteEnum zoneOpenCloseStatus)
        {
            StateInfo stateInfo = new StateInfo();
            switch (zoneOpenCloseStatus)
            {
                // Close is the healthy case, OK with the green key.
                case ZoneOpenCloseStatusLiteEnum.Close:
                    stateInfo.Value = ZoneOpenCloseStatusLiteEnum.Close;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneOpenCloseStatusLiteEnum), ZoneOpenCloseStatusLiteEnum.Close.ToString());
                    break;
                // An open zone is shown as Offline and red, the same level as a zone fault, even
                // though an open zone is not flagged as a trouble.
                case ZoneOpenCloseStatusLiteEnum.Open:
                    stateInfo.Value = ZoneOpenCloseStatusLiteEnum.Open;
                    stateInfo.HealthState = Core.Misc.HealthStates.Offline;
                    stateInfo.ResourceImageKey = "Health_Red";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneOpenCloseStatusLiteEnum), ZoneOpenCloseStatusLiteEnum.Open.ToString());
                    break;
                // Unknown gives Undetermined and gray.
                case ZoneOpenCloseStatusLiteEnum.Unknown:
                    stateInfo.Value = ZoneOpenCloseStatusLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(ZoneOpenCloseStatusLiteEnum), ZoneOpenCloseStatusLiteEnum.Unknown.ToString());
                    break;
            }
            return stateInfo;
        }

        /// <summary>
        /// Returns the level for an output's active status; both Active and Inactive give OK, only
        /// Unknown gives Undetermined.
        /// </summary>
        public static Core.Misc.HealthStates GetHealthStatus(this OutputActiveStatusLiteEnum outputActiveStatus)
        {
            StateInfo healthInfo = outputActiveStatus.GetHealthStateInfo();
            if (healthInfo == null) return Core.Misc.HealthStates.Undetermined;
            else return healthInfo.HealthState;
        }

        /// <summary>
        /// Builds the StateInfo for an output's active status; whether an output is active or
        /// inactive is not treated as a health problem.
        /// </summary>
        public static StateInfo GetHealthStateInfo(this OutputActiveStatusLiteEnum outputActiveStatus)
        {
            StateInfo stateInfo = new StateInfo();
            switch (outputActiveStatus)
            {
                // Inactive is OK with the green key.
                case OutputActiveStatusLiteEnum.Inactive:
                    stateInfo.Value = OutputActiveStatusLiteEnum.Inactive;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(OutputActiveStatusLiteEnum), OutputActiveStatusLiteEnum.Inactive.ToString());
                    break;
                // Active is also OK and green, so the two states share a level and image key and
                // differ only in Value and DisplayName.
                case OutputActiveStatusLiteEnum.Active:
                    stateInfo.Value = OutputActiveStatusLiteEnum.Active;
                    stateInfo.HealthState = Core.Misc.HealthStates.OK;
                    stateInfo.ResourceImageKey = "Health_Green";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(OutputActiveStatusLiteEnum), OutputActiveStatusLiteEnum.Active.ToString());
                    break;
                // Unknown gives Undetermined and gray, the only non-OK result for outputs.
                case OutputActiveStatusLiteEnum.Unknown:
                    stateInfo.Value = OutputActiveStatusLiteEnum.Unknown;
                    stateInfo.HealthState = Core.Misc.HealthStates.Undetermined;
                    stateInfo.ResourceImageKey = "Health_Gray";
                    stateInfo.DisplayName = ManagedResources.GetTranslatedEnumValue(typeof(OutputActiveStatusLiteEnum), OutputActiveStatusLiteEnum.Unknown.ToString());
                    break;
            }
            // For example Active returns Value Active, HealthState OK, key Health_Green and the
            // text for "Active", and GetHealthStatus reduces that to OK.
            return stateInfo;
        }
     
        #endregion
    }
}
