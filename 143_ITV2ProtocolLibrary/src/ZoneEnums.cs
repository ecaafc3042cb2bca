/*
 * Provides fixed string constants: names for each kind of zone status, and the three text values a
 * zone's bypass status can take. Nothing here computes anything; all values are compile-time
 * literals.
 */
namespace ITV2ProtocolLibrary
{
    #region Zone Status

    public static class ZoneStatus
    {
        /// <summary>
        /// Each constant's text differs from its member name: ZoneOpenClose holds
        /// "OpenCloseStatus", so match on the value.
        /// </summary>
        public const string ZoneOpenClose = "OpenCloseStatus";
        public const string ZoneTamper = "TamperStatus";
        public const string ZoneFault = "FaultStatus";
        public const string ZoneLowBattery = "LowBatteryStatus";
        public const string ZoneDelinquency = "DelinquencyStatus";
        public const string ZoneInAlarm = "AlarmStatus";
        public const string ZoneAlarmInMemory = "AlarmInMemoryStatus";
        public const string ZoneByPassed = "BypassStatus";
    }
    #endregion Zone Status

    #region Zone Bypass Status
    public static class ZoneBypassStatus
    {
        public const string Unbypassed = "Unbypassed";
        public const string Bypassed = "Bypassed";
        public const string Unknown = "Unknown";
    }
    #endregion Zone Bypass Status
}
