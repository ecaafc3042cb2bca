using System.Diagnostics;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    using System;
    using System.Configuration;
    using System.Globalization;

    /// <summary>
    /// This class is used to add the value to AppSetting key of Configuration File. 
    /// This parameters are required for Connection and for Intrusion journal.
    /// AppSetting Key values are fetched at the time of Galaxy server component intialization.
    /// </summary>
    public static class AppConfigReader
    {
        #region Static Fields

        /// <summary>
        /// For Connection - Polling interval for status.
        /// In minutes.
        /// </summary>
        public static int StatusPollInterval;

        /// <summary>
        /// For Connection - Polling interval for system status.
        /// In seconds.
        /// </summary>
        public static int SystemStatusPollInterval;

        /// <summary>
        /// For Connection - Retry Count for Command.
        /// </summary>
        public static int RetryCount;

        /// <summary>
        /// For Connection - Command Interval for Message
        /// </summary>
        public static int CommandInterval;

        /// <summary>
        /// For Connection - Connection Timeout for Connection in Minutes.
        /// </summary>
        public static int ConnectionTimeOut;

        /// <summary>
        /// For Intrusion Journal - These parameters are used to decide whether Tamper message should generate and Panel not 
        /// working message should genarate.
        /// </summary>
        public static bool AllowTamperMessages;

        /// <summary>
        /// Declartion of offline threshold
        /// </summary>
        public static int OfflineThreshold;

        /// <summary>
        /// Delcartion for Response timeout
        /// </summary>
        public static int RetryTimeOut;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes static members of the <see cref="AppConfigReader"/> class. 
        /// Static Constructor to set the values for app Setting Keys.
        /// This values are fetched from the config file of Galaxy server component.
        /// </summary>
        static AppConfigReader()
        {
            // These three keys are written into the exe config file if they are missing, before
            // any values are read. The write needs permission on the config file, and a failure is
            // only traced.
            CreateAppSetting("ConnectionTimeOut", "1");
            CreateAppSetting("AllowTamperMessages", "0");
            CreateAppSetting("OfflineThreshold", "2");
            string result = string.Empty;

            result = ReadAppSetting("StatusPollInterval");
            // An empty or non-numeric value falls back to the default. A missing key comes back as
            // null from AppSettings, which is not string.Empty, so TryParse fails and the default
            // is used.
            if (result == string.Empty || !int.TryParse(result, out StatusPollInterval))
            {
                StatusPollInterval = 1;
            }

            result = ReadAppSetting("RetryCount");
            if (result == string.Empty || !int.TryParse(result, out RetryCount))
            {
                RetryCount = 10;
            }

            result = ReadAppSetting("CommandInterval");
            if (result == string.Empty || !int.TryParse(result, out CommandInterval))
            {
                CommandInterval = 300;
            }

            result = ReadAppSetting("ConnectionTimeOut");
            if (result == string.Empty || !int.TryParse(result, out ConnectionTimeOut))
            {
                ConnectionTimeOut = 1;
            }

            result = ReadAppSetting("AllowTamperMessages");
            // Only the exact text "1" turns tamper messages on. Any other value, including "true",
            // leaves them off.
            if (result != string.Empty)
            {
                AllowTamperMessages = result == "1" ? true : false;
            }
            else
            {
                AllowTamperMessages = false;
            }

            result = ReadAppSetting("OfflineThreshold");
            if (result == string.Empty || !int.TryParse(result, out OfflineThreshold))
            {
                OfflineThreshold = 2;
            }

            result = ReadAppSetting("RetryTimeOut");
            if (result == string.Empty || !int.TryParse(result, out RetryTimeOut))
            {
                // The default is 10000, which matches the 10000 ms delay that RetryWatcher uses
                // directly.
                RetryTimeOut = 10000;
            }

            result = ReadAppSetting("SystemStatusPollInterval");
            if (result == string.Empty || !int.TryParse(result, out SystemStatusPollInterval))
            {
                SystemStatusPollInterval = 15;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Read config AppSetting key value.
        /// </summary>
        /// <param name="key">AppSetting key</param>
        /// <returns>AppSetting key value</returns>
        private static string ReadAppSetting(string key)
        {
            string value = string.Empty;

            try
            {
                var appSettings = ConfigurationManager.AppSettings;
                value = appSettings[key];
            }
            catch (Exception ex)
            {
                string information = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception:  AppConfigReader.ReadAppSetting().Exception Details: {0}",
                    ex.Message);
                // This dereferences the trace switch with no null check. If the switch is not set
                // yet, the catch handler itself throws, which breaks the type initializer.
                Trace.WriteLineIf(GalaxyServerComponent.GalaxyTraceSwitch.TraceVerbose, information);
            }

            return value;
        }

        /// <summary>
        /// Create a new config AppSetting key if not exist.
        /// </summary>
        /// <param name="key">AppSetting key name</param>
        /// <param name="value">AppSetting key value</param>
        private static void CreateAppSetting(string key, string value)
        {
            try
            {
                var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var keyValueConfigurationCollection = config.AppSettings.Settings;
                if (keyValueConfigurationCollection[key] == null)
                {
                    keyValueConfigurationCollection.Add(key, value);
                    config.Save(ConfigurationSaveMode.Modified);
                    // Refreshing the section lets the next ReadAppSetting see the value that was
                    // just saved, not the one cached at startup.
                    ConfigurationManager.RefreshSection(config.AppSettings.SectionInformation.Name);
                }
            }
            catch (Exception ex)
            {
                string information = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception:  AppConfigReader.CreateAppSetting().Exception Details: {0}",
                    ex.Message);
                Trace.WriteLineIf(GalaxyServerComponent.GalaxyTraceSwitch.TraceVerbose, information);
            }
        }

        #endregion
    }
}
