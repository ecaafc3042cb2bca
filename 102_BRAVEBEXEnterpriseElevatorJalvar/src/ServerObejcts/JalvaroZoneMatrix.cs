/*
 * Loads every non-template clearance landing matrix record into the server cache, keeps it live,
 * and answers lookups from that cache by object ID, elevator ID, schedule index or clearance
 * index, or returns all records. Initialize must run first so the lookups have data and the
 * changed and created handlers are registered with the cache. When a record is created or edited,
 * the handlers look up its schedule through SchedulesObject and, where that schedule's active
 * state calls for it, rebuild zone access or remove access held by the previous clearance. Every
 * public method logs an ArgumentException to both the error and trace logs, then returns null or
 * simply returns, instead of throwing.
 */
using System;
using System.Globalization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.Utilities;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;


namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts
{
    /// <summary>
    /// class for implementing jalvaro clearance landing matrix object caching.
    /// If a change occures on the jalvaro clearance landing matrix object a callback will be
    /// fired.
    /// </summary>
    public static class JalvaroZoneMatrix
    {
        #region Members

        /// <summary>
        /// calback for changed objects
        /// </summary>
        private static EventHandler _customChangedCallback = ClearancelandingobjChanged;

        /// <summary>
        /// callback for created objects
        /// </summary>
        private static EventHandler _customCreatedCallback = ClearancelandingobjCreated;

        #endregion Members

        #region Public functions

        /// <summary>
        /// Loads the jalvaro cache with the clearance landing matrix objects
        /// </summary>
        public static void Initialize()
        {
            // An ArgumentException from building or loading the filter is only logged, so the
            // caller learns nothing of a failed load except through the logs.
            try
            {
                var loadCache = new CacheFilter();
                loadCache.TypeFullName =
                    typeof(JalvaroClearanceLandingMatrix).FullName;
                // The "?" placeholder binds positionally to Arguments[0], so only rows whose
                // Template column is false are cached and template records never reach the lookups
                // below.
                loadCache.WhereClause = "Template=?";
                loadCache.Arguments = new object[] {false};
                // Page 1 with a page size of int.MaxValue asks for every matching row in a single
                // page.
                loadCache.PageNumber = 1;
                loadCache.PageSize = int.MaxValue;
                // KeepLive is set together with the two callbacks, and those callbacks are how
                // this class learns about later edits and creations.
                loadCache.KeepLive = true;
                loadCache.customChangedCallback = _customChangedCallback;
                loadCache.customCreatedCallback = _customCreatedCallback;
                // The handlers passed in the filter only start receiving events once this load has
                // been made.
                BaseServerComponent.LoadCache(loadCache);
            }
            catch (ArgumentException ex)
            {
                var log =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "Exception: ClearanceLandingMatrix.Initialize().  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
            }
        }

        /// <summary>
        /// unloads the jalvaro  cache with the clr objects
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                // Unloads by type alone, which matches the single type that Initialize loads.
                BaseServerComponent.UnLoadCache(typeof(JalvaroClearanceLandingMatrix));
            }
            catch (ArgumentException ex)
            {
                var log = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "Exception: ClearanceLandingMatrix.UnInitialize().  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
            }
        }

        /// <summary>
        /// Finds the specified Jalvaro Elevator Landing Matrix object.
        /// </summary>
        /// <param name="objectID">object id of the jalvaro elevator landing matrix object to find</param>
        /// <returns>
        /// the specified Jalvaro Elevator Landing Matrix object.
        /// </returns>
        public static CoreDSO FindClearanceLandingMatrixObject(int objectID)
        {
            CoreDSO[] objectsArray = null;
            var paramNames = new string[1];
            var paramValues = new string[1];

            try
            {
                paramNames[0] = "ObjectID";
                // The ID goes in as an invariant-culture string, for example 1234 becomes "1234"
                // with no group separators. The other lookups pass the boxed int instead.
                paramValues[0] = objectID.ToString(System.Globalization.CultureInfo.InvariantCulture);
                objectsArray = BaseServerComponent.GetObjectFromCache(typeof(JalvaroClearanceLandingMatrix), paramNames, paramValues);
                // A null or empty cache result both end in null below, so callers only need a null
                // check.
                if ((objectsArray != null) && (objectsArray.Length != 0))
                {
                    // Only the first match is returned, because ObjectID is used as a
                    // single-record key.
                    return objectsArray[0];
                }
                // A miss returns null, the same as the exception path, so callers cannot tell the
                // two cases apart.
                return null;

            }
            catch (ArgumentException ex)
            {
                var log =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "Exception: ClearanceLandingMatrixObject.FindClearanceLandingMatrixObject().  Exception Details: {0}",
                        ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
                return null;
            }
        }

        /// <summary>
        /// Finds all Jalvaro Elevator Landing Matrix objects for the specified Jalvaro Elevator Object ID.
        /// </summary>
        /// <param name="esObjectID">JalvaroElevatorObject object ID</param>
        /// <returns>
        /// the complete list of Jalvaro Elevator Landing Matrix objects.
        /// </returns>
        public static CoreDSO[] FindAllClearanceLandingMatrixObjects(int esObjectID)
        {
            var pname = new string[1];
            object[] pvalue = new object[1];
            try
            {
                pname[0] = "ElevatorObjectID";
                pvalue[0] = esObjectID;
                // The cache result is returned without a null or empty check, so callers of this
                // lookup should handle both a null and an empty array.
                return BaseServerComponent.GetObjectFromCache(typeof(JalvaroClearanceLandingMatrix), pname, pvalue);
            }
            catch (ArgumentException ex)
            {
                var log =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "Exception: ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixObjects().  Exception Details: {0}",
                        ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
                return null;
            }
        }
        /// <summary>
        /// Returns the cached matrices whose ScheduleIndex equals the given value. An empty result
        /// is turned into null.
        /// </summary>
        public static CoreDSO[] FindAllCLMByScheduleID(int ScheduleID)
        {
            CoreDSO[] objectsArray = null;
            var paramNames = new string[1];
            var paramValues = new object[1];
            try
            {
                paramNames[0] = "ScheduleIndex";
                paramValues[0] = ScheduleID;

                objectsArray = BaseServerComponent.GetObjectFromCache(typeof(JalvaroClearanceLandingMatrix), paramNames, paramValues);
                if ((objectsArray != null) && (objectsArray.Length != 0))
                {
                    return objectsArray;
                }
                return null;

            }
            catch (ArgumentException ex)
            {
                var log =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "Exception: ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixObjects().  Exception Details: {0}",
                        ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
                return null;
            }
        }
        /// <summary>
        /// Returns the cached matrices whose ClearanceIndex equals the given value. As with the
        /// schedule lookup, an empty result becomes null.
        /// </summary>
        public static CoreDSO[] FindAllCLMByClearanceIndex(int ClearanceIndex)
        {
            CoreDSO[] objectsArray = null;
            var paramNames = new string[1];
            var paramValues = new object[1];
            try
            {
                paramNames[0] = "ClearanceIndex";
                paramValues[0] = ClearanceIndex;

                objectsArray = BaseServerComponent.GetObjectFromCache(typeof(JalvaroClearanceLandingMatrix), paramNames, paramValues);
                if ((objectsArray != null) && (objectsArray.Length != 0))
                {
                    return objectsArray;
                }
                return null;

            }
            catch (ArgumentException ex)
            {
                var log =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "Exception: ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixObjects().  Exception Details: {0}",
                        ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
                return null;
            }
        }
        /// <summary>
        /// Handles clearanceLandingMatrixObject changed event.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="eventArgs">event args</param>
        private static void ClearancelandingobjChanged(object sender, EventArgs eventArgs)
        {
            JalvaroClearanceLandingMatrix jalvaroClearanceObj = null;
            ObjectChangedEventArgs clearanceEarlierObjectChangedEventArguments;
            // The flag gathers the outcome of every changed property, so at most one zone access
            // rebuild happens per event.
            bool needRebuild = false;
            try
            {
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                // The as-cast yields null for argument types other than ObjectChangedEventArgs.
                // Property changes are then ignored because of the check further down.
                clearanceEarlierObjectChangedEventArguments = eventArgs as ObjectChangedEventArgs;
                // The sender must be a CoreDSO. The direct cast throws InvalidCastException
                // otherwise, and the catch below handles only DataServiceException.
                jalvaroClearanceObj = ((CoreDSO)sender).ToDataServiceObject() as JalvaroClearanceLandingMatrix;

                if (jalvaroClearanceObj == null)
                {
                    return;
                }

                // The schedule is looked up with the record's current (new) ScheduleIndex.
                var currentScheduleObject = SchedulesObject.FindScheduleObject(jalvaroClearanceObj.ScheduleIndex);
                ScheduleTimeZonePair earlierScheduleObject = null;
                object clearanceEarlierValue = null;

                // With no property details or no current schedule, the handler neither removes nor
                // rebuilds access.
                if (clearanceEarlierObjectChangedEventArguments != null && currentScheduleObject != null)
                {
                    foreach (PropertyChangedEventArgs evnt in clearanceEarlierObjectChangedEventArguments.ChangedProperties)
                    {
                        switch (evnt.Property)
                        {
                            case "ScheduleIndex":
                                if (evnt.NewValue == evnt.OldValue) continue;
                                // With no previous schedule to compare against, a rebuild is
                                // forced.
                                if (evnt.OldValue == null)
                                {
                                    needRebuild = true;
                                    continue;
                                }
                                earlierScheduleObject = SchedulesObject.FindScheduleObject(Convert.ToInt32(evnt.OldValue));
                                if (earlierScheduleObject == null)
                                {
                                    needRebuild = true;
                                    continue;
                                }
                                // Only a change in active state between the old and new schedule
                                // forces a rebuild here. For example, moving from an active
                                // schedule to an inactive one rebuilds with Active false, while
                                // moving between two active schedules does not rebuild through
                                // this case.
                                if (earlierScheduleObject.Active != currentScheduleObject.Active)
                                {
                                    needRebuild = true;
                                }
                                // Unlike the two properties below, ScheduleIndex skips the shared
                                // tail, so its rebuild does not depend on the current schedule
                                // being active.
                                continue;
                            case "LandingMatrixValues":
                            case "ClearanceIndex":
                                // These two properties fall through to the shared tail. Every
                                // other property is ignored.
                                break;
                            default:
                                continue;
                        }
                        if (evnt.NewValue != evnt.OldValue)
                        {
                            if (evnt.Property == "ClearanceIndex")
                            {
                                // The old clearance is kept so that its access can be removed
                                // after the loop. If the property appears more than once, the last
                                // old value wins.
                                clearanceEarlierValue = evnt.OldValue;
                            }
                            // Changes to matrix values or clearance only matter while the current
                            // schedule is active.
                            if (currentScheduleObject.Active)
                            {
                                needRebuild = true;
                            }
                        }
                    }
                    if (clearanceEarlierValue != null)
                    {
                        // If the schedule also changed in this event, removal uses the earlier
                        // schedule, because that is where the previous clearance's access came
                        // from. Otherwise the current schedule is used.
                        var removalScheduleObject = (earlierScheduleObject != null) ? earlierScheduleObject : currentScheduleObject;

                        // Access is removed only when the chosen schedule is active.
                        if (removalScheduleObject.Active)
                        {
                            SchedulesObject.RemoveZoneAccessForPreviousClearancePersonnel(clearanceEarlierValue, removalScheduleObject, jalvaroClearanceObj.ElevatorObjectID);
                        }
                    }
                    // The rebuild always targets the current schedule and passes its active state.
                    if (needRebuild)
                        SchedulesObject.ZoneAccessDataCLM(jalvaroClearanceObj.ObjectID, currentScheduleObject.ObjectID, currentScheduleObject.Active);
                }
            }
            catch (DataServiceException exception)
            {
                var log = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                            "Exception: ClearancelandingobjChanged.LandingMatrixValuesChanged,ClearanceIndexChanged and ScheduleIndexChanged  Exception Details: {0}",
                            exception.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
            }
        }

        /// <summary>
        /// Handles clearanceLandingMatrixObject created event.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="eventArgs">event args.</param>
        private static void ClearancelandingobjCreated(object sender, EventArgs eventArgs)
        {
            JalvaroClearanceLandingMatrix clearanceObject = null;

            try
            {
                if (sender == null || eventArgs == null)
                {
                    return;
                }
                ObjectChangedEventArgs clearanceEarlierObjectChangedEventArguments =
                   eventArgs as ObjectChangedEventArgs;
                // As in the changed handler, the sender must be a CoreDSO or the cast throws.
                clearanceObject = ((CoreDSO)sender).ToDataServiceObject() as JalvaroClearanceLandingMatrix;
                if (clearanceObject == null)
                {
                    return;
                }
                var currentScheduleObject = SchedulesObject.FindScheduleObject(clearanceObject.ScheduleIndex);
                // The rebuild runs only for plain creation arguments, not ObjectChangedEventArgs,
                // and only when the schedule exists and is active. Because of that, the Active
                // value passed below is always true.
                if (currentScheduleObject != null && clearanceEarlierObjectChangedEventArguments == null && currentScheduleObject.Active)
                {
                    SchedulesObject.ZoneAccessDataCLM(clearanceObject.ObjectID, currentScheduleObject.ObjectID, currentScheduleObject.Active);
                }
            }
            catch (DataServiceException ex)
            {
                var log =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "Exception: ClearancelandingobjCreated. Exception Details: {0}",
                        ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
            }
        }

        /// <summary>
        /// Returns every cached matrix of this type, or null when the cache holds none or the read
        /// throws ArgumentException.
        /// </summary>
        public static CoreDSO[] FindAllCLM()
        {
            try
            {
                var clearanceLandingMatrixCoreDsosList =
                    BaseServerComponent.GetObjectFromCacheByType(typeof(JalvaroClearanceLandingMatrix));
                // Both a null and an empty array fall through to the null return at the end.
                if (clearanceLandingMatrixCoreDsosList != null && clearanceLandingMatrixCoreDsosList.Length != 0)
                    return clearanceLandingMatrixCoreDsosList;
            }
            catch (ArgumentException ex)
            {
                var log =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "Exception: ClearanceLandingMatrixObject.FindAllCLM().  Exception Details: {0}",
                        ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
                return null;
            }
            return null;
        }
        #endregion

    }
}
