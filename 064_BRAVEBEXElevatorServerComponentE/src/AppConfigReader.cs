/*
 * Loads the component's tuning values from the application's appSettings once, in a static
 * constructor that runs before any member is first used. Each public static field first gets a
 * hard-coded default, and is then overwritten by its setting when that setting parses to the
 * field's type. A missing or malformed setting leaves the default in place, and an empty one is
 * skipped. Every key goes through ReadAppSetting. IgnoreTransactionsInterval is derived last from
 * OldTransactions, so it reflects the configured value.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Configuration;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    /// <summary>
    /// Provides users with AppConfig key values for the purpose of tuning the performance
    /// of this component.
    /// </summary>
    public static class AppConfigReader
    {
        /// <summary>
        /// Port fields default to 8038 through 8041. Any string that parses as Int32 replaces the
        /// default as given.
        /// </summary>
        public static int SSHeartBeatBroadcastUDPPort;
        public static int ESHeartBeatUnicastUDPPort;
        public static int IncomingMessagesUDPPort;
        public static int OutgoingMessagesUDPPort;
        public static int ESHeartbeatIntervalinMiliseconds;
        public static int ESHeartbeatTimeoutinMiliseconds;
        public static double DispatchEventReceiptTimeoutinMiliseconds;
        /// <summary>
        /// The ushort fields accept only 0 to 65535 from config. A negative or larger value fails
        /// UInt16.TryParse, and the field's default is restored.
        /// </summary>
        public static ushort ThreadPoolThreadMaxCount;
        public static int MaxConcurrencyLevel;
        public static ushort UsePerformanceCounters;
        public static ushort OldTransactions;
        /// <summary>
        /// This field is not read from config; it is built from OldTransactions at the end of the
        /// constructor.
        /// </summary>
        public static TimeSpan IgnoreTransactionsInterval;
        public static ushort RetryTimeOutMilliseconds;
        public static ushort NumberOfRetries;
        public static int RetryExecutionConcurrency;
        public static int RetryCapacity;
        public static ushort WalkTimeInSeconds;


        /// <summary>
        /// The runtime runs this once, before the first access to any member of the class, so the
        /// fields are populated by the time callers read them.
        /// </summary>
        static AppConfigReader()
        {
            ///declare the port numbers to be used in case the app.config setting does not exist
            SSHeartBeatBroadcastUDPPort = 8038;
            ESHeartBeatUnicastUDPPort = 8039;
            IncomingMessagesUDPPort = 8040;
            OutgoingMessagesUDPPort = 8041;

            ESHeartbeatIntervalinMiliseconds = 1000;//1 second.
            ESHeartbeatTimeoutinMiliseconds = 3000;// 3 seconds
            DispatchEventReceiptTimeoutinMiliseconds = 5000; //5 seconds.
            ThreadPoolThreadMaxCount = 10;
            MaxConcurrencyLevel = 100;
            UsePerformanceCounters = 0;
            OldTransactions = 5;//5 seconds
            RetryTimeOutMilliseconds = 5000; //5 seconds
            NumberOfRetries = 3;
            RetryExecutionConcurrency = 1000;
            RetryCapacity = 1000;
            WalkTimeInSeconds = 5;


            // One buffer is reused for every key. Each block overwrites it before testing it.
            string value = string.Empty;

            try
            {
                // A missing key returns null, which is not string.Empty, so TryParse runs. It
                // fails, sets the field to 0 through its out parameter, and the next line puts
                // 8038 back. An empty value short-circuits the test and keeps the default.
                value = ReadAppSetting("SSHeartBeatBroadcastUDPPort");
                // For example, "9000" parses and stays, while "abc" fails and the field reverts to
                // 8038.
                if (value != string.Empty && Int32.TryParse(value, out SSHeartBeatBroadcastUDPPort) == false)
                    SSHeartBeatBroadcastUDPPort = 8038;
            }
            catch
            {
                // Any exception is swallowed and the field keeps what it held, normally its
                // default.
                ;
            }

            try
            {
                value = ReadAppSetting("ESHeartBeatUnicastUDPPort");
                if (value != string.Empty && Int32.TryParse(value, out ESHeartBeatUnicastUDPPort) == false)
                    ESHeartBeatUnicastUDPPort = 8039;
            }
            catch
            {
                ;
            }

            try
            {
                value = ReadAppSetting("IncomingMessagesUDPPort");
                if (value != string.Empty && Int32.TryParse(value, out IncomingMessagesUDPPort) == false)
                    IncomingMessagesUDPPort = 8040;
            }
            catch
            {
                ;
            }

            try
            {
                value = ReadAppSetting("OutgoingMessagesUDPPort");
                if (value != string.Empty && Int32.TryParse(value, out OutgoingMessagesUDPPort) == false)
                    OutgoingMessagesUDPPort = 8041;
            }
            catch
            {
                ;
            }

            try
            {
                value = ReadAppSetting("WalkTimeInSeconds");
                // For example, "70000" is outside the ushort range, so TryParse fails and
                // WalkTimeInSeconds returns to 5.
                if (value != string.Empty && UInt16.TryParse(value, out WalkTimeInSeconds) == false)
                    WalkTimeInSeconds = 5;
            }
            catch (Exception ex)
            {
                // Failures here are written to trace output only when ElleTia.TRACEVERBOSE is
                // true. Every other block swallows its exception without tracing.
                string _Message = string.Format(CultureInfo.InvariantCulture, "Exception:  AppConfigReader.WalkTimeInSeconds().  Exception Details: {0}", ex.Message);
                // The message is written to trace output only when ElleTia.TRACEVERBOSE is true.
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, _Message);
            }
            
            try
            {
                value = ReadAppSetting("ESHeartbeatIntervalinMiliseconds");
                // TryParse runs before the fallback, so a failed parse briefly leaves the field at
                // 0 until the next line restores 1000.
                if (value != string.Empty && Int32.TryParse(value, out ESHeartbeatIntervalinMiliseconds) == false)
                    ESHeartbeatIntervalinMiliseconds = 1000;
            }
            catch
            {
                ;
            }

            try
            {
                value = ReadAppSetting("ESHeartbeatTimeoutinMiliseconds");
                if (value != string.Empty && Int32.TryParse(value, out ESHeartbeatTimeoutinMiliseconds) == false)
                    ESHeartbeatTimeoutinMiliseconds = 3000;
            }
            catch
            {
                ;
            }
            
            try
            {
                value = ReadAppSetting("NumberOfRetries");
                if (value != string.Empty && UInt16.TryParse(value, out NumberOfRetries) == false)
                    NumberOfRetries = 3;
            }
            catch
            {
                ;
            }

            try
            {
                value = ReadAppSetting("RetryTimeOutMilliseconds");
                // Because this field is a ushort, it tops out at 65535 ms. "70000" reverts to
                // 5000.
                if (value != string.Empty && UInt16.TryParse(value, out RetryTimeOutMilliseconds) == false)
                    RetryTimeOutMilliseconds = 5000;
            }
            catch
            {
                ;
            }

            try
            {
                value = ReadAppSetting("RetryExecutionConcurrency");
                if (value != string.Empty && Int32.TryParse(value, out RetryExecutionConcurrency) == false)
                    RetryExecutionConcurrency = 1000;
            }
            catch
            {
                ;
            }

            try
            {
                value = ReadAppSetting("RetryCapacity");
                if (value != string.Empty && Int32.TryParse(value, out RetryCapacity) == false)
                    RetryCapacity = 1000;
            }
            catch
            {
                ;
            }

            try
            {
                value = ReadAppSetting("DispatchEventReceiptTimeoutinMiliseconds");
                // Double.TryParse uses the current culture here, so the accepted decimal separator
                // follows the machine's culture settings.
                if (value != string.Empty && Double.TryParse(value, out DispatchEventReceiptTimeoutinMiliseconds) == false)
                    DispatchEventReceiptTimeoutinMiliseconds = 5000;
            }
            catch
            {
                ;
            }

            try
            {
                value = ReadAppSetting("ThreadPoolThreadMaxCount");
                if (value != string.Empty && UInt16.TryParse(value, out ThreadPoolThreadMaxCount) == false)
                    ThreadPoolThreadMaxCount = 10;
            }
            catch
            {
                ;
            }

            try
            {
                value = ReadAppSetting("MaxConcurrencyLevel");
                if (value != string.Empty && Int32.TryParse(value, out MaxConcurrencyLevel) == false)
                    MaxConcurrencyLevel = 100;
            }
            catch
            {
                ;
            }

            try
            {
                value = ReadAppSetting("UsePerformanceCounters");
                // This field is a number, not a bool. Any UInt16 string is kept as given, and the
                // default is 0.
                if (value != string.Empty && UInt16.TryParse(value, out UsePerformanceCounters) == false)
                    UsePerformanceCounters = 0;
            }
            catch
            {
                ;
            }

            try
            {
                // The key name differs from the field: the setting is read as
                // OldTransactionsInSeconds and stored in OldTransactions.
                value = ReadAppSetting("OldTransactionsInSeconds");
                if (value != string.Empty && UInt16.TryParse(value, out OldTransactions) == false)
                    OldTransactions = 5;
            }
            catch (Exception ex)
            {
                // Like the WalkTimeInSeconds block, this block traces its exception instead of
                // swallowing it silently.
                string _Message = string.Format(CultureInfo.InvariantCulture, "Exception:  AppConfigReader.OldTransactionsInSeconds().  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, _Message);
            }

            // This line must follow the OldTransactions block so the configured value is used. For
            // example, 5 gives a 5-second span, and 90 gives 1 minute 30 seconds, since TimeSpan
            // normalises the seconds.
            IgnoreTransactionsInterval = new TimeSpan(0, 0, OldTransactions);

        }

        /// <summary>
        /// Returns the raw appSettings string for Key, or null when the key is absent. If reading
        /// configuration throws, for example on a malformed config file, the exception is swallowed
        /// and string.Empty is returned, which the constructor treats as keeping the default.
        /// </summary>
        public static string ReadAppSetting(string Key)
        {
            string result = string.Empty;

            try
            {
                result = ConfigurationManager.AppSettings[Key];
            }
            catch { }

            return result;
        }

    }

}
