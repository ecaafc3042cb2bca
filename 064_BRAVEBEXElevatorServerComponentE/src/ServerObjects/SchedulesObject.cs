/*
 * Keeps every TimeSpec schedule in the base server component's cache and reacts when a schedule
 * changes or is deleted. Initialize loads the cache with a filter that carries the two static
 * callbacks, and UnInitialize drops it. The Find methods read that same cache, so they return data
 * only after Initialize has run. When a schedule's Active property changes, ScheduleChanged walks
 * the landing matrix maps and DEC operation mode maps bound to it, resolves each kiosk and its
 * elevator system, and pushes the scheduled configuration. ScheduleDeleted pushes the plain
 * configuration to kiosks reached through landing matrix maps, and both callbacks ignore template
 * schedules.
 */
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using System;
using System.Diagnostics;
using BRAVEBEX.Enterprise.Common.IxteRex;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.IxteRex.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;
using System.Globalization;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects
{
    /// <summary>
    /// All members are static except FindActiveScheduleObjectsInCache, which needs an instance to
    /// be called.
    /// </summary>
    class SchedulesObject
    {
        /// <summary>
        /// Both handler delegates are created once, when the type is first used, and the same
        /// instances are handed to the cache on every Initialize call.
        /// </summary>
        private static System.EventHandler _customChangedCallback = new EventHandler(ScheduleChanged);
        private static System.EventHandler _customDeletedCallback = new EventHandler(ScheduleDeleted);

        public static void Initialize()
        {
            try
            {
                // The filter names TimeSpec by its full type name and attaches the change and
                // delete handlers. Page 1 with a page size of int.MaxValue brings every schedule
                // back in a single page.
                CacheFilter cf = new CacheFilter();
                cf.TypeFullName = typeof(TimeSpec).FullName;
                cf.PageNumber = 1;
                cf.PageSize = int.MaxValue;
                cf.KeepLive = true;
                cf.customChangedCallback = _customChangedCallback;
                cf.customDeletedCallback = _customDeletedCallback;
                BaseServerComponent.LoadCache(cf);
            }
            catch (Exception exception)
            {
                // The failure is logged and traced but not rethrown, so Initialize returns
                // normally even when loading the cache fails.
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: SchedulesObject.Initialize().  Exception Details: {0}", exception.Message);
                ElleTia._errorHandler.WriteLogEntry(exceptionMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, exceptionMessage);
            }
        }

        public static void UnInitialize()
        {
            try
            {
                // Unloads by the same TimeSpec type that Initialize named through TypeFullName.
                BaseServerComponent.UnLoadCache(typeof(TimeSpec));
            }
            catch (Exception exception)
            {
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: SchedulesObject.UnInitialize().  Exception Details: {0}", exception.Message);
                ElleTia._errorHandler.WriteLogEntry(exceptionMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, exceptionMessage);
            }
        }

        /// <summary>
        /// Passed to the cache as customChangedCallback. It sends anything only when the event
        /// lists Active among the changed properties. It returns early without sending when the
        /// sender or args are null, when the args are not ObjectChangedEventArgs, or when the
        /// schedule is a template.
        /// </summary>
        private static void ScheduleChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                ObjectChangedEventArgs changedEventArgs = eventArgs as ObjectChangedEventArgs;
                if (changedEventArgs == null)
                {
                    return;
                }                

                var collection = changedEventArgs.ChangedProperties;

                bool activeStatus = false;
                // activeStatus records that Active was among the changed properties, not its new
                // value. Changes to Name and Active set it to true; a change to Name alone leaves
                // it false, and nothing is sent.
                foreach (PropertyChangedEventArgs args in collection)
                {
                    if (args.Property.Equals("Active"))
                    {
                        activeStatus = true;
                        break;
                    }
                }                

                // A sender that is not a CoreDSO throws InvalidCastException here, which the catch
                // below logs.
                TimeSpec Schedule = ((CoreDSO)sender).ToDataServiceObject() as TimeSpec;
                if (Schedule == null || Schedule.Template)
                {
                    return;
                }

                // Both lookups below use the schedule's ObjectID and make the same
                // SendScheduledESConfiguration call. A kiosk bound through both a landing matrix
                // map and a DEC mode map therefore receives the configuration once per map.
                if (activeStatus)
                {
                    // If schedule status get changed send update landing matrix configuration
                    CoreDSO[] ds = SchedulesLandingMatrix.FindLandingMatrixByScheduleID(Schedule.ObjectID);
                    if (ds != null && ds.Length > 0)
                    {
                        foreach (CoreDSO o in ds)
                        {
                            BelreRenESLandingMatrixScheduleMap landingMatrixSchedule = o.ToDataServiceObject() as BelreRenESLandingMatrixScheduleMap;
                            BelreRenESKiosk kiosk = KioskObject.FindKioskObject(landingMatrixSchedule.KioskObjectID);
                            if (kiosk == null)
                            {
                                return;
                            }

                            if (kiosk.CommunicationStatus != CommunicationStateEnum.Connected)
                            {
                                return;
                            }

                            // The kiosk's ElevatorGUID selects the elevator system. The kiosk
                            // index, cast to uint, tells that system which kiosk gets the
                            // configuration for this schedule.
                            ElevatorSystem es = BelreRenServerBusinessLogic.GetESByElevatorGUID(kiosk.ElevatorGUID);
                            if (es != null)
                            {
                                es.SendScheduledESConfiguration((uint)kiosk.KioskIndex, Schedule.ObjectID);
                            }
                        }
                    }

                    // Send the scheduled configuration for the DEC operation modes bound to the schedule
                    CoreDSO[] dsDec = ScheduleOperationMode.FindOperationModeByScheduleId(Schedule.ObjectID);
                    // Only null is checked here; an empty array simply skips the loop.
                    if (dsDec != null)
                    {
                        foreach (CoreDSO o in dsDec)
                        {
                            // Entries that do not convert to a TKESDECOperationModeScheduleMap are
                            // skipped, and the loop moves on to the next map.
                            TKESDECOperationModeScheduleMap tkescOperationModeScheduleMap = o.ToDataServiceObject() as TKESDECOperationModeScheduleMap;

                            if (tkescOperationModeScheduleMap == null)
                            {
                                continue;
                            }

                            BelreRenESKiosk kiosk = KioskObject.FindKioskObject(tkescOperationModeScheduleMap.KioskObjectID);
                            if (kiosk == null)
                            {
                                return;
                            }

                            if (kiosk.CommunicationStatus != CommunicationStateEnum.Connected)
                            {
                                return;
                            }

                            ElevatorSystem es = BelreRenServerBusinessLogic.GetESByElevatorGUID(kiosk.ElevatorGUID);
                            if (es != null)
                            {
                                es.SendScheduledESConfiguration((uint)kiosk.KioskIndex, Schedule.ObjectID);
                            }
                        }
                    }

                }
            }
            catch (Exception exception)
            {
                // Any exception raised in the handler is logged and traced here, so it does not
                // propagate out of the callback.
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ElevatorSystemChanged.  Exception Details: {0}", exception.Message);
                ElleTia._errorHandler.WriteLogEntry(exceptionMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, exceptionMessage);
            }
        }

        /// <summary>
        /// Passed to the cache as customDeletedCallback. For a non-template schedule it finds the
        /// landing matrix maps that reference the schedule's ObjectID. Each linked kiosk's elevator
        /// system then resends its ordinary configuration through SendESConfiguration, which takes
        /// no schedule id. Unlike ScheduleChanged, it does not check the kiosk's communication
        /// state or visit DEC operation mode maps.
        /// </summary>
        private static void ScheduleDeleted(object sender, EventArgs eventArgs)
        {
            try
            {
                TimeSpec Schedule = ((CoreDSO)sender).ToDataServiceObject() as TimeSpec;
                if (Schedule == null || Schedule.Template)
                {
                    return;
                }

                CoreDSO[] ds = SchedulesLandingMatrix.FindLandingMatrixByScheduleID(Schedule.ObjectID);

                foreach (CoreDSO o in ds)
                {
                    BelreRenESLandingMatrixScheduleMap landingMatrixSchedule = o.ToDataServiceObject() as BelreRenESLandingMatrixScheduleMap;
                    BelreRenESKiosk kiosk = KioskObject.FindKioskObject(landingMatrixSchedule.KioskObjectID);
                    if (kiosk == null)
                    {
                        return;
                    }

                    ElevatorSystem es = BelreRenServerBusinessLogic.GetESByElevatorGUID(kiosk.ElevatorGUID);

                    if (es != null)
                    {
                        es.SendESConfiguration((uint)kiosk.KioskIndex);
                    }
                }
            }
            catch (DataServiceException dataServiceException)
            {
                // Only DataServiceException is caught here; other exception types propagate to
                // whatever invoked the callback.
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ElevatorSystemCreated().  Exception Details: {0}", dataServiceException.Message);
                ElleTia._errorHandler.WriteLogEntry(exceptionMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, exceptionMessage);
            }
        }

        /// <summary>
        /// Returns the first cached match converted to TimeSpec. It returns null when nothing
        /// matches, when the cached object is not a TimeSpec, or when the lookup throws, in which
        /// case the error is logged first.
        /// </summary>
        public static TimeSpec FindScheduleObject(int scheduleID)
        {
            CoreDSO[] ds = null;
            // argNames and args are parallel arrays: each value is matched against the property
            // named at the same index.
            string[] argNames = { "ObjectID" };
            object[] args = { scheduleID };
            try
            {
                ds = BaseServerComponent.GetObjectFromCache(typeof(TimeSpec), argNames, args);
                if (ds != null && ds.Length > 0)
                {
                    return ds[0].ToDataServiceObject() as TimeSpec;
                }

                return null;
            }
            catch (Exception exception)
            {
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: KioskObject.FindKioskObject().  Exception Details: {0}", exception.Message);
                ElleTia._errorHandler.WriteLogEntry(exceptionMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, exceptionMessage);
                return null;
            }
        }

        /// <summary>
        /// Returns every cached TimeSpec entry as raw CoreDSO objects. An empty result is turned
        /// into null, so callers need only a null check.
        /// </summary>
        public static CoreDSO[] FindScheduleObjectsInCache()
        {
            CoreDSO[] ds = null;
            try
            {
                ds = BaseServerComponent.GetObjectFromCacheByType(typeof(TimeSpec));
                if (ds != null && ds.Length > 0)
                {
                    return ds;
                }

                return null;
            }
            catch (Exception exception)
            {
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: KioskObject.FindKioskObject().  Exception Details: {0}", exception.Message);
                ElleTia._errorHandler.WriteLogEntry(exceptionMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, exceptionMessage);
                return null;
            }
        }

        /// <summary>
        /// Filters the cache on Active equal to true. Unlike the other lookups it swallows
        /// exceptions without logging, so the caller sees null both on failure and on an empty
        /// result.
        /// </summary>
        public CoreDSO[] FindActiveScheduleObjectsInCache()
        {
            string[] argNames = { "Active" };
            object[] args = { true };
            try
            {
                CoreDSO[] ds = BaseServerComponent.GetObjectFromCache(typeof(TimeSpec), argNames, args);
                if (ds != null && ds.Length > 0)
                {
                    return ds;
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
