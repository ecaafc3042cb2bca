/*
 * Keeps all TimeSpec schedules in the live server cache and, when a non-template schedule's Active
 * flag changes or the schedule is deleted, resends configuration to the panels that use it. The
 * link from schedule to panel runs through the VeldadexESLandingMatrixScheduleMap objects cached
 * by SchedulesLandingMatrix. Each map's ScheduleID names the schedule, and its KioskObjectID is
 * looked up both as a DOP kiosk and as a COP. For each panel found, the ElevatorSystem matched on
 * the panel's ElevatorGUID does the sending. Initialize must run first so the cache holds TimeSpec
 * objects and the two callbacks are registered.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.EventServer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;

#endregion

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects
{
    #region

    #endregion

    /// <summary>
    ///   This class has the responsibility to parse and manage time schedules.
    /// </summary>
    internal class SchedulesObject
    {
        /// <summary>
        /// Static delegates created once and handed to the cache filter in Initialize. Only changed
        /// and deleted callbacks exist, so creating a schedule triggers nothing in this class.
        /// </summary>
        private static EventHandler _customChangedCallback = new EventHandler(ScheduleChanged);
        private static EventHandler _customDeletedCallback = new EventHandler(ScheduleDeleted);

        /// <summary>
        ///   Initializes the realtime support for cached scheduled objects and class constructor.
        /// </summary>
        public static void Initialize()
        {
            // Loads every TimeSpec in one page (page 1, size int.MaxValue) and registers the
            // callbacks. Any exception is logged with its message only and is not rethrown, so
            // startup continues without schedule notifications.
            try
            {
                // Load Schedules Object.
                var cacheFilter = new CacheFilter
                    {
                        TypeFullName = typeof(TimeSpec).FullName, PageNumber = 1,
                        PageSize = int.MaxValue, KeepLive = true,
                        customChangedCallback = _customChangedCallback,
                        customDeletedCallback = _customDeletedCallback
                    };
                BaseServerComponent.LoadCache(cacheFilter);
            }
            catch (Exception ex)
            {
                string message = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: SchedulesObject.Initialize().  Exception Details: {0}",
                    ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        ///   Cleans up any resources being used. Called before the instance is reclaimed by the .NET framework.
        /// </summary>
        public static void UnInitialize()
        {
            // Removes the TimeSpec cache loaded by Initialize; failures are logged and swallowed.
            try
            {
                // Unload Schedules Object.
                BaseServerComponent.UnLoadCache(typeof(TimeSpec));
            }
            catch (Exception ex)
            {
                string message = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: SchedulesObject.UnInitialize().  Exception Details: {0}",
                    ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        ///   Callback that receives notification when a ScheduleObject has been changed.
        /// </summary>
        /// <param name="sender"> The Schedule object that was changed. </param>
        /// <param name="eventArgs"> Event arguments. </param>
        private static void ScheduleChanged(object sender, EventArgs eventArgs)
        {
            // Every exception in this handler is caught and logged, so a failure for one panel
            // also stops the sends for the panels after it.
            try
            {
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                // The changed-property list is needed, so any other EventArgs type is ignored.
                var objectChangedEventArgs = eventArgs as ObjectChangedEventArgs;
                if (objectChangedEventArgs == null)
                {
                    return;
                }

                // Scans the changed properties for "Active" and stops at the first hit; edits to
                // other properties cause no resend.
                bool activeChanged = false;
                foreach (PropertyChangedEventArgs changedProperty in objectChangedEventArgs.ChangedProperties)
                {
                    if (changedProperty.Property.Equals("Active"))
                    {
                        activeChanged = true;
                        break;
                    }
                }

                // Get Schedule.
                var schedule = ((CoreDSO)sender).ToDataServiceObject() as TimeSpec;
                // Templates are skipped, so only concrete schedules drive panel updates.
                if (schedule == null || schedule.Template)
                {
                    // Process only Schedule objects.
                    return;
                }

                if (!activeChanged)
                {
                    return;
                }

                // Returns every cached map whose ScheduleID equals this schedule's ObjectID, or
                // null when none exist.
                CoreDSO[] matchingLandingMatrixObjects = SchedulesLandingMatrix.FindLandingMatrixByScheduleID(schedule.ObjectID);
                // Keyed by panel ObjectID so each DOP and COP is configured once per change. For
                // example, two maps both linking schedule 7 to kiosk 12 add kiosk 12 once and
                // cause one send.
                var changedKioskObjects = new Dictionary<int, VeldadexESDOP>();
                var changedCop = new Dictionary<int, VeldadexESCOP>();

                // A schedule no map refers to affects no panel.
                if (matchingLandingMatrixObjects == null)
                {
                    return;
                }

                foreach (CoreDSO matchingLandingMatrixObject in matchingLandingMatrixObjects)
                {
                    var veldadexESLandingMatrixScheduleMap = matchingLandingMatrixObject.ToDataServiceObject() as VeldadexESLandingMatrixScheduleMap;
                    if (veldadexESLandingMatrixScheduleMap != null)
                    {

                        // The same KioskObjectID is tried as a DOP and as a COP, so one map can
                        // yield a DOP, a COP or both.
                        VeldadexESDOP matchingDOP = KioskObject.FindKioskObjectByKioskObjectId(veldadexESLandingMatrixScheduleMap.KioskObjectID);
                        VeldadexESCOP matchingCOP = COPObject.FindCopObjectByObjectID(veldadexESLandingMatrixScheduleMap.KioskObjectID);
                        VeldadexESDOP foundDOP = null;
                        VeldadexESCOP foundCOP = null;

                        if (matchingDOP == null && matchingCOP == null)
                        {
                            // This skips only this map; panels from other maps are still sent.
                            continue;
                        }
                        // TryGetValue guards Add, which would throw on a duplicate key.
                        if (matchingDOP != null && !changedKioskObjects.TryGetValue(matchingDOP.ObjectID, out foundDOP))
                        {
                            changedKioskObjects.Add(matchingDOP.ObjectID, matchingDOP);
                        }
                        if (matchingCOP != null && !changedCop.TryGetValue(matchingCOP.ObjectID, out foundCOP))
                        {
                            changedCop.Add(matchingCOP.ObjectID, matchingCOP);


                        }
                    }
                }
                if (changedKioskObjects.Count > 0)
                {
                    foreach (KeyValuePair<int, VeldadexESDOP> entry in changedKioskObjects)
                    {
                        if (entry.Value == null)
                        {
                            break;
                        }
                        VeldadexESDOP matchingDOP = entry.Value;
                        if (matchingDOP != null)
                        {
                            ElevatorSystem matchingElevatorSystem = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(matchingDOP.ElevatorGUID);
                            if (matchingElevatorSystem != null)
                            {
                                // Both lookups take the DOP's ObjectID: the first finds landing
                                // matrix schedule maps for it, the second landing matrix DOP
                                // objects, and they decide the branch below.
                                CoreDSO[] matchingSchedObject = SchedulesLandingMatrix.FindLandingMatrixScheduleObject(matchingDOP.ObjectID);
                                CoreDSO[] matchingLMSchedObject = DOPConnectedDisconnectedCallType.FindLandingMatrixDopObject(matchingDOP.ObjectID);
                                // A landing matrix DOP object takes priority and gets the full ES
                                // configuration, whatever the schedule maps say.
                                if (matchingLMSchedObject != null)
                                {
                                    matchingElevatorSystem.SendESConfiguration(matchingDOP.ObjectID, true, false, Enums.ElevatorChannelType.None, false);
                                }
                                else if (matchingSchedObject != null)
                                {
                                    // With schedule maps only, the active status comes from
                                    // Helper.CheckDOPSchActive for the DOP, not from the one
                                    // changed schedule.
                                    bool status = Helper.CheckDOPSchActive(matchingDOP.ObjectID);
                                    matchingElevatorSystem.SendSchDopConfiguration(matchingDOP.ObjectID, Enums.ElevatorChannelType.None, status);
                                }
                                else
                                {
                                    // With neither lookup finding anything, the changed schedule's
                                    // own Active value is sent.
                                    matchingElevatorSystem.SendSchDopConfiguration(matchingDOP.ObjectID, Enums.ElevatorChannelType.None, schedule.Active);
                                }
                            }
                            matchingDOP = null;
                        }

                    }
                }
                if (changedCop.Count > 0)
                {
                    foreach (KeyValuePair<int, VeldadexESCOP> entry in changedCop)
                    {
                        if (entry.Value == null)
                        {
                            break;
                        }
                        VeldadexESCOP matchingCOP = entry.Value;
                        if (matchingCOP != null)
                        {
                            ElevatorSystem matchingElevatorSystem = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(matchingCOP.ElevatorGUID);
                            if (matchingElevatorSystem != null)
                            {

                                // Every COP linked to the schedule gets the same COP configuration
                                // call, with no branch on schedule state.
                                matchingElevatorSystem.SendESCOPConfiguration(matchingCOP.ObjectID, true, false, Enums.ElevatorChannelType.None, false);
                            }
                            matchingCOP = null;
                        }
                    }
                }
                // Empties the local dictionaries once both send loops are done.
                changedKioskObjects.Clear();
                changedKioskObjects = null;
                changedCop.Clear();
                changedCop = null;
            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: SchedulesObject.ScheduleChanged.  Exception Details: {0}",
                        ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        ///   Callback that recieves notification when a ScheduleObject has been deleted.
        /// </summary>
        /// <param name="sender"> The Schedule object that was changed. </param>
        /// <param name="eventArgs"> Event arguments. </param>
        private static void ScheduleDeleted(object sender, EventArgs eventArgs)
        {
            // Only DataServiceException is caught here; any other exception leaves the handler.
            try
            {
                // The sender is cast to CoreDSO with no null check first.
                var schedule = ((CoreDSO)sender).ToDataServiceObject() as TimeSpec;
                if (schedule == null || schedule.Template)
                {
                    // Process only Schedule objects.
                    return;
                }

                // The deleted schedule's maps are still read from the map cache by its ObjectID.
                CoreDSO[] matchingLandingMatrixObjects = SchedulesLandingMatrix.FindLandingMatrixByScheduleID(schedule.ObjectID);

                if (matchingLandingMatrixObjects == null)
                {
                    return;
                }

                foreach (CoreDSO matchingLandingMatrixObject in matchingLandingMatrixObjects)
                {
                    var veldadexESLandingMatrixScheduleMap = matchingLandingMatrixObject.ToDataServiceObject() as VeldadexESLandingMatrixScheduleMap;
                    if (veldadexESLandingMatrixScheduleMap != null)
                    {

                        // Unlike ScheduleChanged, there is no deduplication: a panel linked by
                        // several maps is sent its configuration once per map.
                        VeldadexESDOP matchingDOP = KioskObject.FindKioskObjectByKioskObjectId(veldadexESLandingMatrixScheduleMap.KioskObjectID);
                        VeldadexESCOP matchingCOP = COPObject.FindCopObjectByObjectID(veldadexESLandingMatrixScheduleMap.KioskObjectID);
                        if (matchingDOP == null && matchingCOP == null)
                        {
                            // As in ScheduleChanged, this skips only this map, so later maps are
                            // still processed.
                            continue;
                        }
                        if (matchingDOP != null)
                        {
                            ElevatorSystem matchingElevatorSystem = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(matchingDOP.ElevatorGUID);
                            if (matchingElevatorSystem != null)
                            {
                                // Deletion always sends the full ES configuration to the DOP,
                                // without the branches used on change.
                                matchingElevatorSystem.SendESConfiguration(matchingDOP.ObjectID, true, false, Enums.ElevatorChannelType.None, false);

                            }
                        }
                        if (matchingCOP != null)
                        {
                            ElevatorSystem matchingElevatorSystem = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(matchingCOP.ElevatorGUID);
                            if (matchingElevatorSystem != null)
                            {
                                matchingElevatorSystem.SendESCOPConfiguration(matchingCOP.ObjectID, true, false, Enums.ElevatorChannelType.None, false);
                            }
                        }
                    }
                }

            }
            catch (DataServiceException ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: SchedulesObject.ScheduleDeleted.  Exception Details: {0}",
                        ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        ///   Method to get the time schedule from the database.
        /// </summary>
        /// <param name="scheduleID"> Time schedule identifier. </param>
        /// <returns> The time schedule of type TimeSpec existing in the database </returns>
        public static TimeSpec FindScheduleObject(int scheduleID)
        {
            // One-element arrays pair the property name "ObjectID" with the requested id for the
            // cache lookup.
            CoreDSO[] coreDSOArray = null;
            string[] propertyNames = new string[1];
            object[] propertyValues = new object[1];
            try
            {
                propertyNames[0] = "ObjectID";
                propertyValues[0] = scheduleID;
                // Find Schedule Object.
                coreDSOArray = BaseServerComponent.GetObjectFromCache(
                    typeof(TimeSpec),
                    propertyNames,
                    propertyValues);
                // The first cached match is returned, or null if it is not a TimeSpec. Null also
                // comes back for no match or on an exception, so callers cannot tell the cases
                // apart.
                if (coreDSOArray != null && coreDSOArray.Length > 0)
                {
                    return coreDSOArray[0].ToDataServiceObject() as TimeSpec;
                }
                return null;
            }
            catch (Exception ex)
            {
                string message = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: SchedulesObject.FindScheduleObject().  Exception Details: {0}",
                    ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                return null;
            }
        }

        /// <summary>
        ///   Method the ge all schedules from the database.
        /// </summary>
        /// <returns> The time schedules of type TimeSpec in the database </returns>
        public static CoreDSO[] FindScheduleObjectsInCache()
        {
            CoreDSO[] coreDSOArray = null;
            try
            {
                // Find ScheduleObjects.
                coreDSOArray = BaseServerComponent.GetObjectFromCacheByType(typeof(TimeSpec));
                // An empty result is turned into null, so callers test for null rather than zero
                // length.
                if (coreDSOArray != null && coreDSOArray.Length > 0)
                {
                    return coreDSOArray;
                }
                return null;
            }
            catch (Exception ex)
            {
                string message = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: SchedulesObject.FindScheduleObjectsInCache().  Exception Details: {0}",
                    ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                return null;
            }
        }
    }
}
