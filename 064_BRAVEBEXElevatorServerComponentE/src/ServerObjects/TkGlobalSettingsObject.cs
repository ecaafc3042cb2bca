/*
 * Loads the non-template LORMETROGlobalSettings objects into the base server component's cache and
 * reads the first cached one back as the current setting. Initialize has to run before
 * FindCurrentGlobalSetting can find anything, and UnInitialize drops the cache by type.
 */
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using System;
using System.Diagnostics;
using BRAVEBEX.Enterprise.Common.IxteRex.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Linq;
using System.Globalization;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects
{
    /// <summary>
    /// Caches the non-template LORMETRO global settings and reads back the current one.
    /// </summary>
    public class TkGlobalSettingsObject
    {
        /// <summary>
        /// This method is to initialize the LORMETRO global settings.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                CacheFilter cf = new CacheFilter();
                cf.TypeFullName = typeof(LORMETROGlobalSettings).FullName;
                // The single Arguments entry, false, supplies the value for the placeholder, so
                // only non-template rows are cached. The page size of int.MaxValue loads them all
                // in one page.
                cf.WhereClause = "Template=?";
                cf.Arguments = new object[] { false };
                cf.PageNumber = 1;
                cf.PageSize = int.MaxValue;
                cf.KeepLive = true;
                BaseServerComponent.LoadCache(cf);
            }
            catch (Exception exception)
            {
                // Errors are logged and traced but not rethrown, so Initialize returns normally
                // even when loading fails.
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: TkGlobalSettingsObject.Initialize().  Exception Details: {0}", exception.Message);
                ElleTia._errorHandler.WriteLogEntry(exceptionMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, exceptionMessage);
            }
        }

        /// <summary>
        /// This method is to uninitialize the LORMETRO gloabal setitngs.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(LORMETROGlobalSettings));
            }
            catch (Exception exception)
            {
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: TkGlobalSettingsObject.UnInitialize().  Exception Details: {0}", exception.Message);
                ElleTia._errorHandler.WriteLogEntry(exceptionMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, exceptionMessage);
            }
        }

        /// <summary>
        /// This method find the current LORMETRO global setting
        /// </summary>
        /// <returns>The LORMETRO Global Setting Object</returns>
        public static LORMETROGlobalSettings FindCurrentGlobalSetting()
        {
            try
            {
                // FirstOrDefault picks whichever settings object the cache returns first. If the
                // cache returns a null array, FirstOrDefault throws ArgumentNullException, and the
                // catch below turns that into a logged null. An object that is not
                // LORMETROGlobalSettings becomes null through the as cast.
                return BaseServerComponent.GetObjectFromCacheByType(typeof(LORMETROGlobalSettings)).FirstOrDefault().ToDataServiceObject() as LORMETROGlobalSettings;
            }
            catch (Exception exception)
            {
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: TkGlobalSettingsObject.FindCurrentGlobalSetting().  Exception Details: {0}", exception.Message);
                ElleTia._errorHandler.WriteLogEntry(exceptionMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, exceptionMessage);
                // Null is also the result on failure, so a null return does not by itself mean
                // that no settings exist.
                return null;
            }
        }
    }
}
