using System;
using System.Collections.Generic;
using System.Linq;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    using System.Diagnostics;
    using System.Globalization;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.EventServer;
    using LanneDex.CrossFire.Common.ObjectDefinitions;
    using LanneDex.CrossFire.Common.Objects;
    using BRAVEBEX.Enterprise.Common.BaseServerComponent;
    using BRAVEBEX.Enterprise.Common.ElevatorObjects;
    using BRAVEBEX.Enterprise.Common.IxteRex;
    using BRAVEBEX.Enterprise.Elevator.Common.EventArgs;
    using BRAVEBEX.Enterprise.Elevator.Helper;
    using FloorStatus = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus;
    using BRAVEBEX.Enterprise.Objects.LanlaVel;

    /// <summary>
    /// Handles the Static Initialize and Unintialize methods and contains the handlers for events and actions.
    /// </summary>
    public class EventServerObject
    {
        public static void Initialize()
        {
            try
            {
                // The changed and deleted callbacks are attached to the event cache filter, so
                // cache updates to XFEvent objects drive the floor actions in this class.
                CacheFilter eventCaceFilter = new CacheFilter();
                eventCaceFilter.TypeFullName = typeof(XFEvent).FullName;
                eventCaceFilter.customChangedCallback += new EventHandler(EventObjectChanged);
                eventCaceFilter.customDeletedCallback += new EventHandler(EventObjectDeleted);
                eventCaceFilter.KeepLive = true;
                BaseServerComponent.LoadCache(eventCaceFilter);

                // ActionItem objects get their own live cache so that GetActionItemsForEvent can
                // find an event's actions without a database query.
                CacheFilter actionItemCacheFilter = new CacheFilter();
                actionItemCacheFilter.TypeFullName = typeof(ActionItem).FullName;
                actionItemCacheFilter.KeepLive = true;
                BaseServerComponent.LoadCache(actionItemCacheFilter);
            }
            catch (System.Exception exception)
            {
                // Only the inner exception is logged, so the text is blank when the exception has
                // no inner exception.
                string traceMessage =
                    string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        "Exception: EventServerObject.Static.Initialize(). Exception Details:  {0} ",
                        exception.InnerException);

                ElleTia._errorHandler.WriteLogEntry(traceMessage, EventLogEntryType.Error);
            }
        }

        public static void UnInitialize()
        {
            try
            {
                // Removal is keyed on the created and deleted event-args types and on new
                // delegates for the same static handlers.
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectCreatedEventArgs), new EventHandler(EventObjectChanged));
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectDeletedEventArgs), new EventHandler(EventObjectDeleted));
            }
            catch (System.Exception exception)
            {
                string traceMessage =
                    string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        "Exception: EventServerObject.Static.Shutdown() Exception Details: {0} ",
                        exception.InnerException);

                ElleTia._errorHandler.WriteLogEntry(traceMessage, EventLogEntryType.Error);
            }
        }

        public static void EventObjectChanged(object sender, EventArgs args)
        {
            try
            {
                // Check for null condition
                if (sender == null)
                {
                    return;
                }

                // Only the sender is null-checked. A sender that is not a CoreDSO makes the cast
                // throw, and that exception is caught and logged below.
                ObjectChangedEventArgs objEventArgs = args as ObjectChangedEventArgs;
                XFEvent xfEventObject = ((CoreDSO)sender).ToDataServiceObject() as XFEvent;

                if (objEventArgs != null)
                {
                    foreach (PropertyChangedEventArgs property in objEventArgs.ChangedProperties)
                    {
                        // The event is acted on only when ActiveStatus is among the changed
                        // properties. Changes to other properties never touch the floors.
                        if (property.Property == "ActiveStatus" && xfEventObject != null)
                        {
                            //// Event's ActionItems
                            DataServiceCollection dsoCollectionActions =
                                ClientServerConnection.Instance
                                    .FindCollection(
                                        typeof(ActionItem),
                                        "SourceType = ? AND SourceID = ?",
                                        new object[] { typeof(XFEvent).FullName, xfEventObject.ObjectID }) as DataServiceCollection;

                            if (dsoCollectionActions != null && dsoCollectionActions.Count > 0)
                            {
                                // Begin if event is activated.
                                if (xfEventObject.ActiveStatus == EventStateCode.Activate)
                                {
                                    foreach (ActionItem action in dsoCollectionActions)
                                    {
                                        EventServerObject.PerformAction(action, xfEventObject);
                                    }
                                }
                                else if (xfEventObject.ActiveStatus == EventStateCode.Cleardown)
                                {
                                    foreach (ActionItem action in dsoCollectionActions)
                                    {
                                        EventServerObject.PerformAction(action, xfEventObject);
                                    }
                                }

                                // End If Event is Activated
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                string traceMessage = string.Format(
                        System.Globalization.CultureInfo.InvariantCulture,
                        "Exception: EventServerObject.Static.EventObjectChanged(). Exception Details: {0} ",
                        exception.InnerException);

                ElleTia._errorHandler.WriteLogEntry(traceMessage, EventLogEntryType.Error);
            }
        }

        public static void EventObjectDeleted(object sender, EventArgs args)
        {
            try
            {
                // Check for null condition
                if (sender == null)
                {
                    return;
                }

                // The event object is taken from the deleted DSO, and every floor record set by
                // that event is removed and its floor restored to normal.
                XFEvent xfEventObject = ((CoreDSO)sender).ToDataServiceObject() as XFEvent;

                if (xfEventObject != null)
                {
                    foreach (KeyValuePair<int, Utilities.FloorActionStructure> eventFloorAction in ManualActionServerObject.ExecutedFloorManualActions.ToList())
                    {
                        if (eventFloorAction.Value.EventActionObject != null &&
                            eventFloorAction.Value.EventActionObject.ObjectID == xfEventObject.ObjectID)
                        {
                            ManualActionServerObject.RemoveExecutedManualAction(eventFloorAction.Key);

                            BelreRenESFloor floorCoreObject = FloorObject.FindFloorObject(eventFloorAction.Key);
                            if (floorCoreObject != null)
                            {
                                ManualActionServerObject.DoFloorAction(floorCoreObject, FloorStatus.Normal);
                            }
                        }
                    }
                                      
                }
            }
            catch (Exception exception)
            {
                string traceMessage = string.Format(
                        System.Globalization.CultureInfo.InvariantCulture,
                        "Exception: EventServerObject.Static.EventObjectDeleted(). Exception Details: {0} ",
                        exception.InnerException);

                ElleTia._errorHandler.WriteLogEntry(traceMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// To find the Event Objects in the cache.
        /// </summary>
        /// <returns>
        /// Collection of XFEvent Objects found in the cache.
        /// </returns>
        public static CoreDSO[] FindAllEvents()
        {
            return BaseServerComponent.GetObjectFromCache(typeof(XFEvent), null, null);
        }

        /// <summary>
        /// To process the Event Schedule on Astra Server Startup.
        /// </summary>
        public static void ProcessActiveEventSchedules()
        {
            try
            {
                //// Final Failsafe Test - Process All the Events once Schedules are ready!
                CoreDSO[] ourEvents = FindAllEvents();

                // The startup pass runs over every cached event, and only events that qualify get
                // their actions performed.
                if (ourEvents != null)
                {
                    foreach (CoreDSO eventDso in ourEvents)
                    {
                        XFEvent xfEvent = eventDso.ToDataServiceObject() as XFEvent;
                        if (xfEvent == null)
                        {
                            continue;
                        }

                        // An event qualifies if it is already active, or if it is enabled and its
                        // ActiveScheduleID is neither 0 nor 1. For example, an enabled event with
                        // schedule ID 5 is replayed even when it is not in the Activate state.
                        if (xfEvent.ActiveStatus == EventStateCode.Activate ||
                            (xfEvent.Enabled &&
                            xfEvent.ActiveScheduleID != 0 && xfEvent.ActiveScheduleID != 1)) 
                        {
                            //// Event's ActionItems
                            CoreDSO[] foundActionItems = GetActionItemsForEvent(xfEvent.ObjectID);

                            // These action items come from the ActionItem cache, not the database,
                            // so the cache must already be loaded by Initialize before this runs.
                            if (foundActionItems != null)
                            {
                                foreach (CoreDSO actionItemDso in foundActionItems)
                                {
                                    ActionItem action  =  actionItemDso.ToDataServiceObject() as ActionItem;
                                    // PerformAction acts only on Activate or Cleardown. A
                                    // qualifying event in any other state passes through here
                                    // without any change to its floors.
                                    PerformAction(action, xfEvent);
                                }
                            }
                        }
                    }//// End For Each Event
                }
            }
                //// Failsafe
            catch
            {
                //// Don't Care!
            }
        }

        public static CoreDSO[] GetActionItemsForEvent(int eventObjectID)
        {
            // The cache lookup matches on strings, so the event ID is passed as its ToString text
            // against SourceID.
            string[] whereCause = new string[2];
            string[] condition = new string[2];

            whereCause[0] = "SourceType";
            condition[0] = typeof(XFEvent).FullName;
            whereCause[1] = "SourceID";
            condition[1] = eventObjectID.ToString();

            return BaseServerComponent.GetObjectFromCache(typeof(ActionItem), whereCause, condition);
        }

        private static void PerformAction(ActionItem action, XFEvent xfEventObject)
        {
            // Actions without a target type are ignored. The target is either a single floor or a
            // Group whose members are floors.
            if (action != null && action.TargetType != null)
            {
                // This event is for the floor only
                if (action.TargetType.FullName == typeof(LanlaVelFloor).FullName)
                {
                    BelreRenESFloor floorObject = FloorObject.FindFloorObject(action.TargetID);
                    
                    // Check for null condition
                    if (floorObject != null && ManualActionServerObject.IsPriorityEvent(floorObject.LandingIndex, xfEventObject.Priority))
                    {
                        // begin if floor is for secure
                        if (action.ActionType == typeof(BelreRenESSecureCommand).FullName)
                        {
                            // Case event active
                            if (xfEventObject.ActiveStatus == EventStateCode.Activate)
                            {
                                // Check if the event already has a ManualAction for the Same Floor, this condition will never happen as we maintain an array
                                // of Event Floors and its corresponding ManualAction object, but in case we end with situation, then this code will help us avoid the issues.
                                ManualActionServerObject.CheckForActionExists(action);
                                    
                                // Remove floor Action if already Present for the Same Floor
                                ManualActionServerObject.RemoveExecutedManualAction(floorObject.ObjectID);

                                // Check for whether secure mode for ground level is on 
                                // Create an instance of floor Action object and fill it up with Floor Sub Group, Floor Override Status and Event Action object 
                                // and add this floor object on the Slave 
                                Utilities.FloorActionStructure floorAction = new Utilities.FloorActionStructure();
                                floorAction.FloorIndex = floorObject.LandingIndex;
                                floorAction.FloorOverrideStatus = FloorStatus.Secure;
                                // ManualActionObject stays null and EventActionObject is set. The
                                // group-change handlers below rely on this to tell event-driven
                                // records apart.
                                floorAction.ManualActionObject = null;
                                floorAction.EventActionObject = xfEventObject;
                                    
                                // The record is stored before the floor command is sent, so it is
                                // already in the collection when DoFloorAction runs.
                                ManualActionServerObject.AddExecutedManualAction(floorObject.ObjectID, floorAction);

                                // Call to perform elevator action for floor secure mode
                                ManualActionServerObject.DoFloorAction(floorObject, FloorStatus.Secure);
                            }
                            // Else if the event is in end state period
                            else if (xfEventObject.ActiveStatus == EventStateCode.Cleardown)
                            {
                                // Check if the event is cleared
                                if (ManualActionServerObject.ExecutedFloorManualActions.ContainsKey(floorObject.ObjectID))
                                {
                                    ////// Remove floor Action if already Present for the Same Floor (Second safety for events that have multiple ActionItems to the same floor)
                                    ManualActionServerObject.RemoveExecutedManualAction(floorObject.ObjectID);

                                    //// Turn Off Secure Mode
                                    ManualActionServerObject.DoFloorAction(floorObject, FloorStatus.Normal);
                                }
                            } // End if the event is in end state period
                        }
                        // else if the floor is for unsecure 
                        else if (action.ActionType == typeof(BelreRenESUnSecureCommand).FullName)
                        {
                            // Case event active
                            if (xfEventObject.ActiveStatus == EventStateCode.Activate)
                            {
                                // Check if the event already has a ManualAction for the Same Floor, this condition will never happen as we maintain an array
                                // of Event Floors and its corresponding ManualAction object, but in case we end with situation, then this code will help us avoid the issues.
                                ManualActionServerObject.CheckForActionExists(action);

                                // Remove floor Action if already Present for the Same Floor
                                ManualActionServerObject.RemoveExecutedManualAction(floorObject.ObjectID);

                                // Check for whether secure mode for ground level is on 
                                // Create an instance of floor Action object and fill it up with Floor Sub Group, Floor Override Status and Event Action object 
                                // and add this floor object on the Slave 
                                Utilities.FloorActionStructure floorAction = new Utilities.FloorActionStructure();
                                floorAction.FloorIndex = floorObject.LandingIndex;
                                floorAction.FloorOverrideStatus = FloorStatus.Unsecure;
                                floorAction.ManualActionObject = null;
                                floorAction.EventActionObject = xfEventObject;

                                ManualActionServerObject.AddExecutedManualAction(floorObject.ObjectID, floorAction);

                                // Call to perform elevator action for floor secure mode
                                ManualActionServerObject.DoFloorAction(floorObject, FloorStatus.Unsecure);
                            }
                            // Else if the event is in end state period
                            else if (xfEventObject.ActiveStatus == EventStateCode.Cleardown)
                            {
                                // Check if the event is cleared
                                if (ManualActionServerObject.ExecutedFloorManualActions.ContainsKey(floorObject.ObjectID))
                                {
                                    ////// Remove floor Action if already Present for the Same Floor (Second safety for events that have multiple ActionItems to the same floor)
                                    ManualActionServerObject.RemoveExecutedManualAction(floorObject.ObjectID);

                                    //// Turn Off Secure Mode
                                    ManualActionServerObject.DoFloorAction(floorObject, FloorStatus.Normal);
                                }
                            } // End if the event is in end state period
                        } // End if it is a floor action action type object
                    }
                }
                else if (action.TargetType.FullName == typeof(Group).FullName)
                {
                    // Group actions are told apart by the runtime type of ActionObject, while
                    // single-floor actions compare the ActionType name string.
                    Type actionType = action.ActionObject.GetType();
                    CoreDSO[] foundGroupMembers = GroupObject.FindGroupMembers(action.TargetID);
                    // An empty group, or one that cannot be found, leaves every floor unchanged.
                    if (foundGroupMembers != null && foundGroupMembers.Count() >= 1)
                    {
                        foreach (CoreDSO groupMemberDso in foundGroupMembers)
                        {
                            // The as-cast to GroupMember is dereferenced directly, so a member
                            // that is not a GroupMember throws here.
                            BelreRenESFloor floorObject = FloorObject.FindFloorObject((groupMemberDso.ToDataServiceObject() as GroupMember).TargetObjectID);

                            // Check for null condition
                            if (floorObject != null && ManualActionServerObject.IsPriorityEvent(floorObject.LandingIndex, xfEventObject.Priority))
                            {
                                // begin if floor is for secure
                                if (actionType == typeof(BelreRenESSecureCommand))
                                {
                                    // Case event active
                                    if (xfEventObject.ActiveStatus == EventStateCode.Activate)
                                    {
                                        // Check if the event already has a ManualAction for the Same Floor, this condition will never happen as we maintain an array
                                        // of Event Floors and its corresponding ManualAction object, but in case we end with situation, then this code will help us avoid the issues.
                                        ManualActionServerObject.CheckForActionExists(action);

                                        // Remove floor Action if already Present for the Same Floor
                                        ManualActionServerObject.RemoveExecutedManualAction(floorObject.ObjectID);

                                        // Check for whether secure mode for ground level is on 
                                        // Create an instance of floor Action object and fill it up with Floor Sub Group, Floor Override Status and Event Action object 
                                        // and add this floor object on the Slave 
                                        Utilities.FloorActionStructure floorAction = new Utilities.FloorActionStructure();
                                        floorAction.FloorIndex = floorObject.LandingIndex;
                                        floorAction.FloorOverrideStatus = FloorStatus.Secure;
                                        floorAction.ManualActionObject = null;
                                        floorAction.EventActionObject = xfEventObject;

                                        ManualActionServerObject.AddExecutedManualAction(floorObject.ObjectID, floorAction);

                                        // Call to perform elevator action for floor secure mode
                                        ManualActionServerObject.DoFloorAction(floorObject, FloorStatus.Secure);
                                    }                              
                                    // Else if the event is in end state period
                                    else if (xfEventObject.ActiveStatus == EventStateCode.Cleardown)
                                    {
                                        // Check if the event is cleared
                                        if (ManualActionServerObject.ExecutedFloorManualActions.ContainsKey(floorObject.ObjectID))
                                        {
                                            ////// Remove floor Action if already Present for the Same Floor (Second safety for events that have multiple ActionItems to the same floor)
                                            ManualActionServerObject.RemoveExecutedManualAction(floorObject.ObjectID);

                                            //// Turn Off Secure Mode
                                            ManualActionServerObject.DoFloorAction(floorObject, FloorStatus.Normal);
                                        }
                                    } // End If event is in End State period
                                }
                                // else if the floor is for unsecure 
                                else if (actionType == typeof(BelreRenESUnSecureCommand))
                                {
                                    // Case event active
                                    if (xfEventObject.ActiveStatus == EventStateCode.Activate)
                                    {
                                        // Check if the event already has a ManualAction for the Same Floor, this condition will never happen as we maintain an array
                                        // of Event Floors and its corresponding ManualAction object, but in case we end with situation, then this code will help us avoid the issues.
                                        ManualActionServerObject.CheckForActionExists(action);

                                        // Remove floor Action if already Present for the Same Floor
                                        ManualActionServerObject.RemoveExecutedManualAction(floorObject.ObjectID);

                                        // Check for whether secure mode for ground level is on 
                                        // Create an instance of floor Action object and fill it up with Floor Sub Group, Floor Override Status and Event Action object 
                                        // and add this floor object on the Slave 
                                        Utilities.FloorActionStructure floorAction = new Utilities.FloorActionStructure();
                                        floorAction.FloorIndex = floorObject.LandingIndex;
                                        floorAction.FloorOverrideStatus = FloorStatus.Unsecure;
                                        floorAction.ManualActionObject = null;
                                        floorAction.EventActionObject = xfEventObject;

                                        ManualActionServerObject.AddExecutedManualAction(floorObject.ObjectID, floorAction);

                                        // Call to perform elevator action for floor secure mode
                                        ManualActionServerObject.DoFloorAction(floorObject, FloorStatus.Unsecure);
                                    }
                                    // Else if the event is in end state period
                                    else if (xfEventObject.ActiveStatus == EventStateCode.Cleardown)
                                    {
                                        // Check if the event is cleared
                                        if (ManualActionServerObject.ExecutedFloorManualActions.ContainsKey(floorObject.ObjectID))
                                        {
                                            ////// Remove floor Action if already Present for the Same Floor (Second safety for events that have multiple ActionItems to the same floor)
                                            ManualActionServerObject.RemoveExecutedManualAction(floorObject.ObjectID);

                                            //// Turn Off Secure Mode
                                            ManualActionServerObject.DoFloorAction(floorObject, FloorStatus.Normal);
                                        }
                                    } // End if event is in End State period
                                } // End if action type is unsecure command
                            } // End If this is a priority event
                        }
                    }
                }
            }
        }

        public static void FloorEventForGroupDelete(int groupObjectId)
        {
            // Check for already executed manual actions and remove the manual actions from collection if they belong to the deleted group object id 
            if (ManualActionServerObject.ExecutedFloorManualActions.Count > 0)
            {
                // This goes through every floor record set by an event. A record is restored when
                // its event has a Group action that targets the deleted group.
                foreach (KeyValuePair<int, Utilities.FloorActionStructure> eventFloorAction in ManualActionServerObject.ExecutedFloorManualActions)
                {
                    // Check The event action object for the floor sub group object id and its sub group type and if the floor subgroup with 
                    // its type belongs to this group remove the action from list and restore site to normal mode
                    if (eventFloorAction.Value.EventActionObject != null)
                    {
                        // Event's ActionItems
                        CoreDSO[] foundActionItems = GetActionItemsForEvent(eventFloorAction.Value.EventActionObject.ObjectID);

                        if (foundActionItems != null)
                        {
                            foreach (CoreDSO actionItemDso in foundActionItems)
                            {
                                ActionItem actionItem = actionItemDso.ToDataServiceObject() as ActionItem;
                                // TargetType is dereferenced without a null check here, unlike in
                                // PerformAction.
                                if (actionItem != null &&
                                    actionItem.TargetType.FullName == typeof(Group).FullName &&
                                    actionItem.TargetID == groupObjectId)
                                {
                                    //// Remove floor Action if already Present for the Same Floor (Second safety for events that have multiple ActionItems to the same floor)
                                    ManualActionServerObject.RemoveExecutedManualAction(eventFloorAction.Key);

                                    //// Turn Off Secure Mode
                                    BelreRenESFloor floorCoreObject = FloorObject.FindFloorObject(eventFloorAction.Key);
                                    // The record has already been removed before the floor lookup,
                                    // so a floor that cannot be found loses its record without a
                                    // Normal command being sent.
                                    if (floorCoreObject != null)
                                    {
                                        ManualActionServerObject.DoFloorAction(floorCoreObject, FloorStatus.Normal);
                                    }
                                }
                            }//// End For Each ActionItem
                        }//// End if Action Items
                    }
                }
            }
        }

        /// <summary>
        /// This restores a single floor that has been taken out of a group, and only when that
        /// floor's record came from an event whose action targets that group.
        /// </summary>
        public static void GroupMemberDeleteForEvent(int floorObjectId, int groupObjectId)
        {
            // Check for already executed manual actions and remove the manual actions from collection if they belong to the deleted group object id 
            if (ManualActionServerObject.ExecutedFloorManualActions.Count > 0)
            {
                foreach (KeyValuePair<int, Utilities.FloorActionStructure> eventFloorAction in ManualActionServerObject.ExecutedFloorManualActions)
                {
                    // Check The event action object for the floor sub group object id and its sub group type and if the floor subgroup with 
                    // its type belongs to this group remove the action from list and restore site to normal mode
                    if (eventFloorAction.Value.EventActionObject != null)
                    {
                        // Event's ActionItems
                        CoreDSO[] foundActionItems = GetActionItemsForEvent(eventFloorAction.Value.EventActionObject.ObjectID);

                        if (foundActionItems != null)
                        {
                            foreach (CoreDSO actionItemDso in foundActionItems)
                            {
                                ActionItem actionItem = actionItemDso.ToDataServiceObject() as ActionItem;
                                if (actionItem != null &&
                                    actionItem.TargetType.FullName == typeof(Group).FullName &&
                                    actionItem.TargetID == groupObjectId &&
                                    eventFloorAction.Key == floorObjectId)
                                {
                                    // Check if the event is cleared
                                    // Check for Contains: the FloorCoreObject is setting to null if the Event of the Floor is cleared and we enter this 
                                    // method for Changed to Cleardown.
                                    BelreRenESFloor floorCoreObject = FloorObject.FindFloorObject(floorObjectId);
                                    // The ContainsKey check is made again on purpose. The record
                                    // may already be gone if the event was cleared earlier, and
                                    // then no Normal command is sent.
                                    if (floorCoreObject != null && ManualActionServerObject.ExecutedFloorManualActions.ContainsKey(floorCoreObject.ObjectID))
                                    {
                                        //// Remove floor Action if already Present for the Same Floor (Second safety for events that have multiple ActionItems to the same floor)
                                        ManualActionServerObject.RemoveExecutedManualAction(floorCoreObject.ObjectID);

                                        //// Turn Off Secure Mode
                                        ManualActionServerObject.DoFloorAction(floorCoreObject, FloorStatus.Normal);
                                    }
                                }
                            }//// End For Each ActionItem
                        }//// End if Action Items
                    }
                }
            }
        }

        /// <summary>
        /// A floor added to a group inherits the secure or unsecure state of every event currently
        /// in force whose Group action targets that group.
        /// </summary>
        public static void GroupMemberAddForEvent(int floorObjectId, int groupObjectId)
        {
            if (ManualActionServerObject.ExecutedFloorManualActions.Count > 0)
            {
                foreach (KeyValuePair<int, Utilities.FloorActionStructure> eventFloorAction in ManualActionServerObject.ExecutedFloorManualActions)
                {
                    if (eventFloorAction.Value.EventActionObject != null)
                    {
                        // Event's ActionItems
                        CoreDSO[] foundActionItems = GetActionItemsForEvent(eventFloorAction.Value.EventActionObject.ObjectID);

                        if (foundActionItems != null)
                        {
                            foreach (CoreDSO actionItemDso in foundActionItems)
                            {
                                ActionItem actionItem = actionItemDso.ToDataServiceObject() as ActionItem;

                                if (actionItem != null)
                                {
                                    // GetType is called on ActionObject before the target is
                                    // checked, so an item with a null ActionObject throws here.
                                    Type actionType = actionItem.ActionObject.GetType();
                                    if (actionItem.TargetType.FullName == typeof(Group).FullName && actionItem.TargetID == groupObjectId)
                                    {
                                        BelreRenESFloor floorObject = FloorObject.FindFloorObject(floorObjectId);
                                        // No IsPriorityEvent check is made here, unlike in
                                        // PerformAction, so the new member is set whatever
                                        // priority is already in force on it.
                                        if (floorObject != null)
                                        {
                                            // begin if floor is for secure
                                            if (actionType == typeof(BelreRenESSecureCommand))
                                            {                                          
                                                // Check for whether secure mode for ground level is on 
                                                // Create an instance of floor Action object and fill it up with Floor Sub Group, Floor Override Status and Event Action object 
                                                // and add this floor object on the Slave 
                                                Utilities.FloorActionStructure floorAction = new Utilities.FloorActionStructure();
                                                floorAction.FloorIndex = floorObject.LandingIndex;
                                                floorAction.FloorOverrideStatus = FloorStatus.Secure;
                                                floorAction.ManualActionObject = null;
                                                // The new record points at the same event as the
                                                // record that led to it. A later cleardown of that
                                                // event will then also restore this floor.
                                                floorAction.EventActionObject = eventFloorAction.Value.EventActionObject;

                                                ManualActionServerObject.AddExecutedManualAction(floorObject.ObjectID, floorAction);

                                                // Call to perform elevator action for floor secure mode
                                                ManualActionServerObject.DoFloorAction(floorObject, FloorStatus.Secure);
                                            }
                                            // else if the floor is for unsecure 
                                            else if (actionType == typeof(BelreRenESUnSecureCommand))
                                            {
                                                // Check for whether secure mode for ground level is on 
                                                // Create an instance of floor Action object and fill it up with Floor Sub Group, Floor Override Status and Event Action object 
                                                // and add this floor object on the Slave 
                                                Utilities.FloorActionStructure floorAction = new Utilities.FloorActionStructure();
                                                floorAction.FloorIndex = floorObject.LandingIndex;
                                                floorAction.FloorOverrideStatus = FloorStatus.Unsecure;
                                                floorAction.ManualActionObject = null;
                                                floorAction.EventActionObject = eventFloorAction.Value.EventActionObject;

                                                ManualActionServerObject.AddExecutedManualAction(floorObject.ObjectID, floorAction);

                                                // Call to perform elevator action for floor secure mode
                                                ManualActionServerObject.DoFloorAction(floorObject, FloorStatus.Unsecure);
                                            } // End if it is a floor action action type object
                                        }
                                    }
                                }
                            }//// End For Each ActionItem
                        }//// End if Action Items
                    }
                }//// End For Each Manual Action Object
            }
        }
    }
}
