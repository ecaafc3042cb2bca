/*
 * Collects the string keys that name each kind of panel message in one static class, so callers
 * use a constant instead of repeating literal text. Every value is exactly the text of its
 * constant's name. Renaming a constant therefore leaves its stored key unchanged, while editing a
 * value changes the key that every user of that constant sends or matches.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent
{
    /// <summary>
    /// These are public const fields, so their values are copied into each referencing assembly
    /// when it is built. A changed value only reaches that code after it is rebuilt.
    /// </summary>
    public static class MessageConstants
    {
        public const string OpenSessionMessage = "OpenSessionMessage";
        public const string PollMessage = "PollMessage";
        public const string ArmDisarmNotificationMessage = "ArmDisarmNotificationMessage";
        public const string ExitDelayNotificationMessage = "ExitDelayNotificationMessage";
        public const string EntryDelayNotificationMessage = "EntryDelayNotificationMessage";
        public const string PartitionReadyCommandMessage = "PartitionReadyCommandMessage";
        /// <summary>
        /// Unlike most entries here, this name and its value have no Message suffix, so code must
        /// use exactly this text to match it.
        /// </summary>
        public const string ExitDelayInProgress = "ExitDelayInProgress";
        public const string GlobalStatusResponseMessage = "GlobalStatusResponseMessage";
        public const string CommandResponseMessage = "CommandResponseMessage";
        public const string CommandErrorMessage = "CommandErrorMessage";
        public const string SystemCapabilitiesMessage = "SystemCapabilitiesMessage";
        public const string LifeStyleZoneStatusNotificationMessage = "LifeStyleZoneStatusNotificationMessage";
        public const string TimeDateBroadcastNotificationMessage = "TimeDateBroadcastNotificationMessage";
        public const string TemperatureBroadcastNotificationMessage = "TemperatureBroadcastNotificationMessage";
        public const string CommandOutputActivationNotificationMessage = "CommandOutputActivationNotificationMessage";
        public const string ChimeBroadcastNotificationMessage = "ChimeBroadcastNotificationMessage";
        public const string ArmingPreAlertNotificationMessage = "ArmingPreAlertNotificationMessage";
        public const string ZoneStatusResponseMessage = "ZoneStatusResponseMessage";
        public const string SystemTroubleStatusResponseMessage = "SystemTroubleStatusResponseMessage";
        /// <summary>
        /// This and StartDownload below are two different strings. A key stored under one will not
        /// be found by a lookup that uses the other.
        /// </summary>
        public const string StartDownloadMessage = "StartDownloadMessage";
        /// <summary>
        /// Like ExitDelayInProgress, this key has no Message suffix.
        /// </summary>
        public const string PanelProgrammingLeadInOut = "PanelProgrammingLeadInOut";
        public const string StartDownload = "StartDownload";
        public const string SingleZoneBypassStatusMessage = "SingleZoneBypassStatusMessage";
        public const string SectionReadResponseMessage = "SectionReadResponseMessage";
        public const string BypassZonesReadResponseMessage = "BypassZonesReadResponseMessage";
        public const string LateToOpenTimeReadResponseMessage = "LateToOpenTimeReadResponseMessage";
        public const string LateToOpenControlReadResponseMessage = "LateToOpenControlReadResponseMessage";
        public const string TimeDateReadResponseMessage = "TimeDateReadResponseMessage";
        public const string CancelDownloadMessage = "CancelDownloadMessage";
        /// <summary>
        /// This value and the one on the next line differ only by the word Attributes, so picking
        /// the wrong constant would quietly give the other key.
        /// </summary>
        public const string UserReadAccessCodesAttributesMessage = "UserReadAccessCodesAttributesMessage";
        public const string UserReadAccessCodesMessage = "UserReadAccessCodesMessage";
        public const string CommandOutputActivationMessage = "CommandOutputActivationMessage";
        
    }
}
