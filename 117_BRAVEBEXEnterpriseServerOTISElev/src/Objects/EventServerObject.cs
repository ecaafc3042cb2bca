/*
 * Reacts to changes in event objects by securing, unsecuring or restoring elevator floor access
 * for the floors and floor groups that each event's action items target. Initialize hooks
 * EventObjectChanged and EventObjectDeleted to the event cache, and those handlers, like
 * ProcessActiveEventSchedules, hand each action item to PerformAction. PerformAction keeps the
 * shared ExecutedManualActions record in ManualActionServerObject, keyed by floor ObjectID, in
 * step with the floor command it sends through DoFloorAction. The three group methods at the end
 * rescan that record, so that floors whose event-driven state came from a group follow deletions
 * of the group or changes to its members.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;

using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Elevator.Helper;
using FloorStatus = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;

using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    /// Holds no fields; every handler and helper except Initialize and UnInitialize is static and
    /// works only through the cache, ClientServerConnection and ManualActionServerObject.
    /// </summary>
    public class EventServerObject
    {
        
        /// <summary>
        /// Initialize method
        /// </summary>
        public void Initialize()
        {
            try
            {
                // The filter selects XFEvent objects, and the two callbacks attached below run on
                // every change to or deletion of a cached event.
                CacheFilter eventCacheFilter = new CacheFilter { TypeFullName = typeof(XFEvent).FullName };
                eventCacheFilter.customChangedCallback += EventObjectChanged;
                eventCacheFilter.customDeletedCallback += EventObjectDeleted;
                // KeepLive is set on both filters so the cached objects keep updating after the
                // first load.
                eventCacheFilter.KeepLive = true;

				BaseServerComponent.LoadCache(eventCacheFilter);
				// ActionItem objects are loaded into the same cache, which GetActionItemsForEvent
				// and ProcessActiveEventSchedules read from.
				BaseServerComponent.LoadCache(new CacheFilter() { TypeFullName = typeof(ActionItem).FullName, KeepLive = true });
			}
			catch (Exception ex)
			{
				// Failures are swallowed; only the message is written, and only when
				// Diagnostics.Traceverbose is true, so a failed load can pass unseen.
				string traceString = string.Format(CultureInfo.InvariantCulture, "Exception: EventServerObject.Initialize().  Exception Details: {0}", ex.Message);
				Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
			}
		}

        /// <summary>
        /// UnInitialize method
        /// </summary>
        public void UnInitialize()
        {
            try
            {
                // Both handlers are removed by the event-argument types they handle; an exception
                // here is traced in the same way as in Initialize.
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs), EventObjectChanged);
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(LanneDex.CrossFire.Common.Core.ObjectDeletedEventArgs), EventObjectDeleted);
            }
            catch (Exception ex)
            {
                string traceString = string.Format(CultureInfo.InvariantCulture, "Exception: EventServerObject.UnInitialize().  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
            }
        }

        /// <summary>
        /// EventObjectChanged Method
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">args</param>
        public static void EventObjectChanged(object sender, EventArgs args)
        {
            try
            {
                // The sender must be a CoreDSO, because the cast below throws for any other type
                // and the catch block then absorbs it.
                if (sender == null) return;

                LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs objChangedEventArgs = args as LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs;
                // The sender is converted to its data service object, and anything that is not an
                // XFEvent is ignored.
                LanneDex.CrossFire.Common.Objects.XFEvent eventObject = ((LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO)sender).ToDataServiceObject() as LanneDex.CrossFire.Common.Objects.XFEvent;

                if (eventObject == null) return;
                if (objChangedEventArgs == null) return;

                // Only entries for the ActiveStatus property lead to an action, so a change that
                // leaves the status untouched does nothing.
                foreach (LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs eventProperties in objChangedEventArgs.ChangedProperties)
                {
                    if (eventProperties.Property == "ActiveStatus")
                    {
                        // The action items are fetched from the server by the event's type name
                        // and ObjectID, not from the local cache that GetActionItemsForEvent
                        // reads.
                        LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection actionItemCollection = ClientServerConnection.Instance.FindCollection(typeof(ActionItem), "SourceType = ? AND SourceID = ?", new object[] { typeof(XFEvent).FullName, eventObject.ObjectID }) as LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection;
                        if (actionItemCollection == null) continue;
                        // An event with no action items is skipped, as is a failed lookup that
                        // returns something other than a DataServiceCollection.
                        if (actionItemCollection.Count <= 0) continue;

                        // Only InAlarm and Normal lead to an action, and any other status is
                        // ignored; both branches pass the current status on, so PerformAction
                        // chooses secure or restore.
                        if (eventObject.ActiveStatus == EventStateCode.InAlarm)
                        {
                            foreach (DataServiceObject action in actionItemCollection)
                            {
                                PerformAction((ActionItem)action, eventObject.ActiveStatus, eventObject.Priority, eventObject);
                            }
                        }
                        else if (eventObject.ActiveStatus == EventStateCode.Normal)
                        {
                            foreach (DataServiceObject action in actionItemCollection)
                            {
                                PerformAction((ActionItem)action, eventObject.ActiveStatus, eventObject.Priority, eventObject);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string traceString = string.Format(CultureInfo.InvariantCulture, "Exception: EventServerObject.EventObjectChanged().  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
            }
        }

        /// <summary>
        /// EventObjectDeleted Method
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">args</param>
        public static void EventObjectDeleted(object sender, EventArgs args)
        {
            try
            {
                // A deleted event has no status to respond to, so each of its action items is
                // treated as if the event had returned to Normal.
                if (sender == null) return;
                
                XFEvent eventObject = ((LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO)sender).ToDataServiceObject() as XFEvent;   
               
                if (eventObject == null) return;

                // The ActionItems are taken from the event's Container, and every element must be
                // an ActionItem or the loop's cast throws.
                foreach (ActionItem action in eventObject.Container)
                {
                    // Forcing Normal makes PerformAction remove each recorded floor state and send
                    // the floor back to Normal, unless the priority check or a missing record
                    // stops it.
                    PerformAction(action, EventStateCode.Normal, eventObject.Priority, eventObject);
                }
            }
            catch (Exception ex)
            {
                string traceString = string.Format(CultureInfo.InvariantCulture, "Exception: EventServerObject.EventObjectDeleted().  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
            }
        }

        /// <summary>
        /// Method to Find All Events
        /// </summary>
        /// <returns>XFEvent object</returns>
        public static CoreDSO[] FindAllEvents()
        {
            // Null filter arrays ask for every cached XFEvent.
            return BaseServerComponent.GetObjectFromCache(typeof(XFEvent), null, null);
        }

        /// <summary>
        /// Method to Process Active Event Schedules
        /// </summary>
        public static void ProcessActiveEventSchedules()
        {
            try
            {
                // The method rescans every cached event each time it runs and does not keep track
                // of which events were handled before.
                CoreDSO[] eventObjects = FindAllEvents();
                if(eventObjects != null)
                {
                    foreach (CoreDSO coreDSOEvent in eventObjects)
                {
                    XFEvent xfEventObject = coreDSOEvent.ToDataServiceObject() as XFEvent;
                    // Only enabled events whose ActiveScheduleID is neither 0 nor 1 are processed.
                    if (xfEventObject != null && xfEventObject.Enabled == true && xfEventObject.ActiveScheduleID != 0 && xfEventObject.ActiveScheduleID != 1)
                    {
                        // For example, an event with ObjectID 40 yields the cached ActionItems
                        // whose SourceType is the XFEvent type name and whose SourceID is "40".
                        CoreDSO[] actionItems = GetActionItemsForEvent(xfEventObject.ObjectID);
                        if(actionItems != null)
                        {
                            foreach (CoreDSO ActionItemDSO in actionItems)
                            {
                                // This call passes EventPriority, while the change and delete
                                // handlers pass Priority, and a failed cast here gives
                                // PerformAction a null, which it ignores.
                                PerformAction(ActionItemDSO.ToDataServiceObject() as ActionItem, xfEventObject.ActiveStatus, xfEventObject.EventPriority, xfEventObject);
								}
							}
						}
					}
				}
				
            }
            catch (System.Exception ex)
            {
                string traceString = string.Format(CultureInfo.InvariantCulture, "Exception: EventServerObject.ProcessActiveEventSchedules().  Exception Details: {0}", ex.Message);
				Trace.WriteLineIf(Diagnostics.Traceverbose, traceString);
            }
        }

        /// <summary>
        /// Method to Find All Action Items for Events
        /// </summary>
        /// <param name="eventObjectId"></param>
        /// <returns>ActionItem array</returns>
        public static CoreDSO[] GetActionItemsForEvent(int eventObjectId)
        {
            // The ID is matched as an invariant-culture string, so 40 becomes "40" and no
            // culture-specific formatting can break the match.
            return BaseServerComponent.GetObjectFromCache(typeof(ActionItem),new string[] { "SourceType",
                                                                                "SourceID" },
                                                                            new object[]
                                                                            {
                                                                                typeof(XFEvent).FullName,
                                                                                eventObjectId.ToString(CultureInfo.InvariantCulture)
            });


        }

        /// <summary>
        /// PerformAction Method
        /// </summary>
        /// <param name="action">Action Item Object</param>
        /// <param name="activeStatus">Event State</param>
        /// <param name="eventPriority">Event Priority</param>
        /// <param name="xfEventObject">Event Object</param>
        private static void PerformAction(ActionItem action, EventStateCode activeStatus, int eventPriority, XFEvent xfEventObject)
        {
            // An action with no target type is dropped without a trace; the target type then
            // chooses between a single floor and a group of floors.
            if (action != null && action.TargetType != null)
            {
                if (action.TargetType.FullName == typeof(OTISCCUREFloor).FullName)
                {
                    // TargetID is taken as a floor ObjectID, and a floor that cannot be found is
                    // skipped.
                    OTISCCUREFloor floor = FloorObject.FindFloorObject(action.TargetID);
                    // No command is sent unless IsPriorityEvent returns true for this floor's
                    // landing index and the event priority.
                    if (floor != null && ManualActionServerObject.IsPriorityEvent(floor.LandingIndex, eventPriority))
                    {
                        // For a floor target, the command is matched by comparing the ActionType
                        // name string, while the group branch below compares the runtime type of
                        // ActionObject.
                        if (action.ActionType == typeof(OTISEsSecureCommand).FullName)
                        {
                            //Start and In Alarm
                            if (activeStatus == EventStateCode.InAlarm)
                            {
                                // The order matters: the floor's earlier record is dropped, then
                                // one tied to this event is stored under the same floor ObjectID
                                // key, and only after that is the hardware command sent.
                                ManualActionServerObject.CheckForActionExists(action);
                                ManualActionServerObject.RemoveExecutedManualAction(floor.ObjectID);
                                // ManualActionObject is left null and EventActionObject is set,
                                // which marks the record as event-driven; the three group methods
                                // below act only on records of this kind.
                                FloorActionStructure eventFloorActionObject = new FloorActionStructure
                                {
                                    FloorIndex = floor.LandingIndex,
                                    FloorOverrideStatus = FloorStatus.Secure,
                                    ManualActionObject = null,
                                    EventActionObject = xfEventObject
                                };
                                ManualActionServerObject.AddExecutedManualAction(floor.ObjectID, eventFloorActionObject);
                                ManualActionServerObject.DoFloorAction(floor, FloorStatus.Secure);
                            }
                            //Normal
                            else if (activeStatus == EventStateCode.Normal)
                            {
                                // Restoring from Secure removes the record and sends Normal even
                                // when no record exists for the floor.
                                ManualActionServerObject.RemoveExecutedManualAction(floor.ObjectID);
                                ManualActionServerObject.DoFloorAction(floor, FloorStatus.Normal);
                            }
                        }
                        else if (action.ActionType == typeof(OTISEsUnSecureCommand).FullName)
                        {
                            //Start and In Alarm
                            if (activeStatus == EventStateCode.InAlarm)
                            {
                                // This follows the same order as the secure case, with Unsecure
                                // stored and sent.
                                ManualActionServerObject.CheckForActionExists(action);
                                ManualActionServerObject.RemoveExecutedManualAction(floor.ObjectID);
                                FloorActionStructure eventFloorActionObject = new FloorActionStructure
                                {
                                    FloorIndex = floor.LandingIndex,
                                    FloorOverrideStatus = FloorStatus.Unsecure,
                                    ManualActionObject = null,
                                    EventActionObject = xfEventObject
                                };
                                ManualActionServerObject.AddExecutedManualAction(floor.ObjectID, eventFloorActionObject);
                                ManualActionServerObject.DoFloorAction(floor, FloorStatus.Unsecure);
                            }
                            //Normal
                            else if (activeStatus == EventStateCode.Normal)
                            {
                                // Restoring from Unsecure acts only when the floor still has a
                                // record, so a floor with no record gets no Normal command.
                                if (ManualActionServerObject.ExecutedManualActions.ContainsKey(floor.ObjectID))
                                {
                                    ManualActionServerObject.RemoveExecutedManualAction(floor.ObjectID);
                                    ManualActionServerObject.DoFloorAction(floor, FloorStatus.Normal);
                                }
                            }
                        }
					}
				}
                else if (action.TargetType.FullName == typeof(Group).FullName)
                {
                    // ActionObject has to be non-null for group targets, because GetType on null
                    // throws and PerformAction has no catch block of its own.
                    Type actionType = action.ActionObject.GetType();
                    // The group's members are fetched by TargetID, and an empty or missing group
                    // does nothing.
                    CoreDSO[] groupObject = GroupObject.FindGroupMembers(action.TargetID);
                    if (groupObject != null && groupObject.Any() == true)
                    {
                        // Each member is cast to GroupMember; a member that is not one becomes
                        // null, and reading its TargetObjectID then throws.
                        foreach (GroupMember groupFloor in groupObject.Select(groupFloor => groupFloor.ToDataServiceObject() as GroupMember))
                        {
                            OTISCCUREFloor floor = FloorObject.FindFloorObject(groupFloor.TargetObjectID);
                            // Priority is checked separately for each floor, so a single group
                            // action may change some member floors and leave others as they are.
                            if (floor != null && ManualActionServerObject.IsPriorityEvent(floor.LandingIndex, eventPriority))
                            {
                                // For groups, both restore branches act only on floors that still
                                // have a record, unlike the single-floor Secure restore.
                                if (actionType == typeof(OTISEsSecureCommand))
                                {
                                    if (activeStatus == EventStateCode.InAlarm)
                                    {
                                        ManualActionServerObject.CheckForActionExists(action);
                                        ManualActionServerObject.RemoveExecutedManualAction(floor.ObjectID);
                                        FloorActionStructure eventFloorActionObject = new FloorActionStructure
                                        {
                                            FloorIndex = floor.LandingIndex,
                                            FloorOverrideStatus = FloorStatus.Secure,
                                            ManualActionObject = null,
                                            EventActionObject = xfEventObject
                                        };
                                        ManualActionServerObject.AddExecutedManualAction(floor.ObjectID, eventFloorActionObject);
                                        ManualActionServerObject.DoFloorAction(floor, FloorStatus.Secure);
                                    }
                                    else if (activeStatus == EventStateCode.Normal)
                                    {
                                        if (ManualActionServerObject.ExecutedManualActions.ContainsKey(floor.ObjectID))
                                        {
                                            ManualActionServerObject.RemoveExecutedManualAction(floor.ObjectID);
                                            ManualActionServerObject.DoFloorAction(floor, FloorStatus.Normal);
                                        }
                                    }
                                }
                                else if (actionType == typeof(OTISEsUnSecureCommand))
                                {
                                    if (activeStatus == EventStateCode.InAlarm)
                                    {
                                        ManualActionServerObject.CheckForActionExists(action);
                                        ManualActionServerObject.RemoveExecutedManualAction(floor.ObjectID);
                                        FloorActionStructure eventFloorActionObject = new FloorActionStructure
                                        {
                                            FloorIndex = floor.LandingIndex,
                                            FloorOverrideStatus = FloorStatus.Unsecure,
                                            ManualActionObject = null,
                                            EventActionObject = xfEventObject
                                        };
                                        ManualActionServerObject.AddExecutedManualAction(floor.ObjectID, eventFloorActionObject);
                                        ManualActionServerObject.DoFloorAction(floor, FloorStatus.Unsecure);
                                    }
                                    else if (activeStatus == EventStateCode.Normal)
                                    {
                                        if (ManualActionServerObject.ExecutedManualActions.ContainsKey(floor.ObjectID))
                                        {
                                            ManualActionServerObject.RemoveExecutedManualAction(floor.ObjectID);
                                            ManualActionServerObject.DoFloorAction(floor, FloorStatus.Normal);
                                        }
                                    }
                                }
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// FloorEventForGroupDelete method
        /// </summary>
        /// <param name="groupObjectId">group object Id</param>
        public static void FloorEventForGroupDelete(int groupObjectId)
        {
            // Each entry in ExecutedManualActions is tied to its event through EventActionObject,
            // and the event's action items show whether it reached the floor through the deleted
            // group.
            if (ManualActionServerObject.ExecutedManualActions.Count > 0)
            {
                // Inside this loop the dictionary being enumerated is changed through
                // RemoveExecutedManualAction.
                foreach (KeyValuePair<int, FloorActionStructure> floorAction in ManualActionServerObject.ExecutedManualActions)
                {
                    if (floorAction.Value.EventActionObject != null)
                    {
                        // The action items are read again from the cache for each recorded floor,
                        // so one event is looked up once for every floor that it drives.
                        CoreDSO[] actionItems = GetActionItemsForEvent(floorAction.Value.EventActionObject.ObjectID);                    
                        if (actionItems != null)
                        {
                            foreach (CoreDSO actionItemDSO in actionItems)
                            {
                                ActionItem action = actionItemDSO.ToDataServiceObject() as ActionItem;
                                // A floor is reset when its event has any action on the deleted
                                // group, without checking that the floor was a member of it.
                                if (action != null && action.TargetType.FullName == typeof(Group).FullName && action.TargetID == groupObjectId)
                                {
                                    // The record is removed before the floor is looked up, so a
                                    // floor that cannot be found loses its record but receives no
                                    // Normal command.
                                    ManualActionServerObject.RemoveExecutedManualAction(floorAction.Key);
                                    OTISCCUREFloor floor = FloorObject.FindFloorObject(floorAction.Key);
                                    if (floor != null)
                                    {
                                        ManualActionServerObject.DoFloorAction(floor, FloorStatus.Normal);
									}
								}
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// GroupMemberDeleteForEvent method
        /// </summary>
        /// <param name="floorObjectId">floor object Id</param>
        /// <param name="groupObjectId">group object Id</param>
        public static void GroupMemberDeleteForEvent(int floorObjectId, int groupObjectId)
        {
            // This works like FloorEventForGroupDelete, but only the record for the removed member
            // floor is reset.
            if (ManualActionServerObject.ExecutedManualActions.Count > 0)
            {
                foreach (KeyValuePair<int, FloorActionStructure> floorAction in ManualActionServerObject.ExecutedManualActions)
                {
                    // Records created by manual actions, which have no EventActionObject, are
                    // skipped.
                    if (floorAction.Value.EventActionObject == null) continue;
                    CoreDSO[] actionItems = GetActionItemsForEvent(floorAction.Value.EventActionObject.ObjectID);
                    if (actionItems != null)
                    {
                        foreach (CoreDSO actionItemDSO in actionItems)
                        {
                            ActionItem action = actionItemDSO.ToDataServiceObject() as ActionItem;
                            // For example, removing floor 7 from group 3 resets record 7 only when
                            // its event has an action whose target is group 3.
                            if (action != null && action.TargetType.FullName == typeof(Group).FullName && action.TargetID == groupObjectId && floorAction.Key == floorObjectId)
                            {
                                OTISCCUREFloor floor = FloorObject.FindFloorObject(floorObjectId);
                                if (floor != null)
                                {
                                    // The key check protects against a record removed earlier in
                                    // the same scan, since a single event can have several actions
                                    // on the same group.
                                    if (ManualActionServerObject.ExecutedManualActions.ContainsKey(floor.ObjectID))
                                    {
                                        ManualActionServerObject.RemoveExecutedManualAction(floor.ObjectID);
                                        ManualActionServerObject.DoFloorAction(floor, FloorStatus.Normal);
									}
								}
							}
						}
					}
				}
			}
		}

        /// <summary>
		/// GroupMemberAddForEvent method
		/// </summary>
		/// <param name="floorObjectId">floor object Id</param>
		/// <param name="groupObjectId">group object Id</param>
		public static void GroupMemberAddForEvent(int floorObjectId, int groupObjectId)
        {
            // A floor added to a group takes on the secure or unsecure state of every recorded
            // event that has an action on that group.
            if (ManualActionServerObject.ExecutedManualActions.Count > 0)
            {
                foreach (KeyValuePair<int, FloorActionStructure> floorAction in ManualActionServerObject.ExecutedManualActions)
                {
                    if (floorAction.Value.EventActionObject != null)
                    {
                        CoreDSO[] actionItems = GetActionItemsForEvent(floorAction.Value.EventActionObject.ObjectID);
                        if (actionItems != null)
                        {
                            foreach (CoreDSO actionItemDSO in actionItems)
                            {
                                ActionItem action = actionItemDSO.ToDataServiceObject() as ActionItem;
                                if (action != null)
                                {
                                    // ActionObject must be non-null here, for the same reason as
                                    // in PerformAction's group branch.
                                    Type actionType = action.ActionObject.GetType();
                                    // The floor record that matched only shows an active event;
                                    // the new floor is the one changed, and it receives that
                                    // event's action on the group.
                                    if (action.TargetType.FullName == typeof(Group).FullName && action.TargetID == groupObjectId)
                                    {
                                        // Unlike PerformAction, this path checks neither
                                        // IsPriorityEvent nor the event's current ActiveStatus
                                        // before sending a command.
                                        OTISCCUREFloor floor = FloorObject.FindFloorObject(floorObjectId);
                                        if (floor != null)
                                        {
                                            // The new record reuses the matched record's
                                            // EventActionObject, so later group or event changes
                                            // still connect the new floor to the same event.
                                            if (actionType == typeof(OTISEsSecureCommand))
                                            {
                                                FloorActionStructure eventFloorActionObject = new FloorActionStructure
                                                {
                                                    FloorIndex = floor.LandingIndex,
                                                    FloorOverrideStatus = FloorStatus.Secure,
                                                    ManualActionObject = null,
                                                    EventActionObject = floorAction.Value.EventActionObject
                                                };
                                                // The record is added without removing any earlier
                                                // one for the floor, and ExecutedManualActions is
                                                // enumerated while this happens.
                                                ManualActionServerObject.AddExecutedManualAction(floor.ObjectID, eventFloorActionObject);
                                                ManualActionServerObject.DoFloorAction(floor, FloorStatus.Secure);
                                            }
                                            else if (actionType == typeof(OTISEsUnSecureCommand))
                                            {
                                                FloorActionStructure eventFloorActionObject = new FloorActionStructure
                                                {
                                                    FloorIndex = floor.LandingIndex,
                                                    FloorOverrideStatus = FloorStatus.Unsecure,
                                                    ManualActionObject = null,
                                                    EventActionObject = floorAction.Value.EventActionObject
                                                };
                                                ManualActionServerObject.AddExecutedManualAction(floor.ObjectID, eventFloorActionObject);
                                                ManualActionServerObject.DoFloorAction(floor, FloorStatus.Unsecure);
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
}
