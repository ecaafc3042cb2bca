namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    using System;
    using System.Globalization;

    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;

    using BRAVEBEX.Enterprise.Common.BaseServerComponent;

    /// <summary>
    /// This class reperesents a TimeSpec objects.
    /// Time Spec is owned by T&A Modules, it is basically a type 
    /// of DSO which does not have a parent-child relationship between
    /// another DSO.
    /// </summary>
    public class TimeSpecObject
    {
        /// <summary>
        /// Initializes the Schedule Object
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // PageSize int.MaxValue on page 1 loads every TimeSpec in one page. KeepLive keeps
                // the cache entry live until UnInitialize unloads it.
                BaseServerComponent.LoadCache(new CacheFilter { TypeFullName = typeof(TimeSpec).FullName, PageNumber = 1, PageSize = int.MaxValue, KeepLive = true });
            }
            catch (Exception exp)
            {
                // Failures are logged and swallowed, so startup goes on with an empty or partial
                // schedule cache.
                string information = string.Format(
                    CultureInfo.InvariantCulture, 
                    "Exception: TimeSpecObject.Initialize().  Exception Details: {0}", 
                    exp.Message);

                GalaxyServerHelper.WriteErrorLog(information);
                GalaxyServerHelper.WriteTraceLog(information);
            }
        }

        /// <summary>
        /// UnInitializes the Schedule Objects
        /// </summary>
        public static void UnInitialize()
        {
            BaseServerComponent.UnLoadCache(typeof(TimeSpec));
        }

        /// <summary>
        /// Finds Schedule Objects
        /// </summary>
        /// <returns>Array of Schedule Objects</returns>
        public static CoreDSO[] FindScheduleObjectsInCache()
        {
            try
            {
                // Any exception here, and an empty result, both come back as null. Callers cannot
                // tell an error from "no schedules".
                CoreDSO[] scheduleObjects = BaseServerComponent.GetObjectFromCacheByType(typeof(TimeSpec));

                if (scheduleObjects != null && scheduleObjects.Length > 0)
                {
                    return scheduleObjects;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Finds a Schedule Object with specified ID
        /// </summary>
        /// <param name="scheduleId">Schedule ID</param>
        /// <returns>Schedule object</returns>
        public static TimeSpec FindScheduleObject(int scheduleId)
        {
            string[] propertyNamesInCacheKey = new string[1];
            object[] propertyValuesInCacheKey = new object[1];
            try
            {
                propertyNamesInCacheKey[0] = "ObjectID";
                propertyValuesInCacheKey[0] = scheduleId;
                // The lookup is by the single key property ObjectID. When several objects match,
                // only the first is used.
                CoreDSO[] retrievedValue = BaseServerComponent.GetObjectFromCache(typeof(TimeSpec), propertyNamesInCacheKey, propertyValuesInCacheKey);
                if (retrievedValue != null && retrievedValue.Length > 0)
                {
                    CoreDSO schedule = retrievedValue[0];
                    // Returns null when the cached object does not convert to a TimeSpec.
                    return schedule.ToDataServiceObject() as TimeSpec;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }
    }
}
