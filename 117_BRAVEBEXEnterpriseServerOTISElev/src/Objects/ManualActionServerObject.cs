/*
 * Keeps a shared table of which manual or event-driven override holds each elevator floor, applies
 * those overrides to floors and kiosks, and merges them into landing matrices. ManualAction status
 * changes reach StatusChangedHandler through the callback that Initialize registers. Both that
 * handler and PerformAction record a table entry keyed by floor ObjectID before calling
 * DoFloorAction. DoFloorAction writes the floor status and sends new matrices to connected kiosks,
 * while GetActiveManualActionLandingMatrix lays every recorded override for one elevator over a
 * base matrix. The other static helpers retire, replace or extend entries as actions, groups,
 * members and schedules change.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Shared;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Elevator.Helper;
using FloorStatus = BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using Diagnostics = BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities.Diagnostics;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    /// The instance methods only manage the change-notification registration. All override state
    /// and logic is static, so every instance and every caller shares the same table.
    /// </summary>
    public class ManualActionServerObject
    {
        /// <summary>
        /// Holds one entry per floor, keyed by the floor's ObjectID. Writing the same key again
        /// replaces the earlier entry, so a floor holds at most one override at a time. An entry
        /// may carry a manual action, an event action or neither, and the lookup methods below
        /// treat each kind separately.
        /// </summary>
        public static readonly ConcurrentDictionary<int, FloorActionStructure> ExecutedManualActions = new ConcurrentDictionary<int, FloorActionStructure>();

        /// <summary>
        /// Subscribes StatusChangedHandler to object-change notifications for ManualAction objects
        /// only, matched by full type name, so no status change is handled before this runs.
        /// Failures are swallowed and traced only when verbose tracing is on, which leaves the
        /// handler unregistered.
        /// </summary>
        public void Initialize()
        {
            try
            {
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs),
                    new[] { typeof(ManualAction).FullName }, StatusChangedHandler, NotificationReturn.None);
            }
            catch (Exception e)
            {
                string strMsg =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "Exception:  ManualActionServerObject.Initialize()  Exception Details: {0}",
                        e.Message);

                Trace.WriteLineIf(Diagnostics.Traceverbose, strMsg);
            }
        }

        /// <summary>
        /// Removes the registration that Initialize made. Errors are traced the same way and never
        /// rethrown.
        /// </summary>
        public void UnInitialize()
        {
            try
            {
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectChangedEventArgs),
                StatusChangedHandler);
            }
            catch (Exception e)
            {
                string strMsg =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "Exception:  ManualActionServerObject.UnInitialize()  Exception Details: {0}",
                        e.Message);

                Trace.WriteLineIf(Diagnostics.Traceverbose, strMsg);
            }
        }

        /// <summary>
        /// Marks as CancelorEnd and persists every recorded floor-targeted manual action whose
        /// target ID equals the target of the given action's first item. The given action itself
        /// matches too when it is recorded for that floor. Entries stay in the table, so callers
        /// remove them separately. The given action needs at least one item in Container, and when
        /// that item is not an ActionItem nothing is cancelled.
        /// </summary>
        public static void CancelAction(ManualAction manualAction)
        {
            if (ExecutedManualActions.Count > 0)
            {
                var actionItem = manualAction.Container[0] as ActionItem;
                foreach (var floorActionObj in ExecutedManualActions.Values)
                {
                    if (floorActionObj.ManualActionObject == null)
                        continue;
                    var mActionItem = floorActionObj.ManualActionObject.Container[0] as ActionItem;
                    // Only recorded actions aimed directly at a floor with the same target ID pass
                    // this check; group-targeted actions are left alone.
                    if (mActionItem == null || mActionItem.TargetType.FullName != typeof(OTISCCUREFloor).FullName ||
                        actionItem == null || mActionItem.TargetID != actionItem.TargetID)
                        continue;
                    // Persisting pushes the new status to the server, while the in-memory entry
                    // keeps pointing at this same object, now carrying the updated status.
                    floorActionObj.ManualActionObject.Status = ManualActionStatus.CancelorEnd;
                    ClientServerConnection.Instance.PersistObject(floorActionObj.ManualActionObject);
                }
            }
        }

        /// <summary>
        /// Status changed handler for manual actions.
        /// </summary>
        /// <param name="sender">Manual action.</param>
        /// <param name="args">Event arguments.</param>
        private static void StatusChangedHandler(object sender, EventArgs args)
        {
            // Drives the override lifecycle. Activate records an entry and secures or unsecures
            // the floor, EventOver or CancelorEnd and Acknowledged release the floor back to
            // Normal, and Enabled is only journalled. Any exception in the body, including ones
            // rethrown by UpdateFloorStatus through DoFloorAction, ends the whole notification
            // with a trace line.
            try
            {
                if (sender == null)
                    return;
                if (args == null)
                    return;

                // Both casts yield null instead of throwing. A non-ManualAction sender returns at
                // once, and a different event-args type skips all processing.
                ManualAction mAction = sender as ManualAction;
                ObjectChangedEventArgs mActionStatus = args as ObjectChangedEventArgs;

                if (mAction == null)
                    return;

                if(mActionStatus!=null)
                {


                // Only Status changes matter, and other changed properties in the same
                // notification are ignored. Each Status entry in ChangedProperties is handled
                // separately.
                foreach (var changedProperty in mActionStatus.ChangedProperties)
                {
                    if (changedProperty.Property != "Status")
                        continue;
                    // The old and new values are converted to int with the current culture and
                    // then cast to ManualActionStatus, so a non-numeric value throws and lands in
                    // the outer catch.
                    var newMActionStatus =
                        (ManualActionStatus)
                            Convert.ToInt32(changedProperty.NewValue, System.Globalization.CultureInfo.CurrentCulture);
                    var oldMActionStatus =
                        (ManualActionStatus)
                            Convert.ToInt32(changedProperty.OldValue, System.Globalization.CultureInfo.CurrentCulture);

                    // Actions with zero or several items are skipped. This guarantees that
                    // Container[0] is the single item used by the rest of the branch.
                    if (mAction.Container.Count != 1)
                        continue;
                    var actionItem = mAction.Container[0] as ActionItem;
                    if (actionItem == null)
                        continue;

                    // Floor targets are matched by the ActionType name, whereas group targets
                    // below are matched by the runtime type of ActionObject.
                    if (actionItem.TargetType.FullName == typeof(OTISCCUREFloor).FullName)
                    {
                        // An unknown floor skips this property change without touching the table.
                        OTISCCUREFloor floor = FloorObject.FindFloorObject(actionItem.TargetID);
                        if (floor == null)
                            continue;

                        if (actionItem.ActionType == typeof (OTISEsSecureCommand).FullName)
                        {
                            // Activate first cancels any recorded action on the same floor target.
                            // It then replaces the floor's entry with one owned by this action,
                            // journals the gain of control, and only then applies Secure, so the
                            // entry is already in the table when DoFloorAction runs.
                            if (newMActionStatus == ManualActionStatus.Activate)
                            {
                                CancelAction(mAction);
                                if(ExecutedManualActions.ContainsKey(floor.ObjectID)  )
                                    RemoveExecutedManualAction(floor.ObjectID);
                                // FloorIndex stores the landing index that the matrix and priority
                                // checks use, while the table key is the floor's ObjectID.
                                FloorActionStructure strFloorActionObj = new FloorActionStructure
                                {
                                    FloorIndex = floor.LandingIndex,
                                    FloorOverrideStatus = FloorStatus.Secure,
                                    ManualActionObject = mAction,
                                    EventActionObject = null
                                };
                                AddExecutedManualAction(floor.ObjectID, strFloorActionObj);
                                JournalEvents.ManualAction(mAction, new ObjectKey(typeof(OTISCCUREFloor), actionItem.TargetID), ManualActionStatus.Activate, JournalLogActionCode.ManualActionGainControl, JounalLogActionSubCode.ManualActionGainControlSecure, DateTime.Now);
                                DoFloorAction(floor, FloorStatus.Secure);
                            }
                            else if (newMActionStatus == ManualActionStatus.EventOver || newMActionStatus == ManualActionStatus.CancelorEnd)
                            {
                                // The floor is released only when this very action is the one
                                // recorded for it. A different action that took the floor over is
                                // left in place.
                                if (ExecutedManualActions.ContainsKey(floor.ObjectID))
                                {
                                    if (CheckActionExists(mAction, floor.ObjectID))
                                    {
                                        CancelAction(mAction);
                                        RemoveExecutedManualAction(floor.ObjectID);
                                        DoFloorAction(floor, FloorStatus.Normal);
                                        JournalEvents.ManualAction(mAction, new ObjectKey(typeof(OTISCCUREFloor), actionItem.TargetID), newMActionStatus, JournalLogActionCode.ManualActionGainControl, JounalLogActionSubCode.ManualActionGainControlNone, DateTime.Now);
                                    }
                                }
                                else if (oldMActionStatus == ManualActionStatus.Enabled)
                                {
                                    // This action never held the floor. If it was only Enabled, it
                                    // is forced to CancelorEnd and persisted so the stored object
                                    // shows the end, then journalled.
                                    mAction.Status = ManualActionStatus.CancelorEnd;

                                    ClientServerConnection.Instance.PersistObject(mAction);
                                    JournalEvents.ManualAction(mAction, new ObjectKey(typeof(OTISCCUREFloor), actionItem.TargetID), newMActionStatus, JournalLogActionCode.ManualActionGainControl, JounalLogActionSubCode.ManualActionGainControlNone, DateTime.Now);
                                }
                            }
                            else if (newMActionStatus == ManualActionStatus.Enabled)
                            {
                                // Enabled changes no floor state and is only recorded in the
                                // journal.
                                JournalEvents.ManualAction(mAction, new ObjectKey(typeof(OTISCCUREFloor), actionItem.TargetID), newMActionStatus, JournalLogActionCode.ManualActionGainControl, JounalLogActionSubCode.ManualActionGainControlNone, DateTime.Now);
                            }
                            else if (newMActionStatus == ManualActionStatus.Acknowledged)
                            {
                                // Acknowledged releases the floor whichever action owns its entry,
                                // unlike the EventOver/CancelorEnd path, which checks ownership.
                                // The journal entry is written in either case.
                                if (ExecutedManualActions.ContainsKey(floor.ObjectID) )
                                {
                                        CancelAction(mAction);
                                        RemoveExecutedManualAction(floor.ObjectID);
                                        DoFloorAction(floor, FloorStatus.Normal);

                                   }
                                JournalEvents.ManualAction(mAction, new ObjectKey(typeof(OTISCCUREFloor), actionItem.TargetID), newMActionStatus, JournalLogActionCode.ManualActionGainControl, JounalLogActionSubCode.ManualActionGainControlNone, DateTime.Now);
                            }
                        }
                        else if (actionItem.ActionType == typeof(OTISEsUnSecureCommand).FullName)
                        {
                            // Follows the same lifecycle as the Secure branch, with Unsecure as
                            // the applied status and the Unsecure journal codes.
                            if (newMActionStatus == ManualActionStatus.Activate)
                            {
                                CancelAction(mAction);
                                if(ExecutedManualActions.ContainsKey(floor.ObjectID))
                                RemoveExecutedManualAction(floor.ObjectID);
                                FloorActionStructure strFloorActionObj = new FloorActionStructure
                                {
                                    FloorIndex = floor.LandingIndex,
                                    FloorOverrideStatus = FloorStatus.Unsecure,
                                    ManualActionObject = mAction,
                                    EventActionObject = null
                                };
                                AddExecutedManualAction(floor.ObjectID, strFloorActionObj);
                                JournalEvents.ManualAction(mAction, new ObjectKey(typeof(OTISCCUREFloor), actionItem.TargetID), newMActionStatus, JournalLogActionCode.ManualActionGainControlUnsecure, JounalLogActionSubCode.ManualActionGainControlUnsecureNoAccess, DateTime.Now);
                                DoFloorAction(floor, FloorStatus.Unsecure);
                            }
                            else if (newMActionStatus == ManualActionStatus.EventOver || newMActionStatus == ManualActionStatus.CancelorEnd)
                            {
                                if (ExecutedManualActions.ContainsKey(floor.ObjectID))
                                {
                                    if (CheckActionExists(mAction, floor.ObjectID))
                                    {
                                        CancelAction(mAction);
                                        RemoveExecutedManualAction(floor.ObjectID);
                                        DoFloorAction(floor, FloorStatus.Normal);
                                        JournalEvents.ManualAction(mAction, new ObjectKey(typeof(OTISCCUREFloor), actionItem.TargetID), newMActionStatus, JournalLogActionCode.ManualActionGainControlUnsecure, JounalLogActionSubCode.ManualActionGainControlUnsecureNone, DateTime.Now);
                                    }
                                }
                                else if (oldMActionStatus == ManualActionStatus.Enabled)
                                {
                                    mAction.Status = ManualActionStatus.CancelorEnd;

                                    ClientServerConnection.Instance.PersistObject(mAction);
                                    JournalEvents.ManualAction(mAction, new ObjectKey(typeof(OTISCCUREFloor), actionItem.TargetID), newMActionStatus, JournalLogActionCode.ManualActionGainControlUnsecure, JounalLogActionSubCode.ManualActionGainControlUnsecureNone, DateTime.Now);
                                }
                            }
                            else if (newMActionStatus == ManualActionStatus.Enabled)
                            {
                                JournalEvents.ManualAction(mAction, new ObjectKey(typeof(OTISCCUREFloor), actionItem.TargetID), newMActionStatus, JournalLogActionCode.ManualActionGainControlUnsecure, JounalLogActionSubCode.ManualActionGainControlUnsecureNone, DateTime.Now);
                            }
                            else if (newMActionStatus == ManualActionStatus.Acknowledged)
                            {
                                if (ExecutedManualActions.ContainsKey(floor.ObjectID) )
                                {
                                        CancelAction(mAction);
                                        RemoveExecutedManualAction(floor.ObjectID);
                                        DoFloorAction(floor, FloorStatus.Normal);

                                }
                                JournalEvents.ManualAction(mAction, new ObjectKey(typeof(OTISCCUREFloor), actionItem.TargetID), newMActionStatus, JournalLogActionCode.ManualActionGainControlUnsecure, JounalLogActionSubCode.ManualActionGainControlUnsecureNone, DateTime.Now);
                            }
                        }
                    }
                    else if (actionItem.TargetType.FullName == typeof(Group).FullName)
                    {
                            // For group targets, each member floor that is found is handled in
                            // turn with the same status. No journal entries are written on this
                            // path.
                            Type actionObjType = actionItem.ActionObject.GetType();

                        if (actionObjType == typeof (OTISEsSecureCommand))
                        {
                            // FindGroupMembers may return null or an empty array, and then nothing
                            // happens for this change.
                            CoreDSO[] groupMemberObjs = GroupObject.FindGroupMembers(actionItem.TargetID);
                                    if (groupMemberObjs != null && groupMemberObjs.Any())
                            {
                                foreach (var groupMemberObj in groupMemberObjs)
                                {
                                    GroupMember groupMember = groupMemberObj.ToDataServiceObject() as GroupMember;
                                    if (groupMember == null)
                                        continue;
                                    OTISCCUREFloor floor = FloorObject.FindFloorObject(groupMember.TargetObjectID);
                                    if (floor == null)
                                        continue;
                                    if (newMActionStatus == ManualActionStatus.Activate)
                                    {
                                                    // CancelAction is keyed on this action's target ID,
                                                    // not on the member floor, so each pass repeats the
                                                    // same cancellation.
                                                    CancelAction(mAction);
                                        if (ExecutedManualActions.ContainsKey(floor.ObjectID))
                                            RemoveExecutedManualAction(floor.ObjectID);
                                        FloorActionStructure strFloorActionObj = new FloorActionStructure
                                        {
                                            FloorIndex = floor.LandingIndex,
                                            FloorOverrideStatus = FloorStatus.Secure,
                                            ManualActionObject = mAction,
                                            EventActionObject = null
                                        };
                                        AddExecutedManualAction(floor.ObjectID, strFloorActionObj);
                                        DoFloorAction(floor, FloorStatus.Secure);
                                    }
                                    else if(newMActionStatus == ManualActionStatus.CancelorEnd || newMActionStatus == ManualActionStatus.EventOver)
                                    {
                                        // Only member floors whose entry still belongs to this
                                        // action are released. Unlike the single-floor path, no
                                        // recorded action is cancelled here.
                                        if (ExecutedManualActions.ContainsKey(floor.ObjectID) && CheckActionExists(mAction, floor.ObjectID))
                                        {
                                                       
                                            RemoveExecutedManualAction(floor.ObjectID);
                                            DoFloorAction(floor, FloorStatus.Normal);
                                        }
                                    }
                                            else if (newMActionStatus == ManualActionStatus.Acknowledged)
                                            {
                                                // Acknowledged removes any entry for the member
                                                // floor and then sets Normal, even when no entry
                                                // existed.
                                                if (ExecutedManualActions.ContainsKey(floor.ObjectID))
                                                {
                                                    RemoveExecutedManualAction(floor.ObjectID);
                                                }
                                                DoFloorAction(floor, FloorStatus.Normal);

                                            }
                                }
                                    }
                                }
                        else if (actionObjType == typeof(OTISEsUnSecureCommand))
                        {
                            // Mirrors the Secure group branch, applying Unsecure instead.
                            CoreDSO[] groupMemberObjs = GroupObject.FindGroupMembers(actionItem.TargetID);
                                    if (groupMemberObjs != null && groupMemberObjs.Any())
                            {
                                foreach (var groupMemberObj in groupMemberObjs)
                                {
                                    GroupMember groupMember = groupMemberObj.ToDataServiceObject() as GroupMember;
                                    if (groupMember == null)
                                        continue;
                                    OTISCCUREFloor floor = FloorObject.FindFloorObject(groupMember.TargetObjectID);
                                    if (floor == null)
                                        continue;
                                    if (newMActionStatus == ManualActionStatus.Activate)
                                    {
                                                    CancelAction(mAction);
                                        if (ExecutedManualActions.ContainsKey(floor.ObjectID))
                                            RemoveExecutedManualAction(floor.ObjectID);
                                        FloorActionStructure strFloorActionObj = new FloorActionStructure
                                        {
                                            FloorIndex = floor.LandingIndex,
                                            FloorOverrideStatus = FloorStatus.Unsecure,
                                            ManualActionObject = mAction,
                                            EventActionObject = null
                                        };
                                        AddExecutedManualAction(floor.ObjectID, strFloorActionObj);
                                        DoFloorAction(floor, FloorStatus.Unsecure);
                                    }
                                    else if (newMActionStatus == ManualActionStatus.CancelorEnd || newMActionStatus == ManualActionStatus.EventOver)
                                    {
                                        if (ExecutedManualActions.ContainsKey(floor.ObjectID) && CheckActionExists(mAction, floor.ObjectID))
                                        {

                                            RemoveExecutedManualAction(floor.ObjectID);
                                            DoFloorAction(floor, FloorStatus.Normal);
                                        }
                                    }
                                            else if (newMActionStatus == ManualActionStatus.Acknowledged)
                                            {
                                                if (ExecutedManualActions.ContainsKey(floor.ObjectID))
                                                {
                                                    RemoveExecutedManualAction(floor.ObjectID);
                                                }
                                                DoFloorAction(floor, FloorStatus.Normal);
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
                // The trace formats the inner exception, which renders as an empty string when
                // there is none, so the outer exception's message is not included.
                string strMsg =
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                  "Exception: ManualActionServerObject.Static.StatusChangedHandler(). Exception Details: {0} ",
                                  e.InnerException);

                Trace.WriteLineIf(Diagnostics.Traceverbose, strMsg);
            }
        }

        /// <summary>
        /// function to add command to list
        /// </summary>
        public static void AddExecutedManualAction(int floorObjectId, FloorActionStructure floorActionObj)
        {
            // Indexer assignment inserts or overwrites, so a second override for the same floor
            // replaces the first without error.
            ExecutedManualActions[floorObjectId] = floorActionObj;
        }

        /// <summary>
        /// Function to remove action from list
        /// </summary>
        public static void RemoveExecutedManualAction(int floorObjectId)
        {
            // TryRemove does nothing if another thread removed the key after the ContainsKey
            // check, and the removed value is discarded.
            if (ExecutedManualActions.ContainsKey(floorObjectId))
            {
                FloorActionStructure strFloorActionObj;
                ExecutedManualActions.TryRemove(floorObjectId, out strFloorActionObj);
            }
        }

        /// <summary>
        /// Builds the 64-byte landing matrix for one elevator. It splits the given matrix into 32
        /// front bytes and 32 rear bytes, then applies each recorded override whose floor belongs
        /// to esObj. The given matrix needs at least 64 bytes and no more. When it is null, the
        /// halves start as zeros and, if no override applies, 64 zero bytes are returned.
        /// </summary>
        public static byte[] GetActiveManualActionLandingMatrix(byte[] landingMatrix, OTISES esObj)
        {
            byte[] frontLandingMatrix = new byte[32];
            byte[] rearLandingMatrix = new byte[32];
            // command is the result when no override matches. It is a copy of the input, not the
            // caller's array.
            byte[] command = new byte[64];

            if (landingMatrix != null)
            {
                // front and rear are working copies that GetOverrideStatusLandingMatrix changes in
                // place, so the caller's array is never modified.
                Array.Copy(landingMatrix, frontLandingMatrix, 32);
                Array.Copy(landingMatrix, 32, rearLandingMatrix, 0, rearLandingMatrix.Length);
                Array.Copy(landingMatrix, command, landingMatrix.Length);
            }


            if (ExecutedManualActions != null)
            {
                // Each override edits the same front and rear arrays, so the changes accumulate,
                // and command is rebuilt from them after every applied override. For example,
                // Secure on landing 3 followed by Unsecure on landing 10 clears front[0] bit 3 and
                // sets front[1] bit 2, and the final command carries both. Enumerating a
                // ConcurrentDictionary does not throw when other threads change it.
                foreach (var value in ExecutedManualActions)
                {
                    if (value.Value.ManualActionObject != null)
                    {
                        // Manual-action entries read the action's first container item, so the
                        // action must already have its items loaded.
                        var mActionItem = value.Value.ManualActionObject.Container[0] as ActionItem;
                        if (mActionItem != null && mActionItem.TargetType.FullName == typeof(OTISCCUREFloor).FullName)
                        {
                            OTISCCUREFloor floor = FloorObject.FindFloorObject(mActionItem.TargetID);
                            // Floors of other elevators are skipped by comparing ElevatorObjectID
                            // with esObj.
                            if (floor != null && floor.ElevatorObjectID == esObj.ObjectID)
                            {
                                if (mActionItem.ActionType == typeof(OTISEsSecureCommand).FullName)
                                {
                                    command = GetOverrideStatusLandingMatrix(frontLandingMatrix, rearLandingMatrix,
                                        floor.LandingIndex, FloorStatus.Secure);
                                }
                                else if (mActionItem.ActionType == typeof(OTISEsUnSecureCommand).FullName)
                                {
                                    command = GetOverrideStatusLandingMatrix(frontLandingMatrix, rearLandingMatrix,
                                        floor.LandingIndex, FloorStatus.Unsecure);
                                }
                            }
                        }
                        else if (mActionItem != null &&
                                 mActionItem.TargetType.FullName == typeof(Group).FullName)
                        {
                            // A group-targeted manual action applies to every member floor on this
                            // elevator, not only to the floor the entry is keyed on.
                            Type actionObjType = mActionItem.ActionObject.GetType();
                            CoreDSO[] groupMemberObjs = GroupObject.FindGroupMembers(mActionItem.TargetID);
                            if (groupMemberObjs != null && groupMemberObjs.Any())
                            {
                                foreach (var groupMember in
                                            groupMemberObjs.Select(groupFloor => groupFloor.ToDataServiceObject()).OfType<GroupMember>())
                                {
                                    OTISCCUREFloor floor = FloorObject.FindFloorObject(groupMember.TargetObjectID);
                                    if (floor == null || floor.ElevatorObjectID != esObj.ObjectID)
                                        continue;
                                    if (actionObjType == typeof(OTISEsSecureCommand))
                                    {
                                        command = GetOverrideStatusLandingMatrix(frontLandingMatrix, rearLandingMatrix,
                                            floor.LandingIndex, FloorStatus.Secure);
                                    }
                                    else if (actionObjType == typeof(OTISEsUnSecureCommand))
                                    {
                                        command = GetOverrideStatusLandingMatrix(frontLandingMatrix, rearLandingMatrix,
                                            floor.LandingIndex, FloorStatus.Unsecure);
                                    }
                                }
                            }
                        }
                    }
                    // An entry can contribute through both its manual action and its event action.
                    // The event's items are fetched from the server on each call.
                    if (value.Value.EventActionObject != null)
                    {
                        CoreDSO[] actionItems = EventServerObject.GetActionItemsForEvent(value.Value.EventActionObject.ObjectID);

                        if (actionItems != null)
                        {
                            foreach (var actionItemObj in actionItems)
                            {
                                if (actionItemObj.ToDataServiceObject() is ActionItem actionItem)
                                {
                                    if (actionItem.TargetType.FullName == typeof(OTISCCUREFloor).FullName)
                                    {
                                        OTISCCUREFloor floor = FloorObject.FindFloorObject(actionItem.TargetID);
                                        if (floor != null && floor.ElevatorObjectID == esObj.ObjectID)
                                        {
                                            if (actionItem.ActionType == typeof(OTISEsSecureCommand).FullName)
                                            {
                                                command = GetOverrideStatusLandingMatrix(frontLandingMatrix,
                                                    rearLandingMatrix,
                                                    floor.LandingIndex, FloorStatus.Secure);
                                            }
                                            else if (actionItem.ActionType == typeof(OTISEsUnSecureCommand).FullName)
                                            {
                                                command = GetOverrideStatusLandingMatrix(frontLandingMatrix,
                                                    rearLandingMatrix,
                                                    floor.LandingIndex, FloorStatus.Unsecure);
                                            }
                                        }
                                    }
                                    else if (actionItem.TargetType.FullName == typeof(Group).FullName)
                                    {
                                        // For event items that target a group, only the floor the
                                        // entry is keyed on is changed, not every group member.
                                        Type actionObjType = actionItem.ActionObject.GetType();
                                        OTISCCUREFloor floor =
                                            FloorObject.FindFloorObject(value.Key);

                                        if (floor != null && floor.ElevatorObjectID == esObj.ObjectID)
                                        {
                                            if (actionObjType == typeof(OTISEsSecureCommand))
                                            {
                                                command = GetOverrideStatusLandingMatrix(frontLandingMatrix,
                                                    rearLandingMatrix,
                                                    floor.LandingIndex, FloorStatus.Secure);
                                            }
                                            else if (actionObjType == typeof(OTISEsUnSecureCommand))
                                            {
                                                command = GetOverrideStatusLandingMatrix(frontLandingMatrix,
                                                    rearLandingMatrix,
                                                    floor.LandingIndex, FloorStatus.Unsecure);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Entries with neither a manual nor an event action fall back to the stored
                    // FloorOverrideStatus. A Normal status there leaves the bits unchanged but
                    // still rebuilds command.
                    if (value.Value.EventActionObject == null && value.Value.ManualActionObject == null)
                    {
                        OTISCCUREFloor floor = FloorObject.FindFloorObject(value.Key);

                        if (floor != null && floor.ElevatorObjectID == esObj.ObjectID)
                        {
                            command = GetOverrideStatusLandingMatrix(frontLandingMatrix, rearLandingMatrix, floor.LandingIndex, value.Value.FloorOverrideStatus);
                        }
                    }

                }
            }
            return command;
        }

        /// <summary>
        /// Decides whether an event with the given priority may act on a landing. If no entry has
        /// that landing index, the answer is true. Otherwise the first floor-targeted manual action
        /// enumerated at that index decides, and only a strictly higher priority wins. For example,
        /// a recorded Priority of 5 gives true for 6 and false for 5. Landing indexes are compared
        /// alone, without the elevator. If every entry at the landing is event-driven or
        /// group-targeted, the loop finds none and the result is true.
        /// </summary>
        public static bool IsPriorityEvent(int landingIndex, int priority)
        {
            if (ExecutedManualActions.Count > 0 && CheckFloor(landingIndex))
            {
                foreach (var floorActionObj in ExecutedManualActions.Values)
                {
                    if (floorActionObj.ManualActionObject == null)
                        continue;
                    var mActionItem = floorActionObj.ManualActionObject.Container[0] as ActionItem;
                    if (mActionItem == null || mActionItem.TargetType.FullName != typeof(OTISCCUREFloor).FullName ||
                        landingIndex != floorActionObj.FloorIndex)
                        continue;
                    if (priority > floorActionObj.ManualActionObject.Priority)
                    {
                        return true;
                    }
                    return false;
                }
            }
            return true;
        }
        public static bool CheckFloor(int landingIndex)
        {
            // Returns true when any entry, of any kind, records this landing index.
            return ExecutedManualActions.Values.Any(mAction => landingIndex == mAction.FloorIndex);
        }

        /// <summary>
        /// Function to perform ON-ES Command
        /// </summary>
        public static void DoFloorAction(OTISCCUREFloor floor, FloorStatus status)
        {
            // Writes the status to the floor object first. An exception from that write escapes to
            // the caller before any kiosk is contacted.
            UpdateFloorStatus(floor.ObjectID, status);
            int kioskObjectId = 0;
            // Kiosks are found through the floor's elevator GUID, so every kiosk serving that
            // elevator is sent a new matrix.
            CoreDSO[] kioskObjs = KioskObject.FindKioskObjectByElevatorGuId(floor.ElevatorGUID);

            if (kioskObjs != null)
            {
                foreach (var kioskObj in kioskObjs)
                {
                    try
                    {
                        OTISESDOP kiosk =
                                kioskObj.ToDataServiceObject() as OTISESDOP;
                        // Non-kiosk objects and kiosks that are Offline or Disconnected are
                        // skipped. Every other communication state still receives a matrix.
                        if(kiosk == null || kiosk.CommunicationStatus == CommunicationStateEnum.Offline  || kiosk.CommunicationStatus == CommunicationStateEnum.Disconnected)
                            continue;

                        kioskObjectId = kiosk.ObjectID;
                        // The active operation mode is resolved separately for each kiosk, using
                        // its DefaultDisconnectedLandingMatrixID, before the matrix is sent.
                        int opmObjId = ScheduleOperationMode.FindActiveOperationMode(kiosk.ObjectID,
                            kiosk.DefaultDisconnectedLandingMatrixID);
                        OtisdecObject.SendKioskMatrix(kiosk, opmObjId);
                    }
                    catch (Exception e)
                    {
                        // A failing kiosk is only traced, so the remaining kiosks still receive
                        // their matrix. The ID logged is the last value stored in kioskObjectId
                        // after a connection check passed.
                        string strMsg =
                            string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                "Error:  In DoFloorAction() for sending LM to a kiosk with ObjcetID: {1}, Exception details: {0}",
                                e.Message, kioskObjectId);

                        Trace.WriteLineIf(Diagnostics.Traceverbose, strMsg);
                    }
                }
            }    
        }

        /// <summary>
        /// Applies one floor override to the front and rear halves, changing both arrays in place,
        /// and returns them joined as a new front-then-rear array. Secure clears the floor's bit,
        /// Unsecure sets it, and any other status changes nothing. A non-negative floor uses bit
        /// floorNumber % 8 of byte floorNumber / 8, so floor 10 is byte 1, bit 2. floorNumber must
        /// stay within 8 times the array length.
        /// </summary>
        public static byte[] GetOverrideStatusLandingMatrix(byte[] front, byte[] rear, int floorNumber,
                                                            FloorStatus actionType)
        {
            // Clear floor from the LM
            if (actionType == FloorStatus.Secure)
            {
                if (floorNumber >= 0)
                {
                    front[floorNumber / 8] &= (byte) ~(1 << (floorNumber % 8));
                    rear[floorNumber / 8] &= (byte) ~(1 << floorNumber % 8);
                }
                else
                {
                    // Negative floors count down from the top of the last byte: -1 is byte 31 bit
                    // 7, -3 is byte 31 bit 5, -8 is byte 31 bit 0 and -9 is byte 30 bit 7.
                    // Multiples of 8 take the else branch, because in the first branch 8 - 0 would
                    // shift to bit 8, outside the byte. The else branch's 32 - n/8 places them in
                    // the same byte as the seven floors just above them.
                    if (Math.Abs(floorNumber) % 8 != 0)
                    {
                        // In C#, subtraction and % bind tighter than the shift, so 1 << 8 - n % 8
                        // means 1 << (8 - n % 8), the same as the parenthesised form in the
                        // Unsecure branch.
                        front[31 - Math.Abs(floorNumber) / 8] &= (byte) ~(1 << 8 - Math.Abs(floorNumber) % 8);
                        rear[31 - Math.Abs(floorNumber) / 8] &= (byte) ~(1 << 8 - Math.Abs(floorNumber) % 8);
                    }
                    else
                    {
                        front[32 - (Math.Abs(floorNumber) / 8)] &= (byte) ~(1 << Math.Abs(floorNumber) % 8);
                        rear[32 - (Math.Abs(floorNumber) / 8)] &= (byte) ~(1 << (Math.Abs(floorNumber) % 8));
                    }
                }
            }
            // Set unsecure floors in the LM
            else if (actionType == FloorStatus.Unsecure)
            {
                if (floorNumber >= 0)
                {
                    // Unsecure ORs in the same bit positions that the Secure branch clears.
                    front[floorNumber / 8] |= (byte) (1 << (floorNumber % 8));
                    rear[floorNumber / 8] |= (byte) (1 << (floorNumber % 8));
                }
                else
                {
                    if (Math.Abs(floorNumber) % 8 != 0)
                    {
                        front[31 - Math.Abs(floorNumber) / 8] |= (byte) (1 << (8 - Math.Abs(floorNumber) % 8));
                        rear[31 - Math.Abs(floorNumber) / 8] |= (byte) (1 << (8 - Math.Abs(floorNumber) % 8));
                    }
                    else
                    {
                        front[32 - Math.Abs(floorNumber) / 8] |= (byte) (1 << Math.Abs(floorNumber) % 8);
                        rear[32 - Math.Abs(floorNumber) / 8] |= (byte) (1 << Math.Abs(floorNumber) % 8);
                    }
                }
            }
            return Combine(front, rear);
        }

        public static byte[] Combine(byte[] first, byte[] second)
        {
            // Returns a new array holding first followed by second, so two 32-byte halves give 64
            // bytes with the front half first.
            byte[] ret = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, ret, 0, first.Length);
            Buffer.BlockCopy(second, 0, ret, first.Length, second.Length);
            return ret;
        }

        /// <summary>
        /// Function to update floor status
        /// </summary>
        public static void UpdateFloorStatus(int objectId, FloorStatus status)
        {
            try
            {
                // Sends only the FloorStatus property of the floor with this ObjectID to the
                // server.
                ClientServerConnection.Instance.UpdateObject(
                new ObjectKey(typeof(OTISCCUREFloor), objectId), new[] { "FloorStatus" }, new object[] { status });
            }
            catch (Exception e)
            {
                // When the exception wraps an inner one, the inner exception is thrown instead, so
                // callers see the underlying cause; otherwise the original is rethrown unchanged.
                if (e.InnerException == null)
                {
                    throw;
                }

                throw e.InnerException;
            }
        }

        public static bool CheckActionExists(ManualAction manualAction, int floorObjectId)
        {
            // Returns true only when the entry keyed on floorObjectId holds a manual action with
            // the same ObjectID as the given one. An entry for that floor owned by another action,
            // or an event-only entry, gives false.
            return ExecutedManualActions.Count > 0 && ExecutedManualActions.Where(
                    mAction => mAction.Value.ManualActionObject != null && mAction.Value.ManualActionObject.ObjectID == manualAction.ObjectID).Any(
                    mAction => mAction.Key == floorObjectId);
        }


        /// <summary>
        /// Ends every recorded floor-targeted manual action aimed at the item's target. The entry
        /// keyed by that target ID is removed, and the action is set to EventOver and persisted.
        /// The floor status itself is not reset here.
        /// </summary>
        public static void CheckForActionExists(ActionItem actionitem)
        {

            if (ExecutedManualActions.Count > 0)
            {
                foreach (var floorActionObj in ExecutedManualActions.Values)
                {
                    if (floorActionObj.ManualActionObject == null)
                        continue;
                    var mActionItem = floorActionObj.ManualActionObject.Container[0] as ActionItem;
                    if (mActionItem == null || mActionItem.TargetType.FullName != typeof(OTISCCUREFloor).FullName ||
                        mActionItem.TargetID != actionitem.TargetID)
                        continue;
                    // For a floor-targeted item, the target ID is the floor's ObjectID, which is
                    // also the table key.
                    RemoveExecutedManualAction(mActionItem.TargetID);
                    floorActionObj.ManualActionObject.Status = ManualActionStatus.EventOver;
                    ClientServerConnection.Instance.PersistObject(floorActionObj.ManualActionObject);
                }
            }
        }

        /// <summary>
        /// Handles deletion of a group. Each floor entry held by a manual action targeting that
        /// group is removed and its floor reset to Normal, while the actions' own statuses stay
        /// unchanged. ConcurrentDictionary allows removal during enumeration.
        /// </summary>
        public static void FloorActionForGroupDelete(int groupObjectId)
        {
            if (ExecutedManualActions.Count > 0)
            {
                foreach (var floorActionObj in ExecutedManualActions)
                {
                    if (floorActionObj.Value.ManualActionObject == null)
                        continue;
                    var mActionItem = floorActionObj.Value.ManualActionObject.Container[0] as ActionItem;
                    if (mActionItem == null || mActionItem.TargetType.FullName != typeof(Group).FullName ||
                        mActionItem.TargetID != groupObjectId)
                        continue;
                    // The entry is removed before the floor lookup, so a floor that no longer
                    // exists still loses its entry but gets no status change.
                    RemoveExecutedManualAction(floorActionObj.Key);
                    OTISCCUREFloor floor = FloorObject.FindFloorObject(floorActionObj.Key);
                    if (floor == null)
                        continue;
                    DoFloorAction(floor, FloorStatus.Normal);
                }
            }
        }

        /// <summary>
        /// Handles a floor leaving a group. Only the entry keyed on that floor and held by a manual
        /// action targeting that group is removed, and the floor returns to Normal. Other floors of
        /// the group keep their overrides.
        /// </summary>
        public static void GroupMemberDeleteCheck(int floorObjectId, int groupObjectId)
        {
            if (ExecutedManualActions.Count > 0)
            {
                foreach (var floorActionObj in ExecutedManualActions)
                {
                    if (floorActionObj.Value.ManualActionObject == null)
                        continue;
                    var mActionItem = floorActionObj.Value.ManualActionObject.Container[0] as ActionItem;
                    if (mActionItem == null || mActionItem.TargetType.FullName != typeof(Group).FullName ||
                        mActionItem.TargetID != groupObjectId || floorActionObj.Key != floorObjectId)
                        continue;
                    OTISCCUREFloor floor = FloorObject.FindFloorObject(floorObjectId);
                    if (floor == null || !ExecutedManualActions.ContainsKey(floor.ObjectID))
                        continue;
                    RemoveExecutedManualAction(floor.ObjectID);
                    DoFloorAction(floor, FloorStatus.Normal);
                }
            }
        }

        /// <summary>
        /// Handles a floor joining a group. Any recorded manual action aimed at that group is also
        /// applied to the new floor, with a fresh entry, an Activate journal entry and the matching
        /// floor status. The runtime type of the action's ActionObject selects Secure or Unsecure.
        /// </summary>
        public static void GroupMemberAddForAction(int floorObjectId, int groupObjectId)
        {
            if (ExecutedManualActions.Count > 0)
            {
                foreach (var floorActionObj in ExecutedManualActions)
                {
                    if (floorActionObj.Value.ManualActionObject == null)
                        continue;
                    var mActionItem = floorActionObj.Value.ManualActionObject.Container[0] as ActionItem;

                    if (mActionItem != null)
                    {
                        // ActionObject is read before the target check, so the first item of each
                        // recorded manual action must have a non-null ActionObject here.
                        Type actionObjType = mActionItem.ActionObject.GetType();
                        if (mActionItem.TargetType.FullName == typeof(Group).FullName && mActionItem.TargetID == groupObjectId)
                        {
                            OTISCCUREFloor floor = FloorObject.FindFloorObject(floorObjectId);
                            if (floor == null)
                                continue;
                            if (actionObjType == typeof(OTISEsSecureCommand))
                            {
                                FloorActionStructure strFloorActionObj = new FloorActionStructure
                                {
                                    FloorIndex = floor.LandingIndex,
                                    FloorOverrideStatus = FloorStatus.Secure,
                                    ManualActionObject = floorActionObj.Value.ManualActionObject,
                                    EventActionObject = null
                                };
                                AddExecutedManualAction(floor.ObjectID, strFloorActionObj);
                                JournalEvents.ManualAction(floorActionObj.Value.ManualActionObject, new ObjectKey(typeof(OTISCCUREFloor), mActionItem.TargetID), ManualActionStatus.Activate, JournalLogActionCode.ManualActionGainControlUnsecure, JounalLogActionSubCode.ManualActionGainControlUnsecureNoAccess, DateTime.Now);
                                DoFloorAction(floor, FloorStatus.Secure);
                            }
                            else if (actionObjType == typeof(OTISEsUnSecureCommand))
                            {
                                FloorActionStructure strFloorActionObj = new FloorActionStructure
                                {
                                    FloorIndex = floor.LandingIndex,
                                    FloorOverrideStatus = FloorStatus.Unsecure,
                                    ManualActionObject = floorActionObj.Value.ManualActionObject,
                                    EventActionObject = null
                                };
                                AddExecutedManualAction(floor.ObjectID, strFloorActionObj);
                                JournalEvents.ManualAction(floorActionObj.Value.ManualActionObject, new ObjectKey(typeof(OTISCCUREFloor), mActionItem.TargetID), ManualActionStatus.Activate, JournalLogActionCode.ManualActionGainControlUnsecure, JounalLogActionSubCode.ManualActionGainControlUnsecureNoAccess, DateTime.Now);
                                DoFloorAction(floor, FloorStatus.Unsecure);
                            }
                        }
                    }
                }
            }
        }

        public static CoreDSO[] FindAllManualAction()
        {
            // Queries the server for ManualAction objects whose Status equals Activate and wraps
            // each one in a CoreDSO. It returns null when the result is not a
            // DataServiceCollection, and an empty array when nothing matches.
            object[] parameters = { (int)ManualActionStatus.Activate };
            var mActionObjs = ClientServerConnection.Instance.FindCollection(
                typeof(ManualAction), "Status = ? ", parameters) as DataServiceCollection;

            return mActionObjs?.Select(item => new CoreDSO(item)).ToArray();
        }

        public static void ProcessActiveManualAction()
        {
            // Re-applies each manual action stored as Activate by passing it to PerformAction,
            // which records the table entries and sets the floor states. Results that are not
            // ManualAction are skipped. An exception stops the remaining actions and is written to
            // the driver error log with the inner exception's details.
            try
            {
                CoreDSO[] groupActionObjs = FindAllManualAction();
                if (groupActionObjs == null || groupActionObjs.Length == 0)
                    return;
                foreach (var groupActionObj in groupActionObjs)
                {
                    if(!(groupActionObj.ToDataServiceObject() is ManualAction mAction ))
                        continue;
                    PerformAction(mAction);
                }
             }
            catch (Exception e)
            {
                string strMsg = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                  "Exception: ManualActionServerObject.ProcessActiveManualAction(). Exception Details: {0} ",
                                  e.InnerException);
                ElevatorDriver.ErrorHandler.WriteLogEntry( string.Format(
                                  System.Globalization.CultureInfo.InvariantCulture, strMsg), EventLogEntryType.Error);
             }
        }

        public static CoreDSO[] GetActionItemsForManualAction(int eventObjectId)
        {
            // Loads the ActionItems whose source is the given manual action. SourceType is matched
            // by the ManualAction full type name and SourceID by the ID written as an
            // invariant-culture string. Returns null if the query result is not a
            // DataServiceCollection.
            string[] parameterNames = { "SourceType", "SourceID" };
            string[] parameters = { typeof(ManualAction).FullName, eventObjectId.ToString(System.Globalization.CultureInfo.InvariantCulture) };
            object[] parameterArray = { parameters[0], parameters[1] };

            var actionItemObjs = ClientServerConnection.Instance.FindCollection(
                typeof(ActionItem), "SourceType = ? and SourceID = ?", parameterArray) as DataServiceCollection;

            return actionItemObjs?.Select(item => new CoreDSO(item)).ToArray();
        }

        /// <summary>
        /// Resolves two manual actions competing for the same floor target. The first other
        /// recorded floor-targeted action with that target ID is compared by StartTime. If the
        /// given action started later, the old action is removed, set to EventOver and persisted,
        /// and true is returned. Otherwise, including equal start times, the given action becomes
        /// EventOver and false is returned. With no competitor, the result is true.
        /// </summary>
        public static bool CancelOldAction(ManualAction manualAction)
        {
            if (ExecutedManualActions.Count > 0)
            {
                var actionItem = manualAction.Container[0] as ActionItem;
                foreach (var floorActionObj in ExecutedManualActions.Values)
                {
                    if (floorActionObj.ManualActionObject == null)
                        continue;
                    var mActionItem = floorActionObj.ManualActionObject.Container[0] as ActionItem;
                    // The given action's own entry is excluded by ObjectID, so re-running
                    // PerformAction for an action that is already recorded does not make it
                    // compete with itself.
                    if (mActionItem == null || mActionItem.TargetType.FullName != typeof(OTISCCUREFloor).FullName ||
                        actionItem == null || mActionItem.TargetID != actionItem.TargetID || manualAction.ObjectID == floorActionObj.ManualActionObject.ObjectID ) 
                        continue;
                    if (manualAction.StartTime > floorActionObj.ManualActionObject.StartTime)
                    {
                        // The key removed is the old action's target ID, which for a
                        // floor-targeted item is the floor's ObjectID.
                        RemoveExecutedManualAction(mActionItem.TargetID);
                        floorActionObj.ManualActionObject.Status = ManualActionStatus.EventOver;
                        ClientServerConnection.Instance.PersistObject(floorActionObj.ManualActionObject);
                        return true;
                    }
                    manualAction.Status = ManualActionStatus.EventOver;
                    ClientServerConnection.Instance.PersistObject(manualAction);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies one manual action from its stored ActionItems. Each item is appended to the
        /// action's Container, and the item then secures or unsecures its floor or each member
        /// floor of its group. Floors change only when the action's Status is Activate and
        /// CancelOldAction lets it win. An action with no items changes nothing.
        /// </summary>
        public static void PerformAction(ManualAction mAction)
        {
            var actionItems = GetActionItemsForManualAction(mAction.ObjectID);
            if (actionItems != null)
            {
                foreach (var actionItemObj in actionItems)
                {
                    if (actionItemObj.ToDataServiceObject() is ActionItem actionItem)
                    {
                        // Appending here supplies the Container[0] that the table lookups read
                        // later. The list is not cleared first.
                        mAction.Container.Add(actionItem);
                        if (actionItem.TargetType.FullName == typeof(OTISCCUREFloor).FullName)
                        {
                            OTISCCUREFloor floor = FloorObject.FindFloorObject(actionItem.TargetID);
                            if (floor != null)
                            {
                                if (actionItem.ActionType == typeof(OTISEsSecureCommand).FullName)
                                {
                                    // Because of short-circuit evaluation, CancelOldAction runs
                                    // only for Activate actions, and it may retire an older action
                                    // or end this one.
                                    if (mAction.Status == ManualActionStatus.Activate && CancelOldAction(mAction))
                                    {
                                        if (ExecutedManualActions.ContainsKey(floor.ObjectID))
                                            RemoveExecutedManualAction(floor.ObjectID);
                                        FloorActionStructure strFloorActionObj = new FloorActionStructure
                                        {
                                            FloorIndex = floor.LandingIndex,
                                            FloorOverrideStatus = FloorStatus.Secure,
                                            ManualActionObject = mAction,
                                            EventActionObject = null
                                        };
                                        AddExecutedManualAction(floor.ObjectID, strFloorActionObj);
                                        DoFloorAction(floor, FloorStatus.Secure);
                                    }
                                }
                                else if (actionItem.ActionType == typeof(OTISEsUnSecureCommand).FullName)
                                {
                                    if (mAction.Status == ManualActionStatus.Activate && CancelOldAction(mAction))
                                    {
                                        if (ExecutedManualActions.ContainsKey(floor.ObjectID))
                                            RemoveExecutedManualAction(floor.ObjectID);
                                        FloorActionStructure strFloorActionObj = new FloorActionStructure
                                        {
                                            FloorIndex = floor.LandingIndex,
                                            FloorOverrideStatus = FloorStatus.Unsecure,
                                            ManualActionObject = mAction,
                                            EventActionObject = null
                                        };
                                        AddExecutedManualAction(floor.ObjectID, strFloorActionObj);
                                        DoFloorAction(floor, FloorStatus.Unsecure);
                                    }
                                }
                            }
                        }
                        else if (actionItem.TargetType.FullName == typeof(Group).FullName)
                        {
                            Type actionObjType = actionItem.ActionObject.GetType();
                            if (actionObjType == typeof(OTISEsSecureCommand))
                            {
                                CoreDSO[] groupMemberObjs = GroupObject.FindGroupMembers(actionItem.TargetID);
                                if (groupMemberObjs != null && groupMemberObjs.Any())
                                {
                                    foreach (var groupMemberObj in groupMemberObjs)
                                    {
                                        GroupMember groupMember = groupMemberObj.ToDataServiceObject() as GroupMember;
                                        if (groupMember == null)
                                            continue;
                                        OTISCCUREFloor floor = FloorObject.FindFloorObject(groupMember.TargetObjectID);
                                        // For groups, the Activate check and CancelOldAction run
                                        // once per member floor. After CancelOldAction sets the
                                        // action to EventOver, the Status check skips every later
                                        // member.
                                        if (floor == null || mAction.Status != ManualActionStatus.Activate ||
                                            !CancelOldAction(mAction))
                                            continue;
                                        if (ExecutedManualActions.ContainsKey(floor.ObjectID))
                                            RemoveExecutedManualAction(floor.ObjectID);
                                        FloorActionStructure strFloorActionObj = new FloorActionStructure
                                        {
                                            FloorIndex = floor.LandingIndex,
                                            FloorOverrideStatus = FloorStatus.Secure,
                                            ManualActionObject = mAction,
                                            EventActionObject = null
                                        };
                                        AddExecutedManualAction(floor.ObjectID, strFloorActionObj);
                                        DoFloorAction(floor, FloorStatus.Secure);

                                    }
                                }
                            }
                            else if (actionObjType == typeof(OTISEsUnSecureCommand))
                            {
                                CoreDSO[] groupMemberObjs = GroupObject.FindGroupMembers(actionItem.TargetID);
                                if (groupMemberObjs != null && groupMemberObjs.Any())
                                {
                                    foreach (var groupMemberObj in groupMemberObjs)
                                    {
                                        GroupMember groupMember = groupMemberObj.ToDataServiceObject() as GroupMember;
                                        if (groupMember == null)
                                            continue;
                                        OTISCCUREFloor floor = FloorObject.FindFloorObject(groupMember.TargetObjectID);
                                        if (floor == null || mAction.Status != ManualActionStatus.Activate ||
                                            !CancelOldAction(mAction))
                                            continue;
                                        if (ExecutedManualActions.ContainsKey(floor.ObjectID))
                                            RemoveExecutedManualAction(floor.ObjectID);
                                        FloorActionStructure strFloorActionObj = new FloorActionStructure
                                        {
                                            FloorIndex = floor.LandingIndex,
                                            FloorOverrideStatus = FloorStatus.Unsecure,
                                            ManualActionObject = mAction,
                                            EventActionObject = null
                                        };
                                        AddExecutedManualAction(floor.ObjectID, strFloorActionObj);
                                        DoFloorAction(floor, FloorStatus.Unsecure);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public static void CancelAction(int floorObject)
        {
            // Ends the recorded floor-targeted manual action for the given floor ObjectID. Its
            // entry is removed, and the action is set to CancelorEnd and persisted. The floor
            // status itself is not reset here.
            if (ExecutedManualActions.Count > 0)
            {
                foreach (var floorActionObj in ExecutedManualActions.Values)
                {
                    if (floorActionObj.ManualActionObject == null)
                        continue;
                    var mActionItem = floorActionObj.ManualActionObject.Container[0] as ActionItem;
                    if (mActionItem == null || mActionItem.TargetType.FullName != typeof(OTISCCUREFloor).FullName ||
                        mActionItem.TargetID != floorObject)
                        continue;
                    RemoveExecutedManualAction(mActionItem.TargetID);
                    floorActionObj.ManualActionObject.Status = ManualActionStatus.CancelorEnd;

                    
                    ClientServerConnection.Instance.PersistObject(floorActionObj.ManualActionObject);
                }
            }
        }

        public static bool VictorActionExits(int floorObject, VictorActionSturcture actionNotificationEventArgs)
        {
            // Decides what happens to a floor's schedule-driven entry when a new notification
            // arrives. If CheckForSchOverlap reports an overlap, nothing changes and the method
            // returns true. Otherwise the entry's ActionEventArgs decides. A new TimeSpec removes
            // an existing TimeSpec entry only when both resolve and either they are the same
            // schedule or the new one is Active. Any other source combination removes the entry
            // outright. The result is then false. Entries without ActionEventArgs stay.
            if (!CheckForSchOverlap(floorObject, actionNotificationEventArgs))
            {
                if (ExecutedManualActions.Count > 0 && ExecutedManualActions.ContainsKey(floorObject))
                {
                    var eventActionObj = ExecutedManualActions[floorObject].ActionEventArgs;
                    if (eventActionObj != null)
                    {
                        if (actionNotificationEventArgs.SourceType == typeof(TimeSpec).FullName)
                        {
                            if (eventActionObj.SourceType == typeof(TimeSpec).FullName)
                            {
                                TimeSpec item = eventActionObj.SourceDSO.ToDataServiceObject() as TimeSpec;
                                TimeSpec newSchedule =
                                    actionNotificationEventArgs.SourceDSO.ToDataServiceObject() as TimeSpec;
                                if (item != null && newSchedule != null &&
                                    (item.ObjectID == newSchedule.ObjectID || newSchedule.Active))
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
                // false means the new notification is not blocked, whether or not an entry was
                // removed.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports an overlap only when the floor's entry came from a TimeSpec and the new
        /// notification is also a TimeSpec. Both must resolve, their ObjectIDs must differ, the
        /// existing schedule must be Active and the new one inactive. For example, an Active
        /// existing schedule and an inactive new one with another ID give true. The same ID, both
        /// schedules Active, or an inactive existing schedule give false. A missing entry, missing
        /// ActionEventArgs or non-TimeSpec source also gives false.
        /// </summary>
        public static bool CheckForSchOverlap(int floorObject, VictorActionSturcture actionNotificationEventArgs)
        {
            bool checkSchExists = false;
            if (ExecutedManualActions.Count > 0 && ExecutedManualActions.ContainsKey(floorObject))
            {
                VictorActionSturcture eventActionObj = ExecutedManualActions[floorObject].ActionEventArgs;
                if (eventActionObj != null)
                {
                    if (actionNotificationEventArgs.SourceType == typeof(TimeSpec).FullName)
                    {
                        if (eventActionObj.SourceType != typeof(TimeSpec).FullName)
                            return checkSchExists;
                        TimeSpec item = eventActionObj.SourceDSO.ToDataServiceObject() as TimeSpec;
                        TimeSpec newSchedule =
                            actionNotificationEventArgs.SourceDSO.ToDataServiceObject() as TimeSpec;
                        if (item != null && newSchedule != null)
                        {
                            // Two different schedules that are both Active do not count as an
                            // overlap, and VictorActionExits then removes the existing entry.
                            if (item.ObjectID != newSchedule.ObjectID && newSchedule.Active && item.Active)
                            {
                                return false;
                            }
                            else
                            {
                                if (item.ObjectID != newSchedule.ObjectID && !item.Active)
                                {
                                    return false;
                                }
                                if (item.ObjectID == newSchedule.ObjectID)
                                {
                                    return false;
                                }
                                // Reached only with different IDs, the existing schedule Active
                                // and the new one inactive.
                                checkSchExists = true;
                            }
                        }
                    }
                }
            }
            return checkSchExists;

        }
    }
}
