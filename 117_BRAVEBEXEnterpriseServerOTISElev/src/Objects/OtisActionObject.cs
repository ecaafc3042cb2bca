/*
 * Applies lock statuses to elevator floors, either at once when an OtisAction notification arrives
 * or from schedule state when DoAction4ScheduleOnElevator runs for one elevator. Initialize must
 * be called first so the client-server connection routes action notifications to ActionChange. The
 * schedule path walks each cached TimeSpec and pulls the journal actions for its Active or
 * Inactive state. It follows them directly, or through a change-event-state action, to OtisAction
 * items, and gathers floor items into a map keyed by floor GUID and then by schedule ObjectID.
 * DoFloorScheduleAction resolves one status per floor from that map, and both paths apply it
 * through ManualActionServerObject in the same cancel, remove, record, apply order.
 */
namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using TORLEVO.Enterprise.Common.EventManagement;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.ObjectDefinitions;
    using LanneDex.CrossFire.Common.Objects;
    using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
    using BRAVEBEX.Enterprise.Elevator.Helper;
    using FloorStatus = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus;
    using static BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorDriver;
    using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
    using BRAVEBEX.Enterprise.OTISDataServiceObjects;
    using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;

    /// <summary>
    /// Holds only static members; the one piece of shared state is the floor-to-schedule map, which
    /// lives only for a single DoAction4ScheduleOnElevator call and is passed between the private
    /// helpers.
    /// </summary>
    public class OtisActionObject
    {
        #region Static methods

        /// <summary>
        /// Registers ActionChange as the client callback for ActionNotificationEventArgs raised for
        /// OtisAction objects; without this call this class does not register ActionChange.
        /// </summary>
        public static void Initialize()
        {
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(ActionNotificationEventArgs),
                new[] { typeof(OtisAction).FullName },
                ActionChange);
        }

        /// <summary>
        /// Handles one OtisAction notification: each child item that targets a known floor is
        /// turned into a floor status and applied, unless ManualActionServerObject reports the
        /// action already present for that floor. A sender that is null or not an OtisAction is
        /// ignored. The try wraps the whole loop, so an exception on one item is logged and the
        /// items after it are not processed.
        /// </summary>
        public static void ActionChange(object sender, EventArgs e)
        {
            try
            {
                Trace.WriteLineIf(Diagnostics.Traceverbose, "ActionChange is Called");
                var oracleActionObj = sender as OtisAction;
                var actionNotificationEventArgs = e as ActionNotificationEventArgs;
                if (oracleActionObj != null)
                {
                    // Items are fetched with the action's ObjectID as parent; each one is disposed
                    // by the using block once handled.
                    var actionItems =
                        OtisActionItemObject.FindAllActionsInDb4ParentId(oracleActionObj.ObjectID);

                    foreach (var dso in actionItems)
                    {
                        using (var action = dso as OtisActionItems)
                        {
                            if (action != null)
                            {
                                var deviceType = action.DeviceType;
                                var deviceGUID = action.DeviceGUID;
                                var actionId = action.ActionID;
                                // An item whose device GUID matches no floor is skipped, and the
                                // remaining items are still applied.
                                var floorObject = FloorObject.FindFloorObjectByGuid(deviceGUID);

                                // Only a null DeviceType is rejected here; its value is not
                                // compared with a floor type name as the schedule path does.
                                if (deviceType != null && floorObject != null)
                                {
                                    // ActionID 1 maps to Secure and 2 to Unsecure; every other
                                    // value, including 0 or an unknown code, falls back to Normal.
                                    // For example ActionID 2 gives Unsecure and ActionID 3 gives
                                    // Normal.
                                    var floorAction = FloorStatus.Normal;
                                    if (actionId == 1)
                                    {
                                        floorAction = FloorStatus.Secure;
                                    }
                                    else if (actionId == 2)
                                    {
                                        floorAction = FloorStatus.Unsecure;
                                    }

                                    VictorActionSturcture victorActionArgs = null;
                                    // Without event args the structure stays null and is passed as
                                    // null to both the existence check and the stored
                                    // FloorActionStructure. With args the Source entries are cast
                                    // directly, so a missing or mistyped ActionGUID or SourceGUID
                                    // entry throws and ends the whole notification in the catch
                                    // below.
                                    if (actionNotificationEventArgs != null)
                                    {
                                        victorActionArgs = new VictorActionSturcture
                                                               {
                                                                   ActionGUID = ((Guid)actionNotificationEventArgs.Source["ActionGUID"]),
                                                                   SourceGUID =((Guid)actionNotificationEventArgs.Source["SourceGUID"]),
                                                                   SourceType = ((string)actionNotificationEventArgs.Source["SourceType"]),
                                                                   SourceDSO = ((CoreDSO)actionNotificationEventArgs.Source["SourceDSO"])
                                                               };
                                    }

                                    // A true result from VictorActionExits for this floor's
                                    // ObjectID and these args skips the item without cancelling or
                                    // replacing the floor's current action.
                                    if (!ManualActionServerObject.VictorActionExits(floorObject.ObjectID, victorActionArgs))
                                    {
                                        var floorStatus = new FloorActionStructure
                                                              {
                                                                  FloorIndex = floorObject.LandingIndex,
                                                                  FloorOverrideStatus = floorAction,
                                                                  ManualActionObject = null,
                                                                  EventActionObject = null,
                                                                  ActionEventArgs = victorActionArgs
                                                              };

                                        // The floor's current action is cancelled and its executed
                                        // record removed before the new record is added, so the
                                        // stored record matches the status DoFloorAction is about
                                        // to apply.
                                        ManualActionServerObject.CancelAction(floorObject.ObjectID);
                                        ManualActionServerObject.RemoveExecutedManualAction(floorObject.ObjectID);
                                        ManualActionServerObject.AddExecutedManualAction(floorObject.ObjectID, floorStatus);

                                        ManualActionServerObject.DoFloorAction(floorObject, floorAction);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message and stack trace are logged; the exception is not rethrown, so
                // the notification caller sees a normal return.
                var msg = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: {0}.  Exception Details: {1}\n Stack trace: {2}",
                    "ActionChange",
                    ex.Message,
                    ex.StackTrace);

                ErrorHandler.WriteLogEntry(msg, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, msg);
            }
        }
        /// <summary>
        /// Recomputes floor statuses for one elevator from all cached schedules, using only floors
        /// cached under elevatorGuid. Matching floor items from every schedule are merged per floor
        /// and applied once at the end. An exception while gathering is caught below before
        /// DoFloorScheduleAction is reached, so nothing is applied in that pass.
        /// </summary>
        public static void DoAction4ScheduleOnElevator(int elevatorId, Guid elevatorGuid)
        {
            try
            {
                var timeSpecCollection = SchedulesObject.FindScheduleObjectsInCache();
                var floorCollection = FloorObject.FindAllFloorsByGuidInCache(elevatorGuid);
                // Maps a floor item's DeviceGUID to a map from schedule ObjectID to the floor
                // items that schedule requests; filled by FillScheduleActionMappingCollection and
                // read by DoFloorScheduleAction.
                var floorCollectionbyScheduleAction = new Dictionary<Guid, Dictionary<int, List<OtisActionItems>>>();
                if (timeSpecCollection != null)
                {
                    foreach (var dataObject in timeSpecCollection)
                    {
                        if (dataObject != null)
                        {
                            var timespec = ((CoreDSO)dataObject).ToDataServiceObject() as TimeSpec;

                            // Schedules with ObjectID 1, 10 or 11 are left out of this pass, as is
                            // any cached object that does not convert to a TimeSpec.
                            if (timespec != null && (timespec.ObjectID != 1 && timespec.ObjectID != 10 && timespec.ObjectID != 11))
                            {
                                var timeinterval = FindTimeIntervalObject(timespec.ObjectID);
                                DataServiceObject[] actionItems;
                                // An active schedule contributes its Active journal actions
                                // without any interval check.
                                if (timespec.Active)
                                {
                                    actionItems = FindAllJournalActionsByTimeSpecGuid(timespec.GUID, "Active");
                                }
                                else
                                {
                                    // An inactive schedule contributes its Inactive journal
                                    // actions only once one interval's computed end lies before
                                    // the current local time; with no intervals, or none ended,
                                    // the schedule is skipped. Example: an interval starting 08:00
                                    // on the computed day with a 2-hour duration ends at 10:00, so
                                    // at 10:05 that day the Inactive actions are used, while at
                                    // 09:30 the schedule is skipped.
                                    var check4Execution = false;
                                    if ((timeinterval != null) && timeinterval.Any())
                                    {
                                        foreach (var dso in timeinterval)
                                        {
                                            var ti = dso as TimeInterval;
                                            var startTime = GetStartTime(timespec, ti);
                                            var endTime = GetEndTime(timespec, ti, startTime);
                                            check4Execution = DateTime.Now > endTime;
                                            if (check4Execution)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    if (!check4Execution)
                                    {
                                        continue;
                                    }
                                    actionItems = FindAllJournalActionsByTimeSpecGuid(timespec.GUID, "Inactive");
                                }
                                // A null result means the query did not return a
                                // DataServiceCollection, and the schedule then adds nothing.
                                if (actionItems != null)
                                {
                                    foreach (var dso in actionItems)
                                    {
                                        using (var action = dso as JournalActions)
                                        {
                                            if (action != null)
                                            {
                                                // The journal action's ActionGUID is first tried as
                                                // an OtisAction; when it is not one, the else branch
                                                // follows it as a change-event-state action instead.
                                                var veldadexElevatorActionObject = FindVeldadexElevatorActionObject(action.ActionGUID);

                                                if (veldadexElevatorActionObject != null)
                                                {
                                                    //Find ActionDetails return OtisActionItems Collection
                                                    var actionDetailsCollection =
                                                        OtisActionItemObject.FindAllActionsInDb4ParentId(veldadexElevatorActionObject.ObjectID);

                                                    var deviceTypeActionColl = new List<OtisActionItems>();

                                                    if (actionDetailsCollection != null)
                                                    {
                                                        foreach (var dso1 in actionDetailsCollection)
                                                        {
                                                            var actiondetails = dso1 as OtisActionItems;
                                                            if (actiondetails != null)
                                                            {
                                                                // An item is kept only when its DeviceType is the
                                                                // OTISCCUREFloor type name and its DeviceGUID equals
                                                                // the GUID of one of this elevator's floors, so
                                                                // items for other elevators' floors are dropped.
                                                                // Each floor is converted to an OTISESFloor and
                                                                // disposed inside the check, once per candidate
                                                                // item.
                                                                if (actiondetails.DeviceType != null &&
                                                                    (actiondetails.DeviceType ==
                                                                     typeof(OTISCCUREFloor).FullName &&
                                                                     floorCollection.Where(
                                                                         i =>
                                                                         {
                                                                             using
                                                                                 (var floor
                                                                                      = i.ToDataServiceObject() as
                                                                                        OTISESFloor)
                                                                             {
                                                                                 return (floor != null) &&
                                                                                        floor.GUID ==
                                                                                        actiondetails.DeviceGUID;
                                                                             }
                                                                         }).Any()))
                                                                {
                                                                    deviceTypeActionColl.Add(actiondetails);

                                                                    // Entries are recorded under the schedule's
                                                                    // ObjectID, which DoFloorScheduleAction later uses
                                                                    // to read the schedule's Active flag again.
                                                                    FillScheduleActionMappingCollection(floorCollectionbyScheduleAction, actiondetails, timespec);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Reaches floor items through the event linked to a
                                                    // ChangeEventStateAction and filters them the same
                                                    // way as the branch above.
                                                    DoFlow4ScheduleEventCheck4Controller(action.ActionGUID, floorCollection,
                                                                                floorCollectionbyScheduleAction, timespec);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // With no matching floor items, no floor is changed.
                if (floorCollectionbyScheduleAction.Any())
                {
                    DoFloorScheduleAction(floorCollectionbyScheduleAction);
                }
            }
            catch (Exception ex)
            {
                var msg = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: {0}.  Exception Details: {1}\n Stack trace: {2}",
                    "DoAction4ScheduleOnController",
                    ex.Message,
                    ex.StackTrace);

                ErrorHandler.WriteLogEntry(msg, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, msg);
            }
        }

        #region Private Method(s)
        /// <summary>
        /// DoFloorScheduleAction
        /// </summary>
        /// <param name="floorCollectionbyScheduleAction">Dictionary</param>
        private static void DoFloorScheduleAction(
            Dictionary<Guid, Dictionary<int, List<OtisActionItems>>> floorCollectionbyScheduleAction)
        {
            try
            {
                // Schedules that are active now take precedence: when any entry of a floor belongs
                // to an active schedule, only active entries decide its status, and inactive
                // entries count only when none is active. Both queries are lazy, so the Active
                // flag is read through FindScheduleObject each time they are enumerated. Example:
                // floor F with {5: [Unsecure]} from an active schedule and {7: [Secure]} from an
                // inactive one resolves to Unsecure.
                foreach (var kvp in floorCollectionbyScheduleAction)
                {
                    var sch = kvp.Value.Where(i => SchedulesObject.FindScheduleObject(i.Key).Active);
                    var unsch = kvp.Value.Where(i => !SchedulesObject.FindScheduleObject(i.Key).Active);
                    if (sch.Any())
                    {
                        var index = CallCollectionFloorLockUnlock(sch);
                        // -1 means no entry carried a Secure, Normal or Unsecure ActionID, and the
                        // floor is left untouched.
                        if (index != -1)
                        {
                            // kvp.Key is the item's DeviceGUID, used here as a landing GUID to
                            // find the floor.
                            var floorObject = FloorObject.FindFloorByLandingGuid(kvp.Key);
                            // The resolved integer is cast back to FloorStatus; ActionEventArgs
                            // and both action objects are left null for schedule-driven changes.
                            var floorStatus = new FloorActionStructure
                            {
                                FloorIndex = floorObject.LandingIndex,
                                FloorOverrideStatus = (FloorStatus)index,
                                ManualActionObject = null,
                                EventActionObject = null,
                                ActionEventArgs = null,
                            };

                            // Same cancel, remove, record, apply order as ActionChange; the branch
                            // for inactive schedules below repeats it.
                            ManualActionServerObject.CancelAction(floorObject.ObjectID);
                            ManualActionServerObject.RemoveExecutedManualAction(floorObject.ObjectID);
                            ManualActionServerObject.AddExecutedManualAction(floorObject.ObjectID, floorStatus);
                            ManualActionServerObject.DoFloorAction(floorObject, ((FloorStatus)index));
                        }
                    }
                    else if (unsch.Any())
                    {
                        var index = CallCollectionFloorLockUnlock(unsch);
                        if (index != -1)
                        {
                            var floorObject = FloorObject.FindFloorByLandingGuid(kvp.Key);
                            var floorStatus = new FloorActionStructure
                            {
                                FloorIndex = floorObject.LandingIndex,
                                FloorOverrideStatus = (FloorStatus)index,
                                ManualActionObject = null,
                                EventActionObject = null,
                                ActionEventArgs = null,
                            };

                            ManualActionServerObject.CancelAction(floorObject.ObjectID);
                            ManualActionServerObject.RemoveExecutedManualAction(floorObject.ObjectID);
                            ManualActionServerObject.AddExecutedManualAction(floorObject.ObjectID, floorStatus);
                            ManualActionServerObject.DoFloorAction(floorObject, ((FloorStatus)index));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The try wraps the loop over floors, so an exception on one floor is logged and
                // the floors after it are not processed.
                var msg = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: {0}.  Exception Details: {1}\n Stack trace: {2}",
                    "DoDoorReScheduleAction",
                    ex.Message,
                    ex.StackTrace);

                ErrorHandler.WriteLogEntry(msg, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, msg);
            }
        }

        /// <summary>
        /// CallCollectionFloorLockUnlock
        /// </summary>
        /// <param name="scheduleCollection">IEnumerable</param>
        private static int CallCollectionFloorLockUnlock(IEnumerable<KeyValuePair<int, List<OtisActionItems>>> scheduleCollection)
        {
            // Resolves one status from several schedules' items by fixed priority: any Secure item
            // wins, then any Normal, then any Unsecure, and -1 when none match. ActionID is
            // compared with the FloorStatus integer values directly. Example: schedule 5 with
            // [Unsecure] and schedule 7 with [Normal] resolve to Normal; adding schedule 9 with
            // [Secure] makes it Secure. The TimeSpec lists only mark which schedules matched, and
            // only whether they are empty is used.
            var activeLockdown = new List<TimeSpec>();
            var otherAction = new List<TimeSpec>();

            // Materialized once because the input is iterated up to three times;
            // DoFloorScheduleAction passes a lazy Where query that would otherwise run
            // FindScheduleObject again on each pass.
            var enumerable = scheduleCollection as KeyValuePair<int, List<OtisActionItems>>[] ?? scheduleCollection.ToArray();
            foreach (var actionItem in enumerable)
            {
                if (actionItem.Value.Where(i => i.ActionID == (int)FloorStatus.Secure).Any())
                {
                    var timespec = SchedulesObject.FindScheduleObject(actionItem.Key);
                    activeLockdown.Add(timespec);
                }
            }

            if (activeLockdown.Any())
            {
                return (int)FloorStatus.Secure;
            }

            foreach (var actionItem in enumerable)
            {
                if (actionItem.Value.Where(i => i.ActionID == (int)FloorStatus.Normal).Any())
                {
                    var timespec = SchedulesObject.FindScheduleObject(actionItem.Key);
                    otherAction.Add(timespec);
                }
            }

            if (otherAction.Any())
            {
                return (int)FloorStatus.Normal;
            }

            // otherAction is empty here, because a non-empty result from the Normal pass has
            // already returned.
            foreach (var actionItem in enumerable)
            {
                if (actionItem.Value.Where(i => i.ActionID == (int)FloorStatus.Unsecure).Any())
                {
                    var timespec = SchedulesObject.FindScheduleObject(actionItem.Key);
                    otherAction.Add(timespec);
                }
            }

            if (otherAction.Any())
            {
                return (int)FloorStatus.Unsecure;
            }

            return -1;
        }

        /// <summary>
        /// Queries the TimeInterval rows whose ScheduleID equals the schedule ObjectID; returns
        /// null, not an empty array, when the result is not a DataServiceCollection.
        /// </summary>
        public static DataServiceObject[] FindTimeIntervalObject(int timespecobjId)
        {
            object[] args = { timespecobjId };
            var dsc = ClientServerConnection.Instance.FindCollection(typeof(TimeInterval), "ScheduleID =? ", args) as DataServiceCollection;
            return dsc != null ? dsc.ToArray() : null;
        }

        /// <summary>
        /// currentstate is matched against EnumValue; callers pass Active or Inactive according to
        /// the schedule's current state.
        /// </summary>
        public static DataServiceObject[] FindAllJournalActionsByTimeSpecGuid(Guid timespecGuid, string currentstate)
        {
            object[] args = { timespecGuid, currentstate };
            var dsc = ClientServerConnection.Instance.FindCollection(typeof(JournalActions), "SourceGUID=? and EnumValue = ?", args) as DataServiceCollection;
            return dsc != null ? dsc.ToArray() : null;
        }

        /// <summary>
        /// Takes the calendar date of the schedule's StartDateTime, sets the interval's StartTime
        /// hours, minutes and seconds, then shifts by the difference between the integer value of
        /// the interval's first flagged day and that date's System.DayOfWeek. Example: a start date
        /// on a Wednesday (DayOfWeek 3) and a first flagged day whose value is 1 moves the date
        /// back two days. The initial DateTime.Now is always overwritten.
        /// </summary>
        static DateTime GetStartTime(TimeSpec sched, TimeInterval ti)
        {
            var startTime = DateTime.Now;

            startTime = new DateTime(sched.StartDateTime.Year, sched.StartDateTime.Month, sched.StartDateTime.Day, ti.StartTime.Hours, ti.StartTime.Minutes, ti.StartTime.Seconds);

            var noOfDays = (int)GetDayOfWeek(ti) - (int)startTime.DayOfWeek;
            startTime = startTime.AddDays(noOfDays);

            return startTime;
        }

        /// <summary>
        /// Returns the first DaysOfWeekTypes value, in the ascending value order Enum.GetValues
        /// gives, whose flag is set on the interval; only that one day is used, so further flagged
        /// days do not affect the start time. DayOfWeek_Never, or no flag set at all, yields
        /// DayOfWeek_Never.
        /// </summary>
        static DaysOfWeekTypes GetDayOfWeek(TimeInterval ti)
        {
            var state = false;
            foreach (DaysOfWeekTypes type in Enum.GetValues(typeof(DaysOfWeekTypes)))
            {
                switch (type)
                {
                    case DaysOfWeekTypes.DayOfWeek_Sunday:
                        state = ti.Sunday;
                        break;
                    case DaysOfWeekTypes.DayOfWeek_Monday:
                        state = ti.Monday;
                        break;
                    case DaysOfWeekTypes.DayOfWeek_Tuesday:
                        state = ti.Tuesday;
                        break;
                    case DaysOfWeekTypes.DayOfWeek_Wednesday:
                        state = ti.Wednesday;
                        break;
                    case DaysOfWeekTypes.DayOfWeek_Thursday:
                        state = ti.Thursday;
                        break;
                    case DaysOfWeekTypes.DayOfWeek_Friday:
                        state = ti.Friday;
                        break;
                    case DaysOfWeekTypes.DayOfWeek_Saturday:
                        state = ti.Saturday;
                        break;
                    case DaysOfWeekTypes.DayOfWeek_Never:
                        state = false;
                        break;
                }

                // Values the switch does not handle keep the previous state, which is false at
                // that point because a true state returns at once.
                if (state)
                {
                    return type;
                }
            }

            return DaysOfWeekTypes.DayOfWeek_Never;
        }

        /// <summary>
        /// End is start plus the interval's DurationTime; a zero duration makes end equal start.
        /// </summary>
        static DateTime GetEndTime(TimeSpec sched, TimeInterval ti, DateTime start)
        {
            return start.Add(ti.DurationTime);
        }

        /// <summary>
        /// Looks the GUID up among CoreActionItem objects of the OtisAction class type; returns
        /// null both when nothing is found and when the found object is not an OtisAction.
        /// </summary>
        public static OtisAction FindVeldadexElevatorActionObject(Guid actionguid)
        {
            object[] args = { typeof(OtisAction).FullName, actionguid };
            var actionObj = ClientServerConnection.Instance.FindObject(typeof(CoreActionItem), "ClassType = ? and GUID = ? ", args);
            if (actionObj != null)
            {
                return actionObj as OtisAction;
            }

            return null;
        }

        private static void FillScheduleActionMappingCollection(
            Dictionary<Guid, Dictionary<int, List<OtisActionItems>>> CollectionbyScheduleAction,
            OtisActionItems actiondetails, TimeSpec timespec)
        {
            // Adds one item to the nested map under its DeviceGUID and the schedule's ObjectID,
            // creating the inner map or list when missing. Example: items A (floor F, schedule 5),
            // B (F, 5) and C (F, 7) give F → {5: [A, B], 7: [C]}. Items are not de-duplicated,
            // which does not change the priority result. An exception is logged and only this item
            // is lost.
            try
            {
                // First item for this device: a new inner map holding a one-item list is stored
                // and the method returns.
                if (!CollectionbyScheduleAction.ContainsKey(actiondetails.DeviceGUID))
                {
                    var scheActionMap = new Dictionary<int, List<OtisActionItems>>();

                    var actionDetls = new List<OtisActionItems> { actiondetails };

                    if (!scheActionMap.ContainsKey(timespec.ObjectID))
                    {
                        scheActionMap.Add(timespec.ObjectID, actionDetls);
                    }
                    else
                    {
                        scheActionMap[timespec.ObjectID].Add(actiondetails);
                    }

                    if (!CollectionbyScheduleAction.ContainsKey(actiondetails.DeviceGUID))
                    {
                        CollectionbyScheduleAction.Add(actiondetails.DeviceGUID, scheActionMap);
                    }
                    return;
                }
                var dict = CollectionbyScheduleAction[actiondetails.DeviceGUID];
                // An inner map that is null or empty is replaced by a new one holding only this
                // item.
                if (dict != null && dict.Any())
                {
                    if (dict.ContainsKey(timespec.ObjectID))
                    {
                        var otisActionItemList = dict[timespec.ObjectID];
                        // A null or empty list under the schedule ID is replaced by a new one-item
                        // list.
                        if (otisActionItemList != null && otisActionItemList.Any())
                        {
                            otisActionItemList.Add((actiondetails));
                        }
                        else
                        {
                            otisActionItemList = new List<OtisActionItems> { actiondetails };
                        }
                        dict[timespec.ObjectID] = otisActionItemList;
                    }
                    else
                    {
                        var actionDetls = new List<OtisActionItems> { actiondetails };

                        dict.Add(timespec.ObjectID, actionDetls);
                        CollectionbyScheduleAction[actiondetails.DeviceGUID] = dict;
                    }
                }
                else
                {
                    dict = new Dictionary<int, List<OtisActionItems>>();
                    var actionDetls = new List<OtisActionItems> { actiondetails };

                    dict.Add(timespec.ObjectID, actionDetls);
                }
                // The write-back stores the new inner map made in the else branch; in the other
                // branches it reassigns the same instance.
                CollectionbyScheduleAction[actiondetails.DeviceGUID] = dict;
            }
            catch (Exception ex)
            {
                var msg = string.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: {0}.  Exception Details: {1}\n Stack trace: {2}",
                    "FillScheduleActionMappingCollection",
                    ex.Message,
                    ex.StackTrace);

                ErrorHandler.WriteLogEntry(msg, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, msg);
            }

        }


        /// <summary>
        /// FindEventActionObject
        /// </summary>
        /// <returns>ChangeEventStateActionObj</returns>
        public static ChangeEventStateAction FindEventActionObject(Guid actionguid)
        {
            // Looks the GUID up among CoreActionItem objects of the ChangeEventStateAction class
            // type; null when not found or of another type.
            object[] args = { typeof(ChangeEventStateAction).FullName, actionguid };
            var actionObj = ClientServerConnection.Instance.FindObject(typeof(CoreActionItem), "ClassType = ? and GUID = ? ", args);
            if (actionObj != null)
            {
                return actionObj as ChangeEventStateAction;
            }

            return null;
        }

        public static ChangeEventStateAction FindEventGuid4MChangeEventStateAction(int objectid)
        {
            // Reads the action again by ObjectID, queried as a ChangeEventStateAction; its
            // EventGUID is what DoFlow4ScheduleEventCheck4Controller follows next.
            object[] args = { typeof(ChangeEventStateAction).FullName, objectid };
            var actionObj = ClientServerConnection.Instance.FindObject(typeof(ChangeEventStateAction), "ClassType = ? and ObjectID = ? ", args);
            if (actionObj != null)
            {
                return actionObj as ChangeEventStateAction;
            }

            return null;
        }

        public static DataServiceObject[] FindEventActionItemCollection4MEventGuidInCache(Guid eventguid)
        {
            // Returns the event-to-action pairs for the given event whose action item class is
            // OtisAction; null when the result is not a DataServiceCollection.
            object[] args = { eventguid, typeof(OtisAction).FullName };
            var dsc = ClientServerConnection.Instance.FindCollection(typeof(EventActionItemPair), "EventGUID=? and ActionItemClassType=?", args) as DataServiceCollection;
            return dsc != null ? dsc.ToArray() : null;
        }

        private static void DoFlow4ScheduleEventCheck4Controller(Guid actionGuid, CoreDSO[] floorCollection, Dictionary<Guid, Dictionary<int, List<OtisActionItems>>> floorCollectionbyScheduleAction, TimeSpec timespec)
        {
            // Follows a journal action that is not itself an OtisAction as a
            // ChangeEventStateAction to its event, then through that event's OtisAction pairs to
            // their items, adding matching floor items under the originating schedule. Any lookup
            // that returns null ends this chain quietly. There is no catch here, so an exception
            // reaches DoAction4ScheduleOnElevator's handler and nothing from that pass is applied.
            var changeEventStateActionObj = FindEventActionObject(actionGuid);
            if (changeEventStateActionObj != null)
            {
                var chgEventStateActionObj = FindEventGuid4MChangeEventStateAction(changeEventStateActionObj.ObjectID);
                if (chgEventStateActionObj != null)
                {
                    var actionCollection = FindEventActionItemCollection4MEventGuidInCache(chgEventStateActionObj.EventGUID);
                    if (actionCollection != null && actionCollection.Any())
                    {
                        foreach (var dso in actionCollection)
                        {
                            var eventActionPair = dso as EventActionItemPair;
                            if (eventActionPair != null)
                            {
                                var veldadexElevatorActionObject = FindVeldadexElevatorActionObject(eventActionPair.ActionItemGUID);
                                if (veldadexElevatorActionObject != null)
                                {
                                    var actionDetailsCollection = OtisActionItemObject.FindAllActionsInDb4ParentId(veldadexElevatorActionObject.ObjectID);

                                    var deviceTypeActionColl = new List<OtisActionItems>();

                                    if (actionDetailsCollection != null)
                                    {
                                        foreach (var dso1 in actionDetailsCollection)
                                        {
                                            var actiondetails = dso1 as OtisActionItems;
                                            if (actiondetails != null)
                                            {
                                                // Same filter as the direct path: only
                                                // OTISCCUREFloor items whose DeviceGUID matches one
                                                // of this elevator's floors are kept.
                                                if (actiondetails.DeviceType != null &&
                                                    (actiondetails.DeviceType ==
                                                     typeof(OTISCCUREFloor).FullName &&
                                                     floorCollection.Where(
                                                         i =>
                                                         {
                                                             using (var floor = i.ToDataServiceObject() as OTISESFloor)
                                                             {
                                                                 return (floor != null) && (floor.GUID == actiondetails.DeviceGUID);
                                                             }
                                                         }).Any()))
                                                {
                                                    deviceTypeActionColl.Add(actiondetails);
                                                    FillScheduleActionMappingCollection(
                                                        floorCollectionbyScheduleAction, actiondetails, timespec);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #endregion
    }
}
