/*
 * Keeps a process-wide table of floor overrides, keyed by floor object ID, and turns each override
 * into lock or unlock bits in landing-matrix bytes sent to elevator systems. ManualAction status
 * changes arrive through a registered callback. That handler, and PerformAction when active
 * actions are reloaded, add or remove table entries and then call DoFloorAction. DoFloorAction
 * rebuilds the elevator's global matrices by folding in every stored entry for that elevator,
 * applies the requested status at the floor, and sends the result. It then updates each kiosk and
 * car panel and persists the floor status. Entries are stored before a lock or unlock is sent and
 * removed before a Disabled one, because the rebuild re-applies whatever is still stored.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
using static BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.Enums;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Elevator.Common.EventArgs;
using BRAVEBEX.Enterprise.Elevator.Helper;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;

using FloorStatus = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus;
namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    /// <summary>
    /// Server object for the ManualAction class
    /// </summary>
    public class ManualActionServerObject
    {
        /// <summary>
        /// Holds at most one override per floor, keyed by the floor's ObjectID. Each value records
        /// the landing index, the override status and its source: a manual action, an event object,
        /// notification arguments, or none of them. It is static and concurrent because the status
        /// callback, PerformAction, the group maintenance methods and the matrix builders all read
        /// or change it. Enumerating it while entries are added or removed does not throw, but a
        /// running loop may or may not see those changes.
        /// </summary>
        public static readonly ConcurrentDictionary<int, FloorActionStructure> ExecutedFloorManualActions = new ConcurrentDictionary<int, FloorActionStructure>();

        /// <summary>
        /// Initializes the events
        /// </summary>
        public static void Initialize()
        {
            // Subscribes StatusChangedHandler to object-changed notifications filtered to the
            // ManualAction type name, so ManualAction changes reach the handler with
            // property-level change arguments. A failure is logged and swallowed, and the
            // component then runs without this subscription. UnInitialize is the counterpart.
            try
            {
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs), new string[]
                {
                    typeof (ManualAction).FullName
                }, StatusChangedHandler, NotificationReturn.DataservicePropertyEventArgs);
            }
            catch (Exception e)
            {
                string s = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ManualActionServerObject.Static.Initialize(). Exception Details: {0} ", e.InnerException);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(s, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Uninitializes the events
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                // Removes the handler registered by Initialize, matched by the event-args type and
                // the same method; errors are logged and swallowed as in Initialize.
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectChangedEventArgs), StatusChangedHandler);
            }
            catch (Exception e)
            {
                string s = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ManualActionServerObject.Static.UnInitialize(). Exception Details: {0} ", e.InnerException);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(s, EventLogEntryType.Error);
            }

        }

        private static void StatusChangedHandler(object sender, EventArgs args)
        {
            try
            {
                // The sender must be the changed ManualAction itself and the args an
                // ObjectChangedEventArgs. A null sender or args, or a sender of another type,
                // returns without any effect.
                if (sender == null || args == null) return;

                var manualAction = sender as ManualAction;
                var statusEvent = args as ObjectChangedEventArgs;

                if (manualAction == null) return;

                if (statusEvent != null)
                {
                    // One notification can carry several changed properties, and each one named
                    // Status is handled in turn. A notification without a Status change does
                    // nothing.
                    foreach (PropertyChangedEventArgs propertyArgs in statusEvent.ChangedProperties)
                    {

                        if (propertyArgs.Property == "Status")
                        {
                            // NewValue holds the enum's numeric value, which is converted to an
                            // int and then cast. A number outside ManualActionStatus's members
                            // still casts and then matches none of the branches below, so it is
                            // ignored.
                            var manualActionStatus = (ManualActionStatus)Convert.ToInt32(propertyArgs.NewValue, CultureInfo.CurrentCulture);
                            // Only actions holding exactly one item are handled, because
                            // everything below treats Container[0] as the single target. Actions
                            // with zero or several items are ignored here. PerformAction is the
                            // path that appends items loaded from the data service.
                            if (manualAction.Container.Count == 1)
                            {
                                //FloorAction
                                var action = manualAction.Container[0] as ActionItem;
                                if (action != null)
                                {
                                    // A single-floor target is recognised by comparing type full
                                    // names, and the command is chosen from the item's ActionType
                                    // string. The group branch further down instead inspects the
                                    // runtime type of ActionObject, so the two branches rely on
                                    // different fields of the item.
                                    if (action.TargetType.FullName == typeof(VeldadexCCUREFloor).FullName)
                                    {
                                        // For floor targets, TargetID is the floor's object ID. If
                                        // it no longer resolves to a floor, no entry is touched
                                        // and nothing is sent.
                                        VeldadexESFloor floor = FloorObject.FindFloorObject(action.TargetID);
                                        if (floor != null)
                                        {
                                            if (action.ActionType == typeof(VeldadexEsSecureCommand).FullName)
                                            {
                                                // DoingNow starts a lock. Manual actions already
                                                // stored for the same floor are marked
                                                // DonePartiallyNotOK and persisted, and any table
                                                // entry for the floor is dropped. A new entry owned
                                                // by this action is then stored, the start is
                                                // journaled and the lock is sent. The entry must be
                                                // stored before DoFloorAction, because its matrix
                                                // rebuild reads the table.
                                                if (manualActionStatus == ManualActionStatus.DoingNow)
                                                {
                                                    CancelAction(manualAction);
                                                    if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                                    {
                                                        RemoveExecutedManualAction(floor.ObjectID);
                                                    }

                                                    FloorActionStructure tempFloorAction = new FloorActionStructure();
                                                    tempFloorAction.FloorIndex = floor.LandingIndex;
                                                    tempFloorAction.FloorOverrideStatus = FloorStatus.DestinationLocked;
                                                    tempFloorAction.ManualActionObject = manualAction;
                                                    tempFloorAction.EventActionObject = null;

                                                    // AddExecutedManualAction overwrites by key, so the
                                                    // floor ends up with exactly this one entry even if
                                                    // the removal above found nothing.
                                                    AddExecutedManualAction(floor.ObjectID, tempFloorAction);

                                                    // The journal key pairs the floor type with the
                                                    // floor's object ID, the same key UpdateFloorStatus
                                                    // uses later when it writes the floor record.
                                                    var objectKey = new ObjectKey(typeof(VeldadexCCUREFloor), action.TargetID);
                                                    JournalEvents.ManualAction(manualAction, objectKey, ManualActionStatus.DoingNow,
                                                        JournalLogActionCode.ManualActionSecuredLocked,
                                                        JounalLogActionSubCode.Manual, DateTime.Now);
                                                    DoFloorAction(floor, FloorStatus.DestinationLocked);
                                                }
                                                else if (manualActionStatus == ManualActionStatus.DoneOK || manualActionStatus == ManualActionStatus.DonePartiallyNotOK)
                                                {
                                                    // Completion only undoes the lock when the floor's
                                                    // current entry belongs to this very action;
                                                    // CheckActionExists compares ObjectIDs. If a newer
                                                    // action has taken the floor, the floor is left
                                                    // alone. The entry is removed before Disabled is
                                                    // sent, because GetOverrideStatusforGLM leaves a
                                                    // Disabled byte unchanged and the rebuild would
                                                    // otherwise put the old lock back.
                                                    if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID) && CheckActionExists(manualAction, floor.ObjectID))
                                                    {
                                                        CancelAction(manualAction);
                                                        RemoveExecutedManualAction(floor.ObjectID);
                                                        DoFloorAction(floor, FloorStatus.Disabled);
                                                    }
                                                }
                                                else if (manualActionStatus == ManualActionStatus.Cancelled)
                                                {
                                                    // Cancellation clears the floor whichever action
                                                    // owns its entry, whereas completion checks
                                                    // ownership first. If the floor has no entry,
                                                    // nothing is sent and the floor status is not
                                                    // updated.
                                                    if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                                    {
                                                        RemoveExecutedManualAction(floor.ObjectID);
                                                        DoFloorAction(floor, FloorStatus.Disabled);
                                                    }
                                                }
                                            }
                                            else if (action.ActionType == typeof(VeldadexEsUnSecureCommand).FullName)
                                            {
                                                // Mirrors the lock branch step for step, but the
                                                // entry, the journal code and the send all carry
                                                // DestinationUnlocked. GetOverrideStatusforGLM
                                                // therefore sets the door bits at this landing
                                                // instead of clearing them.
                                                if (manualActionStatus == ManualActionStatus.DoingNow)
                                                {
                                                    CancelAction(manualAction);
                                                    if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                                    {
                                                        RemoveExecutedManualAction(floor.ObjectID);
                                                    }
                                                    FloorActionStructure tempFloorAction = new FloorActionStructure();
                                                    tempFloorAction.FloorIndex = floor.LandingIndex;
                                                    tempFloorAction.FloorOverrideStatus = FloorStatus.DestinationUnlocked;
                                                    tempFloorAction.ManualActionObject = manualAction;
                                                    tempFloorAction.EventActionObject = null;

                                                    AddExecutedManualAction(floor.ObjectID, tempFloorAction);

                                                    var objectKey = new ObjectKey(typeof(VeldadexCCUREFloor), action.TargetID);
                                                    JournalEvents.ManualAction(manualAction, objectKey, ManualActionStatus.DoingNow,
                                                        JournalLogActionCode.ManualActionUnsecuredUnlocked,
                                                        JounalLogActionSubCode.Manual, DateTime.Now);

                                                    DoFloorAction(floor, FloorStatus.DestinationUnlocked);
                                                }
                                                else if (manualActionStatus == ManualActionStatus.DoneOK || manualActionStatus == ManualActionStatus.DonePartiallyNotOK)
                                                {
                                                    // As in the lock branch, only the owning action's
                                                    // completion removes the entry and sends Disabled,
                                                    // after its stored rivals on the floor are marked
                                                    // DonePartiallyNotOK.
                                                    if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID) && CheckActionExists(manualAction, floor.ObjectID))
                                                    {
                                                        CancelAction(manualAction);
                                                        RemoveExecutedManualAction(floor.ObjectID);
                                                        DoFloorAction(floor, FloorStatus.Disabled);
                                                    }
                                                }
                                                else if (manualActionStatus == ManualActionStatus.Cancelled)
                                                {
                                                    // Same as the lock branch's cancellation: the floor
                                                    // is set to Disabled only if it still has an entry,
                                                    // whoever owns it.
                                                    if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                                    {
                                                        RemoveExecutedManualAction(floor.ObjectID);
                                                        DoFloorAction(floor, FloorStatus.Disabled);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    //Group Action
                                    else if (action.TargetType.FullName == typeof(Group).FullName)
                                    {
                                        // For a Group target the command is taken from the runtime
                                        // type of the attached ActionObject, so group items must
                                        // carry a non-null ActionObject here. Any other type, or a
                                        // TargetType that names neither a floor nor a group,
                                        // leaves everything unchanged.
                                        var actionDSOType = action.ActionObject.GetType();
                                        if (actionDSOType == typeof(VeldadexEsSecureCommand))
                                        {
                                            // find the Group Objects
                                            CoreDSO[] groupsFloorsObj = GroupObject.FindGroupMembers(action.TargetID);
                                            // Each group member is expanded to its target floor,
                                            // and every member floor gets its own table entry
                                            // owned by the same ManualAction. A group with three
                                            // resolvable floors therefore produces three entries
                                            // and three DoFloorAction calls. An empty or null
                                            // member list does nothing.
                                            if (groupsFloorsObj != null && groupsFloorsObj.Count() >= 1)
                                            {
                                                foreach (CoreDSO item in groupsFloorsObj)
                                                {
                                                    // Each member DSO is read as a GroupMember whose
                                                    // TargetObjectID is a floor object ID. Members that
                                                    // do not resolve to a floor are skipped.
                                                    VeldadexESFloor floor =
                                                        FloorObject.FindFloorObject(
                                                            (item.ToDataServiceObject() as GroupMember).TargetObjectID);

                                                    if (floor != null)
                                                    {
                                                        // Each member floor goes through the same steps as
                                                        // the single-floor lock: rivals are cancelled, the
                                                        // old entry is dropped, and the new entry is stored
                                                        // before the send. Unlike the single-floor branch
                                                        // and the group unlock branch, no journal entry is
                                                        // written for a group lock start.
                                                        if (manualActionStatus == ManualActionStatus.DoingNow)
                                                        {
                                                            CancelAction(manualAction);
                                                            if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                                            {
                                                                RemoveExecutedManualAction(floor.ObjectID);
                                                            }
                                                            FloorActionStructure tempFloorAction = new FloorActionStructure();
                                                            tempFloorAction.FloorIndex = floor.LandingIndex;
                                                            tempFloorAction.FloorOverrideStatus = FloorStatus.DestinationLocked;
                                                            tempFloorAction.ManualActionObject = manualAction;
                                                            tempFloorAction.EventActionObject = null;

                                                            AddExecutedManualAction(floor.ObjectID, tempFloorAction);
                                                            
                                                            DoFloorAction(floor, FloorStatus.DestinationLocked);
                                                        }
                                                        else if (manualActionStatus == ManualActionStatus.DoneOK ||
                                                        manualActionStatus == ManualActionStatus.DonePartiallyNotOK)
                                                        {
                                                            // Completion of a group action removes a member's
                                                            // entry only if this action still owns it, and then
                                                            // sends Disabled. It does not call CancelAction,
                                                            // unlike the single-floor branch.
                                                            if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID) &&
                                                            CheckActionExists(manualAction, floor.ObjectID))
                                                            {
                                                                RemoveExecutedManualAction(floor.ObjectID);
                                                                DoFloorAction(floor, FloorStatus.Disabled);
                                                            }
                                                        }
                                                        else if (manualActionStatus == ManualActionStatus.Cancelled)
                                                        {
                                                            // Unlike the single-floor branch, the Disabled send
                                                            // here happens whether or not the member had an
                                                            // entry. Every resolvable member floor of a
                                                            // cancelled group action is therefore set to
                                                            // Disabled and its status persisted.
                                                            if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                                            {
                                                                RemoveExecutedManualAction(floor.ObjectID);
                                                            }
                                                            DoFloorAction(floor, FloorStatus.Disabled);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (actionDSOType == typeof(VeldadexEsUnSecureCommand))
                                        {
                                            // find the Group Objects
                                            CoreDSO[] groupsFloorsObj = GroupObject.FindGroupMembers(action.TargetID);
                                            if (groupsFloorsObj != null && groupsFloorsObj.Count() >= 1)
                                            {
                                                foreach (CoreDSO item in groupsFloorsObj)
                                                {
                                                    VeldadexESFloor floor =
                                                        FloorObject.FindFloorObject(
                                                            (item.ToDataServiceObject() as GroupMember).TargetObjectID);

                                                    if (floor != null)
                                                    {
                                                        // Unlock counterpart of the group branch above, with
                                                        // one difference: each member's start is also
                                                        // journaled before the unlock is sent.
                                                        if (manualActionStatus == ManualActionStatus.DoingNow)
                                                        {
                                                            CancelAction(manualAction);
                                                            if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                                            {
                                                                RemoveExecutedManualAction(floor.ObjectID);
                                                            }
                                                            FloorActionStructure tempFloorAction = new FloorActionStructure();
                                                            tempFloorAction.FloorIndex = floor.LandingIndex;
                                                            tempFloorAction.FloorOverrideStatus = FloorStatus.DestinationUnlocked;
                                                            tempFloorAction.ManualActionObject = manualAction;
                                                            tempFloorAction.EventActionObject = null;

                                                            AddExecutedManualAction(floor.ObjectID, tempFloorAction);
                                                            var objectKey = new ObjectKey(typeof(VeldadexCCUREFloor), action.TargetID);
                                                            JournalEvents.ManualAction(manualAction, objectKey, ManualActionStatus.DoingNow,
                                                                JournalLogActionCode.ManualActionUnsecuredUnlocked,
                                                                JounalLogActionSubCode.Manual, DateTime.Now);
                                                            DoFloorAction(floor, FloorStatus.DestinationUnlocked);
                                                        }
                                                        else if (manualActionStatus == ManualActionStatus.DoneOK ||
                                                        manualActionStatus == ManualActionStatus.DonePartiallyNotOK)
                                                        {
                                                            if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID) &&
                                                            CheckActionExists(manualAction, floor.ObjectID))
                                                            {
                                                                RemoveExecutedManualAction(floor.ObjectID);
                                                                // Ownership is checked per member, so members
                                                                // already taken over by another action keep their
                                                                // override while the rest are disabled.
                                                                DoFloorAction(floor, FloorStatus.Disabled);
                                                            }
                                                        }
                                                        else if (manualActionStatus == ManualActionStatus.Cancelled)
                                                        {
                                                            if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                                            {
                                                                RemoveExecutedManualAction(floor.ObjectID);
                                                            }
                                                            // As in the lock branch, every resolvable member is
                                                            // sent Disabled on cancellation, whether or not an
                                                            // entry existed.
                                                            DoFloorAction(floor, FloorStatus.Disabled);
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
            catch (Exception e)
            {
                // Every failure in the handler is logged and swallowed, which covers exceptions
                // from DoFloorAction's parallel sends. A fault on one member floor skips the
                // remaining members and properties of this notification, but the subscription
                // stays in place.
                string s = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ManualActionServerObject.Static.StatusChangedHandler(). Exception Details: {0} ", e.InnerException);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(string.Format(CultureInfo.InvariantCulture, s), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// The indexer replaces any existing entry for the floor without notice. Callers that need
        /// the previous owner's status updated, as StatusChangedHandler and PerformAction do
        /// through CancelAction or CancelOldAction, must do it before calling this.
        /// </summary>
        public static void AddExecutedManualAction(int floorObjectId, FloorActionStructure floorActionObj)
        {
            ExecutedFloorManualActions[floorObjectId] = floorActionObj;
        }

        public static void RemoveExecutedManualAction(int floorObjectId)
        {
            // Removing a floor that has no entry is a no-op. The TryRemove result and the removed
            // value are discarded.
            if (ExecutedFloorManualActions.ContainsKey(floorObjectId))
            {
                FloorActionStructure removedItem;
                ExecutedFloorManualActions.TryRemove(floorObjectId, out removedItem);
            }
        }

        private static Boolean IsManualActionExecuted(int floorObjectId)
        {
            if (ExecutedFloorManualActions.ContainsKey(floorObjectId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the Modified landing matrix with the manual action
        /// </summary>
        /// <param name="landingMatrix"></param>
        /// <param name="veldadexEsObject"></param>
        /// <returns></returns>
        public static byte[] GetActiveManualActionLandingMatrix(byte[] landingMatrix, VeldadexES veldadexEsObject)
        {
            // Folds every stored override whose floor belongs to the given elevator into the
            // supplied matrix, one byte per landing, using the two-bit rule of
            // GetOverrideStatusLandingMatrix. The array is changed in place and also returned.
            // Floors of other elevators, and floors that no longer resolve, are skipped. Each
            // entry is tested against four independent source kinds, so an entry with several
            // sources is applied several times, and the last application wins where statuses
            // disagree.
            foreach (var item in ExecutedFloorManualActions)
            {
                //ManualAction
                if (item.Value.ManualActionObject != null)
                {
                    // A manual action's target is its first Container item. Floor targets are
                    // located by the item's own TargetID, while group targets use the table key,
                    // because the item then names the group and the key names the member floor.
                    var action = item.Value.ManualActionObject.Container[0] as ActionItem;

                    if (action != null)
                    {
                        if (action.TargetType.FullName == typeof(VeldadexCCUREFloor).FullName)
                        {
                            VeldadexESFloor floor = FloorObject.FindFloorObject(action.TargetID);
                            // floor.LandingIndex must lie between 1 and the array's length,
                            // because the byte is written before any padding happens at the end of
                            // this method.
                            if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                            {
                                if (action.ActionType == typeof(VeldadexEsSecureCommand).FullName)
                                {
                                    landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, floor.LandingIndex, FloorStatus.DestinationLocked);
                                }
                                else if (action.ActionType == typeof(VeldadexEsUnSecureCommand).FullName)
                                {
                                    landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, floor.LandingIndex, FloorStatus.DestinationUnlocked);
                                }
                            }
                        }
                        else if (action.TargetType.FullName == typeof(Group).FullName)
                        {
                            // ActionObject is dereferenced for every group-targeted manual action,
                            // whichever elevator its floor belongs to.
                            var actionDSOType = action.ActionObject.GetType();
                            VeldadexESFloor floor = FloorObject.FindFloorObject(item.Key);
                            if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                            {
                                if (actionDSOType == typeof(VeldadexEsSecureCommand))
                                {
                                    landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, floor.LandingIndex, FloorStatus.DestinationLocked);
                                }
                                else if (actionDSOType == typeof(VeldadexEsUnSecureCommand))
                                {
                                    landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, floor.LandingIndex, FloorStatus.DestinationUnlocked);
                                }
                            }
                        }
                    }
                }
                // Event-sourced entries load every action item of the event and apply each
                // matching one to the entry's stored FloorIndex, not to the item's own floor. The
                // floor lookup only decides whether the item concerns this elevator. An event with
                // both a lock and an unlock item ends with whichever comes last.
                if (item.Value.EventActionObject != null)
                {
                    // find the action Array for veldadex event
                    CoreDSO[] actionArray = EventServerObject.GetActionItemsForEvent(item.Value.EventActionObject.ObjectID);
                    // A null item list skips this source. Items that are not ActionItems, or whose
                    // target is neither a floor nor a group, are ignored.
                    if (actionArray != null)
                    {
                        foreach (var actionDso in actionArray)
                        {
                            var action = actionDso.ToDataServiceObject() as ActionItem;
                            if (action != null)
                            {
                                if (action.TargetType.FullName == typeof(VeldadexCCUREFloor).FullName)
                                {
                                    VeldadexESFloor floor = FloorObject.FindFloorObject(action.TargetID);
                                    if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                                    {
                                        if (action.ActionType == typeof(VeldadexEsSecureCommand).FullName)
                                        {
                                            landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, item.Value.FloorIndex, FloorStatus.DestinationLocked);
                                        }
                                        else if (action.ActionType == typeof(VeldadexEsUnSecureCommand).FullName)
                                        {
                                            landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, item.Value.FloorIndex, FloorStatus.DestinationUnlocked);
                                        }
                                    }
                                }
                                else if (action.TargetType.FullName == typeof(Group).FullName)
                                {
                                    var actionDSOType = action.ActionObject.GetType();
                                    VeldadexESFloor floor = FloorObject.FindFloorObject(item.Key);
                                    if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                                    {
                                        if (actionDSOType == typeof(VeldadexEsSecureCommand))
                                        {
                                            landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, item.Value.FloorIndex, FloorStatus.DestinationLocked);
                                        }
                                        else if (actionDSOType == typeof(VeldadexEsUnSecureCommand))
                                        {
                                            landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, item.Value.FloorIndex, FloorStatus.DestinationUnlocked);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Entries with no source object carry only their own status, and that stored
                // FloorOverrideStatus is applied directly. A Disabled status there leaves the byte
                // as supplied.
                if (item.Value.EventActionObject == null && item.Value.ManualActionObject == null && item.Value.ActionEventArgs == null)
                {
                    VeldadexESFloor floor = FloorObject.FindFloorObject(item.Key);
                    if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                    {
                        landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, item.Value.FloorIndex, item.Value.FloorOverrideStatus);
                    }
                }
                // Entries created from notification arguments also apply their stored status. This
                // test is independent of the ones above, so it runs even when the entry also holds
                // a ManualAction or an event object.
                if (item.Value.ActionEventArgs != null)
                {
                    VeldadexESFloor floor = FloorObject.FindFloorObject(item.Key);
                    if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                    {
                        landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, item.Value.FloorIndex, item.Value.FloorOverrideStatus);
                    }
                }
            }
            // A shorter matrix is padded up to 255 bytes, with zeros in the new positions, and a
            // longer one is returned unchanged. Example: a 64-byte input yields a new 255-byte
            // array whose first 64 bytes carry the overrides. A null matrix passes through only if
            // no entry applied to this elevator.
            if (landingMatrix != null && landingMatrix.Length < 255)
                Array.Resize(ref landingMatrix, 255);
            return landingMatrix;
        }

        /// <summary>
        /// Gets the Modified GLM with the manual action
        /// </summary>
        /// <param name="landingMatrix"></param>
        /// <param name="veldadexEsObject"></param>
        /// <returns></returns>
        public static byte[] GetActiveManualActionGLM(byte[] landingMatrix, VeldadexES veldadexEsObject)
        {
            // Same walk as GetActiveManualActionLandingMatrix, but each override goes through
            // GetOverrideStatusforGLM, which also sets or clears bits 0x08 and 0x10. DoFloorAction
            // uses this method for both the connected and the disconnected global matrix.
            foreach (var item in ExecutedFloorManualActions)
            {
                //ManualAction
                if (item.Value.ManualActionObject != null)
                {
                    // Stored manual actions must still hold at least one Container item.
                    // StatusChangedHandler and PerformAction only store actions that do, and
                    // GroupMemberAddForAction reuses an action that is already stored.
                    var action = item.Value.ManualActionObject.Container[0] as ActionItem;

                    if (action != null)
                    {
                        if (action.TargetType.FullName == typeof(VeldadexCCUREFloor).FullName)
                        {
                            VeldadexESFloor floor = FloorObject.FindFloorObject(action.TargetID);
                            if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                            {
                                if (action.ActionType == typeof(VeldadexEsSecureCommand).FullName)
                                {
                                    landingMatrix = GetOverrideStatusforGLM(landingMatrix, floor.LandingIndex, FloorStatus.DestinationLocked);
                                }
                                else if (action.ActionType == typeof(VeldadexEsUnSecureCommand).FullName)
                                {
                                    landingMatrix = GetOverrideStatusforGLM(landingMatrix, floor.LandingIndex, FloorStatus.DestinationUnlocked);
                                }
                            }
                        }
                        else if (action.TargetType.FullName == typeof(Group).FullName)
                        {
                            var actionDSOType = action.ActionObject.GetType();
                            VeldadexESFloor floor = FloorObject.FindFloorObject(item.Key);
                            if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                            {
                                if (actionDSOType == typeof(VeldadexEsSecureCommand))
                                {
                                    landingMatrix = GetOverrideStatusforGLM(landingMatrix, floor.LandingIndex, FloorStatus.DestinationLocked);
                                }
                                else if (actionDSOType == typeof(VeldadexEsUnSecureCommand))
                                {
                                    landingMatrix = GetOverrideStatusforGLM(landingMatrix, floor.LandingIndex, FloorStatus.DestinationUnlocked);
                                }
                            }
                        }
                    }
                }
                if (item.Value.EventActionObject != null)
                {
                    // find the action Array for veldadex event
                    CoreDSO[] actionArray = EventServerObject.GetActionItemsForEvent(item.Value.EventActionObject.ObjectID);
                    if (actionArray != null)
                    {
                        foreach (var actionDso in actionArray)
                        {
                            // Each event item is checked on its own, so an event with items for
                            // several floors of this elevator changes this entry's byte once per
                            // matching item.
                            var action = actionDso.ToDataServiceObject() as ActionItem;
                            if (action != null)
                            {
                                if (action.TargetType.FullName == typeof(VeldadexCCUREFloor).FullName)
                                {
                                    VeldadexESFloor floor = FloorObject.FindFloorObject(action.TargetID);
                                    if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                                    {
                                        if (action.ActionType == typeof(VeldadexEsSecureCommand).FullName)
                                        {
                                            landingMatrix = GetOverrideStatusforGLM(landingMatrix, item.Value.FloorIndex, FloorStatus.DestinationLocked);
                                        }
                                        else if (action.ActionType == typeof(VeldadexEsUnSecureCommand).FullName)
                                        {
                                            landingMatrix = GetOverrideStatusforGLM(landingMatrix, item.Value.FloorIndex, FloorStatus.DestinationUnlocked);
                                        }
                                    }
                                }
                                else if (action.TargetType.FullName == typeof(Group).FullName)
                                {
                                    var actionDSOType = action.ActionObject.GetType();
                                    VeldadexESFloor floor = FloorObject.FindFloorObject(item.Key);
                                    if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                                    {
                                        if (actionDSOType == typeof(VeldadexEsSecureCommand))
                                        {
                                            landingMatrix = GetOverrideStatusforGLM(landingMatrix, item.Value.FloorIndex, FloorStatus.DestinationLocked);
                                        }
                                        else if (actionDSOType == typeof(VeldadexEsUnSecureCommand))
                                        {
                                            landingMatrix = GetOverrideStatusforGLM(landingMatrix, item.Value.FloorIndex, FloorStatus.DestinationUnlocked);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // A stored Disabled status here leaves the GLM byte as it came from the stored
                // matrix.
                if (item.Value.EventActionObject == null && item.Value.ManualActionObject == null && item.Value.ActionEventArgs == null)
                {
                    VeldadexESFloor floor = FloorObject.FindFloorObject(item.Key);
                    if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                    {
                        landingMatrix = GetOverrideStatusforGLM(landingMatrix, item.Value.FloorIndex, item.Value.FloorOverrideStatus);
                    }
                }
                if (item.Value.ActionEventArgs != null)
                {
                    VeldadexESFloor floor = FloorObject.FindFloorObject(item.Key);
                    if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                    {
                        landingMatrix = GetOverrideStatusforGLM(landingMatrix, item.Value.FloorIndex, item.Value.FloorOverrideStatus);
                    }
                }
            }
            // Padding happens before DoFloorAction applies the requested status, so a short stored
            // GLM reaches that final apply already 255 bytes long. The added landings start at
            // zero.
            if (landingMatrix != null && landingMatrix.Length < 255)
                Array.Resize(ref landingMatrix, 255);
            return landingMatrix;
        }

        /// <summary>
        /// Check the priority of the new event 
        /// If event is having priority greater than the manual action then return True
        /// else return False
        /// </summary>
        /// <param name="landingIndex"></param>
        /// <param name="priority"></param>
        /// <returns></returns>
        public static Boolean IsPriorityEvent(int landingIndex, int priority)
        {
            // Returns false only when a floor-targeted manual action on the same landing index has
            // a Priority greater than or equal to the given one. Every other case returns true,
            // including an empty table. The match uses the landing index alone, with no elevator
            // check. Example: a stored Priority of 5 with an incoming 6 gives true; an incoming 5
            // or 4 gives false.
            if (ExecutedFloorManualActions.Count > 0)
            {
                // CheckFloor first asks whether any entry of any source uses this landing index;
                // if none does, the incoming event wins straight away.
                if (CheckFloor(landingIndex))
                {
                    foreach (FloorActionStructure item in ExecutedFloorManualActions.Values)
                    {
                        // Event-sourced, argument-sourced and group-targeted entries on this
                        // landing are passed over. If only such entries exist, the loop finishes
                        // and the method returns true.
                        if (item.ManualActionObject != null)
                        {
                            var action = item.ManualActionObject.Container[0] as ActionItem;
                            if (action != null)
                            {
                                if (action.TargetType.FullName == typeof(VeldadexCCUREFloor).FullName)
                                {
                                    // Only the first matching floor-targeted entry found during
                                    // enumeration is compared, and its answer is returned at once.
                                    // Another entry on the same landing index, possibly for
                                    // another elevator, is never reached.
                                    if (landingIndex == item.FloorIndex)
                                    {
                                        if (priority > item.ManualActionObject.Priority)
                                        {
                                            return true;
                                        }
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    return true;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Check Floor available
        /// </summary>
        /// <param name="landingIndex"></param>
        /// <returns></returns>
        public static Boolean CheckFloor(int landingIndex)
        {
            // Matches on the stored landing index, not on the floor object ID, and across all
            // elevators. Returns false for an empty table.
            foreach (FloorActionStructure item in ExecutedFloorManualActions.Values)
            {
                if (landingIndex == item.FloorIndex)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This function is used to do the floor action on all elevator boards
        /// </summary>
        /// <param name="floor"></param>
        /// <param name="actionType"></param>
        public static void DoFloorAction(VeldadexESFloor floor, FloorStatus actionType)
        {
            // The floor's ElevatorGUID must resolve to a VeldadexES. Its matrix IDs and disconnect
            // mask are read with no null check once the elevator system is found.
            VeldadexES veldadexESObject = ElevatorSystem.FindElevatorSystemByElevatorGUID(floor.ElevatorGUID);
            // Two lookups are made: the elevator configuration by the floor's ElevatorGUID, and
            // the live ElevatorSystem by the floor's ElevatorObjectID. Without the ElevatorSystem
            // no global matrix is sent, but the kiosk, car-panel and floor-status steps below
            // still run.
            ElevatorSystem elevatorSystem = ElevatorSystem.FindElevatorSystemObject(floor.ElevatorObjectID);
            if (elevatorSystem != null)
            {
                //Connected GLM
                //Do the action by updating the connected GLM
                VeldadexEsGlobalLandingMatrix connectedVeldadexEsGlobalLandingMatrixObject =
                ServerObjects.GlobalLandingMatrixObject.FindGLMObjectByObjectId(veldadexESObject.GlobalConnectedLandingMatrixID);
                // For the connected matrix, the stored bytes are merged with every active override
                // for this elevator, and then the requested status is applied once more at this
                // floor. The connected send passes true where the disconnected sends below pass
                // false. If no matrix object is found for the configured ID, no connected send is
                // made.
                if (connectedVeldadexEsGlobalLandingMatrixObject != null)
                {
                    byte[] landingMatrix = new byte[255];
                    // LandingMatrixValues must hold a byte array for this cast to succeed.
                    landingMatrix = GetActiveManualActionGLM((byte[])connectedVeldadexEsGlobalLandingMatrixObject.LandingMatrixValues, veldadexESObject);
                    // Example: with landing 3 holding 0x1F after the merge, DestinationLocked
                    // clears bits 0x01, 0x02, 0x08 and 0x10, so byte 2 goes out as 0x04.
                    // DestinationUnlocked would leave it at 0x1F, and Disabled leaves it as
                    // merged.
                    elevatorSystem.GlobalSendESConfiguration(veldadexESObject, actionType, GetOverrideStatusforGLM(landingMatrix, floor.LandingIndex, actionType), true, ElevatorChannelType.None);
                }
                //DisConnected GLM
                //check whether elevator is configured to accept the disconnected GLM
                if (veldadexESObject.GlobalDisconnectedMaskID == DOPDisconnectLock.Specific)
                {
                    //Do the action by updating the disconnected GLM
                    VeldadexEsGlobalLandingMatrix disconnectedVeldadexEsGlobalLandingMatrixObject = ServerObjects.GlobalLandingMatrixObject.FindGLMObjectByObjectId(veldadexESObject.GlobalDisconnectedLandingMatrixID);
                    // With the Specific mask, the stored disconnected matrix goes through the same
                    // merge and final apply as the connected one. If no object exists for the
                    // disconnected ID, nothing is sent for it.
                    if (disconnectedVeldadexEsGlobalLandingMatrixObject != null)
                    {
                        byte[] landingMatrix = new byte[255];

                        landingMatrix = GetActiveManualActionGLM((byte[])disconnectedVeldadexEsGlobalLandingMatrixObject.LandingMatrixValues, veldadexESObject);
                        elevatorSystem.GlobalSendESConfiguration(veldadexESObject, actionType, GetOverrideStatusforGLM(landingMatrix, floor.LandingIndex, actionType), false, ElevatorChannelType.None);
                    }
                }
                else if (veldadexESObject.GlobalDisconnectedMaskID == DOPDisconnectLock.Lock)
                {
                    // With the Lock mask, no stored matrix is read. A fresh 255-byte array gets
                    // the same default byte at every landing, and then the active overrides and
                    // the requested status are applied over it. Unlocked floors gain their door
                    // bits, locked floors lose them, and the rest keep the default.
                    byte[] landingMatrix = new byte[255];
                    for (int i = 0; i < 255; i++)
                    {
                        landingMatrix[i] = 27;    //DISK Light off, Open Door Confirm on, Open Door Block on, Door Close off
                    }
                    landingMatrix = GetActiveManualActionGLM(landingMatrix, veldadexESObject);
                    elevatorSystem.GlobalSendESConfiguration(veldadexESObject, actionType, GetOverrideStatusforGLM(landingMatrix, floor.LandingIndex, actionType), false, ElevatorChannelType.None);
                }
                else if (veldadexESObject.GlobalDisconnectedMaskID == DOPDisconnectLock.Lock)
                {
                    byte[] landingMatrix = new byte[255];
                    for (int i = 0; i < 255; i++)
                    {
                        landingMatrix[i] = 0;     //DISK Light off, Open Door Confirm off, Open Door Block off, Door Close off
                    }
                    landingMatrix = GetActiveManualActionGLM(landingMatrix, veldadexESObject);
                    elevatorSystem.GlobalSendESConfiguration(veldadexESObject, actionType, GetOverrideStatusforGLM(landingMatrix, floor.LandingIndex, actionType), false, ElevatorChannelType.None);
                }
            }

            // Kiosks are found by the floor's ElevatorGUID. Each one is re-read by ObjectID and
            // its ElevatorSystem looked up by the kiosk's own ElevatorGUID; kiosks without a
            // running system are skipped. Only the landing index and status are sent, not a whole
            // matrix.
            CoreDSO[] allKiolsks = KioskObject.FindKioskObjectByElevatorGuID(floor.ElevatorGUID);

            if (allKiolsks != null)
            {
                // Parallel.ForEach returns only after every kiosk has been handled, so the
                // car-panel pass starts afterwards. An exception in any body surfaces from this
                // call as an AggregateException, is not caught in this method, and skips the car
                // panels and the floor-status update.
                Parallel.ForEach(allKiolsks, item =>
                {
                    var kioskDop = item.ToDataServiceObject() as VeldadexESDOP;
                    if (kioskDop == null)
                        return;
                    // The kiosk must resolve by ObjectID, because its ElevatorGUID is read without
                    // a null check.
                    VeldadexESDOP kiosk = KioskObject.FindKioskObjectByKioskObjectId(kioskDop.ObjectID);

                    ElevatorSystem system =
                    ElevatorSystem.GetESfromDictionaryOnElevatorGUID(kiosk.ElevatorGUID);
                    if (system != null)
                    {
                        system.SendESConfiguration(kiosk.ObjectID, floor.LandingIndex, actionType,
                            true, true, ElevatorChannelType.None);
                    }
                });
            }
            // Car panels follow the kiosk pattern using SendESCOPConfiguration: one call per panel
            // for this landing only, run in parallel, and skipped when no system is registered.
            CoreDSO[] allCops = COPObject.FindCopObjectByElevatorGuID(floor.ElevatorGUID);

            if (allCops != null)
            {
                Parallel.ForEach(allCops, item =>
                {
                    var copDop = item.ToDataServiceObject() as VeldadexESCOP;
                    if (copDop == null)
                        return;
                    // As with kiosks, the re-read car panel must resolve, because its ElevatorGUID
                    // is used directly.
                    VeldadexESCOP cop = COPObject.FindCopObjectByObjectID(copDop.ObjectID);

                    ElevatorSystem system = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(cop.ElevatorGUID);

                    if (system != null)
                    {
                        system.SendESCOPConfiguration(cop.ObjectID, floor.LandingIndex, actionType,
                            true, true, ElevatorChannelType.None);
                    }
                });
            }
            // The floor status is persisted last, after all sends. Its failures are logged inside
            // UpdateFloorStatus and do not undo the sends.
            UpdateFloorStatus(floor.ObjectID, actionType);
        }

        /// <summary>
        /// This function is used to update the landinf matrix with the currnet override status
        /// </summary>
        /// <param name="landingMatrix"></param>
        /// <param name="landingIndex"></param>
        /// <param name="actionType"></param>
        /// <returns></returns>
        public static byte[] GetOverrideStatusLandingMatrix(byte[] landingMatrix, int landingIndex, FloorStatus actionType)
        {
            // landingIndex is 1-based, so landing 1 maps to byte 0. Locking clears bits 0x01 and
            // 0x02 and unlocking sets them. Any other status, including Disabled, returns the
            // array unchanged, and all other bits are kept. Example: 0x1F locked at landing 3
            // makes byte 2 equal to 0x1C, and unlocking restores 0x1F.
            if (actionType == FloorStatus.DestinationLocked)
            {
                //Floor is secure
                landingMatrix[landingIndex - 1] = (byte)(landingMatrix[landingIndex - 1] & ~0x01);      ////Set Door Open Command bit 0x01 to zero
                landingMatrix[landingIndex - 1] = (byte)(landingMatrix[landingIndex - 1] & ~0x02);      ////Set Door Close Command bit 0x02 to zero
            }
            else if (actionType == FloorStatus.DestinationUnlocked)
            {
                //Floor is unsecured
                landingMatrix[landingIndex - 1] = (byte)(landingMatrix[landingIndex - 1] | 0x01);       ////Set Door Open Command bit 0x01 to one
                landingMatrix[landingIndex - 1] = (byte)(landingMatrix[landingIndex - 1] | 0x02);       ////Set Door Close Command bit 0x02 to one
            }
            return landingMatrix;
        }

        /// <summary>
        /// This function is used to update the landinf matrix with the currnet override status for GLM
        /// </summary>
        /// <param name="landingMatrix"></param>
        /// <param name="landingIndex"></param>
        /// <param name="actionType"></param>
        /// <returns></returns>
        public static byte[] GetOverrideStatusforGLM(byte[] landingMatrix, int landingIndex, FloorStatus actionType)
        {
            // Same 1-based indexing as the two-bit version, but four bits change together: 0x01,
            // 0x02, 0x08 and 0x10. Example: 0x1F locked becomes 0x04, and 0x04 unlocked becomes
            // 0x1F. Bit 0x04 and the bits above 0x10 are left alone. An index of 0, or one past
            // the array's end, throws IndexOutOfRangeException.
            if (actionType == FloorStatus.DestinationLocked)
            {
                //Floor is secure
                landingMatrix[landingIndex - 1] = (byte)(landingMatrix[landingIndex - 1] & ~0x01);      ////Set Door Open Command bit 0x01 to zero
                landingMatrix[landingIndex - 1] = (byte)(landingMatrix[landingIndex - 1] & ~0x02);      ////Set Door Close Command bit 0x02 to zero
                landingMatrix[landingIndex - 1] = (byte)(landingMatrix[landingIndex - 1] & ~0x08);      ////Set Open Door Block Command bit 0x08 to zero
                landingMatrix[landingIndex - 1] = (byte)(landingMatrix[landingIndex - 1] & ~0x10);      ////Set Open Door Confirm Command bit 0x10 to zero
            }
            else if (actionType == FloorStatus.DestinationUnlocked)
            {
                //Floor is unsecured
                landingMatrix[landingIndex - 1] = (byte)(landingMatrix[landingIndex - 1] | 0x01);       ////Set Door Open Command bit 0x01 to one
                landingMatrix[landingIndex - 1] = (byte)(landingMatrix[landingIndex - 1] | 0x02);       ////Set Door Close Command bit 0x02 to one
                landingMatrix[landingIndex - 1] = (byte)(landingMatrix[landingIndex - 1] | 0x08);       ////Set Open Door Block Command bit 0x08 to one
                landingMatrix[landingIndex - 1] = (byte)(landingMatrix[landingIndex - 1] | 0x10);       ////Set Open Door Confirm Command bit 0x10 to one
            }
            return landingMatrix;
        }

        /// <summary>
        /// This function is used to update the floor status in the databse object
        /// </summary>
        /// <param name="ObjectID"></param>
        /// <param name="status"></param>
        public static void UpdateFloorStatus(int ObjectID, FloorStatus status)
        {
            try
            {
                // Writes only the FloorStatus property of the floor record, keyed by the floor
                // type and ObjectID, with the enum value passed as the new value.
                ClientServerConnection.Instance.UpdateObject(new ObjectKey(typeof(VeldadexCCUREFloor), ObjectID), new String[] { "FloorStatus" }, new Object[] { status });
            }
            catch (Exception e)
            {
                string s = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ManualActionServerObject.Static.UpdateFloorStatus(). Exception Details: {0} ", e.InnerException);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(string.Format(CultureInfo.InvariantCulture, s), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Cancels the action where there is a state change on manual action object
        /// </summary>
        /// <param name="manualAction"></param>
        public static void CancelAction(ManualAction manualAction)
        {
            // Marks as DonePartiallyNotOK, and persists, every stored manual action whose first
            // item targets a floor with the same ID as this action's first item. Their table
            // entries are not removed; callers remove or replace the entry afterwards. An empty
            // table returns at once. The given action must hold at least one Container item.
            if (ExecutedFloorManualActions.Count > 0)
            {
                var action = manualAction.Container[0] as ActionItem;
                foreach (FloorActionStructure item in ExecutedFloorManualActions.Values)
                {                    
                    if (item.ManualActionObject != null)
                    {
                        var existActionItem = item.ManualActionObject.Container[0] as ActionItem;
                        if (existActionItem != null && existActionItem.TargetType.FullName == typeof(VeldadexCCUREFloor).FullName
                        && existActionItem.TargetID == action.TargetID)
                        {
                            // The stored instance itself is changed before it is persisted, so the
                            // object held in the table already shows the new status.
                            item.ManualActionObject.Status = ManualActionStatus.DonePartiallyNotOK;
                            ClientServerConnection.Instance.PersistObject(item.ManualActionObject, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancels the action where there is a state change on manual action object
        /// </summary>
        /// <param name="floorObject"></param>
        public static void CancelAction(int floorObject)
        {
            if (ExecutedFloorManualActions.Count > 0)
            {
                // Takes a floor object ID instead of an action. Each stored floor-targeted manual
                // action on that floor has its table entry removed first, and the action is then
                // marked DonePartiallyNotOK and persisted. Nothing is sent to the elevator, so the
                // caller decides what the floor shows next.
                foreach (FloorActionStructure item in ExecutedFloorManualActions.Values)
                {
                    if (item.ManualActionObject != null)
                    {
                        var action = item.ManualActionObject.Container[0] as ActionItem;
                        if (action != null && action.TargetType.FullName == typeof(VeldadexCCUREFloor).FullName
                        && action.TargetID == floorObject)
                        {
                            RemoveExecutedManualAction(action.TargetID);
                            item.ManualActionObject.Status = ManualActionStatus.DonePartiallyNotOK;
                            ClientServerConnection.Instance.PersistObject(item.ManualActionObject, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ends the action that targets the floor of the given action item.
        /// </summary>
        /// <param name="actionitem"></param>
        public static void CheckForActionExists(ActionItem actionitem)
        {
            // Ends, rather than only checks, any stored floor-targeted manual action aimed at the
            // same target ID as the given item. The entry is removed, the action marked DoneOK,
            // and the change persisted. The given item's own target type is not checked, and
            // nothing is sent to the elevator.
            if (ExecutedFloorManualActions.Count > 0)
            {
                foreach (FloorActionStructure item in ExecutedFloorManualActions.Values)
                {
                    if (item.ManualActionObject != null)
                    {
                        var existActionItem = item.ManualActionObject.Container[0] as ActionItem;
                        if (existActionItem != null && existActionItem.TargetType.FullName == typeof(VeldadexCCUREFloor).FullName
                        && existActionItem.TargetID == actionitem.TargetID)
                        {
                            RemoveExecutedManualAction(existActionItem.TargetID);
                            item.ManualActionObject.Status = ManualActionStatus.DoneOK;
                            ClientServerConnection.Instance.PersistObject(item.ManualActionObject, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delete the floor from the GLM when group is deleted which is having ManualAction as group target type
        /// </summary>
        /// <param name="groupObjectId"></param>
        public static void FloorActionForGroupDelete(int groupObjectId)
        {
            // For every entry owned by a manual action whose first item targets the deleted group,
            // the entry is removed and its floor, taken from the table key, is set to Disabled.
            // Removing while enumerating the ConcurrentDictionary is allowed. The ManualAction's
            // own status is not changed here.
            if (ExecutedFloorManualActions.Count > 0)
            {
                foreach (var item in ExecutedFloorManualActions)
                {
                    if (item.Value.ManualActionObject != null)
                    {
                        var existActionItem = item.Value.ManualActionObject.Container[0] as ActionItem;
                        if (existActionItem != null && existActionItem.TargetType.FullName == typeof(Group).FullName
                        && existActionItem.TargetID == groupObjectId)
                        {
                            // The entry goes before DoFloorAction so that the matrix rebuild no
                            // longer includes this floor's group override.
                            RemoveExecutedManualAction(item.Key);
                            VeldadexESFloor floor = FloorObject.FindFloorObject(item.Key);
                            if (floor != null)
                            {
                                DoFloorAction(floor, FloorStatus.Disabled);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancels the action if group member is deleted.
        /// </summary>
        /// <param name="floorObjectId"></param>
        /// <param name="GroupObjectId"></param>
        public static void GroupMemberDeleteCheck(int floorObjectId, int GroupObjectId)
        {
            if (ExecutedFloorManualActions.Count > 0)
            {
                // Acts only on the entry keyed by the removed floor, and only when that entry's
                // manual action targets this group; other members keep their overrides. The entry
                // is removed before Disabled is sent, so the rebuild no longer applies it.
                foreach (var item in ExecutedFloorManualActions)
                {

                    if (item.Value.ManualActionObject != null)
                    {
                        var existActionItem = item.Value.ManualActionObject.Container[0] as ActionItem;
                        if (existActionItem != null && existActionItem.TargetType.FullName == typeof(Group).FullName
                        && existActionItem.TargetID == GroupObjectId && item.Key == floorObjectId)
                        {
                            VeldadexESFloor existingFloor = FloorObject.FindFloorObject(floorObjectId);
                            if (existingFloor != null)
                            {
                                if (ExecutedFloorManualActions.ContainsKey(existingFloor.ObjectID))
                                {
                                    RemoveExecutedManualAction(existingFloor.ObjectID);
                                    DoFloorAction(existingFloor, FloorStatus.Disabled);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the group's active action to a member newly added to the group.
        /// </summary>
        /// <param name="floorObjectId"></param>
        /// <param name="GroupObjectId"></param>
        public static void GroupMemberAddForAction(int floorObjectId, int GroupObjectId)
        {
            // Gives a floor just added to a group the override of a stored manual action on that
            // group. A new entry sharing that ManualAction is stored, the start is journaled, and
            // the lock or unlock is sent. Group actions are found through existing member entries,
            // so a group whose action has no stored entry yet gets nothing.
            if (ExecutedFloorManualActions.Count > 0)
            {
                foreach (var item in ExecutedFloorManualActions)
                {
                    if (item.Value.ManualActionObject != null)
                    {
                        var action = item.Value.ManualActionObject.Container[0] as ActionItem;
                        if (action != null)
                        {
                            // ActionObject is read before the group test, so the first item of
                            // every stored manual action must carry an ActionObject.
                            Type actionDSOType = action.ActionObject.GetType();
                            if (action.TargetType.FullName == typeof(Group).FullName
                            && action.TargetID == GroupObjectId)
                            {
                                //if member is floor
                                // check whether floor is valid or not.
                                VeldadexESFloor floor = FloorObject.FindFloorObject(floorObjectId);
                                if (floor != null)
                                {
                                    // do the action for that floor.
                                    if (actionDSOType == typeof(VeldadexEsSecureCommand))
                                    {
                                        // The new entry is added before DoFloorAction, so the
                                        // rebuilt global matrix already contains the new member's
                                        // override when it is sent.
                                        FloorActionStructure tempFloorAction = new FloorActionStructure();
                                        tempFloorAction.FloorIndex = floor.LandingIndex;
                                        tempFloorAction.FloorOverrideStatus = FloorStatus.DestinationLocked;
                                        tempFloorAction.ManualActionObject = item.Value.ManualActionObject;
                                        tempFloorAction.EventActionObject = null;

                                        AddExecutedManualAction(floor.ObjectID, tempFloorAction);

                                        var objectKey = new ObjectKey(typeof(VeldadexCCUREFloor), action.TargetID);
                                        JournalEvents.ManualAction(item.Value.ManualActionObject, objectKey, ManualActionStatus.DoingNow,
                                            JournalLogActionCode.ManualActionSecuredLocked,
                                            JounalLogActionSubCode.Manual, DateTime.Now);
                                        DoFloorAction(floor, FloorStatus.DestinationLocked);
                                    }
                                    else if (actionDSOType == typeof(VeldadexEsUnSecureCommand))
                                    {
                                        FloorActionStructure tempFloorAction = new FloorActionStructure();
                                        tempFloorAction.FloorIndex = floor.LandingIndex;
                                        tempFloorAction.FloorOverrideStatus = FloorStatus.DestinationUnlocked;
                                        tempFloorAction.ManualActionObject = item.Value.ManualActionObject;
                                        tempFloorAction.EventActionObject = null;

                                        AddExecutedManualAction(floor.ObjectID, tempFloorAction);
                                        var objectKey = new ObjectKey(typeof(VeldadexCCUREFloor), action.TargetID);
                                        JournalEvents.ManualAction(item.Value.ManualActionObject, objectKey, ManualActionStatus.DoingNow,
                                            JournalLogActionCode.ManualActionUnsecuredUnlocked,
                                            JounalLogActionSubCode.Manual, DateTime.Now);
                                        DoFloorAction(floor, FloorStatus.DestinationUnlocked);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the action items for a target type and target ID.
        /// </summary>
        /// <param name="floorObjectID"></param>
        /// <returns></returns>
        public static ActionItem FindActionItemsForEventWithTargetGroupID(int floorObjectID)
        {
            // Queries ActionItem records whose TargetID is the given floor object ID and whose
            // TargetType is the floor type's full name. It returns the first match, in whatever
            // order the data service returns, or null when there are none or the result is not a
            // DataServiceCollection.
            var targetType = typeof(VeldadexCCUREFloor).FullName;
            string whereClause = "TargetID = ? and TargetType = ?";
            object[] valueArray = new object[] { floorObjectID, targetType };
            var objs = ClientServerConnection.Instance.FindCollection(typeof(ActionItem), whereClause, valueArray) as DataServiceCollection;
            if (objs != null && objs.Count > 0)
            {
                return objs[0] as ActionItem;
            }
            return null;
        }

        /// <summary>
        /// This fucntion is used to find the manual action of particular floor
        /// </summary>
        /// <param name="sourceId"></param>
        /// <returns></returns>
        public static ManualAction FindManualAction(int sourceId)
        {
            // Looks a ManualAction up by ObjectID and returns the first result, or null when
            // nothing matches or the result is not a DataServiceCollection.
            var whereClause = "ObjectID = ?";
            object[] valueArray = new object[] { sourceId };
            var objs = ClientServerConnection.Instance.FindCollection(typeof(ManualAction), whereClause, valueArray) as DataServiceCollection;
            if (objs != null && objs.Count > 0)
            {
                return objs[0] as ManualAction;
            }
            return null;
        }

        /// <summary>
        /// Checks whether action is available or not
        /// </summary>
        /// <param name="manualAction"></param>
        /// <param name="floorObjectId"></param>
        /// <returns></returns>
        public static Boolean CheckActionExists(ManualAction manualAction, int floorObjectId)
        {
            // True only when the table has an entry for this floor whose ManualAction has the same
            // ObjectID. Comparing IDs rather than references lets a freshly loaded instance match
            // the stored one. The whole table is scanned even though only one key can match.
            if (ExecutedFloorManualActions.Count > 0)
            {
                foreach (var item in ExecutedFloorManualActions)
                {
                    if (item.Value.ManualActionObject != null)
                    {
                        if (item.Value.ManualActionObject.ObjectID == manualAction.ObjectID && item.Key == floorObjectId)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// This function is used to find all manual action that are currently active
        /// </summary>
        /// <returns></returns>
        public static CoreDSO[] FindAllManualAction()
        {
            // Active action
            int activeStatus = 2;
            // Filters on the raw status number in activeStatus, not on the enum. Each result is
            // wrapped in a new CoreDSO. An empty collection yields an empty array; null is
            // returned only when FindCollection's result is not a DataServiceCollection.
            string whereClause = "Status = ? ";
            object[] valueArray = new object[] { activeStatus };
            var objs = ClientServerConnection.Instance.FindCollection(typeof(ManualAction), whereClause, valueArray) as DataServiceCollection;
            if (objs != null)
            {
                List<CoreDSO> objects = new List<CoreDSO>();
                foreach (DataServiceObject current in objs)
                {
                    CoreDSO dso = new CoreDSO(current);
                    objects.Add(dso);
                }
                return objects.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Perform the action for currently active manual action
        /// </summary>
        public static void ProcessActiveManualAction()
        {
            try
            {
                // Re-applies each active manual action found in the data service through
                // PerformAction. A single try surrounds the whole loop, so an exception from one
                // action skips every action after it and is only logged.
                CoreDSO[] manualActionObjsArray = FindAllManualAction();// Find all currently active manual action
                if (manualActionObjsArray != null && manualActionObjsArray.Length != 0) // if active manual action found 
                {
                    foreach (CoreDSO item in manualActionObjsArray) // process each action by looping
                    {
                        var mAction = item.ToDataServiceObject() as ManualAction;
                        if (mAction != null) // if action found
                        {
                            PerformAction(mAction); // Perform the action                            
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string s = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ManualActionServerObject.ProcessActiveManualAction(). Exception Details: {0} ", e.InnerException);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(string.Format(CultureInfo.InvariantCulture, s), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Fetch the action items for current manual action
        /// </summary>
        /// <param name="eventObjectID"></param>
        /// <returns></returns>
        public static CoreDSO[] GetActionItemsForManualAction(int eventObjectID)
        {
            // Finds the ActionItems whose source is this ManualAction. SourceType is the
            // ManualAction type's full name, and SourceID is the ID in string form, so ID 42 is
            // queried as "42". The parameter name array is filled but only the values are passed
            // to the query.
            string[] parameter = new string[2];
            string[] parameterValue = new string[2];
            parameter[0] = "SourceType";
            parameterValue[0] = typeof(ManualAction).FullName;

            parameter[1] = "SourceID";
            parameterValue[1] = eventObjectID.ToString();
            var whereClause = "SourceType = ? and SourceID = ?";
            object[] valueArray = new object[] { parameterValue[0], parameterValue[1] };
            var objs = ClientServerConnection.Instance.FindCollection(typeof(ActionItem), whereClause, valueArray) as DataServiceCollection;
            // As in FindAllManualAction, no matches give an empty array, and null comes back only
            // for a result that is not a DataServiceCollection.
            if (objs != null)
            {
                List<CoreDSO> objects = new List<CoreDSO>();
                foreach (DataServiceObject current in objs)
                {
                    CoreDSO dso = new CoreDSO(current);
                    objects.Add(dso);
                }
                return objects.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Cancels the previous manual action for a floor
        /// </summary>
        /// <param name="manualAction"></param>
        /// <returns></returns>
        public static Boolean CancelOldAction(ManualAction manualAction)
        {
            // Resolves a clash between this action and a different stored manual action aimed at
            // the same floor ID; the one with the later StartTime wins. If the new action is
            // later, the old entry is removed, the old action marked DoneOK and persisted, and
            // true returned. Otherwise the new action is marked DoneOK and persisted, and false
            // returned. With no clash, or an empty table, the result is true.
            if (ExecutedFloorManualActions.Count > 0)
            {
                var action = manualAction.Container[0] as ActionItem;
                foreach (FloorActionStructure item in ExecutedFloorManualActions.Values)
                {
                    if (item.ManualActionObject != null)
                    {
                        var existActionItem = item.ManualActionObject.Container[0] as ActionItem;
                        // Only stored floor-targeted entries count as clashes. The comparison uses
                        // this action's first Container item, and the method settles only the
                        // first clashing entry it finds before returning.
                        if (existActionItem != null && existActionItem.TargetType.FullName == typeof(VeldadexCCUREFloor).FullName
                        && existActionItem.TargetID == action.TargetID && manualAction.ObjectID != item.ManualActionObject.ObjectID)
                        {
                            // Equal start times count as the new action not being later, so the
                            // stored action keeps the floor and the newcomer is ended.
                            if (manualAction.StartTime > item.ManualActionObject.StartTime)
                            {
                                RemoveExecutedManualAction(existActionItem.TargetID);
                                item.ManualActionObject.Status = ManualActionStatus.DoneOK;
                                ClientServerConnection.Instance.PersistObject(item.ManualActionObject, null);
                                return true;
                            }
                            //Cancel the new action which has lesser priority.
                            manualAction.Status = ManualActionStatus.DoneOK;
                            ClientServerConnection.Instance.PersistObject(manualAction, null);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Suppose if action is available perfrom the action else cancel the action
        /// </summary>
        /// <param name="mAction"></param>
        public static void PerformAction(ManualAction mAction)
        {
            // find the action Array for manual action event
            CoreDSO[] actionArray = GetActionItemsForManualAction(mAction.ObjectID);
            // Loads this action's items from the data service and appends each one to
            // mAction.Container before handling it; CancelOldAction and the later table readers
            // then find a target at Container[0]. Nothing is stored or sent unless the status is
            // DoingNow and CancelOldAction lets the action win. Unlike StatusChangedHandler, this
            // path stores and sends overrides without journaling.
            if (actionArray != null)
            {
                // loop each action in the actionArray, and add to the manualaction DSO
                foreach (var item in actionArray)
                {
                    var action = item.ToDataServiceObject() as ActionItem;
                    if (action != null)
                    {
                        // Container[0] is the first item ever appended, so with several items it
                        // may differ from the item handled in later iterations.
                        mAction.Container.Add(action);
                        
                        if (action.TargetType.FullName == typeof(VeldadexCCUREFloor).FullName)
                        {
                            VeldadexESFloor floor = FloorObject.FindFloorObject(action.TargetID);
                            if (floor != null)
                            {
                                if (action.ActionType == typeof(VeldadexEsSecureCommand).FullName)
                                {
                                    //if destination secured selected, then the manual action status should be set to DoingNow when the action is available
                                    //DoingNow = Action is performed at the moment.
                                    if (mAction.Status == ManualActionStatus.DoingNow && CancelOldAction(mAction))
                                    {
                                        // CancelOldAction runs before the table is touched, so a
                                        // losing action leaves the existing entry and override in
                                        // place. When it wins, the old owner's entry is already
                                        // gone, and any remaining entry for the floor is cleared
                                        // here before the new one is stored and sent.
                                        if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                        {
                                            RemoveExecutedManualAction(floor.ObjectID);
                                        }

                                        FloorActionStructure tempFloorAction = new FloorActionStructure();
                                        tempFloorAction.FloorIndex = floor.LandingIndex;
                                        tempFloorAction.FloorOverrideStatus = FloorStatus.DestinationLocked;
                                        tempFloorAction.ManualActionObject = mAction;
                                        tempFloorAction.EventActionObject = null;

                                        AddExecutedManualAction(floor.ObjectID, tempFloorAction);
                                        DoFloorAction(floor, FloorStatus.DestinationLocked);
                                    }
                                }
                                else if (action.ActionType == typeof(VeldadexEsUnSecureCommand).FullName)
                                {
                                    //if destination secured selected, then the manual action status should be set to DoingNow when the action is available
                                    //DoingNow = Action is performed at the moment.
                                    if (mAction.Status == ManualActionStatus.DoingNow && CancelOldAction(mAction))
                                    {
                                        if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                        {
                                            RemoveExecutedManualAction(floor.ObjectID);
                                        }

                                        FloorActionStructure tempFloorAction = new FloorActionStructure();
                                        tempFloorAction.FloorIndex = floor.LandingIndex;
                                        tempFloorAction.FloorOverrideStatus = FloorStatus.DestinationUnlocked;
                                        tempFloorAction.ManualActionObject = mAction;
                                        tempFloorAction.EventActionObject = null;
                                        AddExecutedManualAction(floor.ObjectID, tempFloorAction);

                                        DoFloorAction(floor, FloorStatus.DestinationUnlocked);
                                    }
                                }
                            }
                        }
                        // IF Target Type is Group.
                        else if (action.TargetType.FullName == typeof(Group).FullName)
                        {
                            // Group items are recognised by ActionObject's runtime type, as in
                            // StatusChangedHandler. Each resolvable member floor gets its own
                            // entry and send, and CancelOldAction is consulted again for each
                            // member.
                            var actionDSOType = action.ActionObject.GetType();
                            if (actionDSOType == typeof(VeldadexEsSecureCommand))
                            {
                                CoreDSO[] groupsFloorsObj = GroupObject.FindGroupMembers(action.TargetID);
                                // A null or empty member list leaves the group action without any
                                // entries, so later matrix rebuilds ignore it.
                                if (groupsFloorsObj != null && groupsFloorsObj.Count() >= 1)
                                {
                                    foreach (CoreDSO memberDso in groupsFloorsObj)
                                    {
                                        VeldadexESFloor floor =
                                        FloorObject.FindFloorObject(
                                            (memberDso.ToDataServiceObject() as GroupMember).TargetObjectID);
                                        if (floor != null)
                                        {
                                            //if destination secured selected, then the manual action status should be set to DoingNow when the action is available
                                            //DoingNow = Action is performed at the moment.
                                            if (mAction.Status == ManualActionStatus.DoingNow && CancelOldAction(mAction))
                                            {
                                                if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                                {
                                                    RemoveExecutedManualAction(floor.ObjectID);
                                                }
                                                FloorActionStructure tempFloorAction = new FloorActionStructure();
                                                tempFloorAction.FloorIndex = floor.LandingIndex;
                                                tempFloorAction.FloorOverrideStatus = FloorStatus.DestinationLocked;
                                                tempFloorAction.ManualActionObject = mAction;
                                                tempFloorAction.EventActionObject = null;

                                                AddExecutedManualAction(floor.ObjectID, tempFloorAction);
                                                DoFloorAction(floor, FloorStatus.DestinationLocked);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (actionDSOType == typeof(VeldadexEsUnSecureCommand))
                            {
                                CoreDSO[] groupsFloorsObj = GroupObject.FindGroupMembers(action.TargetID);
                                if (groupsFloorsObj != null && groupsFloorsObj.Count() >= 1)
                                {
                                    foreach (CoreDSO memberDso in groupsFloorsObj)
                                    {
                                        VeldadexESFloor floor =
                                        FloorObject.FindFloorObject(
                                            (memberDso.ToDataServiceObject() as GroupMember).TargetObjectID);
                                        if (floor != null)
                                        {
                                            //if destination secured selected, then the manual action status should be set to DoingNow when the action is available
                                            //DoingNow = Action is performed at the moment.
                                            if (mAction.Status == ManualActionStatus.DoingNow && CancelOldAction(mAction))
                                            {
                                                if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                                {
                                                    RemoveExecutedManualAction(floor.ObjectID);
                                                }
                                                FloorActionStructure tempFloorAction = new FloorActionStructure();
                                                tempFloorAction.FloorIndex = floor.LandingIndex;
                                                tempFloorAction.FloorOverrideStatus = FloorStatus.DestinationUnlocked;
                                                tempFloorAction.ManualActionObject = mAction;
                                                tempFloorAction.EventActionObject = null;

                                                AddExecutedManualAction(floor.ObjectID, tempFloorAction);

                                                DoFloorAction(floor, FloorStatus.DestinationUnlocked);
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

        /// <summary>
        /// This function is used to gt activ secure mnaual actions
        /// </summary>
        /// <param name="landingMatrix"></param>
        /// <param name="veldadexEsObject"></param>
        /// <returns></returns>
        public static byte[] GetActiveSecureManualAction(byte[] landingMatrix, VeldadexES veldadexEsObject)
        {
            // Variant of GetActiveManualActionLandingMatrix in which manual-action and
            // event-sourced entries only apply locks; their unlock commands leave the bytes as
            // supplied. Entries with no source, or with notification arguments, still apply their
            // stored status, whether lock or unlock. The same 255-byte padding follows.
            foreach (var item in ExecutedFloorManualActions)
            {
                //ManualAction
                if (item.Value.ManualActionObject != null)
                {
                    var action = item.Value.ManualActionObject.Container[0] as ActionItem;

                    if (action != null)
                    {
                        if (action.TargetType.FullName == typeof(VeldadexCCUREFloor).FullName)
                        {
                            VeldadexESFloor floor = FloorObject.FindFloorObject(action.TargetID);
                            if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                            {
                                if (action.ActionType == typeof(VeldadexEsSecureCommand).FullName)
                                {
                                    landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, floor.LandingIndex, FloorStatus.DestinationLocked);
                                }
                            }
                        }
                        else if (action.TargetType.FullName == typeof(Group).FullName)
                        {
                            var actionDSOType = action.ActionObject.GetType();
                            VeldadexESFloor floor = FloorObject.FindFloorObject(item.Key);
                            if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                            {
                                if (actionDSOType == typeof(VeldadexEsSecureCommand))
                                {
                                    landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, floor.LandingIndex, FloorStatus.DestinationLocked);
                                }
                            }
                        }
                    }
                }
                if (item.Value.EventActionObject != null)
                {
                    // find the action Array for veldadex event
                    CoreDSO[] actionArray = EventServerObject.GetActionItemsForEvent(item.Value.EventActionObject.ObjectID);
                    if (actionArray != null)
                    {
                        foreach (var actionDso in actionArray)
                        {
                            var action = actionDso.ToDataServiceObject() as ActionItem;
                            if (action != null)
                            {
                                if (action.TargetType.FullName == typeof(VeldadexCCUREFloor).FullName)
                                {
                                    VeldadexESFloor floor = FloorObject.FindFloorObject(action.TargetID);
                                    if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                                    {
                                        if (action.ActionType == typeof(VeldadexEsSecureCommand).FullName)
                                        {
                                            landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, item.Value.FloorIndex, FloorStatus.DestinationLocked);
                                        }
                                    }
                                }
                                else if (action.TargetType.FullName == typeof(Group).FullName)
                                {
                                    var actionDSOType = action.ActionObject.GetType();
                                    VeldadexESFloor floor = FloorObject.FindFloorObject(item.Key);
                                    if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                                    {
                                        if (actionDSOType == typeof(VeldadexEsSecureCommand))
                                        {
                                            landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, item.Value.FloorIndex, FloorStatus.DestinationLocked);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // A stored DestinationUnlocked here still sets bits 0x01 and 0x02, even though
                // this variant ignores unlocks from the manual-action and event sources above.
                if (item.Value.EventActionObject == null && item.Value.ManualActionObject == null && item.Value.ActionEventArgs == null)
                {
                    VeldadexESFloor floor = FloorObject.FindFloorObject(item.Key);
                    if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                    {
                        landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, item.Value.FloorIndex, item.Value.FloorOverrideStatus);
                    }
                }
                if (item.Value.ActionEventArgs != null)
                {
                    VeldadexESFloor floor = FloorObject.FindFloorObject(item.Key);
                    if (floor != null && floor.ElevatorObjectID == veldadexEsObject.ObjectID)
                    {
                        landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, item.Value.FloorIndex, item.Value.FloorOverrideStatus);
                    }
                }
            }
            if (landingMatrix != null && landingMatrix.Length < 255)
                Array.Resize(ref landingMatrix, 255);
            return landingMatrix;
        }

        /// <summary>
        /// Check the victor action which source type will be Schedule for overlapping
        /// </summary>
        /// <param name="floorObject"></param>
        /// <param name="actionNotificationEventArgs"></param>
        /// <returns></returns>
        public static bool VictorActionExits(int floorObject, VictorActionSturcture actionNotificationEventArgs)
        {
            // Returns true, changing nothing, when CheckForSchOverlap says the incoming schedule
            // must not replace the floor's current one. Otherwise it may clear the floor's
            // notification-sourced entry, and it returns false so the caller can go on to apply
            // the new action. Entries without ActionEventArgs, such as manual-action entries, are
            // not removed here.
            if (!CheckForSchOverlap(floorObject, actionNotificationEventArgs))
            {
                if (ExecutedFloorManualActions.Count > 0 && ExecutedFloorManualActions.ContainsKey(floorObject))
                {
                    if (ExecutedFloorManualActions[floorObject].ActionEventArgs != null)
                    {
                        var existActionItem = ExecutedFloorManualActions[floorObject].ActionEventArgs;
                        if (existActionItem != null)
                        {
                            // A non-TimeSpec newcomer clears the entry, and so does a TimeSpec
                            // newcomer replacing a non-TimeSpec entry. Between two TimeSpecs, the
                            // entry is cleared when both are the same TimeSpec or the new one is
                            // Active. With different IDs and both inactive, or when either source
                            // fails to convert to TimeSpec, the entry stays.
                            if (actionNotificationEventArgs.SourceType == typeof(TimeSpec).FullName)
                            {
                                if (existActionItem.SourceType == typeof(TimeSpec).FullName)
                                {
                                    TimeSpec exitsTimeSpectObject = existActionItem.SourceDSO.ToDataServiceObject() as TimeSpec;
                                    TimeSpec newTimeSpectObject = actionNotificationEventArgs.SourceDSO.ToDataServiceObject() as TimeSpec;

                                    if (exitsTimeSpectObject != null && newTimeSpectObject != null)
                                    {
                                        //check for overlap
                                        if (exitsTimeSpectObject.ObjectID == newTimeSpectObject.ObjectID || newTimeSpectObject.Active)
                                        {
                                            RemoveExecutedManualAction(floorObject);
                                        }
                                    }
                                }
                                else
                                {
                                    RemoveExecutedManualAction(floorObject);
                                }
                            }
                            else
                            {
                                RemoveExecutedManualAction(floorObject);
                            }
                        }
                    }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Avoids the overlap of the time spec schedule
        /// </summary>
        /// <param name="floorObject"></param>
        /// <param name="actionNotificationEventArgs"></param>
        /// <returns></returns>
        public static bool CheckForSchOverlap(int floorObject, VictorActionSturcture actionNotificationEventArgs)
        {
            // Answers true in one case only. The floor has an entry built from notification
            // arguments, both the stored and the incoming sources convert to TimeSpec, their IDs
            // differ, the stored one is Active and the incoming one is not. Example: a stored
            // active schedule A and an incoming inactive schedule B give true. B active, A
            // inactive, or the same schedule again give false.
            Boolean result = false;
            if (ExecutedFloorManualActions.Count > 0 && ExecutedFloorManualActions.ContainsKey(floorObject))
            {
                if (ExecutedFloorManualActions[floorObject].ActionEventArgs != null)
                {
                    var existActionItem = ExecutedFloorManualActions[floorObject].ActionEventArgs;
                    if (existActionItem != null)
                    {
                        if (actionNotificationEventArgs.SourceType == typeof(TimeSpec).FullName)
                        {
                            if (existActionItem.SourceType == typeof(TimeSpec).FullName)
                            {
                                TimeSpec exitsTimeSpectObject = existActionItem.SourceDSO.ToDataServiceObject() as TimeSpec;
                                TimeSpec newTimeSpectObject = actionNotificationEventArgs.SourceDSO.ToDataServiceObject() as TimeSpec;

                                if (exitsTimeSpectObject != null && newTimeSpectObject != null)
                                {
                                    //check for overlap
                                    if (exitsTimeSpectObject.ObjectID != newTimeSpectObject.ObjectID && newTimeSpectObject.Active && exitsTimeSpectObject.Active)
                                    {
                                        return false;
                                    }
                                    if (exitsTimeSpectObject.ObjectID != newTimeSpectObject.ObjectID && !exitsTimeSpectObject.Active)
                                    {
                                        return false;
                                    }
                                    if (exitsTimeSpectObject.ObjectID == newTimeSpectObject.ObjectID)
                                    {
                                        return false;
                                    }
                                    result = true;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
    }
}
