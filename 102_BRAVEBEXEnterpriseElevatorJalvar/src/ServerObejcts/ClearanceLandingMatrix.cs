/*
 * Keeps JalvaroClearanceLandingMatrix records in the base server component's cache and turns their
 * creation and changes into zone access dispatches through SchedulesObject.ZoneAccessDataCLM.
 * Initialize loads the cache with a filter that carries the two private handlers held in the
 * static fields at the end of the class, and UnInitialize unloads the cache for the same type. The
 * public finders query that cache by ObjectID, ElevatorObjectID, ScheduleIndex, ClearanceIndex or
 * by type alone. Each public method logs an ArgumentException to both the error and trace logs and
 * then swallows it, returning null where it has a return value.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using System;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts
{
    /// <summary>
    /// This class is used to create and store ClearanceLandingMatrix objects to use during normal running 
    /// operations
    /// </summary>
    public static class ClearanceLandingMatrix
    {
        #region Public Methods

        /// <summary>
        /// This function caches the object table under control of the base Server Component caching 
        /// technology. See BaseServerComponent.LoadCache() for details
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // The filter selects rows whose Template field equals false, and a page size of
                // Int32.MaxValue on page 1 lets every matching row load in a single page; the
                // created and changed handlers come from the static fields.
                CacheFilter Testfilter = new CacheFilter
                {
                    TypeFullName = typeof(JalvaroClearanceLandingMatrix).FullName,
                    WhereClause = "Template=?",
                    Arguments = new object[] { false },
                    PageNumber = 1,
                    PageSize = Int32.MaxValue,
                    KeepLive = true,
                    customChangedCallback = _customChangedCallback,                                              
                    customCreatedCallback = _customCreatedCallback,
                };
                // Only ArgumentException is caught below, so any other exception from loading the
                // cache reaches the caller.
                BaseServerComponent.LoadCache(Testfilter);
            }
            catch (ArgumentException ex)
            {
                string errMsg = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: ClearanceLandingMatrix.Initialize().  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(errMsg);
                Helper.WriteTraceLog(errMsg);
            }
        }

        /// <summary>
        /// This function unloads the cache of ClearanceLandingMatrix objects
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                // Unloading goes by type alone, matching the TypeFullName used in the filter at
                // load time.
                BaseServerComponent.UnLoadCache(typeof(JalvaroClearanceLandingMatrix));
            }
            catch (ArgumentException ex)
            {
                string errMsg = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: ClearanceLandingMatrix.UnInitialize().  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(errMsg);
                Helper.WriteTraceLog(errMsg);
            }
        }


        /// <summary>
        /// This function returns specified ClearanceLandingMatrix object reference.
        /// </summary>
        /// <param name="objectID">Object ID of corresponding ClearanceLandingMatrix object</param>
        /// <returns>null or reference to ClearanceLandingMatrix</returns>
        public static CoreDSO FindClearanceLandingMatrixObject(int objectID)
        {
            CoreDSO[] objs = null;
            // One criterion field paired with one value; the arrays line up by index.
            string[] criteriaFieldNames = new string[1];
            string[] values = new string[1];

            try
            {
                criteriaFieldNames[0] = "ObjectID";
                // Unlike the other finders, which pass a boxed int, ObjectID is passed as an
                // invariant-culture string, so 42 becomes "42".
                values[0] = objectID.ToString(System.Globalization.CultureInfo.InvariantCulture);

                objs = BaseServerComponent.GetObjectFromCache(typeof(JalvaroClearanceLandingMatrix), criteriaFieldNames, values);
                if (objs != null && objs.Length > 0)
                {
                    // Only the first match is returned; a null or empty result yields null.
                    return objs[0];
                }
                else
                    return null;
            }
            catch (ArgumentException ex)
            {
                string errMsg = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: ClearanceLandingMatrixObject.FindClearanceLandingMatrixObject().  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(errMsg);
                Helper.WriteTraceLog(errMsg);
                return null;
            }
        }
        /// <summary>
        /// Returns the cache result for one elevator system unchanged, so callers may receive
        /// either null or an empty array when nothing matches.
        /// </summary>
        public static CoreDSO[] FindAllClearanceLandingMatrixObjects(int esObjectID)
        {
            CoreDSO[] objs = null;
            string[] criteriaFieldNames = new string[1];
            object[] values = new object[1];

            try
            {
                criteriaFieldNames[0] = "ElevatorObjectID";
                // The int is boxed into the object array as it is, with no string conversion.
                values[0] = esObjectID;

                objs = BaseServerComponent.GetObjectFromCache(typeof(JalvaroClearanceLandingMatrix), criteriaFieldNames, values);
                return objs;
            }
            catch (ArgumentException ex)
            {
                string errMsg = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixObjects().  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(errMsg);
                Helper.WriteTraceLog(errMsg);
                return null;
            }
        }
        /// <summary>
        /// This function is used to get all CLM based on Schedule ID
        /// </summary>
        /// <param name="ScheduleID"></param>
        /// <returns></returns>
        public static CoreDSO[] FindAllCLMByScheduleID(int ScheduleID)
        {
            CoreDSO[] objs = null;
            string[] criteriaFieldNames = new string[1];
            object[] values = new object[1];

            try
            {
                criteriaFieldNames[0] = "ScheduleIndex";
                values[0] = ScheduleID;

                // An empty array from the cache is turned into null, so callers only need a null
                // check.
                objs = BaseServerComponent.GetObjectFromCache(typeof(JalvaroClearanceLandingMatrix), criteriaFieldNames, values);
                if (objs != null && objs.Length > 0)
                {
                    return objs;
                }
                else
                    return null;
            }
            catch (ArgumentException ex)
            {
                string errMsg = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixObjects().  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(errMsg);
                Helper.WriteTraceLog(errMsg);
                return null;
            }
        }
        public static CoreDSO[] FindAllCLMByClearanceIndex(int ClearanceIndex)
        {
            CoreDSO[] objs = null;
            string[] criteriaFieldNames = new string[1];
            object[] values = new object[1];

            try
            {
                criteriaFieldNames[0] = "ClearanceIndex";
                values[0] = ClearanceIndex;

                // Same as the schedule lookup: an empty match gives null, never an empty array.
                objs = BaseServerComponent.GetObjectFromCache(typeof(JalvaroClearanceLandingMatrix), criteriaFieldNames, values);
                if (objs != null && objs.Length > 0)
                {
                    return objs;
                }
                else
                    return null;
            }
            catch (ArgumentException ex)
            {
                string errMsg = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixObjects().  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(errMsg);
                Helper.WriteTraceLog(errMsg);
                return null;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Handles change notifications for a cached record and makes at most one dispatch per
        /// notification, however many properties changed.
        /// </summary>
        private static void ClearancelandingobjChanged(object sender, EventArgs eventArgs)
        {
            JalvaroClearanceLandingMatrix dso = null;
            LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs args;
            bool changed = false;
            try
            {
                // A missing sender or missing arguments ends the handler with no dispatch.
                if (sender == null || eventArgs == null)
                    return;

                // If eventArgs is not an ObjectChangedEventArgs, args is null and the check below
                // skips all processing.
                args = eventArgs as LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs;
                dso = ((CoreDSO)sender).ToDataServiceObject() as JalvaroClearanceLandingMatrix;
                if (dso == null)
                    return;

                // The schedule is looked up by the record's current ScheduleIndex; if none is
                // found, nothing is dispatched.
                var ScheduleObject = SchedulesObject.FindScheduleObject(dso.ScheduleIndex);
                if (args != null && ScheduleObject != null)
                {
                    foreach (LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs item in args.ChangedProperties)
                    {
                        switch (item.Property)
                        {
                            // A schedule move triggers a dispatch when the old value is null, when
                            // the old schedule can no longer be found, or when its Active flag
                            // differs from the new one. Example: moving from an inactive to an
                            // active schedule dispatches, while moving between two active
                            // schedules does not.
                            case "ScheduleIndex":
                                if (item.NewValue != item.OldValue)                        
                                {
                                    if (item.OldValue != null)
                                    {
                                        // Convert.ToInt32 turns the boxed old index back into the
                                        // int key that FindScheduleObject takes.
                                        var oldScheduleObject = SchedulesObject.FindScheduleObject(Convert.ToInt32(item.OldValue));
                                        if (oldScheduleObject != null)
                                        {
                                            if (oldScheduleObject.Active != ScheduleObject.Active)
                                                changed = true;                                            
                                        }
                                        else
                                            changed = true;
                                    }
                                    else
                                        changed = true;

                                }                           
                                break;
                            // A change to the matrix values only matters while the current
                            // schedule is active.
                            case "LandingMatrixValues":
                                if (item.NewValue != item.OldValue)
                                {
                                    if (ScheduleObject.Active)
                                        changed = true;
                                }
                                break;
                            // A clearance change follows the same rule: it is dispatched only
                            // under an active schedule.
                            case "ClearanceIndex":
                                if (item.NewValue != item.OldValue)
                                {
                                    if (ScheduleObject.Active)
                                        changed = true;
                                }                        
                                break;                                                           
                        }
                       
                    }
                    // The Active flag of the current schedule is passed along, so a move onto an
                    // inactive schedule still leads to a dispatch with false.
                    if (changed)
                        SchedulesObject.ZoneAccessDataCLM(dso.ObjectID, ScheduleObject.ObjectID, ScheduleObject.Active);
                }
            }
            catch (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException ex)
            {
                // DataServiceException is logged and swallowed here, so a failed dispatch does not
                // leave the handler.
                string errMsg = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: ClearancelandingobjChanged.LandingMatrixValuesChanged,ClearanceIndexChanged and ScheduleIndexChanged  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(errMsg);
                Helper.WriteTraceLog(errMsg);
            }            
        }
        /// <summary>
        /// Handles creation of a cached record and dispatches zone access data for it only when its
        /// schedule is active.
        /// </summary>
        private static void ClearancelandingobjCreated(object sender, EventArgs eventArgs)
        {
            JalvaroClearanceLandingMatrix dso = null;
            try
            {
                if (sender == null || eventArgs == null)
                    return;
                // The as-cast yields null when eventArgs is not an ObjectChangedEventArgs.
                LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs args = eventArgs as LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs;
                dso = ((CoreDSO)sender).ToDataServiceObject() as JalvaroClearanceLandingMatrix;
                if (dso == null)
                    return;
                var ScheduleObject = SchedulesObject.FindScheduleObject(dso.ScheduleIndex);

                // The dispatch runs only when that cast produced null and the record's schedule
                // exists; a creation that arrives with ObjectChangedEventArgs dispatches nothing.
                if (ScheduleObject != null && args == null)
                {
                    // The schedule's Active flag is always true at this point, so the call only
                    // ever passes true.
                    if (ScheduleObject.Active)                    
                        SchedulesObject.ZoneAccessDataCLM(dso.ObjectID, ScheduleObject.ObjectID, ScheduleObject.Active);
                }

            }
            catch (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException ex)
            {
                // DataServiceException is logged and swallowed, so the creation event ends
                // quietly.
                string errMsg = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: ClearancelandingobjCreated. Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(errMsg);
                Helper.WriteTraceLog(errMsg);
            }            
        }
        /// <summary>
        /// This function is used to get all CLM objects
        /// </summary>
        /// <returns></returns>
        public static CoreDSO[] FindAllCLM()
        {
            // Returns every cached record of this type whatever its field values, or null when the
            // cache holds none.
            CoreDSO[] objs;
            try
            {
                // The lookup goes by type only, with no criteria arrays.
                objs = BaseServerComponent.GetObjectFromCacheByType(typeof(JalvaroClearanceLandingMatrix));
                if (objs != null && objs.Length > 0)
                {
                    return objs;
                }
                else
                    return null;
            }
            catch (ArgumentException ex)
            {
                string errMsg = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: ClearanceLandingMatrixObject.FindAllCLM().  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(errMsg);
                Helper.WriteTraceLog(errMsg);
                // An ArgumentException is logged and null is returned, so callers see the same
                // result as for an empty cache.
                return null;
            }
        }
        #endregion

        #region Data

        /// <summary>
        /// Static field initializers run before any static method body, so Initialize always places
        /// these delegates, not null, into its filter.
        /// </summary>
        private static EventHandler _customChangedCallback = new EventHandler(ClearancelandingobjChanged);
        /// <summary>
        /// The creation handler is bound here once for the life of the type and is reused by every
        /// call to Initialize.
        /// </summary>
        private static EventHandler _customCreatedCallback = new EventHandler(ClearancelandingobjCreated);
        
        #endregion

        
    }
}
