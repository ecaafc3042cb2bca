/*
 * Turns configured actions into floor lock and unlock overrides on an elevator, by two paths. When
 * a BelreRenAction changes, ActionChange, the callback that Initialize registers, reads the
 * action's items and applies Unlock, Lock or None straight to each matching floor.
 * DoAction4ScheduleOnElevator instead walks the cached schedules and collects floor items into a
 * map keyed by floor GUID, then by schedule ObjectID. The items come from each schedule's journal
 * actions, either directly or through event state-change actions. DoFloorScheduleAction then picks
 * one status per floor through CallCollectionFloorLockUnlock. Both paths end with the same
 * ManualActionServerObject sequence: cancel, remove the executed action, record the new one, then
 * perform the floor action.
 */
using System;
using System.Collections.Generic;
using TORLEVO.Enterprise.Common.EventManagement;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Helper;
using FloorStatus = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus;
using LanneDex.CrossFire.Common.Objects;
using System.Collections;
using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities;
using BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    /// <summary>
    /// This class provides event-to-control action initialization and processing.
    /// </summary>
    class ElevatorAction
    {
        /// <summary>
        /// Initialiaze the action change trigger object to capture the update event from client.
        /// </summary>
        static public void Initialize()
        {
            // Register for action change
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ActionNotificationEventArgs), new string[] {
                                                        typeof(BelreRenAction).FullName
                                                        }, ActionChange, NotificationReturn.FullItem);   
        }

        /// <summary>
        /// Runs once per notification. For each item of the changed action that targets a known
        /// floor, it maps the item's ActionID to a floor status. Unless the same originating action
        /// is already recorded for that floor, it then replaces the floor's executed action and
        /// drives the floor. An exception stops the remaining items and is only logged, so floors
        /// handled earlier keep the status already applied.
        /// </summary>
        public static void ActionChange(object sender, EventArgs e)
        {
            try
            {
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "ActionChange is Called");
                // The sender is the changed action. When it is not a BelreRenAction, nothing
                // is done.
                BelreRenAction action = sender as BelreRenAction;
                
                // Null when the notification carries another argument type; then no source details
                // are built and ObjectVictor stays null for both the duplicate check and the floor
                // record.
                ActionNotificationEventArgs eventArg = e as ActionNotificationEventArgs;

                if (action != null)
                {
                    // Find LanneDex.CrossFire.Common.DataServiceLayer for given EventItem id
                    DataServiceObject[] actions = ElevatorActionItemsDetails.FindAllActionsInDb4ParentId(action.ObjectID);
                   
                    // The action's child items are looked up by the action's ObjectID; each names
                    // one device by GUID and type and carries the ActionID to apply.
                    foreach (DataServiceObject ado in actions)
                    {
                        // The using block disposes each item once its floor has been handled; an
                        // entry that is not a BelreRenActionItems becomes null and is skipped, and
                        // a using statement over null does nothing on exit.
                        using (BelreRenActionItems actiondetails = ado as BelreRenActionItems)
                        {
                            if (actiondetails != null)
                            {

                                string parentType = actiondetails.DeviceType;

                                // where are we, do we have a floor or elevator?
                                Guid deviceguid;
                                int actionType;

                                deviceguid = actiondetails.DeviceGUID;                                
                                actionType = actiondetails.ActionID;
                                // The floor lookup runs for every item before the type check; a
                                // device GUID that does not belong to a floor yields null and the
                                // item is skipped.
                                var floorobject = FloorObject.FindFloorObjectByGuid(deviceguid);
                                // Items with no device type, or whose device is not a floor, are
                                // skipped entirely, so no floor change is made for them.
                                if (parentType != null && floorobject != null)
                                {
                                    FloorStatus fs = FloorStatus.None;
                                    // ActionID 1 maps to Unlock and 2 to Lock; any other value,
                                    // such as 0, leaves None, which is still applied below.
                                    // Example: an item with ActionID 2 on a floor at landing 4
                                    // records and performs Lock on that floor.
                                    if (actionType == 1)
                                    {
                                        fs = FloorStatus.Unlock;
                                    }
                                    else if (actionType == 2)
                                    {
                                        fs = FloorStatus.Lock;
                                    }

                                    // Stays null without event args; the same value is both the
                                    // key for the duplicate check and the ActionEventArgs stored
                                    // in the floor record.
                                    VictorActionSturcture ObjectVictor = null;
                                    // Set event args
                                    if (eventArg != null)
                                    {
                                        // The four Source entries are read by key and cast; a
                                        // missing key or a value of another type throws, which the
                                        // outer catch logs, and the remaining items are then not
                                        // processed.
                                        ObjectVictor = new VictorActionSturcture()
                                        {
                                            ActionGUID = (Guid)eventArg.Source["ActionGUID"],
                                            SourceGUID = (Guid)eventArg.Source["SourceGUID"],
                                            SourceType = (String)eventArg.Source["SourceType"],
                                            SourceDSO = (CoreDSO)eventArg.Source["SourceDSO"]
                                        };
                                    }

                                    // The floor is skipped when ManualActionServerObject already
                                    // reports this floor ObjectID with this source description, so
                                    // a repeated notification for the same source is not applied
                                    // again.
                                    if (!ManualActionServerObject.VictorActionExits(floorobject.ObjectID, ObjectVictor))
                                    {
                                        // cancel any active actions
                                        FloorActionStructure floorAction = new FloorActionStructure();
                                        // The record keeps the landing index, the new status and
                                        // the source details; no manual or event action object is
                                        // attached because the change came from an action
                                        // notification.
                                        floorAction.FloorIndex = floorobject.LandingIndex;
                                        floorAction.FloorOverrideStatus = fs;
                                        floorAction.ManualActionObject = null;
                                        floorAction.EventActionObject = null;
                                        floorAction.ActionEventArgs = ObjectVictor;


                                        // The current action is cancelled and the old executed
                                        // record removed before the new record is added, and the
                                        // floor is driven last with the same status that was
                                        // stored in the record.
                                        ManualActionServerObject.CancelAction(floorobject.ObjectID);
                                        ManualActionServerObject.RemoveExecutedManualAction(floorobject.ObjectID);
                                        ManualActionServerObject.AddExecutedManualAction(floorobject.ObjectID, floorAction);
                                        ManualActionServerObject.DoFloorAction(floorobject, fs);

                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so the notification caller never sees it; only
                // the error log and trace get the message and stack trace.
                string errMessage = String.Format(CultureInfo.InvariantCulture, "Exception: ActionChange.  Exception Details: {0}\n Stack trace: {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(errMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errMessage);
            }
        }

        /// <summary>
        ///  Based on controller and its guid do startup actions, ie. like chagnge M mode.
        /// </summary>
        /// <param name="elevatorId">The controller object</param>
        /// <param name="elevatorGuid">The controllerguid</param>
        public static void DoAction4ScheduleOnElevator(int elevatorId, Guid elevatorGuid)
        {
            // Works in two phases: every schedule is examined and matching floor items are
            // gathered into floorCollectionbyScheduleAction, then the gathered map is applied
            // once. If an exception occurs while gathering, the catch skips the apply phase, so no
            // floor is changed.
            try
            {
                var timeSpecItems = SchedulesObject.FindScheduleObjectsInCache();
                // The floor list of this elevator serves only to keep items whose device GUID
                // belongs to one of these floors.
                var floorcollection = FloorObject.FindAllFloorsByGuidInCache(elevatorGuid);
                // Key is floor guid -> timespecobject id -> action guid
                var floorCollectionbyScheduleAction =
                  new Dictionary<Guid, Dictionary<int, List<BelreRenActionItems>>>();
                if (timeSpecItems != null)
                {
                    foreach (var timeSpecItem in timeSpecItems)
                    {
                        if (timeSpecItem != null)
                        {                          
                            TimeSpec sched = timeSpecItem.ToDataServiceObject() as TimeSpec;
                            // Entries that are not TimeSpec, and schedules with ObjectID 1, 10 or
                            // 11, are never processed here.
                            if (sched == null || sched.ObjectID == 1 || sched.ObjectID == 10 || sched.ObjectID == 11)
                            {
                                continue;
                            }

                            // The intervals are loaded before the Active test but are read only on
                            // the inactive path.
                            var timeinterval4ScheduleCollection = FindTimeIntervalObject(sched.ObjectID);
                            DataServiceObject[] actions;
                            // An active schedule uses its journal actions recorded for the Active
                            // state directly.
                            if (sched.Active)
                            {
                                actions = FindAllJournalActionsByTimeSpecGuid(sched.GUID, "Active");
                            }
                            else
                            {                                   
                                // Check entire intervals to see if any of them are active.  
                                // There is a defect in the server times spec that returns a time that should be inactive as inactive but has an Active flag of 1.
                                // This will hit any TimeSpec that has a time interval in its collection
                                bool istimenow = false;
                                if (timeinterval4ScheduleCollection != null && timeinterval4ScheduleCollection.Any())
                                {
                                    foreach (DataServiceObject intervalObject in timeinterval4ScheduleCollection)
                                    {
                                        TimeInterval ti = intervalObject as TimeInterval;
                                        var start = GetStartTime(sched, ti);
                                        DateTime end = GetEndTime(sched, ti, start);
                                        // An interval counts once the current local time is past
                                        // its computed end. Example: a schedule starting on a
                                        // Monday, with an interval at 08:30:00 lasting 2 hours and
                                        // a chosen weekday that gives no shift, ends at 10:30 that
                                        // Monday. At 11:00 that day istimenow becomes true, and
                                        // the loop stops at this first such interval.
                                        istimenow = DateTime.Now > end;
                                        if (istimenow)
                                        {
                                            break;
                                        }
                                    }
                                }

                                // With no intervals, or none whose end has passed, the inactive
                                // schedule contributes nothing.
                                if (!istimenow)
                                {
                                    continue;  // inactive, this is not the one to process
                                }

                                // Otherwise the journal actions recorded for the Inactive state
                                // are used, so an inactive schedule can still add floor items.
                                actions = FindAllJournalActionsByTimeSpecGuid(sched.GUID, "Inactive");
                            }

                            // A null query result adds nothing for this schedule.
                            if (actions != null)
                            {
                                foreach (DataServiceObject ado in actions)
                                {
                                    // Each journal action refers to an action by ActionGUID;
                                    // entries that are not JournalActions become null and are
                                    // skipped.
                                    using (JournalActions ja = ado as JournalActions)
                                    {
                                        if (ja != null)
                                        {
                                            // A non-null result means the journal action points at
                                            // an elevator action whose items are filtered here.
                                            // Otherwise the same GUID is tried as an event
                                            // state-change action in
                                            // DoFlow4ScheduleEventCheck4Controller.
                                            var action = ElevatorAction.FindVeldadexElevatorActionObject(ja.ActionGUID);
                                            if (action != null)
                                            {
                                                // Find LanneDex.CrossFire.Common.DataServiceLayer for given EventItem id
                                                DataServiceObject[] actionItemDetails =
                                                  ElevatorActionItemsDetails.FindAllActionsInDb4ParentId(
                                                    action.ObjectID);
                                                var floorsactionScheduleCollection = new List<BelreRenActionItems>();
                                                if (actionItemDetails != null)
                                                {
                                                    foreach (DataServiceObject actiondetail in actionItemDetails)
                                                    {
                                                        BelreRenActionItems actiondetails = actiondetail as BelreRenActionItems;

                                                        // An item is kept only when its device type equals
                                                        // the floor class name exactly, by case-sensitive
                                                        // string equality, and its device GUID matches a
                                                        // floor of this elevator.
                                                        if (actiondetails != null &&
                                                          actiondetails.DeviceType != null && (
                                                            (actiondetails.DeviceType ==
                                                             "BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelFloor") &&
                                                            floorcollection.Where(
                                                            i =>
                                                            {
                                                                // Each cached floor is converted to a
                                                                // BelreRenESFloor just for the GUID comparison and
                                                                // disposed right after; Any stops at the first
                                                                // match.
                                                                using (BelreRenESFloor floor = i.ToDataServiceObject() as BelreRenESFloor)
                                                                {
                                                                    return floor != null && floor.GUID == actiondetails.DeviceGUID;
                                                                }
                                                            }).Any()))
                                                        {
                                                            floorsactionScheduleCollection.Add(actiondetails);
                                                            // The item is filed under its floor GUID and this
                                                            // schedule's ObjectID, so that DoFloorScheduleAction
                                                            // can later weigh all schedules per floor.
                                                            FillScheduleActionMappingCollection(
                                                              floorCollectionbyScheduleAction, actiondetails,
                                                              sched);

                                                        }
                                                    }
                                                }


                                            }
                                            else
                                            {
                                                // here we have to check event all floor and controllers
                                                DoFlow4ScheduleEventCheck4Controller(ja.ActionGUID, floorcollection,
                                                  floorCollectionbyScheduleAction, sched);

                                            }
                                        }
                                    }                          
                                }
                            }
                        }
                    }
                }

                // Only floors reached by at least one kept item are changed; floors without items
                // keep their current state.
                if (floorCollectionbyScheduleAction.Any())
                {
                    DoFloorScheduleAction(floorCollectionbyScheduleAction);
                }
            }
            catch (Exception ex)
            {
                string errMessage = String.Format(CultureInfo.InvariantCulture, "Exception: DoAction4ScheduleOnController.  Exception Details: {0}\n Stack trace: {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(errMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errMessage);
            }
        }

        /// <summary>
        /// Chooses one status per floor from the gathered map. Schedules are split by their Active
        /// flag, read again from the schedule cache at this point. If any active schedule has items
        /// for the floor, only those are weighed; otherwise the inactive ones are. Example:
        /// schedule 5 active with a Lock item and schedule 7 inactive with an Unlock item give Lock
        /// for that floor, because schedule 7 is ignored while 5 is active.
        /// </summary>
        private static void DoFloorScheduleAction(Dictionary<Guid, Dictionary<int, List<BelreRenActionItems>>> floorCollectionbyScheduleAction)
        {
            try
            {
                // restrieve each floor and run through actions to see if any of them are active and the state it needs to be
                // Each floor with its time specobjectid and actiontype if there is any conflict then we have to take it properly
                foreach (var keyValuePair in floorCollectionbyScheduleAction)
                {
                    // Both Where queries are lazy, so FindScheduleObject runs again each time they
                    // are enumerated.
                    var scheduleCollection = keyValuePair.Value.Where(
                      i => SchedulesObject.FindScheduleObject(i.Key).Active);
                    var ScheduleCollectioninActive = keyValuePair.Value.Where( 
                     i => !SchedulesObject.FindScheduleObject(i.Key).Active);                  
                    if (scheduleCollection.Any())
                    {
                        int retvalue = CallCollectionFloorLockUnlock(scheduleCollection);
                        // -1 means no item had ActionID 0, 1 or 2, so the floor is left untouched;
                        // any other value is a FloorStatus number and is cast back.
                        if (retvalue != -1)
                        {
                            // The map key is the item's device GUID, resolved here as a landing
                            // GUID to get the floor's landing index and ObjectID.
                            var floor = FloorObject.FindFloorObjectByLandingGuid(keyValuePair.Key);
                            FloorActionStructure floorAction = new FloorActionStructure();
                            floorAction.FloorIndex = floor.LandingIndex;
                            floorAction.FloorOverrideStatus = (FloorStatus)retvalue;
                            floorAction.ManualActionObject = null;
                            floorAction.EventActionObject = null;
                            floorAction.ActionEventArgs = null;
                            // Uses the same cancel, remove, add, perform order as ActionChange.
                            // ActionEventArgs is null because no client notification caused this
                            // change, and no duplicate check is made on this path.
                            ManualActionServerObject.CancelAction(floor.ObjectID);
                            ManualActionServerObject.RemoveExecutedManualAction(floor.ObjectID);
                            ManualActionServerObject.AddExecutedManualAction(floor.ObjectID, floorAction);
                            ManualActionServerObject.DoFloorAction(floor, (FloorStatus)retvalue);
                        }
                    }
                    else if ((ScheduleCollectioninActive.Any()))
                    {                                               
                        // Inactive schedules are used only when no active schedule has items for
                        // this floor.
                        int retvalue = CallCollectionFloorLockUnlock(ScheduleCollectioninActive);
                        if (retvalue != -1)
                        {
                            var floor = FloorObject.FindFloorObjectByLandingGuid(keyValuePair.Key);
                            FloorActionStructure floorAction = new FloorActionStructure();
                            floorAction.FloorIndex = floor.LandingIndex;
                            floorAction.FloorOverrideStatus = (FloorStatus)retvalue;
                            floorAction.ManualActionObject = null;
                            floorAction.EventActionObject = null;
                            floorAction.ActionEventArgs = null;
                            ManualActionServerObject.CancelAction(floor.ObjectID);
                            ManualActionServerObject.RemoveExecutedManualAction(floor.ObjectID);
                            ManualActionServerObject.AddExecutedManualAction(floor.ObjectID, floorAction);
                            ManualActionServerObject.DoFloorAction(floor, (FloorStatus)retvalue);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and stops the remaining floors; floors already handled keep
                // their new status.
                string errMessage = String.Format(CultureInfo.InvariantCulture, "Exception: DoDoorReScheduleAction.  Exception Details: {0}\n Stack trace: {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(errMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errMessage);
            }
        }

        /// <summary>
        /// This method returns floorstatus 
        /// </summary>
        /// <param name="scheduleCollection"></param>
        /// <returns></returns>
        private static int CallCollectionFloorLockUnlock(IEnumerable<KeyValuePair<int, List<BelreRenActionItems>>> scheduleCollection)
        {
            // Are any active we can only have one of either unlock or lock
            var activeUnlockTimeSpecs = new List<TimeSpec>();
            // activeLockTimeSpecs serves both the None pass and the Lock pass; it is still empty
            // when the Lock pass starts, because a non-empty None pass has already returned.
            var activeLockTimeSpecs = new List<TimeSpec>();
            // The input is materialised once because up to three loops below enumerate it, and
            // each enumeration of the lazy Where from DoFloorScheduleAction would look up every
            // schedule again.
            var kayValuepair = scheduleCollection as KeyValuePair<int, List<BelreRenActionItems>>[] ??
                               scheduleCollection.ToArray();
            // Priority over all items of all given schedules is Unlock (ActionID 1), then None
            // (0), then Lock (2), and the first category present decides. Example: schedule 5 with
            // items [2, 0] and schedule 7 with [2] give None. Adding one item with ActionID 1
            // anywhere turns the result into Unlock.
            foreach (var item4Schedule in kayValuepair)
            {
                if (item4Schedule.Value.Where(i => i.ActionID == 1).Any())
                {
                    // Only the list's emptiness affects the result; which schedule matched does
                    // not change the returned status.
                    TimeSpec sched = SchedulesObject.FindScheduleObject(item4Schedule.Key);
                    activeUnlockTimeSpecs.Add(sched);
                }
            }

            if (activeUnlockTimeSpecs.Any())
            {
                // Return unlock
                // Floor action is also a state -> the state is valid until another action revokes the action...
                return (int)FloorStatus.Unlock;
            }

            // Are any no-status actions in the collection?
            foreach (var item4Schedule in kayValuepair)
            {
                if (item4Schedule.Value.Where(i => i.ActionID == 0).Any())
                {
                    TimeSpec sched = SchedulesObject.FindScheduleObject(item4Schedule.Key);
                    activeLockTimeSpecs.Add(sched);
                }
            }
            
            if (activeLockTimeSpecs.Any())
            {
                // Return none
                return (int)FloorStatus.None;
            }

            // Are any locks in the collection?
            foreach (var item4Schedule in kayValuepair)
            {
                if (item4Schedule.Value.Where(i => i.ActionID == 2).Any())
                {
                    TimeSpec sched = SchedulesObject.FindScheduleObject(item4Schedule.Key);
                    activeLockTimeSpecs.Add(sched);
                }
            }

            if (activeLockTimeSpecs.Any())
            {
                // Return lock
                return (int)FloorStatus.Lock;
            }
            // Returned for empty input or when every ActionID lies outside 0 to 2; callers treat
            // it as no change.
            return -1;  // -1 undefined
        }

        #region Helpers

        /// <summary>
        /// Returns the TimeInterval records whose ScheduleID equals the given schedule ObjectID as
        /// an array, or null when the query result is not a DataServiceCollection.
        /// </summary>
        public static DataServiceObject[] FindTimeIntervalObject(int timespecobjId)
        {
            object[] parameters = new object[] { timespecobjId };
            DataServiceCollection timeintervals =
                ClientServerConnection.Instance.FindCollection(typeof(TimeInterval), "ScheduleID =? ", parameters) as
                    DataServiceCollection;
            if (timeintervals != null)
            {
                return timeintervals.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Returns the JournalActions whose SourceGUID is the schedule GUID and whose EnumValue
        /// equals the state text passed in ("Active" or "Inactive" from
        /// DoAction4ScheduleOnElevator), or null when the result is not a DataServiceCollection.
        /// </summary>
        public static DataServiceObject[] FindAllJournalActionsByTimeSpecGuid(Guid timespecGuid, string currentstate)
        {
            object[] parameters = new object[] { timespecGuid, currentstate };
            DataServiceCollection collection =
                ClientServerConnection.Instance.FindCollection(typeof(JournalActions),
                                                               "SourceGUID=? and EnumValue = ?", parameters) as
                    DataServiceCollection;
            if (collection != null)
            {
                return collection.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Builds the interval's start from the schedule's start date at the interval's time of
        /// day, then shifts it by the difference between the weekday chosen by GetDayOfWeek and
        /// that date's DayOfWeek, both taken as integers.
        /// </summary>
        private static DateTime GetStartTime(TimeSpec sched, TimeInterval ti)
        {
            DateTime start = DateTime.Now;
            // Only year, month and day of the schedule start are kept; the time of day comes
            // wholly from the interval's hours, minutes and seconds.
            start = new DateTime(sched.StartDateTime.Year, sched.StartDateTime.Month,
                                 sched.StartDateTime.Day, ti.StartTime.Hours,
                                 ti.StartTime.Minutes, ti.StartTime.Seconds);

            // Depending on whether or not Any days are selected and if its a relative date, set the start depending on days of week
            var relativeDate = GetDayOfWeek(ti);
            // numOfDays may be negative, which moves the start back. Example: if the chosen
            // weekday casts to 3 and the date's DayOfWeek casts to 1, the start moves two days
            // forward; equal values leave it unchanged.
            var numOfDays = (int)relativeDate - (int)start.DayOfWeek;
            start = start.AddDays(numOfDays);

            return start;
        }


        /// <summary>
        /// Returns the first enum value, in the ascending order Enum.GetValues yields, whose
        /// matching day flag on the interval is set. AnyDayOfWeek never matches by itself and is
        /// also the result when no day flag is set.
        /// </summary>
        private static DaysOfWeekTypes GetDayOfWeek(TimeInterval ti)
        {
            bool proceed = false;
            foreach (DaysOfWeekTypes aType in Enum.GetValues(typeof(DaysOfWeekTypes)))
            {
                switch (aType)
                {
                    // Members without a day mapping leave proceed false, since a true value would
                    // already have returned.
                    default:
                        {
                            break;
                        }
                    case DaysOfWeekTypes.Sunday:
                        {
                            proceed = ti.Sunday;
                            break;
                        }
                    case DaysOfWeekTypes.Monday:
                        {
                            proceed = ti.Monday;
                            break;
                        }
                    case DaysOfWeekTypes.Tuesday:
                        {
                            proceed = ti.Tuesday;
                            break;
                        }
                    case DaysOfWeekTypes.Wednesday:
                        {
                            proceed = ti.Wednesday;
                            break;
                        }
                    case DaysOfWeekTypes.Thursday:
                        {
                            proceed = ti.Thursday;
                            break;
                        }
                    case DaysOfWeekTypes.Friday:
                        {
                            proceed = ti.Friday;
                            break;
                        }
                    case DaysOfWeekTypes.Saturday:
                        {
                            proceed = ti.Saturday;
                            break;
                        }
                    case DaysOfWeekTypes.AnyDayOfWeek:
                        {
                            proceed = false;
                            break;
                        }
                }

                if (proceed)
                {
                    return aType;
                }
            }
            return DaysOfWeekTypes.AnyDayOfWeek;
        }

        /// <summary>
        /// The end is the start plus the interval's duration; a start of 08:30 with a DurationTime
        /// of 2 hours ends at 10:30 the same day, and a duration crossing midnight ends on a later
        /// date.
        /// </summary>
        private static DateTime GetEndTime(TimeSpec sched, TimeInterval ti, DateTime start)
        {
            return start.Add(ti.DurationTime);
        }

        /// <summary>
        /// Looks up a CoreActionItem by class type name and GUID. The as cast returns null when the
        /// object found is not a BelreRenAction, and DoAction4ScheduleOnElevator uses that null to
        /// switch to the event path.
        /// </summary>
        public static BelreRenAction FindVeldadexElevatorActionObject(Guid actionguid)
        {
            object[] parameters = new object[] { typeof(BelreRenAction).FullName, actionguid};
            object action = ClientServerConnection.Instance.FindObject(typeof(CoreActionItem), "ClassType = ? and GUID = ? ", parameters);
            if (action != null)
            {
                return action as BelreRenAction;
            }
            return null;
        }

        /// <summary>
        /// Adds one item to the map as floor GUID, then schedule ObjectID, then list of items,
        /// creating the inner dictionary or list when absent. Example: items A and B for floor F
        /// under schedule 5, and C for F under schedule 7, give {F: {5: [A, B], 7: [C]}}. The same
        /// item added twice appears twice in its list.
        /// </summary>
        private static void FillScheduleActionMappingCollection(
          Dictionary<Guid, Dictionary<int, List<BelreRenActionItems>>> CollectionbyScheduleAction,
          BelreRenActionItems actiondetails, TimeSpec timespec)
        {
            try
            {
                // For a floor not yet in the map, a fresh inner dictionary holding a one-item list
                // under this schedule is added under the floor GUID.
                if (!CollectionbyScheduleAction.ContainsKey(actiondetails.DeviceGUID))
                {
                    // Create collection of actions
                    var hashSchedulecollection = new Dictionary<int, List<BelreRenActionItems>>();

                    // create collection of actions inside the left add it to the right add the to the collection.
                    // Add an action
                    var acs = new List<BelreRenActionItems>()
                  {
                      actiondetails
                  };

                    // Add the time spec to the schedule action collection
                    if (!hashSchedulecollection.ContainsKey(timespec.ObjectID))
                    {
                        hashSchedulecollection.Add(timespec.ObjectID, acs);
                    }
                    else
                    {
                        hashSchedulecollection[timespec.ObjectID].Add(actiondetails);
                    }

                    if (!CollectionbyScheduleAction.ContainsKey(actiondetails.DeviceGUID))
                    {
                        CollectionbyScheduleAction.Add(actiondetails.DeviceGUID, hashSchedulecollection);
                    }
                }
                else
                {
                    var hashSchedulecollection = CollectionbyScheduleAction[actiondetails.DeviceGUID];
                    // An existing floor entry that is null or empty is replaced by a new inner
                    // dictionary holding only this schedule and item.
                    if ((hashSchedulecollection != null) && hashSchedulecollection.Any())
                    {
                        if (hashSchedulecollection.ContainsKey(timespec.ObjectID))
                        {
                            // Existing collection
                            // Add the action to the pool -> what actions are in the pool currently?
                            var xpool = hashSchedulecollection[timespec.ObjectID];
                            // A null or empty list for the schedule is replaced by a new one-item
                            // list, which is then written back.
                            if ((xpool != null) && xpool.Any())
                            {
                                xpool.Add(actiondetails);
                            }
                            else
                            {
                                xpool = new List<BelreRenActionItems>()
                              {
                                  actiondetails
                              };
                            }
                            // now put the pool back in
                            hashSchedulecollection[timespec.ObjectID] = xpool;
                        }
                        else
                        {
                            // Add an action
                            var acs = new List<BelreRenActionItems>()
                      {
                          actiondetails
                      };

                            // A schedule not yet seen for this floor gets its own one-item list.
                            hashSchedulecollection.Add(timespec.ObjectID, acs);
                            CollectionbyScheduleAction[actiondetails.DeviceGUID] = hashSchedulecollection;

                        }
                    }
                    else
                    {
                        hashSchedulecollection = new Dictionary<int, List<BelreRenActionItems>>();

                        // Add an action
                        var acs = new List<BelreRenActionItems>()
                    {
                      actiondetails
                    };

                        hashSchedulecollection.Add(timespec.ObjectID, acs);
                    }
                    // Writing the inner dictionary back under the floor key is what stores the
                    // replacement created in the null-or-empty case.
                    CollectionbyScheduleAction[actiondetails.DeviceGUID] = hashSchedulecollection;
                       
                }
            }
            catch (Exception ex)
            {
                // On error the item is logged and left out of the map, and the caller goes on with
                // the next item.
                string errMessage = String.Format(CultureInfo.InvariantCulture, "Exception: FillScheduleActionMappingCollection.  Exception Details: {0}\n Stack trace: {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(errMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errMessage);
            }
        } 

        
        /// <summary>
        /// Same lookup as FindVeldadexElevatorActionObject but for ChangeEventStateAction,
        /// returning null when the GUID names another class.
        /// </summary>
        public static ChangeEventStateAction FindEventActionObject(Guid actionguid)
        {
            object[] parameters = new object[] { typeof(ChangeEventStateAction).FullName, actionguid };
            object action = ClientServerConnection.Instance.FindObject(typeof(CoreActionItem), "ClassType = ? and GUID = ? ", parameters);
            if (action != null)
            {
                return action as ChangeEventStateAction;
            }
            return null;
        }

        /// <summary>
        /// Fetches the ChangeEventStateAction by ObjectID; DoFlow4ScheduleEventCheck4Controller
        /// reads EventGUID from the object this typed query returns.
        /// </summary>
        public static ChangeEventStateAction FindEventGuid4MChangeEventStateAction(int objectid)
        {
            object[] parameters = new object[] { typeof(ChangeEventStateAction).FullName, objectid };
            object action = ClientServerConnection.Instance.FindObject(typeof(ChangeEventStateAction), "ClassType = ? and ObjectID = ? ", parameters);
            if (action != null)
            {
                return action as ChangeEventStateAction;
            }
            return null;
        }

        /// <summary>
        /// Lists the event-to-action pairs for one event GUID, limited to pairs whose action item
        /// class is BelreRenAction, or returns null when the result is not a DataServiceCollection.
        /// </summary>
        public static DataServiceObject[] FindEventActionItemCollection4MEventGuidInCache(Guid eventguid)
        {
            object[] parameters = new object[] { eventguid, typeof(BelreRenAction).FullName };
            DataServiceCollection actions = ClientServerConnection.Instance.FindCollection(typeof(EventActionItemPair), "EventGUID=? and ActionItemClassType=?", parameters) as DataServiceCollection;
            if (actions != null)
            {
                return actions.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Follows a schedule's journal action through an event: the GUID resolves to a
        /// ChangeEventStateAction, its event GUID to the event's BelreRenAction pairs, and each
        /// such action to its items. This elevator's floor items are filed under the triggering
        /// schedule, so the floors are affected as if the schedule held the items itself. Any null
        /// step ends the walk without logging.
        /// </summary>
        private static void DoFlow4ScheduleEventCheck4Controller(Guid actionGuid, CoreDSO[] floorCollection,
          Dictionary<Guid, Dictionary<int, List<BelreRenActionItems>>> floorCollectionbyScheduleAction, TimeSpec timespec)
        {
            var action = FindEventActionObject(actionGuid);
            if (action != null)
            {
                ChangeEventStateAction acevent = FindEventGuid4MChangeEventStateAction(action.ObjectID);
                if (acevent != null)
                {

                    // Find LanneDex.CrossFire.Common.DataServiceLayer for given EventItem id
                    DataServiceObject[] actions =
                        FindEventActionItemCollection4MEventGuidInCache(
                        acevent.EventGUID);
                    // A null or empty pair list leaves the map unchanged.
                    if (actions != null && actions.Any())
                    {
                        foreach (DataServiceObject actiondetail in actions)
                        {
                            EventActionItemPair actiondetails = actiondetail as EventActionItemPair;

                            if (actiondetails != null)
                            {
                                // Pairs whose action GUID does not resolve to a BelreRenAction are
                                // skipped.
                                var action4kone = FindVeldadexElevatorActionObject(actiondetails.ActionItemGUID);
                                if (action4kone != null)
                                {
                                    // Find LanneDex.CrossFire.Common.DataServiceLayer for given EventItem id
                                    DataServiceObject[] actiondetails4kone =
                                      ElevatorActionItemsDetails.FindAllActionsInDb4ParentId(
                                        action4kone.ObjectID);
                                 
                                    var floorsactionScheduleCollection = new List<BelreRenActionItems>();

                                    if (actiondetails4kone != null)
                                    {
                                        foreach (DataServiceObject ado in actiondetails4kone)
                                        {
                                            BelreRenActionItems actionkonedetails = ado as BelreRenActionItems;

                                            // Same filter as in DoAction4ScheduleOnElevator: the
                                            // exact floor class name and a device GUID that
                                            // matches one of this elevator's floors.
                                            if (actionkonedetails != null &&
                                                          actionkonedetails.DeviceType != null && (
                                                            (actionkonedetails.DeviceType ==
                                                             "BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelFloor") &&
                                                            floorCollection.Where(
                                                            i =>
                                                            {
                                                                using (BelreRenESFloor floor = i.ToDataServiceObject() as BelreRenESFloor)
                                                                {
                                                                    return floor != null && floor.GUID == actionkonedetails.DeviceGUID;
                                                                }
                                                            }).Any()))
                                            {
                                                floorsactionScheduleCollection.Add(actionkonedetails);
                                                // Filed under the schedule that started the chain,
                                                // not under the event, so DoFloorScheduleAction
                                                // weighs it by that schedule's Active flag.
                                                FillScheduleActionMappingCollection(
                                                  floorCollectionbyScheduleAction, actionkonedetails, timespec);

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
    }
}
