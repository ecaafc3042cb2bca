/*
 * Reads each setting from ConfigurationManager.AppSettings on every property access and converts
 * it there, so the values follow the config file once the section has been refreshed.
 */
using System;
using System.Configuration;

namespace BRAVEBEX.Enterprise.Elevator.Common
{
    /// <summary>
    /// Typed access to the values stored in the appSettings section.
    /// </summary>
    public sealed class AppSettings
    {
        public TimeSpan IgnoreTransactionsInterval
        {
            get
            {
                // The setting is whole seconds, at most 65535 (about 18 hours); "300" gives a
                // 5-minute span, and a missing key converts to 0.
                return new TimeSpan(0, 0, Convert.ToUInt16(ConfigurationManager.AppSettings["OldTransactionsInSeconds"]));
            }
        }

        public UInt16 UsePerformanceCounters
        {
            // Text outside 0 to 65535 throws OverflowException and non-numeric text throws
            // FormatException.
            get { return Convert.ToUInt16(ConfigurationManager.AppSettings["UsePerformanceCounters"]); }
        }

        public UInt16 RetryTimeOutMilliseconds
        {
            get { return Convert.ToUInt16(ConfigurationManager.AppSettings["RetryTimeOutMilliseconds"]); }
        }

        public UInt16 NumberOfRetries
        {
            get { return Convert.ToUInt16(ConfigurationManager.AppSettings["NumberOfRetries"]); }
        }

        public int EsHeartbeatIntervalinMiliseconds
        {
            get { return Convert.ToInt32(ConfigurationManager.AppSettings["ESHeartbeatIntervalinMiliseconds"]); }
        }
    }
}
