using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using TORLEVO.Enterprise.Common.EventManagement;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using Partition = BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Partition;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.PanelOperations;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    /// <summary>
    /// Has only static members and keeps no state of its own. Each call looks up the panel,
    /// partition, zone, output, schedule and action objects it needs at the moment it runs, so
    /// results always reflect the current store and the current set of live panel controllers.
    /// </summary>
    public class GalaxyActionObject
    {
        /// <summary>
        /// Subscribes ActionChange to change notifications for GalaxyAction objects, so saving a
        /// Galaxy action runs its items at once. UnInitialize removes the same handler, so the two
        /// must be called as a pair.
        /// </summary>
        public static void Initialize()
        {
            // The class-name filter is GalaxyAction's full name, which matches the type test
            // ActionChange makes on sender; NotificationReturn.Immediate is the delivery mode
            // requested for this callback.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof (ActionNotificationEventArgs),
                new[] {typeof (GalaxyAction).FullName}, ActionChange,
                NotificationReturn.Immediate);
        }

        /// <summary>
        /// Removes the ActionChange handler that Initialize registered. The same method group is
        /// passed, so the connection can match it to the earlier registration.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                ClientServerConnection.Instance.UnregisterClientCallback(typeof (ActionNotificationEventArgs),
                    ActionChange);
            }
            catch (Exception)
            {
                //no op - client may not have connected.
            }
        }

        /// <summary>
        /// Callback for a changed GalaxyAction: the action arrives as sender, and e is not read.
        /// Each child item of the action is dispatched by its DeviceType, in the order the store
        /// returns them. Everything runs synchronously on the callback thread. An exception is
        /// written to the error and trace logs and ends the loop early, so items after a failing
        /// one are not run, but the exception never reaches the notifier.
        /// </summary>
        public static void ActionChange(object sender, EventArgs e)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("GalaxyActionObject.ActionChange Occured");
                // A sender of any other type becomes null and the call returns without tracing
                // anything further.
                var action = sender as GalaxyAction;
                if (action == null) return;
                // Loads the action items whose parent is this action's ObjectID. Each item names
                // one target device GUID, a device-type string and a numeric action id.
                var dataServiceObjects = GalaxyActionItemsObject.FindAllActionsInDb4ParentId(action.ObjectID);
                foreach (var ds in dataServiceObjects)
                {
                    // Each item is disposed when its iteration ends. An element that is not
                    // GalaxyActionItems becomes null, which using accepts without disposing, and
                    // the next check then skips it.
                    using (var actionDetails = ds as GalaxyActionItems)
                    {
                        if (actionDetails == null) continue;
                        // Values are copied into locals so the trace line and the dispatch below
                        // use the same values.
                        var deviceType = actionDetails.DeviceType;
                        var deviceGuid = actionDetails.DeviceGUID;
                        var actionId = actionDetails.ActionID;
                        // An item without a device type cannot be routed and is skipped before it
                        // is traced.
                        if (deviceType == null) continue;
                        GalaxyServerHelper.WriteActionsTraceLog(
                            string.Format(CultureInfo.InvariantCulture,
                                "GalaxyActionObject.ActionChange(). devicetype: {0} deviceGuid: {1} actionId: {2}",
                                deviceType, deviceGuid.ToString(), actionId.ToString()));
                        // The four device-type tests are separate ifs, not an else chain; an item
                        // whose type matches none of the constants is traced and then ignored. The
                        // numeric ActionID is cast straight to the enum of the matching device
                        // kind, so the same number means a different command for each device type.
                        if (deviceType == ConstantDefinition.GalaxyPanelActionTargetType)
                        {
                            DoPanelAction(deviceGuid, (GalaxyPanelActions) actionId);
                        }

                        if (deviceType == ConstantDefinition.GalaxyPartitionActionTargetType)
                        {
                            DoPartitionAction(deviceGuid, (GalaxyPartitionActions) actionId);
                        }

                        if (deviceType == ConstantDefinition.GalaxyZoneActionTargetType)
                        {
                            DoZoneAction(deviceGuid, (GalaxyZoneActions) actionId);
                        }

                        if (deviceType == ConstantDefinition.GalaxyOutputActionTargetType)
                        {
                            DoOutputAction(deviceGuid, (GalaxyOutputActions) actionId);
                        }
                    }
                }
            }

            catch (Exception exception)
            {
                // Only the exception message is kept, not the stack trace, and it is written to
                // both the error log and the trace log.
                var str = string.Format(CultureInfo.InvariantCulture,
                    "Exception: GalaxyActionObject.ActionChange().  Exception Details: {0}",
                    exception.Message);
                GalaxyServerHelper.WriteErrorLog(str);
                GalaxyServerHelper.WriteTraceLog(str);
            }
        }

        /// <summary>
        /// Runs one panel-level action. The panel is looked up by GUID and must be enabled, have an
        /// online command channel and not be synchronizing; otherwise the call only traces and
        /// returns. ForceSynchronizeAction is the only action handled: it queues a full
        /// synchronization for the panel instead of running one inline. Any other action value
        /// passes the checks and does nothing more than trace.
        /// </summary>
        public static void DoPanelAction(Guid panelGuid, GalaxyPanelActions action)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("DoPanelAction");
                var panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByGuid(
                    panelGuid);
                // An unknown GUID gives no panel; the call ends without a trace line for the
                // lookup.
                if (panel == null) return;
                // This gate keeps a synchronization from being queued for a disabled or offline
                // panel, or on top of one already in progress.
                if (!panel.Enabled || panel.CommandChannelStatus != ChannelStatusEnum.Online
                    || panel.SynchronizationStatus ==
                    PanelSynchronizeStatus.Synchronizing)
                {
                    GalaxyServerHelper.WriteActionsTraceLog(" Return due to Panel is Offline|Synchronizing|not Enabled");
                    return;
                }

                if (action == GalaxyPanelActions.ForceSynchronizeAction)
                {
                    // The operation processor receives its options in this parameter bag;
                    // SynchronizationType is set to the All value.
                    var paramCollection = new Dictionary<string, object>
                    {
                        {"SynchronizationType", SynchronizationTypeEnum.All}
                    };
                    // The panel is identified by its ObjectID in a one-element list, together with
                    // the Synchronization operation code and the parameter bag.
                    ServerComponentKnownObjects.Instance.Processor.EnqueueOperation(new List<int> {panel.ObjectID},
                        OperationEnums.Synchronization, paramCollection);
                }

                GalaxyServerHelper.WriteActionsTraceLog("DoPanelAction Ends");
            }

            catch (Exception exception)
            {
                // Errors are logged by message only, to both logs, and are not passed back to the
                // caller or to the task that may have started this call.
                var str = string.Format(CultureInfo.InvariantCulture,
                    "Exception: GalaxyActionObject.DoPanelAction().  Exception Details: {0}",
                    exception.Message);
                GalaxyServerHelper.WriteErrorLog(str);
                GalaxyServerHelper.WriteTraceLog(str);
            }
        }

        /// <summary>
        /// Arms or disarms one partition. The partition is found by GUID, its owning panel by the
        /// partition's DeviceID, and the panel's live controller by the panel's ObjectKey in
        /// GalaxyServerComponent.PanelControllersCollection. Set becomes ArmMode.Arm and Unset
        /// becomes ArmMode.DisArm, both sent with the partition's GroupNumber. Any other action
        /// value falls through the switch and sends nothing. Errors are logged and go no further.
        /// </summary>
        public static void DoPartitionAction(Guid partitionGuid, GalaxyPartitionActions action)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("DoPartitionAction");
                var partition = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area
                    .FindPartitionByGuid(partitionGuid);
                // An unknown partition GUID ends the call without a trace line.
                if (partition == null) return;

                var panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel
                    .FindPanelByObjectId(partition.DeviceID);
                GalaxyPanelController panelController;
                // Only a panel with an entry in the shared controller collection can receive
                // commands, so this lookup also serves as the online check here; DoPanelAction
                // reads the panel's status fields instead.
                if (
                    !GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey,
                        out panelController))
                {
                    GalaxyServerHelper.WriteActionsTraceLog(" Return due to Panel is Offline|not Enabled");
                    return;
                }

                switch (action)
                {
                    case GalaxyPartitionActions.Set:
                        // Only the controller and the partition's GroupNumber are passed to the
                        // command; the partition object itself is not handed on.
                        var controlOperations = new ControlOperations();
                        controlOperations.PartitionArmDisarmAction(panelController, partition.GroupNumber, ArmMode.Arm);
                        break;
                    case GalaxyPartitionActions.Unset:
                        var controlOperations1 = new ControlOperations();
                        controlOperations1.PartitionArmDisarmAction(panelController, partition.GroupNumber,
                            ArmMode.DisArm);
                        break;
                }

                GalaxyServerHelper.WriteActionsTraceLog("DoPartitionAction Ends");
            }
            catch (Exception exception)
            {
                // The message is written to both the error log and the trace log; the exception
                // does not reach the caller.
                var str = string.Format(CultureInfo.InvariantCulture,
                    "Exception: GalaxyActionObject.DoPartitionAction().  Exception Details: {0}",
                    exception.Message);
                GalaxyServerHelper.WriteErrorLog(str);
                GalaxyServerHelper.WriteTraceLog(str);
            }
        }

        /// <summary>
        /// Bypasses or resets one zone. The lookup chain is the same as in DoPartitionAction: zone
        /// by GUID, panel by the zone's DeviceID, controller by the panel's ObjectKey. The zone is
        /// addressed on the panel by its ZoneIndex. Action values other than Bypass and Reset fall
        /// through without effect, and errors are logged instead of thrown.
        /// </summary>
        public static void DoZoneAction(Guid zoneGuid, GalaxyZoneActions action)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("DoZoneAction");
                var zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone
                    .FindZoneByGuid(zoneGuid);
                // An unknown zone GUID ends the call silently.
                if (zone == null) return;
                var panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel
                    .FindPanelByObjectId(zone.DeviceID);
                GalaxyPanelController panelController;
                // A panel without a controller entry stops here with a trace line, and no command
                // is sent.
                if (
                    !GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey,
                        out panelController))
                {
                    GalaxyServerHelper.WriteActionsTraceLog(" Return due to Panel is Offline|not Enabled");
                    return;
                }

                switch (action)
                {
                    case GalaxyZoneActions.Bypass:
                        var controlOperations = new ControlOperations();
                        // The zone's ZoneIndex is its address on the panel.
                        controlOperations.BypassZone(panelController, zone.ZoneIndex);
                        break;
                    case GalaxyZoneActions.Reset:
                        var controlOperations1 = new ControlOperations();
                        controlOperations1.ResetZone(panelController, zone.ZoneIndex);
                        break;
                }

                GalaxyServerHelper.WriteActionsTraceLog("DoZoneAction Ends");
            }
            catch (Exception exception)
            {
                var str = string.Format(CultureInfo.InvariantCulture,
                    "Exception: GalaxyActionObject.DoZoneAction().  Exception Details: {0}",
                    exception.Message);
                GalaxyServerHelper.WriteErrorLog(str);
                GalaxyServerHelper.WriteTraceLog(str);
            }
        }

        /// <summary>
        /// Switches one output on or off. Activate passes true and Deactivate passes false to
        /// OutputActiveInactiveAction, together with the output's OutputIndex. The lookup chain and
        /// the handling of an offline panel are the same as in DoPartitionAction.
        /// </summary>
        public static void DoOutputAction(Guid outputGuid, GalaxyOutputActions action)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("DoOutputAction");
                var output = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Output
                    .FindOutputByGuid(outputGuid);
                if (output == null) return;
                var panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel
                    .FindPanelByObjectId(output.DeviceID);
                GalaxyPanelController panelController;
                // A missing controller entry means the panel cannot be commanded, so the call
                // returns after tracing.
                if (
                    !GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey,
                        out panelController))
                {
                    GalaxyServerHelper.WriteActionsTraceLog(" Return due to Panel is Offline|not Enabled");
                    return;
                }

                switch (action)
                {
                    case GalaxyOutputActions.Activate:
                        var controlOperations = new ControlOperations();
                        // The boolean selects the state: true for Activate here, false for
                        // Deactivate below.
                        controlOperations.OutputActiveInactiveAction(panelController, output.OutputIndex, true);
                        break;
                    case GalaxyOutputActions.Deactivate:
                        var controlOperations1 = new ControlOperations();
                        controlOperations1.OutputActiveInactiveAction(panelController, output.OutputIndex, false);
                        break;
                }

                GalaxyServerHelper.WriteActionsTraceLog("DoOutputAction Ends");
            }
            catch (Exception exception)
            {
                var str = string.Format(CultureInfo.InvariantCulture,
                    "Exception: GalaxyActionObject.DoOutputAction().  Exception Details: {0}",
                    exception.Message);
                GalaxyServerHelper.WriteErrorLog(str);
                GalaxyServerHelper.WriteTraceLog(str);
            }
        }

        /// <summary>
        /// Re-applies scheduled panel actions for one panel. For every cached schedule it reads the
        /// journal actions recorded for the schedule's current state, Active or Inactive, and
        /// resolves each one to a GalaxyAction. Panel items whose DeviceGUID equals panelGuid are
        /// started with DoPanelAction on thread-pool tasks, and this method returns without waiting
        /// for them. Journal actions that are not Galaxy actions are passed to
        /// DoFlow4ScheduleEventCheck4Server.
        /// </summary>
        public static void DoAction4ScheduleOnPanel(Guid panelGuid, int panelObjectId)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("DoAction4ScheduleOnPanel");
                // Schedules come from the cache. A null result skips the whole scan, and null
                // entries are skipped one by one.
                var dataServiceObjs = TimeSpecObject.FindScheduleObjectsInCache();
                if (dataServiceObjs != null)
                    foreach (var obj in dataServiceObjs)
                    {
                        if (obj == null) continue;
                        {
                            var ds = obj.ToDataServiceObject() as TimeSpec;
                            // The state string chooses which journal actions apply: those stored
                            // with EnumValue "Active" for a running schedule, "Inactive"
                            // otherwise. Unlike the collection variants, this method excludes no
                            // schedule ObjectIDs and checks no time interval.
                            var journalActions = ds != null
                                ? FindAllJournalActionsByTimeSpecGuid(ds.GUID, ds.Active ? "Active" : "Inactive")
                                : null;
                            if (journalActions != null)
                                foreach (var o in journalActions)
                                {
                                    // Each journal action is disposed at the end of its iteration,
                                    // including when continue leaves early.
                                    using (var journalAction = o as JournalActions)
                                    {
                                        if (journalAction == null) continue;
                                        {
                                            // A journal action's ActionGUID may name a
                                            // GalaxyAction or another action type; a non-null
                                            // result here means it is a Galaxy action whose items
                                            // can be run directly.
                                            var actionObject = FindEntraActionObject(journalAction.ActionGUID);
                                            if (actionObject != null)
                                            {
                                                var actionItemsObjs =
                                                    GalaxyActionItemsObject.FindAllActionsInDb4ParentId(
                                                        actionObject.ObjectID);
                                                if (actionItemsObjs != null && actionItemsObjs.Any())
                                                    foreach (var actionItem in actionItemsObjs)
                                                    {
                                                        var actiondetails = actionItem as GalaxyActionItems;
                                                        // Both the device type and the exact panel GUID must
                                                        // match, so items in the same action that target
                                                        // other panels or other device kinds are ignored.
                                                        if (actiondetails != null && actiondetails.DeviceType != null &&
                                                            actiondetails.DeviceType ==
                                                            ConstantDefinition.GalaxyPanelActionTargetType &&
                                                            panelGuid == actiondetails.DeviceGUID
                                                        )
                                                        {
                                                            // Started as a fire-and-forget task so that one
                                                            // panel's work does not hold up the scan.
                                                            // actiondetails is declared inside the loop, so each
                                                            // task captures its own item; DoPanelAction catches
                                                            // and logs its own errors.
                                                            Task.Run(() =>
                                                            {
                                                                DoPanelAction(actiondetails.DeviceGUID,
                                                                    (GalaxyPanelActions) actiondetails.ActionID);
                                                            });
                                                        }
                                                    }
                                            }
                                            else
                                            {
                                                // Not a Galaxy action: the server flow checks
                                                // whether it is a change-event-state action and, if
                                                // so, runs the panel items of the Galaxy actions
                                                // tied to that event.
                                                DoFlow4ScheduleEventCheck4Server(journalAction.ActionGUID);
                                            }
                                        }
                                    }
                                }
                        }
                    }
            }
            catch (Exception exception)
            {
                var str = string.Format(CultureInfo.InvariantCulture,
                    "Exception: GalaxyActionObject.DoAction4ScheduleOnServer().  Exception Details: {0}",
                    exception.Message);
                GalaxyServerHelper.WriteErrorLog(str);
                GalaxyServerHelper.WriteTraceLog(str);
            }
        }

        /// <summary>
        /// Re-evaluates schedules for a set of partitions and sends at most one arm or disarm
        /// command to each partition. A running schedule contributes its Active journal actions; a
        /// stopped schedule contributes its Inactive ones only once the current time is past the
        /// end of one of its time intervals. Matching partition items, found directly or through an
        /// event, are grouped by partition GUID and schedule ObjectID, and DoAreaScheduleAction
        /// then decides for each partition. This method has no try/catch, so exceptions thrown
        /// outside the helpers that catch their own reach the caller.
        /// </summary>
        public static void DoAction4ScheduleOnPartitions(CoreDSO[] partitions)
        {
            GalaxyServerHelper.WriteActionsTraceLog("DoAction4ScheduleOnPartitions");
            var dataServiceObjs = TimeSpecObject.FindScheduleObjectsInCache();
            // Map from partition GUID to schedule ObjectID to the items that schedule wants for
            // that partition. FillScheduleActionMappingCollection fills it, and it is read once at
            // the end.
            var collectionbyScheduleAction =
                new Dictionary<Guid, Dictionary<int, List<GalaxyActionItems>>>();
            if (dataServiceObjs != null)
                foreach (var timeSpec in dataServiceObjs)
                {
                    if (timeSpec == null) continue;

                    {
                        var ds = timeSpec.ToDataServiceObject() as TimeSpec;
                        // Schedules whose ObjectID is 1, 10 or 11 never take part in this scan,
                        // whatever their state.
                        if (ds == null || ds.ObjectID == 1 || ds.ObjectID == 10 ||
                            ds.ObjectID == 11) continue;

                        // Intervals are loaded for every schedule but only read when the schedule
                        // is not active.
                        var timeIntervalObjs = FindTimeIntervalObject(ds.ObjectID);

                        // A running schedule needs no interval check: its Active journal actions
                        // apply at once, and the block below is skipped.
                        var journalActions = ds.Active
                            ? FindAllJournalActionsByTimeSpecGuid(ds.GUID, "Active")
                            : null;
                        // For a stopped schedule, the Inactive actions apply only if at least one
                        // interval has already ended. A schedule with no intervals, or whose
                        // intervals all end in the future, is skipped entirely.
                        if (!ds.Active)
                        {
                            var timeIntervalMatch = false;
                            if (timeIntervalObjs != null && timeIntervalObjs.Any())
                                foreach (var t in timeIntervalObjs)
                                {
                                    var tInt = t as TimeInterval;
                                    // An interval's start is the schedule's start date combined
                                    // with the interval's time of day and moved to the interval's
                                    // first ticked weekday; its end adds the interval's duration.
                                    var startTime = GetStartTime(ds, tInt);
                                    var endTime = GetEndTime(tInt, startTime);

                                    // Example: an interval that works out to Monday 08:00 with a
                                    // 2-hour duration ends at Monday 10:00. At Monday 10:30 the
                                    // test is true, and the loop stops at this first ended
                                    // interval.
                                    timeIntervalMatch = (DateTime.Now > endTime);
                                    if (timeIntervalMatch)
                                        break;
                                }

                            if (!timeIntervalMatch)
                                continue;
                            // Reached only for a stopped schedule that is past an interval end;
                            // the Inactive journal actions replace the null set chosen above.
                            journalActions = FindAllJournalActionsByTimeSpecGuid(ds.GUID, "Inactive");
                        }

                        if (journalActions != null)
                            foreach (var o in journalActions)
                            {
                                using (var journalAction = o as JournalActions)
                                {
                                    if (journalAction == null) continue;

                                    {
                                        // A Galaxy action has its items filtered here. Anything
                                        // else goes down the event path below, which resolves the
                                        // journal action through an event.
                                        var actionObject = FindEntraActionObject(journalAction.ActionGUID);
                                        if (actionObject != null)
                                        {
                                            var actionItemsObjs =
                                                GalaxyActionItemsObject.FindAllActionsInDb4ParentId(
                                                    actionObject.ObjectID);
                                            var actiondetailsCollection = new List<GalaxyActionItems>();
                                            // A null item set moves on to the next journal action;
                                            // leaving through continue still disposes
                                            // journalAction through the using.
                                            if (actionItemsObjs == null) continue;
                                            foreach (var actionItem in actionItemsObjs)
                                            {
                                                var actiondetails = actionItem as GalaxyActionItems;
                                                // An item is kept only if it is a partition-type
                                                // item whose DeviceGUID belongs to one of the given
                                                // partitions. Each CoreDSO is converted to a
                                                // Partition and disposed right after the comparison,
                                                // and Any stops at the first match.
                                                if (
                                                    !(actiondetails != null && actiondetails.DeviceType != null &&
                                                      actiondetails.DeviceType ==
                                                      ConstantDefinition.GalaxyPartitionActionTargetType &&
                                                      partitions.Where(
                                                          i =>
                                                          {
                                                              using (var partitionObj = i.ToDataServiceObject() as Partition)
                                                              {
                                                                  return partitionObj != null && partitionObj.GUID ==
                                                                         actiondetails.DeviceGUID;
                                                              }
                                                          })
                                                          .Any()))
                                                    continue;

                                                actiondetailsCollection.Add(actiondetails);
                                                // Records the item under its partition GUID and this
                                                // schedule's ObjectID, so the later decision can
                                                // tell which schedule asked for it.
                                                FillScheduleActionMappingCollection(collectionbyScheduleAction,
                                                    actiondetails,
                                                    ds);
                                            }
                                        }
                                        else
                                        {
                                            // The event path applies the same partition filter and
                                            // adds to the same map under this schedule.
                                            DoFlow4ScheduleEventCheck4Area(journalAction.ActionGUID, partitions,
                                                collectionbyScheduleAction, ds);
                                        }
                                    }
                                }
                            }
                    }
                }
            
            // Nothing is sent when no item matched; otherwise every partition in the map gets one
            // decision.
            if (collectionbyScheduleAction.Any())
                DoAreaScheduleAction(collectionbyScheduleAction);
        }

        /// <summary>
        /// Same scan as DoAction4ScheduleOnPartitions, but it keeps zone-type items whose
        /// DeviceGUID is among the given zones and hands the map to DoZoneScheduleAction, which
        /// picks Bypass or Reset for each zone. The same schedule exclusions, Active/Inactive rule
        /// and interval-end test apply, and exceptions are not caught here.
        /// </summary>
        public static void DoAction4ScheduleOnZones(CoreDSO[] zonesCoreDsos)
        {
            GalaxyServerHelper.WriteActionsTraceLog("DoAction4ScheduleOnZones");
            var dataServiceObjs = TimeSpecObject.FindScheduleObjectsInCache();
            var collectionbyScheduleAction =
                new Dictionary<Guid, Dictionary<int, List<GalaxyActionItems>>>();
            if (dataServiceObjs != null)
                foreach (var timeSpec in dataServiceObjs)
                {
                    if (timeSpec == null) continue;

                    {
                        var ds = timeSpec.ToDataServiceObject() as TimeSpec;
                        // These schedule ObjectIDs are left out of the zone scan exactly as they
                        // are in the partition and output scans.
                        if (ds == null || ds.ObjectID == 1 || ds.ObjectID == 10 ||
                            ds.ObjectID == 11) continue;

                        var timeIntervalObjs = FindTimeIntervalObject(ds.ObjectID);

                        var journalActions = ds.Active
                            ? FindAllJournalActionsByTimeSpecGuid(ds.GUID, "Active")
                            : null;
                        if (!ds.Active)
                        {
                            var timeIntervalMatch = false;
                            // A stopped schedule needs at least one interval whose end has passed
                            // before its Inactive actions count.
                            if (timeIntervalObjs != null && timeIntervalObjs.Any())
                                foreach (var t in timeIntervalObjs)
                                {
                                    var tInt = t as TimeInterval;
                                    var startTime = GetStartTime(ds, tInt);
                                    var endTime = GetEndTime(tInt, startTime);

                                    // The comparison uses local time through DateTime.Now,
                                    // matching the local DateTime values built by GetStartTime.
                                    timeIntervalMatch = (DateTime.Now > endTime);
                                    if (timeIntervalMatch)
                                        break;
                                }

                            if (!timeIntervalMatch)
                                continue;
                            journalActions = FindAllJournalActionsByTimeSpecGuid(ds.GUID, "Inactive");
                        }

                        if (journalActions != null)
                            foreach (var o in journalActions)
                            {
                                using (var journalAction = o as JournalActions)
                                {
                                    if (journalAction == null) continue;

                                    {
                                        var actionObject = FindEntraActionObject(journalAction.ActionGUID);
                                        if (actionObject != null)
                                        {
                                            var actionItemsObjs =
                                                GalaxyActionItemsObject.FindAllActionsInDb4ParentId(
                                                    actionObject.ObjectID);
                                            var actiondetailsCollection = new List<GalaxyActionItems>();
                                            if (actionItemsObjs == null) continue;
                                            foreach (var actionItem in actionItemsObjs)
                                            {
                                                var actiondetails = actionItem as GalaxyActionItems;
                                                // Keeps zone-type items whose DeviceGUID matches one
                                                // of the supplied zones; each CoreDSO is converted
                                                // to a Zone and disposed after the comparison.
                                                if (
                                                    !(actiondetails != null && actiondetails.DeviceType != null &&
                                                      actiondetails.DeviceType ==
                                                      ConstantDefinition.GalaxyZoneActionTargetType &&
                                                      zonesCoreDsos.Where(
                                                          i =>
                                                          {
                                                              using (var zone = i.ToDataServiceObject() as Zone)
                                                              {
                                                                  return zone != null && zone.GUID ==
                                                                         actiondetails.DeviceGUID;
                                                              }
                                                          })
                                                          .Any()))
                                                    continue;

                                                actiondetailsCollection.Add(actiondetails);
                                                FillScheduleActionMappingCollection(collectionbyScheduleAction,
                                                    actiondetails,
                                                    ds);
                                            }
                                        }
                                        else
                                        {
                                            // Actions that are not Galaxy actions are traced
                                            // through their event, and matching zone items are
                                            // added to the same map under this schedule.
                                            DoFlow4ScheduleEventCheck4Zone(journalAction.ActionGUID,
                                                zonesCoreDsos, collectionbyScheduleAction, ds);
                                        }
                                    }
                                }
                            }
                    }
                }

            // One Bypass or Reset decision per zone, and only when at least one zone item was
            // collected.
            if (collectionbyScheduleAction.Any())
                DoZoneScheduleAction(collectionbyScheduleAction);
        }

        /// <summary>
        /// Same scan as DoAction4ScheduleOnPartitions, applied to outputs. It keeps output-type
        /// items whose DeviceGUID is among outputsDsos and lets DoOutputScheduleAction choose
        /// Activate or Deactivate for each output. Exceptions are not caught here.
        /// </summary>
        public static void DoAction4ScheduleOnOutputs(CoreDSO[] outputsDsos)
        {
            GalaxyServerHelper.WriteActionsTraceLog("DoAction4ScheduleOnOutputs");
            var dataServiceObjs = TimeSpecObject.FindScheduleObjectsInCache();
            var collectionbyScheduleAction =
                new Dictionary<Guid, Dictionary<int, List<GalaxyActionItems>>>();
            if (dataServiceObjs != null)
                foreach (var timeSpec in dataServiceObjs)
                {
                    if (timeSpec == null) continue;

                    {
                        var ds = timeSpec.ToDataServiceObject() as TimeSpec;
                        // The same three schedule ObjectIDs are skipped here as in the other
                        // collection scans.
                        if (ds == null || ds.ObjectID == 1 || ds.ObjectID == 10 ||
                            ds.ObjectID == 11) continue;

                        var timeIntervalObjs = FindTimeIntervalObject(ds.ObjectID);

                        var journalActions = ds.Active
                            ? FindAllJournalActionsByTimeSpecGuid(ds.GUID, "Active")
                            : null;
                        if (!ds.Active)
                        {
                            var timeIntervalMatch = false;
                            // For a stopped schedule, the Inactive set is used only after one of
                            // its intervals has ended.
                            if (timeIntervalObjs != null && timeIntervalObjs.Any())
                                foreach (var t in timeIntervalObjs)
                                {
                                    var tInt = t as TimeInterval;
                                    var startTime = GetStartTime(ds, tInt);
                                    var endTime = GetEndTime(tInt, startTime);

                                    timeIntervalMatch = (DateTime.Now > endTime);
                                    if (timeIntervalMatch)
                                        break;
                                }

                            if (!timeIntervalMatch)
                                continue;
                            journalActions = FindAllJournalActionsByTimeSpecGuid(ds.GUID, "Inactive");
                        }

                        if (journalActions != null)
                            foreach (var o in journalActions)
                            {
                                using (var journalAction = o as JournalActions)
                                {
                                    if (journalAction == null) continue;

                                    {
                                        var actionObject = FindEntraActionObject(journalAction.ActionGUID);
                                        if (actionObject != null)
                                        {
                                            var actionItemsObjs =
                                                GalaxyActionItemsObject.FindAllActionsInDb4ParentId(
                                                    actionObject.ObjectID);
                                            var actiondetailsCollection = new List<GalaxyActionItems>();
                                            if (actionItemsObjs == null) continue;
                                            foreach (var actionItem in actionItemsObjs)
                                            {
                                                var actiondetails = actionItem as GalaxyActionItems;
                                                // Keeps output-type items whose DeviceGUID matches
                                                // one of the supplied outputs; each CoreDSO is
                                                // converted to an Output and disposed after the
                                                // comparison.
                                                if (
                                                    !(actiondetails != null && actiondetails.DeviceType != null &&
                                                      actiondetails.DeviceType ==
                                                      ConstantDefinition.GalaxyOutputActionTargetType &&
                                                      outputsDsos.Where(
                                                          i =>
                                                          {
                                                              using (var outputs = i.ToDataServiceObject() as Output)
                                                              {
                                                                  return outputs != null && outputs.GUID ==
                                                                         actiondetails.DeviceGUID;
                                                              }
                                                          })
                                                          .Any()))
                                                    continue;

                                                actiondetailsCollection.Add(actiondetails);
                                                FillScheduleActionMappingCollection(collectionbyScheduleAction,
                                                    actiondetails,
                                                    ds);
                                            }
                                        }
                                        else
                                        {
                                            // The event path for outputs adds matching items to
                                            // the same map under this schedule.
                                            DoFlow4ScheduleEventCheck4Output(journalAction.ActionGUID,
                                                outputsDsos, collectionbyScheduleAction, ds);
                                        }
                                    }
                                }
                            }
                    }
                }

            // The map is handed on only when it holds at least one output.
            if (collectionbyScheduleAction.Any())
                DoOutputScheduleAction(collectionbyScheduleAction);
        }

        /// <summary>
        /// Single-partition counterpart of DoAction4ScheduleOnPanel. The journal actions for each
        /// cached schedule's current state are resolved, and partition items whose DeviceGUID
        /// equals partitionGuid are each started with DoPartitionAction on a background task.
        /// Several matching items are not merged into one decision, so each runs as its own arm or
        /// disarm with no fixed order between them. Non-Galaxy journal actions go to
        /// DoFlow4ScheduleEventCheck4Server, which acts only on panel items.
        /// </summary>
        public static void DoAction4ScheduleOnPartition(Guid partitionGuid, int partitionObjectId)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("DoAction4ScheduleOnPartition");
                var dataServiceObjs = TimeSpecObject.FindScheduleObjectsInCache();
                if (dataServiceObjs != null)
                    foreach (var obj in dataServiceObjs)
                    {
                        if (obj == null) continue;
                        {
                            var ds = obj.ToDataServiceObject() as TimeSpec;
                            // The journal set follows the schedule's current Active flag; no
                            // interval check or schedule exclusion applies here.
                            var journalActions = ds != null
                                ? FindAllJournalActionsByTimeSpecGuid(ds.GUID, ds.Active ? "Active" : "Inactive")
                                : null;
                            if (journalActions != null)
                                foreach (var o in journalActions)
                                {
                                    using (var journalAction = o as JournalActions)
                                    {
                                        if (journalAction == null) continue;
                                        {
                                            var actionObject = FindEntraActionObject(journalAction.ActionGUID);
                                            if (actionObject != null)
                                            {
                                                var actionItemsObjs =
                                                    GalaxyActionItemsObject.FindAllActionsInDb4ParentId(
                                                        actionObject.ObjectID);
                                                if (actionItemsObjs != null && actionItemsObjs.Any())
                                                    foreach (var actionItem in actionItemsObjs)
                                                    {
                                                        var actiondetails = actionItem as GalaxyActionItems;
                                                        // Requires a partition-type item aimed at exactly
                                                        // this partition.
                                                        if (actiondetails != null && actiondetails.DeviceType != null &&
                                                            actiondetails.DeviceType ==
                                                            ConstantDefinition.GalaxyPartitionActionTargetType &&
                                                            partitionGuid == actiondetails.DeviceGUID
                                                        )
                                                        {
                                                            // The tasks are not awaited, and each captures its
                                                            // own loop item.
                                                            Task.Run(() =>
                                                            {
                                                                DoPartitionAction(actiondetails.DeviceGUID,
                                                                    (GalaxyPartitionActions) actiondetails.ActionID);
                                                            });
                                                        }
                                                    }
                                            }
                                            else
                                            {
                                                DoFlow4ScheduleEventCheck4Server(journalAction.ActionGUID);
                                            }
                                        }
                                    }
                                }
                        }
                    }
            }
            catch (Exception exception)
            {
                var str = string.Format(CultureInfo.InvariantCulture,
                    "Exception: GalaxyActionObject.DoAction4ScheduleOnServer().  Exception Details: {0}",
                    exception.Message);
                GalaxyServerHelper.WriteErrorLog(str);
                GalaxyServerHelper.WriteTraceLog(str);
            }
        }

        /// <summary>
        /// Single-zone counterpart of DoAction4ScheduleOnPartition. Zone items whose DeviceGUID
        /// equals zoneGuid are each started with DoZoneAction on a background task. Journal actions
        /// that are not Galaxy actions take the server event path, which runs panel items only.
        /// </summary>
        public static void DoAction4ScheduleOnZone(Guid zoneGuid, int zoneObjectId)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("DoAction4ScheduleOnZone");
                var dataServiceObjs = TimeSpecObject.FindScheduleObjectsInCache();
                if (dataServiceObjs != null)
                    foreach (var obj in dataServiceObjs)
                    {
                        if (obj == null) continue;
                        {
                            var ds = obj.ToDataServiceObject() as TimeSpec;
                            var journalActions = ds != null
                                ? FindAllJournalActionsByTimeSpecGuid(ds.GUID, ds.Active ? "Active" : "Inactive")
                                : null;
                            if (journalActions != null)
                                foreach (var o in journalActions)
                                {
                                    using (var journalAction = o as JournalActions)
                                    {
                                        if (journalAction == null) continue;
                                        {
                                            var actionObject = FindEntraActionObject(journalAction.ActionGUID);
                                            if (actionObject != null)
                                            {
                                                var actionItemsObjs =
                                                    GalaxyActionItemsObject.FindAllActionsInDb4ParentId(
                                                        actionObject.ObjectID);
                                                if (actionItemsObjs != null && actionItemsObjs.Any())
                                                    foreach (var actionItem in actionItemsObjs)
                                                    {
                                                        var actiondetails = actionItem as GalaxyActionItems;
                                                        // Only a zone-type item whose DeviceGUID is this
                                                        // zone passes.
                                                        if (actiondetails != null && actiondetails.DeviceType != null &&
                                                            actiondetails.DeviceType ==
                                                            ConstantDefinition.GalaxyZoneActionTargetType &&
                                                            zoneGuid == actiondetails.DeviceGUID
                                                        )
                                                        {
                                                            // Each matching item runs DoZoneAction on its own
                                                            // task; several items for one zone may finish in any
                                                            // order.
                                                            Task.Run(() =>
                                                            {
                                                                DoZoneAction(actiondetails.DeviceGUID,
                                                                    (GalaxyZoneActions) actiondetails.ActionID);
                                                            });
                                                        }
                                                    }
                                            }
                                            else
                                            {
                                                DoFlow4ScheduleEventCheck4Server(journalAction.ActionGUID);
                                            }
                                        }
                                    }
                                }
                        }
                    }
            }
            catch (Exception exception)
            {
                var str = string.Format(CultureInfo.InvariantCulture,
                    "Exception: GalaxyActionObject.DoAction4ScheduleOnServer().  Exception Details: {0}",
                    exception.Message);
                GalaxyServerHelper.WriteErrorLog(str);
                GalaxyServerHelper.WriteTraceLog(str);
            }
        }

        /// <summary>
        /// Single-output counterpart of DoAction4ScheduleOnPartition. Output items whose DeviceGUID
        /// equals outputGuid are each started with DoOutputAction on a background task, and
        /// non-Galaxy journal actions take the server event path.
        /// </summary>
        public static void DoAction4ScheduleOnOutput(Guid outputGuid, int outputObjectId)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("DoAction4ScheduleOnOutput");
                var dataServiceObjs = TimeSpecObject.FindScheduleObjectsInCache();
                if (dataServiceObjs != null)
                    foreach (var obj in dataServiceObjs)
                    {
                        if (obj == null) continue;
                        {
                            var ds = obj.ToDataServiceObject() as TimeSpec;
                            var journalActions = ds != null
                                ? FindAllJournalActionsByTimeSpecGuid(ds.GUID, ds.Active ? "Active" : "Inactive")
                                : null;
                            if (journalActions != null)
                                foreach (var o in journalActions)
                                {
                                    using (var journalAction = o as JournalActions)
                                    {
                                        if (journalAction == null) continue;
                                        {
                                            var actionObject = FindEntraActionObject(journalAction.ActionGUID);
                                            if (actionObject != null)
                                            {
                                                var actionItemsObjs =
                                                    GalaxyActionItemsObject.FindAllActionsInDb4ParentId(
                                                        actionObject.ObjectID);
                                                if (actionItemsObjs != null && actionItemsObjs.Any())
                                                    foreach (var actionItem in actionItemsObjs)
                                                    {
                                                        var actiondetails = actionItem as GalaxyActionItems;
                                                        // Only an output-type item whose DeviceGUID is this
                                                        // output passes.
                                                        if (actiondetails != null && actiondetails.DeviceType != null &&
                                                            actiondetails.DeviceType ==
                                                            ConstantDefinition.GalaxyOutputActionTargetType &&
                                                            outputGuid == actiondetails.DeviceGUID
                                                        )
                                                        {
                                                            // Started without waiting. DoOutputAction logs its
                                                            // own failures, so a failed task leaves no
                                                            // unobserved exception behind.
                                                            Task.Run(() =>
                                                            {
                                                                DoOutputAction(actiondetails.DeviceGUID,
                                                                    (GalaxyOutputActions) actiondetails.ActionID);
                                                            });
                                                        }
                                                    }
                                            }
                                            else
                                            {
                                                DoFlow4ScheduleEventCheck4Server(journalAction.ActionGUID);
                                            }
                                        }
                                    }
                                }
                        }
                    }
            }
            catch (Exception exception)
            {
                var str = string.Format(CultureInfo.InvariantCulture,
                    "Exception: GalaxyActionObject.DoAction4ScheduleOnServer().  Exception Details: {0}",
                    exception.Message);
                GalaxyServerHelper.WriteErrorLog(str);
                GalaxyServerHelper.WriteTraceLog(str);
            }
        }

        /// <summary>
        /// Follows a journal action that is a change-event-state action through to the Galaxy
        /// actions tied to its event. The chain is: the action item by GUID, then the same object
        /// by ObjectID as a ChangeEventStateAction to reach its EventGUID, then the event's action
        /// pairs limited to GalaxyAction, then each pair's Galaxy action and its items. Every
        /// panel-type item found is started with DoPanelAction on a background task, whatever panel
        /// its DeviceGUID names. Items of other device types are ignored, and any missing link ends
        /// the walk without a log entry.
        /// </summary>
        public static void DoFlow4ScheduleEventCheck4Server(Guid actionGuid)
        {
            GalaxyServerHelper.WriteActionsTraceLog("DoFlow4ScheduleEventCheck4Server");
            // Null when the GUID does not belong to a ChangeEventStateAction.
            var actionObject = FindEventActionObject(actionGuid);
            if (actionObject != null)
            {
                // Reloads the action by ObjectID to obtain the event it changes.
                var eventObject = FindEventGuid4MChangeEventStateAction(actionObject.ObjectID);
                if (eventObject != null)
                {
                    // Pairs link the event to action items; the query already limits them to
                    // Galaxy actions.
                    var eventMapObjects = FindEventActionItemCollection4MEventGuidInCache(eventObject.EventGUID);
                    if (eventMapObjects != null && eventMapObjects.Any())
                        foreach (var eventMapObject in eventMapObjects)
                        {
                            var modelObj = eventMapObject as EventActionItemPair;
                            if (modelObj != null)
                            {
                                // A pair refers to its action by ActionItemGUID, and only pairs
                                // that resolve to a GalaxyAction go on.
                                var actionFromEvent = FindEntraActionObject(modelObj.ActionItemGUID);
                                if (actionFromEvent != null)
                                {
                                    var actionItemsObjs =
                                        GalaxyActionItemsObject.FindAllActionsInDb4ParentId(
                                            actionFromEvent.ObjectID);
                                    if (actionItemsObjs != null && actionItemsObjs.Any())
                                        foreach (var actionItem in actionItemsObjs)
                                        {
                                            var actiondetails = actionItem as GalaxyActionItems;
                                            if (actiondetails != null && actiondetails.DeviceType != null &&
                                                actiondetails.DeviceType == ConstantDefinition.GalaxyPanelActionTargetType)
                                            {
                                                // The panel action runs on a background task and is
                                                // not awaited.
                                                Task.Run(() =>
                                                {
                                                    DoPanelAction(actiondetails.DeviceGUID,
                                                        (GalaxyPanelActions) actiondetails.ActionID);
                                                });
                                            }
                                        }
                                }
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Returns, as an array, the EventActionItemPair objects for one event, limited by
        /// ActionItemClassType to Galaxy actions. Returns null when the query does not yield a
        /// DataServiceCollection; an empty collection gives an empty array, which callers check
        /// with Any.
        /// </summary>
        public static DataServiceObject[] FindEventActionItemCollection4MEventGuidInCache(Guid eventguid)
        {
            // The values follow the placeholder order: EventGUID first, then the class-type name.
            var paramArray = new object[2] {eventguid, typeof (GalaxyAction).FullName};
            var dataServiceCollection = ClientServerConnection.Instance.FindCollection
            (
                typeof (EventActionItemPair), "EventGUID=? and ActionItemClassType=?", paramArray) as
                DataServiceCollection;
            if (dataServiceCollection != null)
            {
                return dataServiceCollection.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Loads a ChangeEventStateAction by ObjectID, also requiring its ClassType to be that
        /// type's full name. Returns null when nothing is found or when the object is of another
        /// type.
        /// </summary>
        public static ChangeEventStateAction FindEventGuid4MChangeEventStateAction(int objectid)
        {
            var paramCollection = new object[]
            {
                typeof(ChangeEventStateAction).FullName,
                objectid
            };

            var modelObj = ClientServerConnection.Instance.FindObject(typeof(ChangeEventStateAction),
                "ClassType = ? and ObjectID = ? ", paramCollection, false);
            if (modelObj != null)
            {
                return modelObj as ChangeEventStateAction;
            }
            return null;
        }

        /// <summary>
        /// Looks up a CoreActionItem by GUID whose ClassType is ChangeEventStateAction's full name,
        /// and returns it as that type. Returns null when no such item exists or the cast fails.
        /// The schedule flows use it to tell event-state actions apart from Galaxy actions in
        /// journal entries.
        /// </summary>
        public static ChangeEventStateAction FindEventActionObject(Guid actionguid)
        {
            var paramCollection = new object[]
            {
                typeof(ChangeEventStateAction).FullName,
                actionguid
            };

            var modelObj = ClientServerConnection.Instance.FindObject(typeof(CoreActionItem),
                "ClassType = ? and GUID = ? ", paramCollection, false);
            if (modelObj != null)
            {
                return modelObj as ChangeEventStateAction;
            }
            return null;
        }

        /// <summary>
        /// Returns the JournalActions recorded for a schedule. SourceGUID is the schedule GUID, and
        /// EnumValue is the state string the callers pass, "Active" or "Inactive". Returns null
        /// when the query does not yield a DataServiceCollection.
        /// </summary>
        public static DataServiceObject[] FindAllJournalActionsByTimeSpecGuid(Guid timespecGuid, string currentstate)
        {
            var paramCollection = new object[]
            {
                timespecGuid,
                currentstate
            };
            var dataServiceCollection =
                ClientServerConnection.Instance.FindCollection(typeof (JournalActions),
                    "SourceGUID=? and EnumValue = ?", paramCollection) as DataServiceCollection;
            if (dataServiceCollection != null)
            {
                return dataServiceCollection.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Same query shape as FindEventActionObject, but with ClassType set to GalaxyAction. A
        /// non-null result tells callers that the GUID names a Galaxy action whose items can be run
        /// directly.
        /// </summary>
        public static GalaxyAction FindEntraActionObject(Guid actionguid)
        {
            var paramCollection = new object[]
            {
                typeof (GalaxyAction).FullName,
                actionguid
            };

            // The query runs against CoreActionItem, so one GUID lookup covers every action class,
            // and the ClassType parameter narrows it to Galaxy actions.
            var modelObj = ClientServerConnection.Instance.FindObject(typeof (CoreActionItem),
                "ClassType = ? and GUID = ? ", paramCollection, false);
            if (modelObj != null)
            {
                return modelObj as GalaxyAction;
            }
            return null;
        }

        /// <summary>
        /// Decides and sends one partition command for each partition in the map. For each
        /// partition GUID, the contributing schedules are split by their current Active flag,
        /// looked up again by ObjectID. If any contributing schedule is active, only the active
        /// ones decide; otherwise the inactive ones do. A result of -1 sends nothing. Example: {5:
        /// [Set], 7: [Unset]} with schedule 5 active and 7 inactive sends Set; with both inactive
        /// it also sends Set, because Set is checked first.
        /// </summary>
        private static void DoAreaScheduleAction(
            Dictionary<Guid, Dictionary<int, List<GalaxyActionItems>>> areaCollectionbyScheduleAction)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("DoAreaScheduleAction");
                foreach (var partitionCollection in areaCollectionbyScheduleAction)
                {
                    // Where is lazy, so the schedule lookups run when Any and the decision helper
                    // enumerate the sequence, not at this point.
                    var activeTimeSpecCollection = partitionCollection.Value.Where(
                        i => TimeSpecObject.FindScheduleObject(i.Key).Active);

                    var inActiveTimeSpecCollection = partitionCollection.Value.Where(
                        i => !TimeSpecObject.FindScheduleObject(i.Key).Active);

                    if (activeTimeSpecCollection.Any())
                    {
                        // Decision from the active schedules only; the inactive ones are not
                        // consulted in this branch.
                        var actionToExecute = CallCollectionAreaArmDisarm(activeTimeSpecCollection);

                        // -1 means no entry held a Set or Unset item, so no command is sent.
                        if (actionToExecute != -1)
                        {
                            DoPartitionAction(partitionCollection.Key, (GalaxyPartitionActions) actionToExecute);
                        }
                    }
                    else if (inActiveTimeSpecCollection.Any())
                    {
                        var actionToExecute = CallCollectionAreaArmDisarm(inActiveTimeSpecCollection);
                        if (actionToExecute != -1)
                        {
                            DoPartitionAction(partitionCollection.Key, (GalaxyPartitionActions) actionToExecute);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                var str = string.Format(CultureInfo.InvariantCulture,
                    "Exception: DoAreaScheduleAction.  Exception Details: {0}\n Stack trace: {1}", e.Message,
                    e.StackTrace);
            }
        }

        /// <summary>
        /// Zone version of DoAreaScheduleAction: for each zone GUID, active contributing schedules
        /// decide if there are any, otherwise inactive ones, and CallCollectionZoneBypassReset
        /// picks Bypass, Reset or nothing. Example: {4: [Reset]} with schedule 4 inactive and no
        /// active schedule for that zone sends Reset.
        /// </summary>
        private static void DoZoneScheduleAction(
            Dictionary<Guid, Dictionary<int, List<GalaxyActionItems>>> zoneCollectionbyScheduleAction)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("DoZoneScheduleAction");
                foreach (var partitionCollection in zoneCollectionbyScheduleAction)
                {
                    // The schedule flags are read when these lazy sequences are enumerated, not
                    // when they are declared.
                    var activeTimeSpecCollection = partitionCollection.Value.Where(
                        i => TimeSpecObject.FindScheduleObject(i.Key).Active);

                    var inActiveTimeSpecCollection = partitionCollection.Value.Where(
                        i => !TimeSpecObject.FindScheduleObject(i.Key).Active);

                    if (activeTimeSpecCollection.Any())
                    {
                        var actionToExecute = CallCollectionZoneBypassReset(activeTimeSpecCollection);

                        if (actionToExecute != -1)
                        {
                            // The map key is the zone GUID, even though the loop variable is named
                            // after partitions.
                            DoZoneAction(partitionCollection.Key, (GalaxyZoneActions) actionToExecute);
                        }
                    }
                    else if (inActiveTimeSpecCollection.Any())
                    {
                        var actionToExecute = CallCollectionZoneBypassReset(inActiveTimeSpecCollection);
                        if (actionToExecute != -1)
                        {
                            DoZoneAction(partitionCollection.Key, (GalaxyZoneActions) actionToExecute);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                var str = string.Format(CultureInfo.InvariantCulture,
                    "Exception: DoAreaScheduleAction.  Exception Details: {0}\n Stack trace: {1}", e.Message,
                    e.StackTrace);
            }
        }

        /// <summary>
        /// Output version of DoAreaScheduleAction. For each output GUID, active contributing
        /// schedules decide if there are any, otherwise inactive ones.
        /// CallCollectionOutputActiveInactive chooses, and it prefers Deactivate when both commands
        /// appear.
        /// </summary>
        private static void DoOutputScheduleAction(
            Dictionary<Guid, Dictionary<int, List<GalaxyActionItems>>> outputCollectionbyScheduleAction)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("DoOutputScheduleAction");
                foreach (var partitionCollection in outputCollectionbyScheduleAction)
                {
                    var activeTimeSpecCollection = partitionCollection.Value.Where(
                        i => TimeSpecObject.FindScheduleObject(i.Key).Active);

                    var inActiveTimeSpecCollection = partitionCollection.Value.Where(
                        i => !TimeSpecObject.FindScheduleObject(i.Key).Active);

                    if (activeTimeSpecCollection.Any())
                    {
                        var actionToExecute = CallCollectionOutputActiveInactive(activeTimeSpecCollection);

                        if (actionToExecute != -1)
                        {
                            // The action id returned by the helper is cast back to the output
                            // action enum before sending.
                            DoOutputAction(partitionCollection.Key, (GalaxyOutputActions) actionToExecute);
                        }
                    }
                    else if (inActiveTimeSpecCollection.Any())
                    {
                        var actionToExecute = CallCollectionOutputActiveInactive(inActiveTimeSpecCollection);
                        if (actionToExecute != -1)
                        {
                            DoOutputAction(partitionCollection.Key, (GalaxyOutputActions) actionToExecute);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                var str = string.Format(CultureInfo.InvariantCulture,
                    "Exception: DoAreaScheduleAction.  Exception Details: {0}\n Stack trace: {1}", e.Message,
                    e.StackTrace);
            }
        }

        /// <summary>
        /// Picks the partition command for a set of schedule entries. If any entry holds an item
        /// with ActionID Set, the result is Set; otherwise Unset if any entry holds one; otherwise
        /// -1. The FindScheduleObject projection filters nothing, so only whether a matching item
        /// exists decides. Example: {3: [Unset], 4: [Set, Unset]} gives Set, {3: [Unset]} gives
        /// Unset, and an empty set gives -1.
        /// </summary>
        private static int CallCollectionAreaArmDisarm(
            IEnumerable<KeyValuePair<int, List<GalaxyActionItems>>> scheduleCollection)
        {
            GalaxyServerHelper.WriteActionsTraceLog("CallCollectionAreaArmDisarm");
            // Materialises the lazy input once, so both passes below see the same entries and the
            // caller's schedule-flag filter is not run again for each pass.
            var collection = scheduleCollection as KeyValuePair<int, List<GalaxyActionItems>>[] ??
                             scheduleCollection.ToArray();
            // Pass one: Set takes precedence over Unset whenever both are present.
            if (collection.Select(i=> new
            {
                timeSpec = i,
                result = i.Value.Where(e => e.ActionID == (int)GalaxyPartitionActions.Set)
            })
            .Where(e => e.result.Any()).Select(e => TimeSpecObject.FindScheduleObject(e.timeSpec.Key)).ToList().Any())
            {
                return (int) GalaxyPartitionActions.Set;
            }


            // Pass two runs only when no entry asked for Set.
            if (collection.Select(i=> new
            {
                timeSpec = i,
                result = i.Value.Where(e => e.ActionID == (int) GalaxyPartitionActions.Unset)
            })
            .Where(e => e.result.Any()).Select(e => TimeSpecObject.FindScheduleObject(e.timeSpec.Key)).ToList().Any())
            {
                return (int) GalaxyPartitionActions.Unset;
            }


            return -1;
        }

        /// <summary>
        /// Picks the zone command: Bypass if any entry holds a Bypass item, otherwise Reset if any
        /// holds a Reset item, otherwise -1. Example: {2: [Reset], 6: [Bypass]} gives Bypass.
        /// </summary>
        private static int CallCollectionZoneBypassReset(
            IEnumerable<KeyValuePair<int, List<GalaxyActionItems>>> scheduleCollection)
        {
            GalaxyServerHelper.WriteActionsTraceLog("CallCollectionZoneBypassReset");
            // The input is copied to an array once, so the two passes enumerate the same entries.
            var collection = scheduleCollection as KeyValuePair<int, List<GalaxyActionItems>>[] ??
                             scheduleCollection.ToArray();
            if (collection.Select(i=> new
            {
                timeSpec = i,
                result = i.Value.Where(e => e.ActionID == (int)GalaxyZoneActions.Bypass)
            })
            .Where(e => e.result.Any()).Select(e => TimeSpecObject.FindScheduleObject(e.timeSpec.Key)).ToList().Any())
            {
                return (int)GalaxyZoneActions.Bypass;
            }


            if (collection.Select(i=> new
            {
                timeSpec = i,
                result = i.Value.Where(e => e.ActionID == (int)GalaxyZoneActions.Reset)
            })
            .Where(e => e.result.Any()).Select(e => TimeSpecObject.FindScheduleObject(e.timeSpec.Key)).ToList().Any())
            {
                return (int)GalaxyZoneActions.Reset;
            }


            return -1;
        }

        /// <summary>
        /// Picks the output command, checking Deactivate before Activate, the reverse of the order
        /// the other helpers use for their on and off commands. Example: {8: [Activate,
        /// Deactivate]} gives Deactivate; {8: [Activate]} gives Activate; no match gives -1.
        /// </summary>
        private static int CallCollectionOutputActiveInactive(
            IEnumerable<KeyValuePair<int, List<GalaxyActionItems>>> scheduleCollection)
        {
            GalaxyServerHelper.WriteActionsTraceLog("CallCollectionOutputActiveInactive");
            // Materialised once, so the schedule-flag filter from the caller runs a single time.
            var collection = scheduleCollection as KeyValuePair<int, List<GalaxyActionItems>>[] ??
                             scheduleCollection.ToArray();
            if (collection.Select(i=> new
            {
                timeSpec = i,
                result = i.Value.Where(e => e.ActionID == (int)GalaxyOutputActions.Deactivate)
            })
            .Where(e => e.result.Any()).Select(e => TimeSpecObject.FindScheduleObject(e.timeSpec.Key)).ToList().Any())
            {
                return (int)GalaxyOutputActions.Deactivate;
            }


            if (collection.Select(i=> new
            {
                timeSpec = i,
                result = i.Value.Where(e => e.ActionID == (int)GalaxyOutputActions.Activate)
            })
            .Where(e => e.result.Any()).Select(e => TimeSpecObject.FindScheduleObject(e.timeSpec.Key)).ToList().Any())
            {
                return (int)GalaxyOutputActions.Activate;
            }


            return -1;
        }

        /// <summary>
        /// Loads the TimeInterval rows whose ScheduleID equals the schedule's ObjectID. The
        /// null-conditional returns null when the query result is not a DataServiceCollection.
        /// </summary>
        public static DataServiceObject[] FindTimeIntervalObject(int timespecobjId)
        {
            var paramCollection = new object[] {timespecobjId};
            var dataServiceCollection =
                ClientServerConnection.Instance.FindCollection(typeof (TimeInterval),
                    "ScheduleID =? ", paramCollection)
                as DataServiceCollection;
            return dataServiceCollection?.ToArray();
        }

        /// <summary>
        /// Builds the start of an interval occurrence: the schedule's start date combined with the
        /// interval's start hours, minutes and seconds, with milliseconds dropped. It then shifts
        /// that date by the integer value of the weekday from GetDayOfWeek minus the integer value
        /// of the date's System.DayOfWeek. Example: a difference of 2 moves the start two days
        /// later, and -3 moves it three days earlier.
        /// </summary>
        private static DateTime GetStartTime(TimeSpec sched, TimeInterval ti)
        {
            var start = new DateTime(sched.StartDateTime.Year, sched.StartDateTime.Month, sched.StartDateTime.Day,
                ti.StartTime.Hours, ti.StartTime.Minutes, ti.StartTime.Seconds);
            // The integer values of the two weekday enums are subtracted directly; the shift
            // follows whatever numbering DaysOfWeekTypes uses.
            var diff = (int) GetDayOfWeek(ti) - (int) start.DayOfWeek;
            start = start.AddDays(diff);
            return start;
        }

        /// <summary>
        /// Returns the first DaysOfWeekTypes value, in Enum.GetValues order (ascending by
        /// underlying value), whose day flag is set on the interval, or Unknown when none is set.
        /// Only the first ticked day counts: an interval ticked for Tuesday and Thursday yields
        /// whichever of Tue and Thu sorts first.
        /// </summary>
        private static DaysOfWeekTypes GetDayOfWeek(TimeInterval ti)
        {
            var isDayOfWeek = false;
            foreach (DaysOfWeekTypes day in Enum.GetValues(typeof (DaysOfWeekTypes)))
            {
                switch (day)
                {
                    case DaysOfWeekTypes.Sun:
                        isDayOfWeek = ti.Sunday;
                        break;
                    case DaysOfWeekTypes.Mon:
                        isDayOfWeek = ti.Monday;
                        break;
                    case DaysOfWeekTypes.Tue:
                        isDayOfWeek = ti.Tuesday;
                        break;
                    case DaysOfWeekTypes.Wed:
                        isDayOfWeek = ti.Wednesday;
                        break;
                    case DaysOfWeekTypes.Thu:
                        isDayOfWeek = ti.Thursday;
                        break;
                    case DaysOfWeekTypes.Fri:
                        isDayOfWeek = ti.Friday;
                        break;
                    case DaysOfWeekTypes.Sat:
                        isDayOfWeek = ti.Saturday;
                        break;
                    // Unknown has no flag of its own. isDayOfWeek keeps its previous value, which
                    // is false, because a true value would already have returned.
                    case DaysOfWeekTypes.Unknown:
                        break;
                }

                if (isDayOfWeek)
                    return day;
            }

            // Reached only when no weekday flag is set on the interval.
            return DaysOfWeekTypes.Unknown;
        }

        /// <summary>
        /// The end is the start plus the interval's DurationTime; a zero duration makes the end
        /// equal to the start.
        /// </summary>
        private static DateTime GetEndTime(TimeInterval ti, DateTime start)
        {
            return start.Add(ti.DurationTime);
        }

        /// <summary>
        /// Adds one action item to the nested map, keyed first by the item's DeviceGUID and then by
        /// the schedule's ObjectID, and creates the inner dictionary and list when they are
        /// missing. Duplicate items are appended, not merged. Example: adding a Set item for device
        /// G under schedule 5 to an empty map gives {G: {5: [Set]}}; then adding an Unset item for
        /// G under schedule 7 gives {G: {5: [Set], 7: [Unset]}}.
        /// </summary>
        private static void FillScheduleActionMappingCollection(
            Dictionary<Guid, Dictionary<int, List<GalaxyActionItems>>> CollectionbyScheduleAction,
            GalaxyActionItems actiondetails, TimeSpec timespec)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("FillScheduleActionMappingCollection");
                // A device not yet in the map gets a fresh inner dictionary holding a one-item
                // list for this schedule.
                if (!CollectionbyScheduleAction.ContainsKey(actiondetails.DeviceGUID))
                {
                    var ActionbyTimespec = new Dictionary<int, List<GalaxyActionItems>>();
                    var actiondetailslist = new List<GalaxyActionItems>
                    {
                        actiondetails
                    };
                    if (!ActionbyTimespec.ContainsKey(timespec.ObjectID))
                    {
                        ActionbyTimespec.Add(timespec.ObjectID, actiondetailslist);
                    }
                    else
                    {
                        ActionbyTimespec[timespec.ObjectID].Add(actiondetails);
                    }

                    if (!CollectionbyScheduleAction.ContainsKey(actiondetails.DeviceGUID))
                    {
                        CollectionbyScheduleAction.Add(actiondetails.DeviceGUID, ActionbyTimespec);
                    }
                }
                else
                {
                    // A device already in the map reuses its inner dictionary: the item is
                    // appended to this schedule's list, or a new list is started for a new
                    // schedule.
                    var ActionbyTimespec = CollectionbyScheduleAction[actiondetails.DeviceGUID];
                    if (ActionbyTimespec != null && ActionbyTimespec.Any())
                    {
                        if (ActionbyTimespec.ContainsKey(timespec.ObjectID))
                        {
                            var actiondetailslist = ActionbyTimespec[timespec.ObjectID];
                            // A null or empty list is replaced by a new list holding just this
                            // item, and the new list is stored back below.
                            if (actiondetailslist != null && actiondetailslist.Any())
                            {
                                actiondetailslist.Add(actiondetails);
                            }
                            else
                            {
                                actiondetailslist = new List<GalaxyActionItems>
                                {
                                    actiondetails
                                };
                            }

                            // Storing the list back is needed for the replacement case, because
                            // the new list would otherwise be lost.
                            ActionbyTimespec[timespec.ObjectID] = actiondetailslist;
                        }
                        else
                        {
                            var actiondetailslist = new List<GalaxyActionItems>
                            {
                                actiondetails
                            };
                            ActionbyTimespec.Add(timespec.ObjectID, actiondetailslist);
                            CollectionbyScheduleAction[actiondetails.DeviceGUID] = ActionbyTimespec;
                        }
                    }
                    else
                    {
                        // A null or empty inner dictionary is replaced by a new one, and the
                        // assignment after this block stores it under the device GUID.
                        ActionbyTimespec = new Dictionary<int, List<GalaxyActionItems>>();
                        var actiondetailslist = new List<GalaxyActionItems>
                        {
                            actiondetails
                        };
                        ActionbyTimespec.Add(timespec.ObjectID, actiondetailslist);
                    }

                    // Writes the inner dictionary back under the device GUID, so a replaced
                    // dictionary is kept in the map.
                    CollectionbyScheduleAction[actiondetails.DeviceGUID] = ActionbyTimespec;
                }
            }
            catch (Exception e)
            {
                var str = string.Format(CultureInfo.InvariantCulture,
                    "Exception: FillScheduleActionMappingCollection.  Exception Details: {0}\n Stack trace: {1}", e.Message,
                    e.StackTrace);
            }
        }

        /// <summary>
        /// Event path for partitions. It resolves a journal action that is a ChangeEventStateAction
        /// to its event, then to the Galaxy actions paired with that event. It then adds their
        /// partition items whose DeviceGUID is among floorCollection to the shared map, under the
        /// given schedule. Unlike DoFlow4ScheduleEventCheck4Server it runs nothing itself; the
        /// caller's DoAreaScheduleAction makes the decision later.
        /// </summary>
        private static void DoFlow4ScheduleEventCheck4Area(Guid actionGuid,
            CoreDSO[] floorCollection,
            Dictionary<Guid, Dictionary<int, List<GalaxyActionItems>>> collectionbyScheduleAction, TimeSpec timespec)
        {
            GalaxyServerHelper.WriteActionsTraceLog("DoFlow4ScheduleEventCheck4Area");
            // Null when the GUID is not a change-event-state action; nothing is added in that
            // case.
            var actionObject = FindEventActionObject(actionGuid);
            if (actionObject != null)
            {
                var eventObject =
                    FindEventGuid4MChangeEventStateAction(actionObject.ObjectID);
                if (eventObject != null)
                {
                    // Pairs for the event, already limited to Galaxy actions by the query.
                    var eventMapObjects = FindEventActionItemCollection4MEventGuidInCache(eventObject.EventGUID);
                    if (eventMapObjects != null && eventMapObjects.Any())
                        foreach (var eventMapObject in eventMapObjects)
                        {
                            var modelObj = eventMapObject as EventActionItemPair;
                            if (modelObj != null)
                            {
                                var actionFromEvent = FindEntraActionObject(modelObj.ActionItemGUID);
                                if (actionFromEvent != null)
                                {
                                    var actionItemsObjs =
                                        GalaxyActionItemsObject.FindAllActionsInDb4ParentId(
                                            actionFromEvent.ObjectID);
                                    var actiondetailsCollection = new List<GalaxyActionItems>();
                                    if (actionItemsObjs != null)
                                        foreach (var actionItem in actionItemsObjs)
                                        {
                                            var actiondetails = actionItem as GalaxyActionItems;
                                            // Same filter as the direct path: partition type, with
                                            // a DeviceGUID found among the supplied partitions.
                                            if (
                                                !(actiondetails != null && actiondetails.DeviceType != null &&
                                                  actiondetails.DeviceType ==
                                                  ConstantDefinition.GalaxyPartitionActionTargetType &&
                                                  floorCollection.Where(
                                                      i =>
                                                      {
                                                          using (var partitionObj = i.ToDataServiceObject() as Partition)
                                                          {
                                                              return partitionObj != null && partitionObj.GUID ==
                                                                     actiondetails.DeviceGUID;
                                                          }
                                                      })
                                                      .Any()))
                                                continue;

                                            actiondetailsCollection.Add(actiondetails);
                                            // Grouped under the schedule that owns the journal
                                            // action, so the event's items share that schedule's
                                            // Active flag in the later decision.
                                            FillScheduleActionMappingCollection(collectionbyScheduleAction, actiondetails,
                                                timespec);
                                        }
                                }
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Event path for zones. It follows the same chain as DoFlow4ScheduleEventCheck4Area and
        /// adds zone items whose DeviceGUID is among floorCollection to the map under the given
        /// schedule, leaving the decision to DoZoneScheduleAction.
        /// </summary>
        private static void DoFlow4ScheduleEventCheck4Zone(Guid actionGuid,
            CoreDSO[] floorCollection,
            Dictionary<Guid, Dictionary<int, List<GalaxyActionItems>>> collectionbyScheduleAction, TimeSpec timespec)
        {
            GalaxyServerHelper.WriteActionsTraceLog("DoFlow4ScheduleEventCheck4Zone");
            var actionObject = FindEventActionObject(actionGuid);
            if (actionObject != null)
            {
                var eventObject =
                    FindEventGuid4MChangeEventStateAction(actionObject.ObjectID);
                if (eventObject != null)
                {
                    var eventMapObjects = FindEventActionItemCollection4MEventGuidInCache(eventObject.EventGUID);
                    if (eventMapObjects != null && eventMapObjects.Any())
                        foreach (var eventMapObject in eventMapObjects)
                        {
                            var modelObj = eventMapObject as EventActionItemPair;
                            if (modelObj != null)
                            {
                                var actionFromEvent = FindEntraActionObject(modelObj.ActionItemGUID);
                                if (actionFromEvent != null)
                                {
                                    var actionItemsObjs =
                                        GalaxyActionItemsObject.FindAllActionsInDb4ParentId(
                                            actionFromEvent.ObjectID);
                                    var actiondetailsCollection = new List<GalaxyActionItems>();
                                    if (actionItemsObjs != null)
                                        foreach (var actionItem in actionItemsObjs)
                                        {
                                            var actiondetails = actionItem as GalaxyActionItems;
                                            // Only zone-type items that target one of the supplied
                                            // zones are kept; each CoreDSO is converted to a Zone
                                            // and disposed after the comparison.
                                            if (
                                                !(actiondetails != null && actiondetails.DeviceType != null &&
                                                  actiondetails.DeviceType ==
                                                  ConstantDefinition.GalaxyZoneActionTargetType &&
                                                  floorCollection.Where(
                                                      i =>
                                                      {
                                                          using (var zone = i.ToDataServiceObject() as Zone)
                                                          {
                                                              return zone != null && zone.GUID ==
                                                                     actiondetails.DeviceGUID;
                                                          }
                                                      })
                                                      .Any()))
                                                continue;

                                            actiondetailsCollection.Add(actiondetails);
                                            // Recorded under the schedule that owns the journal
                                            // action.
                                            FillScheduleActionMappingCollection(collectionbyScheduleAction, actiondetails,
                                                timespec);
                                        }
                                }
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Event path for outputs. It follows the same chain as DoFlow4ScheduleEventCheck4Area and
        /// adds output items whose DeviceGUID is among floorCollection to the map under the given
        /// schedule, leaving the decision to DoOutputScheduleAction.
        /// </summary>
        private static void DoFlow4ScheduleEventCheck4Output(Guid actionGuid,
            CoreDSO[] floorCollection,
            Dictionary<Guid, Dictionary<int, List<GalaxyActionItems>>> collectionbyScheduleAction, TimeSpec timespec)
        {
            GalaxyServerHelper.WriteActionsTraceLog("DoFlow4ScheduleEventCheck4Output");
            var actionObject = FindEventActionObject(actionGuid);
            if (actionObject != null)
            {
                var eventObject =
                    FindEventGuid4MChangeEventStateAction(actionObject.ObjectID);
                if (eventObject != null)
                {
                    var eventMapObjects = FindEventActionItemCollection4MEventGuidInCache(eventObject.EventGUID);
                    if (eventMapObjects != null && eventMapObjects.Any())
                        foreach (var eventMapObject in eventMapObjects)
                        {
                            var modelObj = eventMapObject as EventActionItemPair;
                            if (modelObj != null)
                            {
                                var actionFromEvent = FindEntraActionObject(modelObj.ActionItemGUID);
                                if (actionFromEvent != null)
                                {
                                    var actionItemsObjs =
                                        GalaxyActionItemsObject.FindAllActionsInDb4ParentId(
                                            actionFromEvent.ObjectID);
                                    var actiondetailsCollection = new List<GalaxyActionItems>();
                                    if (actionItemsObjs != null)
                                        foreach (var actionItem in actionItemsObjs)
                                        {
                                            var actiondetails = actionItem as GalaxyActionItems;
                                            // Only output-type items that target one of the
                                            // supplied outputs are kept; each CoreDSO is converted
                                            // to an Output and disposed after the comparison.
                                            if (
                                                !(actiondetails != null && actiondetails.DeviceType != null &&
                                                  actiondetails.DeviceType ==
                                                  ConstantDefinition.GalaxyOutputActionTargetType &&
                                                  floorCollection.Where(
                                                      i =>
                                                      {
                                                          using (var output = i.ToDataServiceObject() as Output)
                                                          {
                                                              return output != null && output.GUID ==
                                                                     actiondetails.DeviceGUID;
                                                          }
                                                      })
                                                      .Any()))
                                                continue;

                                            actiondetailsCollection.Add(actiondetails);
                                            // Recorded under the schedule that owns the journal
                                            // action, next to any items collected directly for the
                                            // same output.
                                            FillScheduleActionMappingCollection(collectionbyScheduleAction, actiondetails,
                                                timespec);
                                        }
                                }
                            }
                        }
                }
            }
        }
    }
}
