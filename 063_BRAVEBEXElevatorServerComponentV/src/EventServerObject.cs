// Event-driven floor actions, called from the component's start/stop, the channel-up replay, the
// manual-action matrices and the group handlers. Like the ElleTia driver's (064) class of the same name,
// with this driver's floors and commands.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
using FloorStatus = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    /// <summary>
    /// Applies the actions of events (XFEvent) to floors: an activated event secures or unsecures the floors
    /// its action items name (directly or through a group of floors), a cleared-down event returns them to normal.
    /// </summary>
    public static class EventServerObject
    {
        /// <summary>
        /// Loads two live caches. XFEvent changes call EventObjectChanged. ActionItem has no
        /// callback, but GetActionItemsForEvent reads from that cache, so it must be loaded for any
        /// action to run. Failures are logged and not thrown.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                CacheFilter eventCacheFilter = new CacheFilter();
                eventCacheFilter.TypeFullName = typeof(XFEvent).FullName;
                // This callback drives activation and cleardown while the component runs.
                eventCacheFilter.customChangedCallback += EventObjectChanged;
                eventCacheFilter.KeepLive = true;
                BaseServerComponent.LoadCache(eventCacheFilter);

                CacheFilter actionItemCacheFilter = new CacheFilter();
                actionItemCacheFilter.TypeFullName = typeof(ActionItem).FullName;
                actionItemCacheFilter.KeepLive = true;
                BaseServerComponent.LoadCache(actionItemCacheFilter);
            }
            catch (Exception exception)
            {
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(string.Format(CultureInfo.InvariantCulture,
                    "Exception: EventServerObject.Initialize(). Exception Details: {0}", exception.Message), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Unloads the two caches Initialize loaded. Errors are logged and not thrown.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(XFEvent));
                BaseServerComponent.UnLoadCache(typeof(ActionItem));
            }
            catch (Exception exception)
            {
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(string.Format(CultureInfo.InvariantCulture,
                    "Exception: EventServerObject.UnInitialize(). Exception Details: {0}", exception.Message), EventLogEntryType.Error);
            }
        }

        /// <summary>An event's ActiveStatus changed: its actions are performed.</summary>
        private static void EventObjectChanged(object sender, EventArgs args)
        {
            try
            {
                var changed = args as ObjectChangedEventArgs;
                var coreDso = sender as CoreDSO;
                // The sender may arrive as a CoreDSO wrapper or as the XFEvent itself, and both
                // forms are handled.
                XFEvent xfEvent = coreDso != null ? coreDso.ToDataServiceObject() as XFEvent : sender as XFEvent;
                if (changed == null || xfEvent == null)
                    return;
                // Only a change to ActiveStatus starts any work. The break makes sure the actions
                // run once even if several properties changed.
                foreach (PropertyChangedEventArgs property in changed.ChangedProperties)
                {
                    if (property.Property == "ActiveStatus")
                    {
                        // PerformActions does not know which way the status moved; ApplyToFloor
                        // reads the event's current ActiveStatus to choose between applying and
                        // clearing.
                        PerformActions(xfEvent);
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(string.Format(CultureInfo.InvariantCulture,
                    "Exception: EventServerObject.EventObjectChanged(). Exception Details: {0}", exception.Message), EventLogEntryType.Error);
            }
        }

        /// <summary>Performs again the actions of every event that is active (after a channel comes up).</summary>
        public static void ProcessActiveEventSchedules()
        {
            try
            {
                // Only events whose status is Activate are replayed. Cleared or inactive events
                // are not used to reset floors here.
                CoreDSO[] events = BaseServerComponent.GetObjectFromCacheByType(typeof(XFEvent));
                if (events == null)
                    return;
                foreach (CoreDSO eventDso in events)
                {
                    XFEvent xfEvent = eventDso.ToDataServiceObject() as XFEvent;
                    if (xfEvent != null && xfEvent.ActiveStatus == EventStateCode.Activate)
                        PerformActions(xfEvent);
                }
            }
            catch (Exception exception)
            {
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(string.Format(CultureInfo.InvariantCulture,
                    "Exception: EventServerObject.ProcessActiveEventSchedules(). Exception Details: {0}", exception.Message), EventLogEntryType.Error);
            }
        }

        /// <summary>The action items whose source is the event.</summary>
        public static CoreDSO[] GetActionItemsForEvent(int eventObjectID)
        {
            // Matches on the event's full type name and on the id as an invariant string, so event
            // 42 is looked up with SourceID "42".
            return BaseServerComponent.GetObjectFromCache(typeof(ActionItem), new[] { "SourceType", "SourceID" },
                new object[] { typeof(XFEvent).FullName, eventObjectID.ToString(CultureInfo.InvariantCulture) });
        }

        /// <summary>
        /// An action item that targets a floor is applied to that floor. One that targets a group
        /// is applied to each member. Items with any other target type, or with no target type, are
        /// skipped.
        /// </summary>
        private static void PerformActions(XFEvent xfEvent)
        {
            CoreDSO[] actionItems = GetActionItemsForEvent(xfEvent.ObjectID);
            if (actionItems == null)
                return;
            foreach (CoreDSO actionDso in actionItems)
            {
                var action = actionDso.ToDataServiceObject() as ActionItem;
                if (action == null || action.TargetType == null)
                    continue;
                if (action.TargetType.FullName == typeof(VeldadexCCUREFloor).FullName)
                {
                    // The floor path uses only ActionType. ApplyToFloor ignores a null floor.
                    ApplyToFloor(FloorObject.FindFloorObject(action.TargetID), action.ActionType, xfEvent);
                }
                else if (action.TargetType.FullName == typeof(Group).FullName)
                {
                    // For group targets, the command type is the runtime type of ActionObject when
                    // one is set, and ActionType otherwise.
                    string actionType = action.ActionObject == null ? action.ActionType : action.ActionObject.GetType().FullName;
                    CoreDSO[] members = GroupObject.FindGroupMembers(action.TargetID);
                    if (members == null)
                        continue;
                    foreach (CoreDSO member in members)
                    {
                        var groupMember = member.ToDataServiceObject() as GroupMember;
                        // Each member's TargetObjectID is used as the floor id. A lookup that
                        // finds no floor is dropped by ApplyToFloor's null check.
                        if (groupMember != null)
                            ApplyToFloor(FloorObject.FindFloorObject(groupMember.TargetObjectID), actionType, xfEvent);
                    }
                }
            }
        }

        /// <summary>Activate: secure/unsecure the floor (if the event outranks what is in force); Cleardown: back to normal.</summary>
        private static void ApplyToFloor(VeldadexESFloor floor, string actionType, XFEvent xfEvent)
        {
            if (floor == null)
                return;
            FloorStatus status;
            if (actionType == typeof(VeldadexEsSecureCommand).FullName)
                status = FloorStatus.DestinationLocked;
            else if (actionType == typeof(VeldadexEsUnSecureCommand).FullName)
                status = FloorStatus.DestinationUnlocked;
            else
                return;

            if (xfEvent.ActiveStatus == EventStateCode.Activate)
            {
                // An event that does not outrank what is in force on this landing leaves the floor
                // and its recorded entry unchanged.
                if (!ManualActionServerObject.IsPriorityEvent(floor.LandingIndex, xfEvent.Priority))
                    return;
                // The old entry is removed before the new one is added, so each floor holds one
                // entry. ManualActionObject is null and EventActionObject names the event, which
                // marks the floor as held by an event.
                ManualActionServerObject.RemoveExecutedManualAction(floor.ObjectID);
                var floorAction = new FloorActionStructure();
                floorAction.FloorIndex = floor.LandingIndex;
                floorAction.FloorOverrideStatus = status;
                floorAction.ManualActionObject = null;
                floorAction.EventActionObject = xfEvent;
                ManualActionServerObject.AddExecutedManualAction(floor.ObjectID, floorAction);
                ManualActionServerObject.DoFloorAction(floor, status);
            }
            else if (xfEvent.ActiveStatus == EventStateCode.Cleardown || xfEvent.ActiveStatus == EventStateCode.Inactive)
            {
                FloorActionStructure inForce;
                if (ManualActionServerObject.ExecutedFloorManualActions.TryGetValue(floor.ObjectID, out inForce)
                    && inForce.EventActionObject != null && inForce.EventActionObject.ObjectID == xfEvent.ObjectID)
                {
                    ManualActionServerObject.RemoveExecutedManualAction(floor.ObjectID);
                    ManualActionServerObject.DoFloorAction(floor, FloorStatus.Normal);
                }
            }
        }

        /// <summary>A group was deleted: floors held by an event through that group return to normal.</summary>
        public static void FloorEventForGroupDelete(int groupObjectId)
        {
            // A floor is reverted when the event holding it has any action item aimed at the
            // deleted group. The test looks at the event's action items, not at how this floor was
            // reached.
            foreach (KeyValuePair<int, FloorActionStructure> entry in ManualActionServerObject.ExecutedFloorManualActions)
            {
                if (EventTargetsGroup(entry.Value, groupObjectId))
                {
                    ManualActionServerObject.RemoveExecutedManualAction(entry.Key);
                    VeldadexESFloor floor = FloorObject.FindFloorObject(entry.Key);
                    if (floor != null)
                        ManualActionServerObject.DoFloorAction(floor, FloorStatus.Normal);
                }
            }
        }

        /// <summary>A floor left a group: if an event held it through that group, it returns to normal.</summary>
        public static void GroupMemberDeleteForEvent(int floorObjectId, int groupObjectId)
        {
            // Uses the same test as FloorEventForGroupDelete, but for one floor. A floor held
            // manually, or held by an event that does not target the group, is left alone.
            FloorActionStructure entry;
            if (ManualActionServerObject.ExecutedFloorManualActions.TryGetValue(floorObjectId, out entry) && EventTargetsGroup(entry, groupObjectId))
            {
                ManualActionServerObject.RemoveExecutedManualAction(floorObjectId);
                VeldadexESFloor floor = FloorObject.FindFloorObject(floorObjectId);
                if (floor != null)
                    ManualActionServerObject.DoFloorAction(floor, FloorStatus.Normal);
            }
        }

        /// <summary>A floor joined a group: the active events acting on that group act on it too.</summary>
        public static void GroupMemberAddForEvent(int floorObjectId, int groupObjectId)
        {
            // Every active event with an action item aimed at this group is applied to the new
            // member through ApplyToFloor, so the priority check still decides. When several
            // events match, a later one replaces the entry only if it passes that check.
            CoreDSO[] events = BaseServerComponent.GetObjectFromCacheByType(typeof(XFEvent));
            if (events == null)
                return;
            foreach (CoreDSO eventDso in events)
            {
                XFEvent xfEvent = eventDso.ToDataServiceObject() as XFEvent;
                if (xfEvent == null || xfEvent.ActiveStatus != EventStateCode.Activate)
                    continue;
                CoreDSO[] actionItems = GetActionItemsForEvent(xfEvent.ObjectID);
                if (actionItems == null)
                    continue;
                foreach (CoreDSO actionDso in actionItems)
                {
                    var action = actionDso.ToDataServiceObject() as ActionItem;
                    if (action != null && action.TargetType != null && action.TargetType.FullName == typeof(Group).FullName && action.TargetID == groupObjectId)
                    {
                        // The command type is chosen the same way as in PerformActions, so an
                        // event behaves the same for members added later.
                        string actionType = action.ActionObject == null ? action.ActionType : action.ActionObject.GetType().FullName;
                        ApplyToFloor(FloorObject.FindFloorObject(floorObjectId), actionType, xfEvent);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for a missing entry and for a manually held floor, because neither has an
        /// event to check.
        /// </summary>
        private static bool EventTargetsGroup(FloorActionStructure entry, int groupObjectId)
        {
            if (entry == null || entry.EventActionObject == null)
                return false;
            CoreDSO[] actionItems = GetActionItemsForEvent(entry.EventActionObject.ObjectID);
            if (actionItems == null)
                return false;
            foreach (CoreDSO actionDso in actionItems)
            {
                var action = actionDso.ToDataServiceObject() as ActionItem;
                if (action != null && action.TargetType != null && action.TargetType.FullName == typeof(Group).FullName && action.TargetID == groupObjectId)
                    return true;
            }
            return false;
        }
    }
}
