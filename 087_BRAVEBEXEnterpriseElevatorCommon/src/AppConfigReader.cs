/*
 * Reads the five appSettings values once, through AppSettings, into settable properties when
 * constructed, and writes a single key back to the running executable's config file. Values are
 * copied at construction, so an existing instance does not see later changes made by
 * WriteAppSettings and a new instance is needed to read them.
 */
using System;
using System.Configuration;

namespace BRAVEBEX.Enterprise.Elevator.Common
{
    /// <summary>
    /// Reads app config values as and when required.
    /// </summary>
    public class AppConfigReader
    {
        public UInt16 UsePerformanceCounters { get; set; }
        public TimeSpan IgnoreTransactionsInterval { get; set; }
        public UInt16 RetryTimeOutMilliseconds { get; set; }
        public UInt16 NumberOfRetries { get; set; }
        public int EsHeartbeatIntervalinMiliseconds { get; set; }

        public AppConfigReader()
        {
            try
            {
                // Each AppSettings getter reads and converts on access, so conversion errors such
                // as FormatException or OverflowException are not caught by the handler below and
                // reach the caller.
                AppSettings appSettings = new AppSettings();
                this.IgnoreTransactionsInterval = appSettings.IgnoreTransactionsInterval;
                this.UsePerformanceCounters = appSettings.UsePerformanceCounters;
                this.RetryTimeOutMilliseconds = appSettings.RetryTimeOutMilliseconds;
                this.NumberOfRetries = appSettings.NumberOfRetries;
                this.EsHeartbeatIntervalinMiliseconds = appSettings.EsHeartbeatIntervalinMiliseconds;
            }
            catch (ConfigurationErrorsException ex)
            {
                throw ex.InnerException;
            }
        }

        public void WriteAppSettings(string keyName, string value)
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                AppSettingsSection appSettingSection = config.AppSettings;
                // Settings.Add on a key that already exists appends the new value to the old one
                // with a comma rather than replacing it, so the key is removed first.
                appSettingSection.Settings.Remove(keyName);
                appSettingSection.Settings.Add(keyName, value);
                // Saves only the modified entries of the executable's configuration file.
                config.Save(ConfigurationSaveMode.Modified);
                // Without this refresh ConfigurationManager keeps serving its cached section, and
                // later AppSettings reads in this process would still return the old value.
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception e)
            {
                if (e.InnerException == null)
                    throw;
                throw e.InnerException;
            }
        }
    }
}
