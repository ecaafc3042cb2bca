/*
 * Keeps the server's cache of BelreRenESFloor records loaded, journals floor status transitions as
 * they change, and applies status overrides that arrive as FloorStatusArgs events. Initialize
 * loads the cache with FloorObjectChanged as its change callback, resets any floor not in Normal
 * status back to Normal, and then registers OnFloorStatusChanged. UnInitialize unregisters that
 * callback and then unloads the cache. The Find methods all query cached objects through
 * BaseServerComponent or ElevatorSystem. Most methods log failures through ElleTia._errorHandler
 * and return null or nothing instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities;
using BRAVEBEX.Enterprise.Elevator.Common.EventArgs;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    public class FloorObject
    {
        /// <summary>
        /// Order matters here: the cache must be loaded before InitializeLanding scans it, and the
        /// override callback is registered only after stale statuses have been reset. An exception
        /// at any step skips the remaining steps and is only logged, so a failed LoadCache also
        /// leaves the callback unregistered.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // The filter defines which records LoadCache holds and which callback receives
                // their changes.
                CacheFilter floorObjectFilter = new CacheFilter();
                floorObjectFilter.TypeFullName = typeof(BelreRenESFloor).FullName;
                // Page 1 with a page size of int.MaxValue asks for every floor record in a single
                // page.
                floorObjectFilter.PageNumber = 1;
                floorObjectFilter.PageSize = int.MaxValue;
                // Each change to a cached floor is routed to FloorObjectChanged, which turns
                // FloorStatus transitions into journal entries.
                floorObjectFilter.customChangedCallback = new EventHandler(FloorObjectChanged);
                floorObjectFilter.KeepLive = true;

                BaseServerComponent.LoadCache(floorObjectFilter);

                InitializeLanding();
                RegisterCallbacks();
            }
            catch (Exception ex)
            {
                String errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: FloorObject.InitializeFloorObjects().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorMessage);
            }
        }

        /// <summary>
        /// Runs the steps of Initialize in reverse: the override callback is removed before the
        /// floor cache is unloaded. Failures are logged, and a failed unregister skips the unload.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                UnRegisterCallbacks();
                BaseServerComponent.UnLoadCache(typeof(BelreRenESFloor));
            }
            catch (Exception ex)
            {
                String errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: FloorObject.UnInitialize().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorMessage);
            }
        }

        /// <summary>
        /// Turns a cached floor's FloorStatus change into a journal entry. Transitions into Lock
        /// journal a lock, transitions into Unlock journal an unlock, and transitions into Normal
        /// journal a return to normal. For example, OldValue Unlock with NewValue Lock calls
        /// JornalFloorLock. Any pair outside the six listed transitions, including equal old and
        /// new values, journals nothing.
        /// </summary>
        private static void FloorObjectChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                // Without both a sender and event arguments there is nothing to journal.
                if (sender == null || eventArgs == null)
                    return;

                // The sender is cast to CoreDSO and converted so the journal calls receive a
                // BelreRenESFloor.
                BelreRenESFloor changedFloor = ((CoreDSO)sender).ToDataServiceObject() as BelreRenESFloor;
                ObjectChangedEventArgs args = eventArgs as ObjectChangedEventArgs;

                // Template floors never journal. Event arguments that are not
                // ObjectChangedEventArgs become null through the as cast and are skipped.
                if (changedFloor.Template == false && args != null)
                {
                    foreach (PropertyChangedEventArgs changedArgs in args.ChangedProperties)
                    {
                        // Only the FloorStatus property is examined; other changed properties in
                        // the same event are ignored. OldValue and NewValue are cast to the helper
                        // FloorStatus enum, so a value of another type throws and lands in the
                        // logging catch.
                        if (changedArgs.Property == "FloorStatus")
                        {
                            //Normal to Lock
                            if ((BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)(changedArgs.OldValue) == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Normal && (BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)(changedArgs.NewValue) == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Lock)
                            {
                                JournalEvents.JornalFloorLock(changedFloor);
                            }

                            //Normal to Unlock
                            if ((BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)(changedArgs.OldValue) == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Normal && (BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)(changedArgs.NewValue) == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Unlock)
                            {
                                JournalEvents.JornalFloorUnlock(changedFloor);
                            }

                            //Unlock to Lock
                            if ((BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)(changedArgs.OldValue) == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Unlock && (BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)(changedArgs.NewValue) == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Lock)
                            {
                                JournalEvents.JornalFloorLock(changedFloor);
                            }

                            //Lock to Unlock
                            if ((BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)(changedArgs.OldValue) == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Lock && (BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)(changedArgs.NewValue) == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Unlock)
                            {
                                JournalEvents.JornalFloorUnlock(changedFloor);
                            }

                            //Lock to Normal
                            if ((BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)(changedArgs.OldValue) == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Lock && (BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)(changedArgs.NewValue) == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Normal)
                            {
                                JournalEvents.JornalFloorNormal(changedFloor);
                            }

                            //Unlock to Normal
                            if ((BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)(changedArgs.OldValue) == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Unlock && (BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)(changedArgs.NewValue) == BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Normal)
                            {
                                JournalEvents.JornalFloorNormal(changedFloor);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This handler writes only to the error log, not to trace output.
                String errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: FloorObject.FloorObjectChanged.Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Status overrides arrive as FloorStatusArgs events for BelreRenESFloor.
        /// NotificationReturn.EventManager selects how they are delivered.
        /// </summary>
        private static void RegisterCallbacks()
        {
            // UnRegisterCallbacks passes a new delegate to the same static method, which compares
            // equal to this one under delegate equality.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(FloorStatusArgs), new String[] { typeof(BelreRenESFloor).FullName }, new EventHandler(OnFloorStatusChanged), NotificationReturn.EventManager);
        }
        
        private static void UnRegisterCallbacks()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(FloorStatusArgs), new EventHandler(OnFloorStatusChanged));
        }
       
        /// <summary>
        /// Applies a status override to one floor. It looks up the floor by args.FloorID, cancels
        /// and removes the manual action recorded for that floor's ObjectID, records a new
        /// FloorActionStructure, and then performs the floor action with the requested status. Any
        /// exception inside the try is discarded without logging.
        /// </summary>
        private static void OnFloorStatusChanged(object sender, EventArgs e)
        {
            // Cast and check the EventArg Parameters
            FloorStatusArgs args = e as FloorStatusArgs;
            // Events carrying any other EventArgs type are ignored.
            if (args != null)
            {                     
                BelreRenESFloor floorObject = FindFloorObject(args.FloorID);
                    try
                    {    
                        // The structure records the override as the floor's executed action, keyed
                        // by landing index and holding the requested status, with both action
                        // object references cleared.
                        FloorActionStructure floorActionStructure = new FloorActionStructure();
                        floorActionStructure.FloorIndex = floorObject.LandingIndex;
                        floorActionStructure.FloorOverrideStatus = args.Status;
                        floorActionStructure.ManualActionObject = null;
                        floorActionStructure.EventActionObject = null;
                        // Cancel and remove run before the add, so the new entry is recorded only
                        // after the previous action for this ObjectID has been cleared.
                        ManualActionServerObject.CancelAction(floorObject.ObjectID);
                        ManualActionServerObject.RemoveExecutedManualAction(floorObject.ObjectID);
                        ManualActionServerObject.AddExecutedManualAction(floorObject.ObjectID, floorActionStructure);

                        // The floor action itself runs last, after the executed-action bookkeeping
                        // above is in place.
                        ManualActionServerObject.DoFloorAction(floorObject, args.Status);
                    }
                    catch (Exception)
                    {}
            }
        }

        /// <summary>
        /// Queries the floor cache by ObjectID, with the id passed as a string (42 becomes "42").
        /// Returns the first match converted to BelreRenESFloor. Returns null when nothing matches,
        /// when the conversion yields null, or when the query throws and is logged.
        /// </summary>
        public static BelreRenESFloor FindFloorObject(int objectID)
        {
            CoreDSO[] floor = null;
            String[] columnNames = new String[1];
            String[] columnValues = new String[1];
            try
            {
                columnNames[0] = "ObjectID";
                columnValues[0] = objectID.ToString();

                floor = BaseServerComponent.GetObjectFromCache(typeof(BelreRenESFloor), columnNames, columnValues);

                // If several records match, only the first is used.
                if (floor != null && floor.Length > 0)
                    return floor[0].ToDataServiceObject() as BelreRenESFloor;
                else
                    return null;
            }
            catch (Exception ex)
            {
                String errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: FloorObject.FindFloorObject().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorMessage);
                return null;
            }
        }

        /// <summary>
        /// Works like FindFloorObject but is keyed on the GUID column. The Guid is passed in its
        /// default hyphenated string form. Returns the first match or null.
        /// </summary>
        public static BelreRenESFloor FindFloorObjectByGuid(Guid guid)
        {
            CoreDSO[] floor = null;
            String[] columnNames = new String[1];
            String[] columnValues = new String[1];
            try
            {
                columnNames[0] = "GUID";
                columnValues[0] = guid.ToString();

                floor = BaseServerComponent.GetObjectFromCache(typeof(BelreRenESFloor), columnNames, columnValues);

                if (floor != null && floor.Length > 0)
                    return floor[0].ToDataServiceObject() as BelreRenESFloor;
                else
                    return null;
            }
            catch (Exception ex)
            {
                String errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: FloorObject.FindFloorObject().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorMessage);
                return null;
            }
        }

        /// <summary>
        /// Both LandingIndex and ElevatorGUID are given, which narrows the lookup to one elevator's
        /// landing. If several records match, only the first is returned; otherwise the result is
        /// null.
        /// </summary>
        public static BelreRenESFloor FindFloorObjectByLanding(int LandingIndex, Guid elevatorGUID)
        {
            BelreRenESFloor esFloor = null;
            CoreDSO[] floor = null;
            String[] columnNames = new String[2];
            String[] columnValues = new String[2];
            try
            {
                columnNames[0] = "LandingIndex";
                columnValues[0] = LandingIndex.ToString();
                columnNames[1] = "ElevatorGUID";
                columnValues[1] = elevatorGUID.ToString();

                floor = BaseServerComponent.GetObjectFromCache(typeof(BelreRenESFloor), columnNames, columnValues);

                if (floor != null && floor.Length > 0)
                {
                    esFloor = floor[0].ToDataServiceObject() as BelreRenESFloor;
                    return esFloor;
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                String errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: FloorObject.FindFloorObject().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorMessage);
                return null;
            }
        }

        /// <summary>
        /// Reads the BelreRenES elevator system, not a floor, for the given GroupID. It returns
        /// the first match or null.
        /// </summary>
        public static BelreRenES FindElevatorFloorObjectByGroupID(int groupID)
        {
            CoreDSO[] elevatorSystem = null;
            String[] columnNames = new String[1];
            String[] columnValues = new String[1];
            try
            {
                columnNames[0] = "GroupID";
                columnValues[0] = groupID.ToString();

                // This query targets the BelreRenES type, not the BelreRenESFloor type that
                // Initialize loads into the cache.
                elevatorSystem = BaseServerComponent.GetObjectFromCache(typeof(BelreRenES), columnNames, columnValues);

                if (elevatorSystem != null && elevatorSystem.Length > 0)
                    return elevatorSystem[0].ToDataServiceObject() as BelreRenES;
                else
                    return null;
            }
            catch (Exception ex)
            {
                String errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.FindElevatorSystem().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorMessage);
                return null;
            }

        }

        /// <summary>
        /// Returns every cached BelreRenESFloor as raw CoreDSO entries, without converting them, or
        /// null on failure. It runs the same query as FindAllLaningInCache.
        /// </summary>
        public static CoreDSO[] FindAllFloorObjects()
        {
            try
            {
                return BaseServerComponent.GetObjectFromCacheByType(typeof(BelreRenESFloor));
            }
            catch (Exception ex)
            {
                String errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: FloorObject.FindAllFloorObjects().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorMessage);
                return null;
            }
        }

        /// <summary>
        /// Uses the same criteria as FindFloorObjectByLanding, with the parameters and columns in
        /// the opposite order.
        /// </summary>
        public static BelreRenESFloor FindFloorObjectByElevatorGUIDAndLanding(Guid elevatorGUID, Int32 LandingIndex)
        {
            CoreDSO[] floor = null;
            String[] columnNames = new String[2];
            String[] columnValues = new String[2];
            try
            {
                columnNames[0] = "ElevatorGUID";
                columnValues[0] = elevatorGUID.ToString();
                columnNames[1] = "LandingIndex";
                columnValues[1] = LandingIndex.ToString();

                floor = BaseServerComponent.GetObjectFromCache(typeof(BelreRenESFloor), columnNames, columnValues);

                if (floor != null && floor.Length > 0)
                    return floor[0].ToDataServiceObject() as BelreRenESFloor;
                else
                    return null;

            }
            catch (Exception ex)
            {
                String errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.FindlevatorFloorObjectByElevatorGUID().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorMessage);
                return null;
            }
        }

        /// <summary>
        /// Resets every cached floor whose FloorStatus is not Normal back to Normal. Each reset
        /// goes through UpdateFloorStatus, which logs its own failures, so one failed floor does
        /// not stop the loop over the rest.
        /// </summary>
        public static void InitializeLanding()
        {
            try
            {
                // Scans the whole cached floor set, across all elevators.
                CoreDSO[] CoreFloors = FindAllLaningInCache();

                if (CoreFloors != null)
                {
                    foreach (CoreDSO coreDSO in CoreFloors)
                    {
                        BelreRenESFloor es = coreDSO.ToDataServiceObject() as BelreRenESFloor;
                        // Cache entries that do not convert to BelreRenESFloor are skipped.
                        if (es != null && (BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)es.FloorStatus != BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Normal)
                            UpdateFloorStatus(es.ObjectID, BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Normal);
                    }
                }

            }
            catch (Exception ex)
            {
                String errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.InitializeLanding().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorMessage);
            }
        }

        /// <summary>
        /// Runs the same query as FindAllFloorObjects; InitializeLanding is the caller that uses
        /// this one.
        /// </summary>
        public static CoreDSO[] FindAllLaningInCache()
        {
            try
            {
                return BaseServerComponent.GetObjectFromCacheByType(typeof(BelreRenESFloor));
            }
            catch (Exception ex)
            {
                String errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.FindAllLaningInCache().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorMessage);
                return null;
            }
        }

        /// <summary>
        /// Writes FloorStatus through the client connection as a LanlaVelFloor object with
        /// the same ObjectID, rather than writing to the local cache. Failures are logged and not
        /// rethrown.
        /// </summary>
        public static void UpdateFloorStatus(int ObjectID, BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus status)
        {
            try
            {
                // The helper enum is cast to the ElevatorObjects FloorStatus enum, which converts
                // by underlying numeric value, not by name. The two enums therefore need matching
                // numbers for the status to carry over.
                ClientServerConnection.Instance.UpdateObject(new ObjectKey(typeof(LanlaVelFloor), ObjectID), new string[] { "FloorStatus" }, new object[] { (BRAVEBEX.Enterprise.Common.ElevatorObjects.FloorStatus)status });

            }
            catch (Exception ex)
            {
                String errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.UpdateFloorStatus().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errorMessage);
            }
        }

        /// <summary>
        /// Unlike the other lookups, this one passes the Guid itself rather than its string form
        /// and has no try/catch, so cache exceptions reach the caller.
        /// </summary>
        public static CoreDSO[] FindAllFloorsByGuidInCache(Guid elevatorGUID)
        {
            String[] columnNames = new String[1];
            Object[] columnValues = new Object[1];

            columnNames[0] = "ElevatorGUID";
            columnValues[0] = elevatorGUID;

            return BaseServerComponent.GetObjectFromCache(typeof(BelreRenESFloor), columnNames, columnValues);
        }

        public static BelreRenESFloor FindFloorObjectByLandingGuid(Guid landingGUID)
        {
            // Queries through ElevatorSystem.FindAnyObjectFromCache instead of
            // BaseServerComponent, passes the Guid unconverted, and lets any exception propagate.
            // Returns the first match or null.
            CoreDSO[] floor = ElevatorSystem.FindAnyObjectFromCache(typeof(BelreRenESFloor), new string[] { "GUID" }, new object[] { landingGUID });
            if (floor != null && floor.Length > 0)
                return floor[0].ToDataServiceObject() as BelreRenESFloor;
            return null;
        }
    }
}
