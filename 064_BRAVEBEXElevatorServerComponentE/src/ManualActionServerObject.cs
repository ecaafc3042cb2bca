/*
 * Keeps the floor security overrides set by manual actions in one shared dictionary and turns them
 * into elevator commands and landing-matrix bits. A ManualAction change notification reaches
 * StatusChangedHandler, which records or drops one entry per affected floor and calls
 * DoFloorAction to send the status to the kiosks of the floor's elevator and persist it. At
 * startup ProcessActiveManualAction rebuilds entries for stored Executing actions through
 * PerformAction. The matrix builders, the priority and schedule checks and the group helpers all
 * read or edit the same dictionary, and Initialize must run before any notification is handled.
 */
using LanneDex.CrossFire.Common.Core;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Shared;
using BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Enterprise.Elevator.Helper;
using FloorStatus = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;
using Kiosk = BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    /// <summary>
    /// Holds only static members around ExecutedFloorManualActions, the one shared record of active
    /// overrides. Entries added in this class are keyed by the floor's ObjectID and carry the
    /// floor's LandingIndex in FloorIndex, the override status and the ManualAction behind it, with
    /// EventActionObject set to null in every case. Readers take Container[0] of a recorded
    /// ManualAction as its target, so a recorded action must hold at least one item.
    /// ConcurrentDictionary lets the loops below remove entries while enumerating without throwing.
    /// </summary>
    public class ManualActionServerObject
    {
        /// <summary>
        /// Dictionary having floor index as key and list of events associated as value.
        /// </summary>
        public static readonly ConcurrentDictionary<int, FloorActionStructure> ExecutedFloorManualActions =
            new ConcurrentDictionary<int, FloorActionStructure>();

        #region Initialize/UnInitialize
        /// <summary>
        /// Function to initialize operations regarding teh class.
        /// </summary>
        public static void Initialize()
        {
            // Subscribes StatusChangedHandler to ObjectChangedEventArgs raised for objects whose
            // type name is ManualAction's full name. StatusChangedHandler is private and is
            // reached only through this registration, so until it runs no manual action status
            // change affects any floor.
            try
            {
                // MonitorStatusChangedHandler
                ClientServerConnection.Instance.RegisterTypeClientCallback
                    (typeof(ObjectChangedEventArgs), new string[] { typeof(ManualAction).FullName },
                        StatusChangedHandler);
            }
            catch (Exception exception)
            {
                // A failed registration is logged, not rethrown, so startup continues even though
                // no manual action changes will be handled. The message is built from
                // exception.InnerException rather than the exception itself.
                string errorString = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ManualActionServerObject.Static.Initialize(). " +
                    "Exception Details: {0} ",
                    exception.InnerException);
                ElleTia._errorHandler.WriteLogEntry(errorString, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Function to un-initialize operations done by the class.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                // Unregisters the same handler delegate that Initialize passed, so later manual
                // action notifications no longer change floor states.
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectChangedEventArgs),
                    StatusChangedHandler);
            }
            catch (Exception exception)
            {
                // Failures are logged and swallowed the same way as in Initialize, so shutdown
                // goes on.
                string errorString = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ManualActionServerObject.Static.UnInitialize(). " +
                    "Exception Details: {0} ",
                    exception.InnerException);
                ElleTia._errorHandler.WriteLogEntry(errorString, EventLogEntryType.Error);
            }
        }
        #endregion

        #region Management

        /// <summary>
        /// Function to handle the change of manual action object.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="args">Event args for the event.</param>
        private static void StatusChangedHandler(object sender, EventArgs args)
        {
            // Everything below runs inside one try, so an exception on any floor or group member
            // ends the handling of this notification: floors already processed keep their new
            // state, later members are skipped, and the error is only logged.
            try
            {
                // sender is the changed object itself; a null sender or null args leaves nothing
                // to act on.
                if (sender == null)
                {
                    // Value should not be null.
                    return;
                }
                if (args == null)
                {
                    // Value should not be null
                    return;
                }
                // The registration filters by type name, and this cast makes any other sender type
                // return without effect.
                ManualAction mAction = sender as ManualAction;
                ObjectChangedEventArgs statusChange = args as ObjectChangedEventArgs;
                if (mAction == null)
                {
                    // Value should not be null
                    return;
                }
                // Only ObjectChangedEventArgs carries the list of changed properties; any other
                // args type falls through and nothing happens.
                if (statusChange != null)
                {
                    // One notification can carry several changed properties. Only a Status change
                    // acts, and if Status appears more than once each occurrence is processed in
                    // turn.
                    foreach (PropertyChangedEventArgs newAction in statusChange.ChangedProperties)
                    {
                        if (newAction.Property == "Status")
                        {
                            // NewValue is converted to int and cast to the enum, so any integer is
                            // accepted, including one with no named ManualActionStatus member;
                            // such a value matches none of the branches below and changes nothing.
                            ManualActionStatus status = (ManualActionStatus)Convert.ToInt32(newAction.NewValue, CultureInfo.CurrentCulture);
                            // Only actions with exactly one item in Container are handled; an
                            // action with zero or several items is ignored, which also guarantees
                            // Container[0] exists on the next line.
                            if (mAction.Container.Count == 1)
                            {
                                ActionItem actionItem = mAction.Container[0] as ActionItem;
                                if (actionItem != null)
                                {
                                    // Floor targets are matched by comparing type full names as
                                    // strings, and the command kind by the ActionType string; the
                                    // group branch further down instead checks the runtime type of
                                    // ActionObject.
                                    if (actionItem.TargetType.FullName == typeof(LanlaVelFloor).FullName)
                                    {
                                        // An unknown floor ID gives null here and the notification
                                        // does nothing for it.
                                        BelreRenESFloor floor = FloorObject.FindFloorObject(actionItem.TargetID);
                                        if (floor != null)
                                        {
                                            if (actionItem.ActionType == typeof(BelreRenESSecureCommand).FullName)
                                            {
                                                // Executing starts an override. Any existing entry
                                                // for the floor is dropped and replaced, so a floor
                                                // holds at most one override and the newest
                                                // Executing notification wins. The order is record,
                                                // journal, then DoFloorAction, so readers of the
                                                // dictionary can already see the Secure entry while
                                                // the kiosks are being commanded.
                                                if (status == ManualActionStatus.Executing)
                                                {
                                                    //Canceling old unwanted action. ie action exist, but action time is old
                                                    CancelAction(mAction);
                                                    // After CancelAction the floor may still have an
                                                    // entry, for example one written for a group action
                                                    // on the same floor, which CancelAction skips
                                                    // because it only matches floor-targeted actions;
                                                    // such an entry is removed here without being marked
                                                    // Canceled.
                                                    if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                                    {
                                                        RemoveExecutedManualAction(floor.ObjectID);
                                                    }
                                                    // The new entry stores the floor's LandingIndex,
                                                    // which GetOverrideStatusLandingMatrix later turns
                                                    // into bit positions, and the ManualAction whose
                                                    // Container[0] later tells the matrix builders which
                                                    // command applies.
                                                    FloorActionStructure floorActionObj = new FloorActionStructure();
                                                    floorActionObj.FloorIndex = floor.LandingIndex;
                                                    floorActionObj.FloorOverrideStatus = FloorStatus.Secure;
                                                    floorActionObj.ManualActionObject = mAction;
                                                    // EventActionObject stays null so the matrix
                                                    // builders read this entry only through
                                                    // ManualActionObject.
                                                    floorActionObj.EventActionObject = null;
                                                    AddExecutedManualAction(floor.ObjectID, floorActionObj);
                                                    // The journal entry records the Executing status
                                                    // with the FloorSetSecure code and the current local
                                                    // time.
                                                    JournalEvents.ManualAction(mAction,
                                                                new ObjectKey(typeof(LanlaVelFloor), actionItem.TargetID), status,
                                                                JournalLogActionCode.FloorSetSecure, JounalLogActionSubCode.Automatic, DateTime.Now);
                                                    // DoFloorAction sends Secure to every kiosk of the
                                                    // floor's elevator and then persists the floor's
                                                    // FloorStatus.
                                                    DoFloorAction(floor, FloorStatus.Secure);

                                                }
                                                else if (status == ManualActionStatus.Pending || status == ManualActionStatus.Canceled)
                                                {
                                                    // Pending or Canceled undoes the override only when
                                                    // the floor's recorded entry belongs to this same
                                                    // action, compared by ObjectID; if another action
                                                    // now owns the floor, nothing changes, so cancelling
                                                    // an old action cannot clear a newer one.
                                                    if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                                    {
                                                        if (CheckActionExists(mAction, floor.ObjectID))
                                                        {
                                                            // CancelAction marks and persists as Canceled each
                                                            // recorded floor-targeted action with this target
                                                            // before the entry is removed and the floor is sent
                                                            // back to Normal.
                                                            CancelAction(mAction);
                                                            RemoveExecutedManualAction(floor.ObjectID);
                                                            DoFloorAction(floor, FloorStatus.Normal);
                                                        }
                                                    }
                                                }
                                                else if (status == ManualActionStatus.Completed)
                                                {
                                                    // Completed returns the floor to Normal whenever it
                                                    // has any entry. If that entry belongs to another
                                                    // action, CancelAction first cancels the recorded
                                                    // floor-targeted actions for this target.
                                                    if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                                    {
                                                        if (!CheckActionExists(mAction, floor.ObjectID))
                                                            CancelAction(mAction);
                                                        // The removal and the Normal command run whether or
                                                        // not the entry was this action's.
                                                        RemoveExecutedManualAction(floor.ObjectID);
                                                        DoFloorAction(floor, FloorStatus.Normal);
                                                    }
                                                }
                                            }
                                            else if (actionItem.ActionType == typeof(BelreRenESUnSecureCommand).FullName)
                                            {
                                                // Same flow as the Secure branch, with Unsecure
                                                // status and the FloorSetUnSecure journal code.
                                                if (status == ManualActionStatus.Executing)
                                                {
                                                    //Canceling old unwanted action. ie action exist, but action time is old
                                                    CancelAction(mAction);
                                                    if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                                    {
                                                        RemoveExecutedManualAction(floor.ObjectID);
                                                    }
                                                    FloorActionStructure floorActionObj = new FloorActionStructure();
                                                    floorActionObj.FloorIndex = floor.LandingIndex;
                                                    floorActionObj.FloorOverrideStatus = FloorStatus.Unsecure;
                                                    floorActionObj.ManualActionObject = mAction;
                                                    floorActionObj.EventActionObject = null;
                                                    AddExecutedManualAction(floor.ObjectID, floorActionObj);
                                                    JournalEvents.ManualAction(mAction,
                                                                new ObjectKey(typeof(LanlaVelFloor), actionItem.TargetID), status,
                                                                JournalLogActionCode.FloorSetUnSecure, JounalLogActionSubCode.Automatic, DateTime.Now);
                                                    DoFloorAction(floor, FloorStatus.Unsecure);

                                                }
                                                else if (status == ManualActionStatus.Pending || status == ManualActionStatus.Canceled)
                                                {
                                                    // As for Secure, only the action that owns the
                                                    // floor's entry can reset the floor to Normal.
                                                    if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                                    {
                                                        if (CheckActionExists(mAction, floor.ObjectID))
                                                        {
                                                            CancelAction(mAction);
                                                            RemoveExecutedManualAction(floor.ObjectID);
                                                            DoFloorAction(floor, FloorStatus.Normal);
                                                        }
                                                    }
                                                }
                                                else if (status == ManualActionStatus.Completed)
                                                {
                                                    // Completed clears the floor's entry and sends
                                                    // Normal whenever an entry exists, exactly as in the
                                                    // Secure branch.
                                                    if (ExecutedFloorManualActions.ContainsKey(floor.ObjectID))
                                                    {
                                                        if (!CheckActionExists(mAction, floor.ObjectID))
                                                            CancelAction(mAction);
                                                        RemoveExecutedManualAction(floor.ObjectID);
                                                        DoFloorAction(floor, FloorStatus.Normal);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (actionItem.TargetType.FullName == typeof(Group).FullName)
                                    {
                                        // For group targets the command kind comes from the
                                        // runtime type of ActionObject rather than the ActionType
                                        // string, and each member of the group is handled as its
                                        // own floor entry keyed by that member floor's ObjectID.
                                        Type type = actionItem.ActionObject.GetType();
                                        if (type == typeof(BelreRenESSecureCommand))
                                        {
                                            // Members are looked up at notification time, so a
                                            // floor that joins the group afterwards is not covered
                                            // by this pass; GroupMemberAddForAction is the method
                                            // that extends a recorded group action to a new member
                                            // floor. A null or empty member list does nothing.
                                            CoreDSO[] groupMemberDSOList = GroupObject.FindGroupMembers(actionItem.TargetID);
                                            if (groupMemberDSOList != null && groupMemberDSOList.Count() >= 1)
                                            {
                                                foreach (CoreDSO groupMemDSO in groupMemberDSOList)
                                                {
                                                    // Each member's TargetObjectID is taken as a floor
                                                    // ID; members that resolve to no floor are skipped.
                                                    BelreRenESFloor floorObj = FloorObject.FindFloorObject((groupMemDSO.ToDataServiceObject() as GroupMember).TargetObjectID);
                                                    if (floorObj != null)
                                                    {
                                                        // Each member floor gets its own entry pointing at
                                                        // the same ManualAction object, so one group action
                                                        // can appear under many keys.
                                                        if (status == ManualActionStatus.Executing)
                                                        {
                                                            //Canceling old unwanted action. ie action exist, but action time is old
                                                            CancelAction(mAction);
                                                            if (ExecutedFloorManualActions.ContainsKey(floorObj.ObjectID))
                                                            {
                                                                // An override from another action on this member
                                                                // floor is replaced here; if it came from a
                                                                // different group, that group's action is not marked
                                                                // Canceled.
                                                                RemoveExecutedManualAction(floorObj.ObjectID);
                                                            }
                                                            FloorActionStructure floorActionObj = new FloorActionStructure();
                                                            floorActionObj.FloorIndex = floorObj.LandingIndex;
                                                            floorActionObj.FloorOverrideStatus = FloorStatus.Secure;
                                                            floorActionObj.ManualActionObject = mAction;
                                                            floorActionObj.EventActionObject = null;
                                                            AddExecutedManualAction(floorObj.ObjectID, floorActionObj);
                                                            JournalEvents.ManualAction(mAction,
                                                                        new ObjectKey(typeof(LanlaVelFloor), actionItem.TargetID), status,
                                                                        JournalLogActionCode.FloorSetSecure, JounalLogActionSubCode.Automatic, DateTime.Now);
                                                            // Journal entry and kiosk command are issued once
                                                            // per member floor, so a group of four floors
                                                            // produces four journal entries and four rounds of
                                                            // kiosk commands.
                                                            DoFloorAction(floorObj, FloorStatus.Secure);

                                                        }
                                                        else if (status == ManualActionStatus.Pending || status == ManualActionStatus.Canceled)
                                                        {
                                                            // For a group, Pending or Canceled clears only
                                                            // member floors whose entry still belongs to this
                                                            // action, and it does so without calling
                                                            // CancelAction.
                                                            if (ExecutedFloorManualActions.ContainsKey(floorObj.ObjectID))
                                                            {
                                                                if (CheckActionExists(mAction, floorObj.ObjectID))
                                                                {
                                                                    RemoveExecutedManualAction(floorObj.ObjectID);
                                                                    DoFloorAction(floorObj, FloorStatus.Normal);
                                                                }
                                                            }
                                                        }
                                                        else if (status == ManualActionStatus.Completed)
                                                        {
                                                            // Completed clears any entry on each member floor,
                                                            // then sends Normal and persists it for every
                                                            // member, even those that had no entry.
                                                            if (ExecutedFloorManualActions.ContainsKey(floorObj.ObjectID))
                                                            {
                                                                RemoveExecutedManualAction(floorObj.ObjectID);
                                                            }
                                                            DoFloorAction(floorObj, FloorStatus.Normal);

                                                        }
                                                    }
                                                }

                                            }
                                        }
                                        else if (type == typeof(BelreRenESUnSecureCommand))
                                        {
                                            // Mirror of the Secure group branch with Unsecure
                                            // status and the FloorSetUnSecure journal code.
                                            CoreDSO[] groupMemberDSOList = GroupObject.FindGroupMembers(actionItem.TargetID);
                                            if (groupMemberDSOList != null && groupMemberDSOList.Count() >= 1)
                                            {
                                                foreach (CoreDSO groupMemDSO in groupMemberDSOList)
                                                {
                                                    BelreRenESFloor floorObj = FloorObject.FindFloorObject((groupMemDSO.ToDataServiceObject() as GroupMember).TargetObjectID);
                                                    if (floorObj != null)
                                                    {
                                                        if (status == ManualActionStatus.Executing)
                                                        {
                                                            //Canceling old unwanted action. ie action exist, but action time is old
                                                            CancelAction(mAction);
                                                            if (ExecutedFloorManualActions.ContainsKey(floorObj.ObjectID))
                                                            {
                                                                RemoveExecutedManualAction(floorObj.ObjectID);
                                                            }
                                                            FloorActionStructure floorActionObj = new FloorActionStructure();
                                                            floorActionObj.FloorIndex = floorObj.LandingIndex;
                                                            floorActionObj.FloorOverrideStatus = FloorStatus.Unsecure;
                                                            floorActionObj.ManualActionObject = mAction;
                                                            floorActionObj.EventActionObject = null;
                                                            AddExecutedManualAction(floorObj.ObjectID, floorActionObj);
                                                            JournalEvents.ManualAction(mAction,
                                                                        new ObjectKey(typeof(LanlaVelFloor), actionItem.TargetID), status,
                                                                        JournalLogActionCode.FloorSetUnSecure, JounalLogActionSubCode.Automatic, DateTime.Now);
                                                            DoFloorAction(floorObj, FloorStatus.Unsecure);

                                                        }
                                                        else if (status == ManualActionStatus.Pending || status == ManualActionStatus.Canceled)
                                                        {
                                                            // Only member floors still owned by this action are
                                                            // reset to Normal.
                                                            if (ExecutedFloorManualActions.ContainsKey(floorObj.ObjectID))
                                                            {
                                                                if (CheckActionExists(mAction, floorObj.ObjectID))
                                                                {
                                                                    RemoveExecutedManualAction(floorObj.ObjectID);
                                                                    DoFloorAction(floorObj, FloorStatus.Normal);
                                                                }
                                                            }
                                                        }
                                                        else if (status == ManualActionStatus.Completed)
                                                        {
                                                            // As in the Secure group branch, Normal is sent to
                                                            // every member floor whether or not it had an entry.
                                                            if (ExecutedFloorManualActions.ContainsKey(floorObj.ObjectID))
                                                            {
                                                                RemoveExecutedManualAction(floorObj.ObjectID);
                                                            }
                                                            DoFloorAction(floorObj, FloorStatus.Normal);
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
            catch (Exception exception)
            {
                // Nothing is rolled back, so entries and floor states changed before the failure
                // remain; only the inner exception text is logged.
                string errorString = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ManualActionServerObject.Static.StatusChangedHandler(). " +
                    "Exception Details: {0} ",
                    exception.InnerException);
                ElleTia._errorHandler.WriteLogEntry(string.Format(CultureInfo.InvariantCulture, errorString), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Function to add the floor override manual action 
        /// </summary>
        /// <param name="floorObjectId">Floor objectId</param>
        /// <param name="floorActionObj">override action object</param>
        public static void AddExecutedManualAction(int floorObjectId, FloorActionStructure floorActionObj)
        {
            // The indexer set adds or overwrites, so adding for a floor that already has an entry
            // silently replaces it; callers that also want the old action cancelled must do that
            // first.
            ExecutedFloorManualActions[floorObjectId] = floorActionObj;
        }

        /// <summary>
        /// Function to remove the floor override manual action
        /// </summary>
        /// <param name="floorObjectId">Floor objectId</param>
        public static void RemoveExecutedManualAction(int floorObjectId)
        {
            // If another thread removes the key between ContainsKey and TryRemove, TryRemove just
            // returns false, so a missing key is never an error. The removed value is discarded.
            if (ExecutedFloorManualActions.ContainsKey(floorObjectId))
            {
                FloorActionStructure tempOverrideActionResponse;
                ExecutedFloorManualActions.TryRemove(floorObjectId, out tempOverrideActionResponse);
            }
        }

        /// <summary>
        /// Function to check whether manual action is in executed state
        /// </summary>
        /// <param name="floorObjectId">Floor objectId</param>
        /// <returns></returns>
        private static bool IsManualActionExecuted(int floorObjectId)
        {
            // True for any entry on the floor, whatever its override status and whether it came
            // from a manual or an event action.
            if (ExecutedFloorManualActions.ContainsKey(floorObjectId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Function to get the updated secure status for the landing matrix
        /// </summary>
        /// <param name="landingMatrix">landing matrix</param>
        /// <param name="tkElevatorObjId">ES Obj ID</param>
        /// <returns></returns>
        public static byte[] GetActiveManualActionLandingMatrix(byte[] landingMatrix, int tkElevatorObjId)
        {
            // Walks every recorded entry and, for entries on floors of elevator tkElevatorObjId,
            // sets Secure bits or clears Unsecure bits in the caller's array. The array is changed
            // in place; bits of floors without an entry, or on other elevators, keep what the
            // caller passed in. Dictionary enumeration order is unspecified, so when two entries
            // share a FloorIndex the last one visited decides.
            foreach (KeyValuePair<int, FloorActionStructure> entry in ExecutedFloorManualActions)
            {
                if (entry.Value.ManualActionObject != null)
                {
                    // Container[0] is read without a count check, so a recorded action needs at
                    // least one item here.
                    ActionItem actionItem = entry.Value.ManualActionObject.Container[0] as ActionItem;
                    if (actionItem != null)
                    {
                        /*If the manual action is on floor which matches with the floor override start receive time sent back to ES or the media converter 
                        then do reset of the landing matrix */
                        if (actionItem.TargetType.FullName == typeof(LanlaVelFloor).FullName)
                        {
                            // For a floor target the floor is found from the item's TargetID, but
                            // the bits written are those of the entry's FloorIndex, the
                            // LandingIndex stored when the entry was made.
                            BelreRenESFloor floor = FloorObject.FindFloorObject(actionItem.TargetID);
                            if (floor != null && floor.ElevatorObjectID == tkElevatorObjId)
                            {
                                if (actionItem.ActionType == typeof(BelreRenESSecureCommand).FullName)
                                {
                                    // The ActionType string chooses between setting (Secure) and
                                    // clearing (Unsecure); any other type leaves the bits alone.
                                    landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, entry.Value.FloorIndex, FloorStatus.Secure);
                                }
                                else if (actionItem.ActionType == typeof(BelreRenESUnSecureCommand).FullName)
                                {
                                    landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, entry.Value.FloorIndex, FloorStatus.Unsecure);
                                }
                            }
                        }
                        else if (actionItem.TargetType.FullName == typeof(Group).FullName)
                        {
                            // For a group target the entry key is the member floor, so the floor
                            // is looked up by entry.Key instead of the group's TargetID.
                            Type type = actionItem.ActionObject.GetType();
                            BelreRenESFloor floorObj = FloorObject.FindFloorObject(entry.Key);
                            if (floorObj != null && floorObj.ElevatorObjectID == tkElevatorObjId)
                            {
                                if (type == typeof(BelreRenESSecureCommand))
                                {
                                    landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, entry.Value.FloorIndex, FloorStatus.Secure);
                                }
                                else if (type == typeof(BelreRenESUnSecureCommand))
                                {
                                    landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, entry.Value.FloorIndex, FloorStatus.Unsecure);
                                }
                            }
                        }
                    }
                }
                // An entry may also carry an event action. All of its action items are loaded on
                // every call, and each one that targets a floor of this elevator, or a group with
                // this entry's floor on this elevator, writes into the entry's FloorIndex; with
                // several items the last one processed decides the bits.
                if (entry.Value.EventActionObject != null)
                {
                    CoreDSO[] actionItemCoreDsoArray = EventServerObject.GetActionItemsForEvent(entry.Value.EventActionObject.ObjectID);
                    if (actionItemCoreDsoArray != null)
                    {
                        foreach (CoreDSO actionItem in actionItemCoreDsoArray)
                        {
                            ActionItem aItem = actionItem.ToDataServiceObject() as ActionItem;
                            if (aItem != null)
                            {
                                if (aItem.TargetType.FullName == typeof(LanlaVelFloor).FullName)
                                {
                                    BelreRenESFloor floor = FloorObject.FindFloorObject(aItem.TargetID);
                                    if (floor != null && floor.ElevatorObjectID == tkElevatorObjId)
                                    {
                                        // As for manual actions, the ActionType string picks set
                                        // or clear, and other command types change nothing.
                                        if (aItem.ActionType == typeof(BelreRenESSecureCommand).FullName)
                                        {
                                            landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, entry.Value.FloorIndex, FloorStatus.Secure);
                                        }
                                        else if (aItem.ActionType == typeof(BelreRenESUnSecureCommand).FullName)
                                        {
                                            landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, entry.Value.FloorIndex, FloorStatus.Unsecure);
                                        }
                                    }
                                }
                                else if (aItem.TargetType.FullName == typeof(Group).FullName)
                                {
                                    Type type = aItem.ActionObject.GetType();
                                    BelreRenESFloor floorObj = FloorObject.FindFloorObject(entry.Key);
                                    if (floorObj != null && floorObj.ElevatorObjectID == tkElevatorObjId)
                                    {
                                        if (type == typeof(BelreRenESSecureCommand))
                                        {
                                            landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, entry.Value.FloorIndex, FloorStatus.Secure);
                                        }
                                        else if (type == typeof(BelreRenESUnSecureCommand))
                                        {
                                            landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, entry.Value.FloorIndex, FloorStatus.Unsecure);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                /*When the manual action is triggered and floor objId matches then reset the landing matrix bit irrespective to timespec
                because match occcurs only when VictorActionExits(floorObjID, NotificationEventArgs) method has removed that floor key from the
                executed floorobject ,so this is optimised way of reset landingmatrix*/
                /*When the manual action is triggered, but the floor objId doesn't matches, i.e action floor list has other entries
                then the landing matrix doesn't reset anything*/
                if (entry.Value.EventActionObject == null && entry.Value.ManualActionObject == null) //This was added for set/reset override action
                {
                    // Entries with neither a manual nor an event action use their own
                    // FloorOverrideStatus; a Normal status leaves the bits unchanged because
                    // GetOverrideStatusLandingMatrix only handles Secure and Unsecure.
                    BelreRenESFloor FloorObj = FloorObject.FindFloorObject(entry.Key);
                    if (FloorObj != null && FloorObj.ElevatorObjectID == tkElevatorObjId)
                    {
                        landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, entry.Value.FloorIndex, entry.Value.FloorOverrideStatus);
                    }
                }
            }
            // The returned array is the same instance that was passed in.
            return landingMatrix;
        }

        /// <summary>
        /// Function to get the updated unsecure status for the landing matrix
        /// </summary>
        /// <param name="landingMatrix">landing matrix</param>
        /// <param name="tkElevatorObjId">ES Obj ID</param>
        /// <returns></returns>
        public static byte[] GetActiveUnSecureLandingMatrix(byte[] landingMatrix, int tkElevatorObjId)
        {
            // Same walk as GetActiveManualActionLandingMatrix but only clears bits for Unsecure
            // commands; Secure commands and entries with neither a manual nor an event action are
            // skipped, so this method never sets a bit.
            foreach (KeyValuePair<int, FloorActionStructure> entry in ExecutedFloorManualActions)
            {
                if (entry.Value.ManualActionObject != null)
                {
                    ActionItem actionItem = entry.Value.ManualActionObject.Container[0] as ActionItem;
                    if (actionItem != null)
                    {
                        /*If the manual action is on floor which matches with the floor override start receive time sent back to ES or the media converter 
                        then do reset of the landing matrix, if manual action is on group object then all the floors will cover into the below 
                        condition with their Floor Object*/
                        if (actionItem.TargetType.FullName == typeof(LanlaVelFloor).FullName)
                        {
                            BelreRenESFloor floor = FloorObject.FindFloorObject(actionItem.TargetID);
                            if (floor != null && floor.ElevatorObjectID == tkElevatorObjId)
                            {
                                if (actionItem.ActionType == typeof(BelreRenESUnSecureCommand).FullName)
                                {
                                    landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, entry.Value.FloorIndex, FloorStatus.Unsecure);
                                }
                            }
                        }
                        else if (actionItem.TargetType.FullName == typeof(Group).FullName)
                        {
                            Type type = actionItem.ActionObject.GetType();
                            BelreRenESFloor floorObj = FloorObject.FindFloorObject(entry.Key);
                            if (floorObj != null && floorObj.ElevatorObjectID == tkElevatorObjId)
                            {
                                if (type == typeof(BelreRenESUnSecureCommand))
                                {
                                    landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, entry.Value.FloorIndex, FloorStatus.Unsecure);
                                }
                            }
                        }
                    }
                }
                //For also event type
                if (entry.Value.EventActionObject != null)
                {
                    // The event's action items are fetched again for each entry on every call; a
                    // floor-target item must resolve to a floor of this elevator, while a group
                    // item is checked through the entry's own floor.
                    CoreDSO[] actionItemCoreDsoArray = EventServerObject.GetActionItemsForEvent(entry.Value.EventActionObject.ObjectID);
                    if (actionItemCoreDsoArray != null)
                    {
                        foreach (CoreDSO actionItem in actionItemCoreDsoArray)
                        {
                            ActionItem aItem = actionItem.ToDataServiceObject() as ActionItem;
                            if (aItem != null)
                            {
                                if (aItem.TargetType.FullName == typeof(LanlaVelFloor).FullName)
                                {
                                    BelreRenESFloor floor = FloorObject.FindFloorObject(aItem.TargetID);
                                    if (floor != null && floor.ElevatorObjectID == tkElevatorObjId)
                                    {
                                        if (aItem.ActionType == typeof(BelreRenESUnSecureCommand).FullName)
                                        {
                                            landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, entry.Value.FloorIndex, FloorStatus.Unsecure);
                                        }
                                    }
                                }
                                else if (aItem.TargetType.FullName == typeof(Group).FullName)
                                {
                                    Type type = aItem.ActionObject.GetType();
                                    BelreRenESFloor floorObj = FloorObject.FindFloorObject(entry.Key);
                                    if (floorObj != null && floorObj.ElevatorObjectID == tkElevatorObjId)
                                    {
                                        if (type == typeof(BelreRenESUnSecureCommand))
                                        {
                                            landingMatrix = GetOverrideStatusLandingMatrix(landingMatrix, entry.Value.FloorIndex, FloorStatus.Unsecure);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Returns the caller's array, with only Unsecure bits cleared.
            return landingMatrix;
        }

        /// <summary>
        /// Function to handle priority check of the event.
        /// Case: High Level Priority (Manual Action) will not be reset by a Low level priority (Schedule action)
        /// </summary>
        /// <param name="landingIndex">floor's landingIndex</param>
        /// <param name="priority">Priority of the event</param>
        /// <returns></returns>
        public static bool IsPriorityEvent(int landingIndex, int priority)
        {
            // Returns false only when a recorded floor-targeted manual action sits at this landing
            // index with a higher Priority than the given one; every other case, including an
            // empty dictionary, returns true. Example: recorded Priority 5 with incoming 3 gives
            // false; incoming 5 or 7 gives true.
            if (ExecutedFloorManualActions.Count > 0) //Does manual action floor exist
            {
                // CheckFloor looks for any entry at this landing index; without one the event is
                // allowed at once.
                if (CheckFloor(landingIndex)) //If action has manual action associated
                {
                    // Landing indexes are compared without regard to elevator, and the loop
                    // returns at the first matching floor-targeted entry in the dictionary's
                    // enumeration order.
                    foreach (FloorActionStructure entryValue in ExecutedFloorManualActions.Values)
                    {
                        if (entryValue.ManualActionObject != null)
                        {
                            ActionItem actionItem = entryValue.ManualActionObject.Container[0] as ActionItem;
                            if (actionItem != null && actionItem.TargetType.FullName == typeof(LanlaVelFloor).FullName &&
                                landingIndex == entryValue.FloorIndex)
                            {
                                // An incoming priority equal to or above the recorded one may
                                // proceed.
                                if (priority >= entryValue.ManualActionObject.Priority)
                                {
                                    return true;
                                }
                                return false;
                            }
                        }
                    }
                    // Reached when the entries at this landing index are group-targeted,
                    // event-based or lack an ActionItem as first item; those never block.
                    return true;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Function to check whether the floor index exist in the dictionary.
        /// </summary>
        /// <param name="landingIndex">Landing index of the floor</param>
        /// <returns>True if present else false.</returns>
        public static bool CheckFloor(int landingIndex)
        {
            // Linear scan matching by landing index alone, so an entry from any elevator, manual
            // or event-based, counts.
            foreach (FloorActionStructure entryValue in ExecutedFloorManualActions.Values)
            {
                if (landingIndex == entryValue.FloorIndex)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Function to check whether the floor index exist in the dictionary.
        /// </summary>
        /// <param name="landingIndex">Landing index of the floor</param>
        /// <param name="floorObjID">Floor object ID of the floor</param>
        /// <returns>True if present else false.</returns>
        public static bool CheckFloor(int landingIndex, int floorObjID)
        {
            // Unlike the one-argument overload, this looks up the floor's own entry and returns
            // true only if it has the same landing index and a Secure override; Unsecure or Normal
            // entries give false.
            if (ExecutedFloorManualActions.ContainsKey(floorObjID))
            {
                if (landingIndex == ExecutedFloorManualActions[floorObjID].FloorIndex &&
                    ExecutedFloorManualActions[floorObjID].FloorOverrideStatus == FloorStatus.Secure)
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Function to invoke action on the Kiosk that is associated with the floor and update floor status
        /// </summary>
        /// <param name="floor">BelreRenESFloor Object</param>
        /// <param name="actionType">action type: normal, secure, unsecure</param>
        public static void DoFloorAction(BelreRenESFloor floor, BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus actionType)
        {
            // Kiosks are found by the floor's ElevatorGUID, so every kiosk on that elevator
            // receives the command for this landing, not only kiosks at this floor. When the
            // lookup returns null no command is sent, yet the floor status is still persisted.
            CoreDSO[] kioskDSOList = KioskObject.FindKioskObjectByElevatorGuID(floor.ElevatorGUID);
            if (kioskDSOList != null)
            {
                // Parallel.ForEach sends to kiosks concurrently and returns only after all of them
                // are processed; an exception in any iteration is rethrown as an
                // AggregateException after the loop, and then UpdateFloorStatus is not reached.
                System.Threading.Tasks.Parallel.ForEach(kioskDSOList, (item) =>
                {
                    // Kiosk DSOs that don't convert to the Kiosk type are skipped.
                    Kiosk kioskInformationFromDatabase = item.ToDataServiceObject() as Kiosk;
                    if (kioskInformationFromDatabase == null)
                        return;
                    // Each kiosk is fetched again by ObjectID, and its own ElevatorGUID selects
                    // the ElevatorSystem that sends the configuration; a kiosk whose
                    // ElevatorSystem isn't found is skipped.
                    Kiosk esKioskObj = KioskObject.FindKioskObject(kioskInformationFromDatabase.ObjectID);
                    ElevatorSystem token = BelreRenServerBusinessLogic.GetESByElevatorGUID(esKioskObj.ElevatorGUID);
                    if (token != null)
                    {
                        // The kiosk index is cast to uint; the floor's landing index and the
                        // requested status are passed unchanged.
                        token.SendESConfiguration((uint)esKioskObj.KioskIndex, floor.LandingIndex,
                            actionType);
                    }
                });
            }
            // Runs after every kiosk send has finished, so the stored FloorStatus changes last.
            UpdateFloorStatus(floor.ObjectID, actionType);
        }

        /// <summary>
        /// Function to set the override unsecure/secure status in the landing matrix
        /// </summary>
        /// <param name="landingMatrix">Landing matrix</param>
        /// <param name="landingIndex">Floor landing index</param>
        /// <param name="actionType">Action</param>
        /// <returns></returns>
        public static byte[] GetOverrideStatusLandingMatrix(byte[] landingMatrix, int landingIndex, BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus actionType)
        {
            // Each landing uses two bits: bit (landingIndex - 1) and the bit 128 positions
            // further, at the same position within their bytes as long as 128 is a multiple of
            // BITSPERBYTE. Secure sets both, Unsecure clears both, and any other status leaves the
            // array untouched. If BITSPERBYTE is 8, landing index 10 gives bit 9: byte 1 and byte
            // 17, mask 0x02.
            if (actionType == FloorStatus.Secure)
            {
                // (landingIndex - 1) maps landing 1 to bit 0. The array must reach byte
                // (landingIndex - 1 + 128) / BITSPERBYTE, or indexing throws
                // IndexOutOfRangeException.
                landingMatrix[(landingIndex - 1 + 128) / Constants.BITSPERBYTE] |=
                        (byte)(1 << ((landingIndex - 1) % Constants.BITSPERBYTE));
                landingMatrix[(landingIndex - 1) / Constants.BITSPERBYTE] |=
                        (byte)(1 << ((landingIndex - 1) % Constants.BITSPERBYTE));
            }
            else if (actionType == FloorStatus.Unsecure)
            {
                // The cast keeps the low eight bits of the complemented mask, so for bit 1 the AND
                // uses 0xFD and clears only that bit.
                landingMatrix[(landingIndex - 1 + 128) / Constants.BITSPERBYTE] &=
                        (byte)~(1 << ((landingIndex - 1) % Constants.BITSPERBYTE));
                landingMatrix[(landingIndex - 1) / Constants.BITSPERBYTE] &=
                        (byte)~(1 << ((landingIndex - 1) % Constants.BITSPERBYTE));
            }
            // The same array is returned, which lets callers chain calls while assigning the
            // result back.
            return landingMatrix;
        }

        /// <summary>
        /// Function to persist updates on floor status to database.
        /// </summary>
        /// <param name="ObjectID">TK Elevator Object ID</param>
        /// <param name="status">Status of the Floor</param>
        public static void UpdateFloorStatus(int ObjectID, BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus status)
        {
            try
            {
                // The Helper.FloorStatus value is cast to the ElevatorObjects.FloorStatus enum by
                // number, so both enums must keep the same numeric values for Normal, Secure and
                // Unsecure. ObjectID is a floor's ObjectID, as DoFloorAction passes
                // floor.ObjectID, and only that floor's FloorStatus property is updated.
                ClientServerConnection.Instance.UpdateObject(
                    new ObjectKey(typeof(LanlaVelFloor), ObjectID),
                    new[] { "FloorStatus" }, new object[] { (BRAVEBEX.Enterprise.Common.ElevatorObjects.FloorStatus)status });// Report status
            }
            catch (Exception exception)
            {
                // A failed update is logged and swallowed, so kiosks may already have the new
                // status while the stored FloorStatus keeps the old one.
                string errorString = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ManualActionServerObject.Static.UpdateFloorStatus(). " +
                    "Exception Details: {0} ",
                    exception.InnerException);
                ElleTia._errorHandler.WriteLogEntry(string.Format(CultureInfo.InvariantCulture, errorString), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Function to check whether the manual action exist in the executed manual action dictionary.
        /// If exist then cancel the manual action.
        /// </summary>
        /// <param name="manualAction">ManualAction Object</param>
        public static void CancelAction(ManualAction manualAction)
        {
            // With no entries nothing is read, not even the incoming action's Container.
            if (ExecutedFloorManualActions.Count > 0)
            {
                // The incoming action's first item gives the target. Only when it targets a floor
                // are recorded floor-targeted actions with the same TargetID cancelled.
                ActionItem actionItemChanged = manualAction.Container[0] as ActionItem;

                foreach (FloorActionStructure entryValue in ExecutedFloorManualActions.Values)
                {
                    if (entryValue.ManualActionObject != null)
                    {
                        ActionItem actionItem = entryValue.ManualActionObject.Container[0] as ActionItem;
                        if (actionItem != null && actionItem.TargetType.FullName == typeof(LanlaVelFloor).FullName && actionItemChanged != null &&
                            actionItemChanged.TargetType.FullName == typeof(LanlaVelFloor).FullName && actionItem.TargetID == actionItemChanged.TargetID)
                        {
                            // Each match loses the entry keyed by the shared TargetID and is
                            // persisted as Canceled. The incoming action itself matches too when
                            // it is already recorded for that floor target.
                            ManualAction mAction = entryValue.ManualActionObject;
                            RemoveExecutedManualAction(actionItem.TargetID);
                            mAction.Status = ManualActionStatus.Canceled;
                            ClientServerConnection.Instance.PersistObject(mAction);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Function to check whether the action item exist in the Executed floor Manual Actions dictionary.
        /// </summary>
        /// <param name="actionitem">Action item object.</param>
        public static void CheckForActionExists(ActionItem actionitem)
        {
            // Cancels rather than only checks: each recorded floor-targeted manual action whose
            // TargetID equals the item's TargetID loses its entry and is persisted as Canceled.
            // The given item's own TargetType is not compared, and nothing is returned.
            if (ExecutedFloorManualActions.Count > 0)
            {
                foreach (FloorActionStructure entryValue in ExecutedFloorManualActions.Values)
                {
                    if (entryValue.ManualActionObject != null)
                    {
                        ActionItem actionItemTemp = entryValue.ManualActionObject.Container[0] as ActionItem;
                        if (actionItemTemp != null && actionItemTemp.TargetType.FullName == typeof(LanlaVelFloor).FullName &&
                            actionItemTemp.TargetID == actionitem.TargetID)
                        {
                            ManualAction mAction = entryValue.ManualActionObject;
                            RemoveExecutedManualAction(actionItemTemp.TargetID);
                            mAction.Status = ManualActionStatus.Canceled;
                            ClientServerConnection.Instance.PersistObject(mAction);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Function to cancel the manual action on the basis of floor object id.
        /// This function cancels the action on reset of manual action.
        /// </summary>
        /// <param name="floorObject">Floor object id</param>
        public static void CancelAction(int floorObject)
        {
            // Same cancel loop keyed by a floor ID: recorded floor-targeted manual actions whose
            // TargetID equals floorObject are removed and persisted as Canceled, while group and
            // event entries stay.
            if (ExecutedFloorManualActions.Count > 0)
            {
                foreach (FloorActionStructure entryValue in ExecutedFloorManualActions.Values)
                {
                    if (entryValue.ManualActionObject != null)
                    {
                        ActionItem actionItemTemp = entryValue.ManualActionObject.Container[0] as ActionItem;
                        if (actionItemTemp != null && actionItemTemp.TargetType.FullName == typeof(LanlaVelFloor).FullName &&
                            actionItemTemp.TargetID == floorObject)
                        {
                            ManualAction mAction = entryValue.ManualActionObject;
                            RemoveExecutedManualAction(actionItemTemp.TargetID);
                            mAction.Status = ManualActionStatus.Canceled;
                            ClientServerConnection.Instance.PersistObject(mAction);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Function to check the event is manual action or shceduled action
        /// </summary>
        /// <param name="floorObject">Floor object</param>
        /// <param name="actionNotificationEventArgs">ActionNotificationEventArgs</param>
        /// <returns>True or False</returns>
        public static bool VictorActionExits(int floorObject, VictorActionSturcture actionNotificationEventArgs)
        {
            // Returns true, leaving the record untouched, when CheckForSchOverlap reports
            // overlapping TimeSpecs; otherwise it may clear the floor's entry and returns false.
            if (!CheckForSchOverlap(floorObject, actionNotificationEventArgs))
            {
                // The floor's entry must exist and carry ActionEventArgs, the notification data
                // stored with it; entries without it are left in place.
                if (ExecutedFloorManualActions.Count > 0 && ExecutedFloorManualActions.ContainsKey(floorObject) && ExecutedFloorManualActions[floorObject].ActionEventArgs != null)
                {
                    VictorActionSturcture executedAction = ExecutedFloorManualActions[floorObject].ActionEventArgs;

                    if (executedAction != null)
                    {
                        // Timespec
                        if (actionNotificationEventArgs.SourceType == typeof(TimeSpec).FullName)
                        {
                            if (executedAction.SourceType == typeof(TimeSpec).FullName)
                            {
                                TimeSpec TimeSpecExecuted = executedAction.SourceDSO.ToDataServiceObject() as TimeSpec;
                                TimeSpec TimeSpecOfFloor = actionNotificationEventArgs.SourceDSO.ToDataServiceObject() as TimeSpec;
                                // With two TimeSpecs that passed the overlap check: the same ID
                                // removes the entry; different IDs with the incoming one Active
                                // removes it; different IDs with both inactive keeps it. If either
                                // DSO does not convert to a TimeSpec the entry stays.
                                if (TimeSpecExecuted != null && TimeSpecOfFloor != null && (TimeSpecExecuted.ObjectID == TimeSpecOfFloor.ObjectID || TimeSpecOfFloor.Active))
                                {
                                    RemoveExecutedManualAction(floorObject);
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
                // false means no overlapping schedule blocked the caller, whether or not an entry
                // was removed.
                return false;
            }

            // true means the recorded TimeSpec is active and the incoming, different one is not,
            // so the entry is kept.
            return true;
        }

        /// <summary>
        /// check for overlapping of ManualAction and scheduler.
        /// </summary>
        /// <param name="floorObject">Floor object</param>
        /// <param name="actionNotificationEventArgs">ActionNotificationEventArgs</param>
        /// <returns>True or False </returns>
        public static bool CheckForSchOverlap(int floorObject, VictorActionSturcture actionNotificationEventArgs)
        {
            // True in one case only: the floor's entry has ActionEventArgs, both sides are
            // TimeSpecs that convert, their IDs differ, the recorded one is Active and the
            // incoming one is not. Examples: recorded ID 4 active and incoming ID 7 inactive gives
            // true; incoming 7 active gives false; recorded 4 inactive gives false; both ID 4
            // gives false.
            bool result = false;
            if (ExecutedFloorManualActions.Count > 0 && ExecutedFloorManualActions.ContainsKey(floorObject) && ExecutedFloorManualActions[floorObject].ActionEventArgs != null)
            {
                VictorActionSturcture executedAction = ExecutedFloorManualActions[floorObject].ActionEventArgs;
                if (executedAction != null && actionNotificationEventArgs.SourceType == typeof(TimeSpec).FullName && executedAction.SourceType == typeof(TimeSpec).FullName)
                {
                    TimeSpec executedActionApplied = executedAction.SourceDSO.ToDataServiceObject() as TimeSpec;
                    TimeSpec actionApplied = actionNotificationEventArgs.SourceDSO.ToDataServiceObject() as TimeSpec;
                    if (executedActionApplied != null && actionApplied != null)
                    {
                        if (executedActionApplied.ObjectID != actionApplied.ObjectID && actionApplied.Active && executedActionApplied.Active)
                        {
                            return false;
                        }
                        if (executedActionApplied.ObjectID != actionApplied.ObjectID && !executedActionApplied.Active)
                        {
                            return false;
                        }
                        if (executedActionApplied.ObjectID == actionApplied.ObjectID)
                        {
                            return false;
                        }
                        result = true;
                    }
                }
            }
            return result;
        }
        #endregion Management

        #region GroupTimeSpec

        /// <summary>
        /// Function to remove the active manual actions for Floor which are part of groups when the group 
        /// is deleted
        /// </summary>
        /// <param name="groupObjectId">Group object</param>
        public static void FloorActionForGroupDelete(int groupObjectId) //Remove action when group is deleted
        {
            // Removes every entry whose manual action targets the deleted group, one per member
            // floor, and sends Normal to each floor that still resolves. The ManualAction itself
            // is not marked Canceled; only the floor entries go.
            if (ExecutedFloorManualActions.Count > 0)
            {
                foreach (KeyValuePair<int, FloorActionStructure> entry in ExecutedFloorManualActions)
                {
                    if (entry.Value.ManualActionObject != null)
                    {
                        ActionItem manualActionItem = entry.Value.ManualActionObject.Container[0] as ActionItem;
                        if (manualActionItem != null && manualActionItem.TargetType.FullName == typeof(Group).FullName &&
                            manualActionItem.TargetID == groupObjectId)
                        {
                            RemoveExecutedManualAction(entry.Key);
                            // The entry key is the member floor's ObjectID, so the floor is found
                            // by key; if it no longer exists the entry is still removed but no
                            // command is sent.
                            BelreRenESFloor floorObj = FloorObject.FindFloorObject(entry.Key);
                            if (floorObj != null)
                            {
                                DoFloorAction(floorObj, FloorStatus.Normal);

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Function to remove the Manual action if the floor is removed from the group and the floor has
        /// an active manual action
        /// </summary>
        /// <param name="floorObjectId">Floor Object</param>
        /// <param name="GroupObjectId">Group Object</param>
        public static void GroupMemberDeleteCheck(int floorObjectId, int GroupObjectId)
        {
            // Only the entry keyed by floorObjectId can match, and only when it belongs to a
            // manual action on GroupObjectId; other member floors of the group keep their
            // override.
            if (ExecutedFloorManualActions.Count > 0)
            {
                foreach (KeyValuePair<int, FloorActionStructure> entry in ExecutedFloorManualActions)
                {
                    if (entry.Value.ManualActionObject != null)
                    {
                        ActionItem manualActionItem = entry.Value.ManualActionObject.Container[0] as ActionItem;
                        if (manualActionItem != null && manualActionItem.TargetType.FullName == typeof(Group).FullName &&
                            manualActionItem.TargetID == GroupObjectId && entry.Key == floorObjectId)
                        {
                            // Unlike FloorActionForGroupDelete, removal here depends on the floor
                            // still resolving; if FindFloorObject returns null the entry is kept.
                            BelreRenESFloor floorObj = FloorObject.FindFloorObject(floorObjectId);
                            if (floorObj != null)
                            {
                                if (ExecutedFloorManualActions.ContainsKey(floorObj.ObjectID))
                                {
                                    RemoveExecutedManualAction(floorObj.ObjectID);
                                    DoFloorAction(floorObj, FloorStatus.Normal);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Function to check whether the group member exist in the ActiveGroupTimeSpecs dictionary.
        /// </summary>
        /// <param name="floorObjectId">Floor Object ID</param>
        /// <param name="GroupObjectId">Group Object ID</param>
        public static void GroupMemberAddForAction(int floorObjectId, int GroupObjectId)
        {
            // Extends an active group action to a floor newly added to the group: for each
            // recorded entry whose manual action targets GroupObjectId, it writes a Secure or
            // Unsecure entry for the new floor sharing that ManualAction, journals it as Executing
            // and sends the command. Each already recorded member floor matches, and since the
            // writes overwrite one another one entry remains for the new floor. An override
            // already on that floor is replaced without being cancelled.
            if (ExecutedFloorManualActions.Count > 0)
            {
                foreach (KeyValuePair<int, FloorActionStructure> entry in ExecutedFloorManualActions)
                {
                    if (entry.Value.ManualActionObject != null)
                    {
                        ActionItem manualActionItem = entry.Value.ManualActionObject.Container[0] as ActionItem;
                        if (manualActionItem != null)
                        {
                            // ActionObject.GetType() is read before the target check, so each
                            // recorded manual item reached here needs a non-null ActionObject.
                            Type type = manualActionItem.ActionObject.GetType();
                            if (manualActionItem.TargetType.FullName == typeof(Group).FullName &&
                                manualActionItem.TargetID == GroupObjectId)
                            {
                                // Nothing is added when the new floor ID resolves to no floor.
                                BelreRenESFloor floor = FloorObject.FindFloorObject(floorObjectId);
                                if (floor != null)
                                {
                                    if (type == typeof(BelreRenESSecureCommand))
                                    {
                                        FloorActionStructure floorActionObj = new FloorActionStructure();
                                        floorActionObj.FloorIndex = floor.LandingIndex;
                                        floorActionObj.FloorOverrideStatus = FloorStatus.Secure;
                                        floorActionObj.ManualActionObject = entry.Value.ManualActionObject;
                                        floorActionObj.EventActionObject = null;
                                        AddExecutedManualAction(floor.ObjectID, floorActionObj);
                                        JournalEvents.ManualAction(entry.Value.ManualActionObject,
                                                    new ObjectKey(typeof(LanlaVelFloor), manualActionItem.TargetID), ManualActionStatus.Executing,
                                                    JournalLogActionCode.FloorSetSecure, JounalLogActionSubCode.Automatic, DateTime.Now);
                                        DoFloorAction(floor, FloorStatus.Secure);

                                    }
                                    else if (type == typeof(BelreRenESUnSecureCommand))
                                    {
                                        FloorActionStructure floorActionObj = new FloorActionStructure();
                                        floorActionObj.FloorIndex = floor.LandingIndex;
                                        floorActionObj.FloorOverrideStatus = FloorStatus.Unsecure;
                                        floorActionObj.ManualActionObject = entry.Value.ManualActionObject;
                                        floorActionObj.EventActionObject = null;
                                        AddExecutedManualAction(floor.ObjectID, floorActionObj);
                                        JournalEvents.ManualAction(entry.Value.ManualActionObject,
                                                    new ObjectKey(typeof(LanlaVelFloor), manualActionItem.TargetID), ManualActionStatus.Executing,
                                                    JournalLogActionCode.FloorSetUnSecure, JounalLogActionSubCode.Automatic, DateTime.Now);
                                        DoFloorAction(floor, FloorStatus.Unsecure);

                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion GroupTimeSpec

        #region Check helper functions
        /// <summary>
        /// Function to find the action item of the particular event.
        /// </summary>
        /// <param name="floorObjectID">Floor object Id</param>
        /// <returns>Action item object.</returns>
        public static ActionItem FindActionItemsForEventWithTargetGroupID(int floorObjectID)
        {

            // Queries ActionItem rows whose TargetID is the given ID and whose TargetType is the
            // floor type name, and returns the first one in the collection's order, or null when
            // none match; further matches are ignored.
            string queryExpression = "TargetID = ? and TargetType = ?";
            object[] queryParams = { floorObjectID, typeof(LanlaVelFloor).FullName };
            DataServiceCollection actionItems = ClientServerConnection.Instance.FindCollection(typeof(ActionItem), queryExpression, queryParams) as DataServiceCollection;
            if (actionItems != null && actionItems.Count > 0)
            {
                return actionItems[0] as ActionItem;
            }
            return null;
        }

        /// <summary>
        /// Find Manual action
        /// </summary>
        /// <param name="sourceId">manual action object ID</param>
        /// <returns>Manual action object</returns>
        public static ManualAction FindManualAction(int sourceId)
        {
            // Looks the action up by ObjectID through the data service and returns the first
            // result, or null when nothing matches or the result isn't a DataServiceCollection.
            string queryExpression = "ObjectID = ?";
            object[] queryParams = { sourceId };
            DataServiceCollection manualActionItem = ClientServerConnection.Instance.FindCollection(typeof(ManualAction), queryExpression, queryParams) as DataServiceCollection;
            if (manualActionItem != null && manualActionItem.Count > 0)
            {
                return manualActionItem[0] as ManualAction;
            }
            return null;
        }

        /// <summary>
        /// Function to check whether the manual action is assigned to the floor index passed in the argument.
        /// </summary>
        /// <param name="manualAction">ManualAction Object</param>
        /// <param name="floorObjectId">Floor Object ID</param>
        /// <returns>True or false</returns>
        public static bool CheckActionExists(ManualAction manualAction, int floorObjectId)
        {
            // True only when the entry keyed by floorObjectId holds a manual action with the same
            // ObjectID as the given one. Identity is by ObjectID, so a separately loaded instance
            // of the same action matches; event-only entries never do.
            if (ExecutedFloorManualActions.Count > 0)
            {

                foreach (KeyValuePair<int, FloorActionStructure> entry in ExecutedFloorManualActions)
                {
                    if (entry.Value.ManualActionObject != null &&
                        entry.Value.ManualActionObject.ObjectID == manualAction.ObjectID && entry.Key == floorObjectId)
                    {
                        return true;
                    }
                }
                return false;
            }
            return false;
        }

        #endregion

        #region Startup Code

        /// <summary>
        /// Function to find all active manual actions
        /// </summary>
        /// <returns></returns>
        public static CoreDSO[] FindAllManualAction()
        {
            // Reads every ManualAction stored with status Executing, queried by the enum's int
            // value.
            int status = (int)ManualActionStatus.Executing;
            const string queryExpression = "Status = ? ";
            object[] queryParams = { status };
            DataServiceCollection actionItems = ClientServerConnection.Instance.FindCollection(typeof(ManualAction), queryExpression, queryParams) as DataServiceCollection;
            // Each result is wrapped in a new CoreDSO. An empty query gives an empty array, and
            // null comes back only when FindCollection's result isn't a DataServiceCollection.
            if (actionItems != null)
            {
                List<CoreDSO> coreDSOCollection = new List<CoreDSO>();
                foreach (DataServiceObject obj in actionItems)
                {
                    CoreDSO dso = new CoreDSO(obj);
                    coreDSOCollection.Add(dso);
                }
                return coreDSOCollection.ToArray();
            }
            return null;
        }
        /// <summary>
        /// Function to process all executing manual actions
        /// </summary>
        public static void ProcessActiveManualAction()
        {
            try
            {
                // Re-applies every stored Executing action through PerformAction, which rebuilds
                // the dictionary entries and resends floor commands. One exception ends the loop,
                // the remaining actions are not processed, and the error is only logged.
                CoreDSO[] mActionObj = FindAllManualAction();
                if (mActionObj != null && mActionObj.Length != 0)
                {
                    foreach (CoreDSO tempMAction in mActionObj)
                    {
                        // Results that don't convert to ManualAction are skipped.
                        ManualAction manualAction = tempMAction.ToDataServiceObject() as ManualAction;
                        if (manualAction != null)
                        {
                            // An action whose StartTime is not later than a conflicting recorded
                            // one is persisted as Canceled during this pass instead of being
                            // applied.
                            PerformAction(manualAction);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                string errorString = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ManualActionServerObject.ProcessActiveManualAction(). " +
                    "Exception Details: {0} ",
                    exception.InnerException);
                ElleTia._errorHandler.WriteLogEntry(
                    string.Format(CultureInfo.InvariantCulture, errorString), EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Function to get the action items associated with the manual action.
        /// </summary>
        /// <param name="eventObjectID">Manual action object ID</param>
        /// <returns>Array of action items.</returns>
        public static CoreDSO[] GetActionItemsForManualAction(int eventObjectID)
        {
            // Action items are linked to their source by SourceType, the ManualAction full type
            // name, and SourceID, which is passed as the ID's string form; queryParams holds the
            // two values bound to the placeholders.
            string[] queryTerms = new string[2];
            string[] queryValues = new string[2];
            queryTerms[0] = "SourceType";
            queryValues[0] = typeof(ManualAction).FullName;
            queryTerms[1] = "SourceID";
            queryValues[1] = eventObjectID.ToString();
            const string queryExpression = "SourceType = ? and SourceID = ?";
            object[] queryParams = { queryValues[0], queryValues[1] };

            // Returns an empty array when the action has no items and null when the result isn't a
            // DataServiceCollection; PerformAction treats null as nothing to do.
            DataServiceCollection actionItems = ClientServerConnection.Instance.FindCollection(typeof(ActionItem), queryExpression, queryParams) as DataServiceCollection;
            if (actionItems != null)
            {
                List<CoreDSO> coreDSOCollection = new List<CoreDSO>();
                foreach (DataServiceObject obj in actionItems)
                {
                    CoreDSO dso = new CoreDSO(obj);
                    coreDSOCollection.Add(dso);
                }
                return coreDSOCollection.ToArray();
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Settles a conflict, by StartTime, between the incoming action and a recorded
        /// floor-targeted action of another ObjectID with the same TargetID. A later incoming start
        /// cancels and unrecords the recorded one and returns true; an equal or earlier start
        /// cancels the incoming action itself and returns false, so the caller does not apply it.
        /// Only the first conflict found is settled, since each branch returns.
        /// </summary>
        public static bool CancelOldAction(ManualAction manualAction)
        {
            if (ExecutedFloorManualActions.Count > 0)
            {
                // The incoming action's target is Container[0], so PerformAction must have added
                // at least one item before calling.
                ActionItem actionItemChanged = manualAction.Container[0] as ActionItem;

                // Group and event entries never count as conflicts; only floor-targeted manual
                // entries are compared.
                foreach (FloorActionStructure entryValue in ExecutedFloorManualActions.Values)
                {
                    if (entryValue.ManualActionObject != null)
                    {
                        ActionItem actionItem = entryValue.ManualActionObject.Container[0] as ActionItem;
                        if (actionItem != null && actionItem.TargetType.FullName == typeof(LanlaVelFloor).FullName &&
                            actionItem.TargetID == actionItemChanged.TargetID && manualAction.ObjectID != entryValue.ManualActionObject.ObjectID)
                        {
                            // If the recorded action started earlier than the incoming one, the
                            // recorded one is cancelled; with equal start times the incoming
                            // action loses.
                            if (manualAction.StartTime > entryValue.ManualActionObject.StartTime)
                            {
                                ManualAction mAction = entryValue.ManualActionObject;
                                RemoveExecutedManualAction(actionItem.TargetID);
                                mAction.Status = ManualActionStatus.Canceled;
                                ClientServerConnection.Instance.PersistObject(mAction);
                                return true;
                            }
                            else
                            {
                                //Cancelling manual action which is old instead of execution old manual action start time is so old
                                manualAction.Status = ManualActionStatus.Canceled;
                                ClientServerConnection.Instance.PersistObject(manualAction);
                                return false;
                            }
                        }
                    }
                }

            }
            // No conflicting entry, or no entries at all: the caller may apply the action.
            return true;
        }

        /// <summary>
        /// Function to perform manual action
        /// </summary>
        /// <param name="mAction">Manual Action structure</param>
        public static void PerformAction(ManualAction mAction)
        {
            // Rebuilds an action from storage: its action items are loaded by ObjectID and
            // appended to mAction.Container, so when Container starts empty its first item, which
            // the rest of this class reads as the target, is the first item loaded. Unlike
            // StatusChangedHandler, every stored item is processed, only Executing status acts,
            // conflicts go through CancelOldAction instead of CancelAction, and no journal entry
            // is written.
            CoreDSO[] actionItemCoreDsoArray = GetActionItemsForManualAction(mAction.ObjectID);
            if (actionItemCoreDsoArray != null)
            {
                foreach (CoreDSO actionItemCoreDso in actionItemCoreDsoArray)
                {
                    ActionItem actionItem = actionItemCoreDso.ToDataServiceObject() as ActionItem;
                    if (actionItem != null)
                    {
                        // The item is added before the target checks, so items whose floor or
                        // group can't be resolved still end up in Container.
                        mAction.Container.Add(actionItem);
                        if (actionItem.TargetType.FullName == typeof(LanlaVelFloor).FullName)
                        {
                            BelreRenESFloor floorObj = FloorObject.FindFloorObject(actionItem.TargetID);
                            if (floorObj != null)
                            {
                                if (actionItem.ActionType == typeof(BelreRenESSecureCommand).FullName)
                                {
                                    // Status is re-read for each item; once CancelOldAction has
                                    // cancelled this action its Status is Canceled and later items
                                    // are skipped.
                                    if (mAction.Status == ManualActionStatus.Executing)
                                    {
                                        // When CancelOldAction returns false this action has been
                                        // persisted as Canceled and the floor keeps its current
                                        // override.
                                        if (CancelOldAction(mAction))
                                        {
                                            // A remaining entry on the floor, such as one from a
                                            // group action, is replaced without being cancelled.
                                            if (ExecutedFloorManualActions.ContainsKey(floorObj.ObjectID))
                                            {
                                                RemoveExecutedManualAction(floorObj.ObjectID);
                                            }
                                            FloorActionStructure floorActionObj = new FloorActionStructure();
                                            floorActionObj.FloorIndex = floorObj.LandingIndex;
                                            floorActionObj.FloorOverrideStatus = FloorStatus.Secure;
                                            floorActionObj.ManualActionObject = mAction;
                                            floorActionObj.EventActionObject = null;
                                            AddExecutedManualAction(floorObj.ObjectID, floorActionObj);
                                            DoFloorAction(floorObj, FloorStatus.Secure);

                                        }
                                    }
                                }
                                else if (actionItem.ActionType == typeof(BelreRenESUnSecureCommand).FullName)
                                {
                                    // Same sequence as the Secure branch, ending in an Unsecure
                                    // entry and command.
                                    if (mAction.Status == ManualActionStatus.Executing)
                                    {
                                        if (CancelOldAction(mAction))
                                        {
                                            if (ExecutedFloorManualActions.ContainsKey(floorObj.ObjectID))
                                            {
                                                RemoveExecutedManualAction(floorObj.ObjectID);
                                            }
                                            FloorActionStructure floorActionObj = new FloorActionStructure();
                                            floorActionObj.FloorIndex = floorObj.LandingIndex;
                                            floorActionObj.FloorOverrideStatus = FloorStatus.Unsecure;
                                            floorActionObj.ManualActionObject = mAction;
                                            floorActionObj.EventActionObject = null;
                                            AddExecutedManualAction(floorObj.ObjectID, floorActionObj);
                                            DoFloorAction(floorObj, FloorStatus.Unsecure);

                                        }
                                    }
                                }
                            }
                        }
                        else if (actionItem.TargetType.FullName == typeof(Group).FullName)
                        {
                            // Group items take the command from ActionObject's runtime type, and
                            // CancelOldAction runs once per member floor before that floor's entry
                            // is written.
                            Type type = actionItem.ActionObject.GetType();
                            if (type == typeof(BelreRenESSecureCommand))
                            {
                                CoreDSO[] groupMemberDSOList = GroupObject.FindGroupMembers(actionItem.TargetID);
                                if (groupMemberDSOList != null && groupMemberDSOList.Count() >= 1)
                                {
                                    foreach (CoreDSO groupMemDSO in groupMemberDSOList)
                                    {
                                        BelreRenESFloor floorObj = FloorObject.FindFloorObject((groupMemDSO.ToDataServiceObject() as GroupMember).TargetObjectID);
                                        if (floorObj != null)
                                        {
                                            // If CancelOldAction cancels this action for one
                                            // member, Status becomes Canceled and this check stops
                                            // every later member.
                                            if (mAction.Status == ManualActionStatus.Executing)
                                            {
                                                if (CancelOldAction(mAction))
                                                {
                                                    if (ExecutedFloorManualActions.ContainsKey(floorObj.ObjectID))
                                                    {
                                                        RemoveExecutedManualAction(floorObj.ObjectID);
                                                    }
                                                    FloorActionStructure floorActionObj = new FloorActionStructure();
                                                    floorActionObj.FloorIndex = floorObj.LandingIndex;
                                                    floorActionObj.FloorOverrideStatus = FloorStatus.Secure;
                                                    floorActionObj.ManualActionObject = mAction;
                                                    floorActionObj.EventActionObject = null;
                                                    AddExecutedManualAction(floorObj.ObjectID, floorActionObj);
                                                    // Each member floor gets its own entry sharing this
                                                    // ManualAction, followed by its own kiosk command.
                                                    DoFloorAction(floorObj, FloorStatus.Secure);

                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            else if (type == typeof(BelreRenESUnSecureCommand))
                            {
                                // Mirror of the Secure group branch with Unsecure status.
                                CoreDSO[] groupMemberDSOList = GroupObject.FindGroupMembers(actionItem.TargetID);
                                if (groupMemberDSOList != null && groupMemberDSOList.Count() >= 1)
                                {
                                    foreach (CoreDSO groupMemDSO in groupMemberDSOList)
                                    {
                                        BelreRenESFloor floorObj = FloorObject.FindFloorObject((groupMemDSO.ToDataServiceObject() as GroupMember).TargetObjectID);
                                        if (floorObj != null)
                                        {
                                            if (mAction.Status == ManualActionStatus.Executing)
                                            {
                                                if (CancelOldAction(mAction))
                                                {
                                                    if (ExecutedFloorManualActions.ContainsKey(floorObj.ObjectID))
                                                    {
                                                        RemoveExecutedManualAction(floorObj.ObjectID);
                                                    }
                                                    FloorActionStructure floorActionObj = new FloorActionStructure();
                                                    floorActionObj.FloorIndex = floorObj.LandingIndex;
                                                    floorActionObj.FloorOverrideStatus = FloorStatus.Unsecure;
                                                    floorActionObj.ManualActionObject = mAction;
                                                    floorActionObj.EventActionObject = null;
                                                    AddExecutedManualAction(floorObj.ObjectID, floorActionObj);
                                                    DoFloorAction(floorObj, FloorStatus.Unsecure);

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
}
