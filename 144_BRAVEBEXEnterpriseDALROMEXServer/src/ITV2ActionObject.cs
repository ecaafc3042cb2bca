/*
 * Runs intrusion-panel actions from two sources: notifications that an ITV2Action record changed,
 * and cached schedules whose journal actions point at such records. These actions are panel
 * synchronization, partition arming and disarming, zone and virtual-zone bypass, and output on and
 * off. A notification goes through ActionChange, which sends each child action item to the
 * Do*Action method matching its device type. The partition, zone, virtual-zone and output schedule
 * methods work in two steps. First they collect matching action items into a dictionary keyed by
 * device GUID and then by schedule ObjectID. Then, per device, active schedules outrank inactive
 * ones, one action is picked by a fixed priority, and the same Do*Action method is called. Panel
 * schedules skip the dictionary and run at once. Journal actions that are not ITV2Action records
 * are followed through an event-state action to the ITV2Action items linked to that event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using TORLEVO.Enterprise.Common.EventManagement;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.NextGen.Common.SecurityObjectDefinitions;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.BulkOperations;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PanelOperations;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent
{
    /// <summary>
    /// All members are static and the class keeps no fields. Initialize must run before
    /// ActionChange receives notifications. The schedule entry points are called from outside this
    /// class and build their own dictionaries per call.
    /// </summary>
    public class ITV2ActionObject
    {
        #region Public Methods

        #region Activations
        /// <summary>
        /// Initialize the object on service start.
        /// </summary>
        public static void Initialize()
        {
            // This registration is the only place in the class that wires ActionChange to
            // notifications. It subscribes to ActionNotificationEventArgs for objects whose type
            // name is ITV2Action's full name. OnlyForLocalEvent limits delivery to locally raised
            // events.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ActionNotificationEventArgs), new[] { typeof(ITV2Action).FullName },
                                                               ActionChange, NotificationReturn.OnlyForLocalEvent);
        }

        /// <summary>
        /// The changed record arrives as the sender; the event args are never read. Each child item
        /// is dispatched by its DeviceType string, and its ActionID is cast to the action enum of
        /// that device type. For example, an item with the partition target type and ActionID equal
        /// to (int)ITV2PartitionActions.Arm arms that partition. One try surrounds the whole loop,
        /// so an exception on one item stops the remaining items and is only logged.
        /// </summary>
        public static void ActionChange(object sender, System.EventArgs e)
        {
            try
            {
                // A null sender, or a sender of any other type, makes the handler return without
                // doing anything.
                var itv2Action = sender as ITV2Action;

                if (itv2Action == null)
                {
                    return;
                }

                // Children are looked up by the parent action's ObjectID, not its GUID. Entries
                // that are not ITV2ActionItems are skipped by the cast below.
                foreach (DataServiceObject action in ITV2ActionItemsObject.FindAllActionsInDb4ParentId(itv2Action.ObjectID))
                {
                    // Each item is disposed at the end of its iteration. The GUID and action
                    // number are copied into locals first, and the Do*Action calls receive only
                    // those values, so nothing here touches the item after disposal.
                    using (var actiondetails = action as ITV2ActionItems)
                    {
                        if (actiondetails == null)
                        {
                            continue;
                        }

                        string devicetype = actiondetails.DeviceType;
                        Guid deviceguid = actiondetails.DeviceGUID;
                        int actionid = actiondetails.ActionID;

                        // A null DeviceType matches none of the target constants, so it is skipped
                        // before any comparison.
                        if (devicetype == null)
                        {
                            continue;
                        }

                        // These are five separate ifs, not else-ifs: an item runs every branch
                        // whose constant equals its DeviceType, and a type that matches none is
                        // ignored.
                        if (devicetype == Constants.Itv2PanelActionTargetType)
                        {
                            // The int ActionID is cast without a range check. DoPanelAction acts
                            // only on Sync and lets every other value pass without effect.
                            DoPanelAction(deviceguid, (ITV2PanelActions)actionid);
                        }
                        if (devicetype == Constants.Itv2PartitionActionTargetType)
                        {
                            // For partitions, only Arm, ArmStay and Disarm lead to a panel
                            // command; other numbers fall through the switch in DoPartitionAction.
                            DoPartitionAction(deviceguid, (ITV2PartitionActions)actionid);
                        }
                        if (devicetype == Constants.Itv2ZoneActionTargetType)
                        {
                            // Zone items reach DoZoneAction, which only reacts to Bypass and
                            // Unbypass.
                            DoZoneAction(deviceguid, (ITV2ZoneActions)actionid);
                        }

                        if (devicetype == Constants.Itv2VirtualZoneActionTargetType)
                        {
                            // Virtual-zone items are resolved through the same zone lookup as real
                            // zones. DoVirtualZoneAction turns the action into a status value of
                            // 0.0 or 1.0.
                            DoVirtualZoneAction(deviceguid, (ITV2VirtualZoneActions)actionid);
                        }
                        if (devicetype == Constants.Itv2OutputActionTargetType)
                        {
                            // Output items pass to DoOutputAction, where Active and Inactive are
                            // the only values that send anything.
                            DoOutputAction(deviceguid, (ITV2OutputActions)actionid);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The same message goes to both the error log and the trace log. Only the
                // exception message is written, without the stack trace, and nothing is rethrown,
                // so the notification source never sees the failure.
                var message = string.Format(CultureInfo.InvariantCulture, "Exception: ITV2ActionObject.ActionChange().  Exception Details: {0}", exception.Message);
                ITV2ServerHelper.WriteErrorLog(message);
                ITV2ServerHelper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// Queues a full synchronization for one panel; Sync is the only action handled, and any
        /// other value returns without effect. Nothing is sent to the panel directly: the work is
        /// handed to the shared processor queue and identified by the panel's ObjectID.
        /// </summary>
        public static void DoPanelAction(Guid panelGuid, ITV2PanelActions action)
        {
            try
            {
                // The panel is resolved by GUID. An unknown GUID leaves panel null, and the method
                // then does nothing.
                Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByGuid(panelGuid);
                if (panel != null)
                {
                    // should not execute when the panel is disabled or not online, or when synchronization or import is queued.
                    if (panel.Enabled == false || panel.OnlineStatus != OnlineStatusEnum.Online || panel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization || panel.ImportStatus == ImportStatusEnum.Queued)
                    {
                        // Any one of the four conditions is enough to drop the request silently;
                        // it is not retried later by this method.
                        return;
                    }

                    if (action == ITV2PanelActions.Sync)
                    {
                        // The processor receives its options as a name-keyed bag. The
                        // synchronization type is stored as an int under the key
                        // SynchronizationType, with the value All.
                        var additionalParam = new Dictionary<string, object>();
                        additionalParam.Add("SynchronizationType", (int)SynchronizationTypeEnum.All);
                        // The queue identifies the panel by its ObjectID, not its GUID. The list
                        // holds just this one panel.
                        ServerComponentKnownObjects.Instance.Processor.EnqueueOperation(new List<int> { panel.ObjectID, }, OperationEnums.Synchronization, additionalParam);
                    }

                }
            }
            catch (Exception exception)
            {
                // Logged the same way as in ActionChange. A failure here does not propagate to the
                // notification or schedule path that called it.
                var message = string.Format(CultureInfo.InvariantCulture, "Exception: ITV2ActionObject.DoPanelAction().  Exception Details: {0}", exception.Message);
                ITV2ServerHelper.WriteErrorLog(message);
                ITV2ServerHelper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// Arms, stay-arms or disarms one partition through its panel's controller. The partition's
        /// DeviceID is used to find the panel and is passed again to the command, together with the
        /// partition's GroupNumber and the panel's AccessCode. Unlike DoPanelAction, this method
        /// does not check the panel's enabled, online, sync or import state; the only gate is that
        /// a controller is returned.
        /// </summary>
        public static void DoPartitionAction(Guid partitionGuid, ITV2PartitionActions action)
        {
            try
            {
                // An unknown partition GUID leaves partition null and the method does nothing.
                Itv2Partition partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByGuid(partitionGuid);
                if (partition != null)
                {
                    Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(partition.DeviceID);

                    // Controllers are looked up by the panel's ObjectID. When none is returned, no
                    // command is sent and nothing is logged.
                    Itv2PanelController ctr = Itv2ServerComponent.GetController(panel.ObjectID);
                    if (ctr == null)
                    {
                        return;
                    }

                    // Each case builds its own ControlOperations, and the three cases differ only
                    // in the armed state they pass: Armed, ArmedStay or NotArmed. Action values
                    // outside these three are ignored.
                    switch (action)
                    {


                        case ITV2PartitionActions.Arm:
                            var cntrlOperation = new ControlOperations();
                            // The panel command addresses the partition by its GroupNumber within
                            // the device, not by the partition's GUID.
                            cntrlOperation.PartitionArmDisarmAction(ctr, partition.GroupNumber, partition.DeviceID, PartitionArmedStateEnum.Armed, panel.AccessCode);
                            break;


                        case ITV2PartitionActions.ArmStay:
                            var cntrlOperation0 = new ControlOperations();
                            cntrlOperation0.PartitionArmDisarmAction(ctr, partition.GroupNumber, partition.DeviceID, PartitionArmedStateEnum.ArmedStay, panel.AccessCode);
                            break;

                        case ITV2PartitionActions.Disarm:
                            {
                                // Disarm passes NotArmed. The command still carries the panel's
                                // stored AccessCode, exactly as the arming cases do.
                                var cntrlOperation1 = new ControlOperations();
                                cntrlOperation1.PartitionArmDisarmAction(ctr, partition.GroupNumber, partition.DeviceID, PartitionArmedStateEnum.NotArmed, panel.AccessCode);
                                break;
                            }


                    }
                }
            }
            catch (Exception exception)
            {
                var message = string.Format(CultureInfo.InvariantCulture, "Exception: ITV2ActionObject.DoPartitionAction().  Exception Details: {0}", exception.Message);
                ITV2ServerHelper.WriteErrorLog(message);
                ITV2ServerHelper.WriteTraceLog(message);
            }
        }


        /// <summary>
        /// Bypasses or unbypasses one zone through its panel's controller. The zone's DeviceID
        /// leads to the panel, whose ObjectID selects the controller. Only Bypass and Unbypass act,
        /// and the zone's or panel's enabled and online state is not checked here.
        /// </summary>
        public static void DoZoneAction(Guid zoneGuid, ITV2ZoneActions action)
        {
            try
            {

                // An unknown zone GUID leaves zone null and ends the method without effect.
                Itv2Zone zone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByGuid(zoneGuid);
                if (zone != null)
                {
                    // The panel record is read only for its ObjectID, which is then used for the
                    // controller lookup.
                    var panelId = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(zone.DeviceID).ObjectID;

                    Itv2PanelController ctr = Itv2ServerComponent.GetController(panelId);
                    if (ctr == null)
                    {
                        return;
                    }

                    switch (action)
                    {
                        case ITV2ZoneActions.Bypass:
                            {
                                var control = new ControlOperations();
                                // Bypass passes null as the third argument. Unbypass does not
                                // reuse this call with another flag; it calls ResetZone instead.
                                control.BypassZone(ctr, zone, null);
                                break;
                            }
                        case ITV2ZoneActions.Unbypass:
                            {
                                var control = new ControlOperations();
                                control.ResetZone(ctr, zone);
                                break;
                            }
                    }
                }

            }
            catch (Exception exception)
            {
                var message = string.Format(CultureInfo.InvariantCulture, "Exception: ITV2ActionObject.DoZoneAction().  Exception Details: {0}", exception.Message);
                ITV2ServerHelper.WriteErrorLog(message);
                ITV2ServerHelper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// Sets a virtual zone's status on its panel: Bypass writes 1.0 and Unbypass writes 0.0.
        /// Unlike the real-zone path, the zone must be Enabled. The panel is addressed with a
        /// mapping index derived from ZoneNumber and DeviceID rather than with the zone object.
        /// </summary>
        public static void DoVirtualZoneAction(Guid zoneGuid, ITV2VirtualZoneActions action)
        {
            try
            {

                var zone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByGuid(zoneGuid);
                // A disabled zone is treated like an unknown one: nothing is sent.
                if (zone != null && zone.Enabled)
                {
                    var panelId = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(zone.DeviceID).ObjectID;

                    var ctr = Itv2ServerComponent.GetController(panelId);
                    if (ctr == null)
                    {
                        return;
                    }

                    // The state starts at 0.0, so any action value other than Bypass ends up
                    // writing 0.0, the same as Unbypass.
                    double state = 0.0;

                    if (action == ITV2VirtualZoneActions.Unbypass)
                    {
                        state = 0.0;
                    }
                    else if (action == ITV2VirtualZoneActions.Bypass)
                    {
                        state = 1.0;
                    }

                    // Get zone index for the zone.
                    var zoneindex = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindVirtualZoneMappingIndex(zone.ZoneNumber, zone.DeviceID);

                    var control = new ControlOperations();
                    // A fresh ControlOperations is created per call, as in the other Do*Action
                    // methods; no instance is shared between calls.
                    control.SetVirtualZoneStatusBits(ctr, zoneindex, state);
                }


            }
            catch (Exception exception)
            {
                var message = string.Format(CultureInfo.InvariantCulture, "Exception: ITV2ActionObject.DoZoneAction().  Exception Details: {0}", exception.Message);
                ITV2ServerHelper.WriteErrorLog(message);
                ITV2ServerHelper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// Turns one output on or off through its panel's controller, using the panel's AccessCode.
        /// Active passes true, Inactive passes false, and other values do nothing.
        /// </summary>
        public static void DoOutputAction(Guid outputGuid, ITV2OutputActions action)
        {
            try
            {
                // An unknown output GUID leaves output null and ends the method without effect.
                Itv2Output output = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.FindOutputByGuid(outputGuid);
                if (output != null)
                {
                    Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(output.DeviceID);

                    Itv2PanelController ctr = Itv2ServerComponent.GetController(panel.ObjectID);
                    if (ctr == null)
                    {
                        return;
                    }

                    switch (action)
                    {
                        case ITV2OutputActions.Active:
                            {
                                var cntrlOperation = new ControlOperations();
                                // Both cases pass the same fixed 1 as the second argument. Only
                                // the final flag differs between them, while the OutputNumber
                                // identifies the output on the panel.
                                cntrlOperation.OutputActiveInactiveAction(ctr, 1, output.OutputNumber, panel.AccessCode, true);
                                break;
                            }

                        case ITV2OutputActions.Inactive:
                            {
                                var cntrlOperation = new ControlOperations();
                                cntrlOperation.OutputActiveInactiveAction(ctr, 1, output.OutputNumber, panel.AccessCode, false);
                                break;
                            }
                    }
                }
            }
            catch (Exception exception)
            {
                // Logged like the other Do*Action methods: the message goes to the error and trace
                // logs and is not rethrown.
                var message = string.Format(CultureInfo.InvariantCulture,
                                            "Exception: ITV2ActionObject.DoOutputAction().  Exception Details: {0}",
                                            exception.Message);
                ITV2ServerHelper.WriteErrorLog(message);
                ITV2ServerHelper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// Runs panel actions for every cached schedule right away, with no collection step. For
        /// each schedule it fetches the journal actions recorded for the schedule's current state,
        /// "Active" or "Inactive". It then runs DoPanelAction for every panel-type item under each
        /// referenced ITV2Action. Other references go through DoFlow4ScheduleEventCheck4Server.
        /// Unlike the partition, zone, virtual-zone and output variants, it neither skips schedule
        /// ObjectIDs 1, 10 and 11 nor checks whether an inactive interval has ended.
        /// </summary>
        public static void DoAction4ScheduleOnPanel()
        {
            try
            {
                // All five schedule entry points in this class start from this same cached
                // schedule array.
                CoreDSO[] schedulecoreDsOs = TimeSpecObject.FindScheduleObjectsInCache();

                #region For Panel
                foreach (CoreDSO schedulecoreDSO in schedulecoreDsOs)
                {
                    if (schedulecoreDSO == null)
                    {
                        continue;
                    }
                    // The cache holds CoreDSO entries. Each is converted to a DataServiceObject,
                    // and entries that are not TimeSpec are skipped.
                    var schedule = schedulecoreDSO.ToDataServiceObject() as TimeSpec;

                    if (schedule == null)
                    {
                        continue;
                    }
                    // Schedules for Panel
                    DataServiceObject[] journalActions = FindAllJournalActionsByTimeSpecGuid(((ScheduleItem)schedule).GUID, ((ScheduleItem)schedule).Active ? "Active" : "Inactive");
                    if (journalActions == null)
                    {
                        continue;
                    }
                    foreach (DataServiceObject ja in journalActions)
                    {
                        // The journal action is disposed after its iteration. Only its ActionGUID
                        // is read, and that happens inside the using block.
                        using (var journalaction = ja as JournalActions)
                        {
                            if (journalaction == null)
                            {
                                continue;
                            }
                            ITV2Action itv2Action = FindItv2ActionObject(journalaction.ActionGUID);
                            // A null result only means the GUID is not an ITV2Action. The event
                            // path below then decides whether anything runs.
                            if (itv2Action == null)
                            {
                                // It is ACVS actions. So find if there is any specific event using this action.
                                DoFlow4ScheduleEventCheck4Server(journalaction.ActionGUID);
                                continue;
                            }
                            DataServiceObject[] actionItems = ITV2ActionItemsObject.FindAllActionsInDb4ParentId(itv2Action.ObjectID);
                            // A null or empty item list means the action targets nothing, so the
                            // loop moves to the next journal action.
                            if (actionItems == null || !actionItems.Any())
                            {
                                continue;
                            }
                            foreach (DataServiceObject ai in actionItems)
                            {
                                var actiondetails = ai as ITV2ActionItems;
                                if (actiondetails == null)
                                {
                                    continue;
                                }
                                // Only panel-type items run from this path. Partition, zone,
                                // virtual-zone and output items under the same action are handled
                                // by the type-specific schedule methods, which take a device list
                                // from their caller.
                                if (actiondetails.DeviceType != null && actiondetails.DeviceType == Constants.Itv2PanelActionTargetType)
                                {
                                    DoPanelAction(actiondetails.DeviceGUID, (ITV2PanelActions)actiondetails.ActionID);
                                }
                            }
                        }
                    }

                }
                #endregion //For Panel
            }
            catch (Exception exception)
            {
                // One try surrounds every schedule, so an exception stops all remaining schedules
                // for this call; the message is logged and not rethrown.
                var message = string.Format(CultureInfo.InvariantCulture, "Exception: ITV2ActionObject.DoAction4ScheduleOnServer().  Exception Details: {0}", exception.Message);
                ITV2ServerHelper.WriteErrorLog(message);
                ITV2ServerHelper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// Decides scheduled bypass or unbypass for the virtual zones passed in, in three phases.
        /// First it picks the journal actions of each schedule that applies now. Then it keeps
        /// action items aimed at one of the given zones. Finally it hands the collected dictionary
        /// to DoVirtualZoneScheduleAction. There is no try block at this level, so an exception
        /// from the schedule, interval or journal lookups reaches the caller; only the collection
        /// and dispatch helpers catch their own errors.
        /// </summary>
        public static void DoAction4ScheduleOnVirtualZones(CoreDSO[] zonesCoreDsos)
        {
            CoreDSO[] schedulecoreDsOs = TimeSpecObject.FindScheduleObjectsInCache();
            #region For Focus Virtual Zone
            // Keyed by device GUID, then by schedule ObjectID, and holding the action items that
            // schedule applies to that device. It is built fresh per call and filled only through
            // FillScheduleActionMappingCollection.
            var collectionbyScheduleAction = new Dictionary<Guid, Dictionary<int, List<ITV2ActionItems>>>();
            if (schedulecoreDsOs != null)
            {
                foreach (CoreDSO schedulecoreDSO in schedulecoreDsOs)
                {
                    if (schedulecoreDSO == null)
                    {
                        continue;
                    }
                    // Entries that fail the TimeSpec cast are dropped together with the three
                    // reserved ObjectIDs tested next.
                    var timespec = schedulecoreDSO.ToDataServiceObject() as TimeSpec;

                    if (timespec == null || (timespec.ObjectID == 1 || timespec.ObjectID == 10 || timespec.ObjectID == 11)) // 1 = Always, 10 = Never, 11 = Unscheduled
                    {
                        continue;
                    }

                    // filter out the schedules which are already active/inactive
                    DataServiceObject[] dsoTi = FindTimeIntervalObject(timespec.ObjectID);
                    DataServiceObject[] journalActions;
                    if (timespec.Active)
                    {
                        // An active schedule uses its "Active" journal actions at once, without
                        // any interval test.
                        journalActions = FindAllJournalActionsByTimeSpecGuid(((ScheduleItem)timespec).GUID, "Active");
                    }
                    else
                    {
                        // for the inactive schedule check if the inactive time interval is expired or not
                        var ongoing = false;
                        // A null or empty interval result leaves ongoing false, so an inactive
                        // schedule without intervals is skipped.
                        if (dsoTi != null && dsoTi.Any())
                        {
                            foreach (DataServiceObject dso in dsoTi)
                            {
                                var timeInterval = dso as TimeInterval;

                                // Start and end are computed relative to the schedule's
                                // StartDateTime, not to today's date; see GetStartTime.
                                DateTime start = GetStartTime(timespec, timeInterval);
                                DateTime endTime = GetEndTime(timeInterval, start);
                                // ongoing turns true once an interval's end time is already past,
                                // that is, the interval has finished. DateTime.Now is local time,
                                // so the comparison uses the server's local clock.
                                ongoing = DateTime.Now > endTime;
                                if (ongoing)
                                {
                                    break;
                                }
                            }
                        }
                        // An inactive schedule with no finished interval contributes nothing to
                        // this call.
                        if (!ongoing)
                        {
                            // if interval is not expired then continue with the next schedule
                            continue;
                        }
                        // Only inactive schedules that passed the interval test reach this
                        // "Inactive" query.
                        journalActions = FindAllJournalActionsByTimeSpecGuid(((ScheduleItem)timespec).GUID, "Inactive");
                    }

                    // Schedules for Focus Virtual Zone
                    if (journalActions == null)
                    {
                        continue;
                    }
                    foreach (DataServiceObject ja in journalActions)
                    {
                        // The journal action is disposed when this block ends; its ActionGUID is
                        // the only value used, and it is read inside the block.
                        using (var journalaction = ja as JournalActions)
                        {
                            if (journalaction == null)
                            {
                                continue;
                            }
                            // call object

                            ITV2Action acvsv2Action = FindItv2ActionObject(journalaction.ActionGUID);
                            // A GUID that resolves to an ITV2Action has its own items filtered
                            // here. Any other GUID is tried as an event-state action in the else
                            // branch.
                            if (acvsv2Action != null)
                            {
                                DataServiceObject[] actionItems = ITV2ActionItemsObject.FindAllActionsInDb4ParentId(acvsv2Action.ObjectID);
                                var filteredList = new List<ITV2ActionItems>();
                                // A null item list skips to the next journal action without
                                // touching the dictionary.
                                if (actionItems == null) continue;

                                foreach (DataServiceObject ai in actionItems)
                                {
                                    var actiondetails = ai as ITV2ActionItems;
                                    if (actiondetails == null)
                                    {
                                        continue;
                                    }
                                    // An item is kept only if its DeviceType is the virtual-zone
                                    // target and its DeviceGUID equals the GUID of one of the
                                    // passed zones. Each candidate is converted from CoreDSO and
                                    // disposed right after the comparison. With n matching-type
                                    // items and m zones, this converts at most n times m objects,
                                    // because Any stops at the first match.
                                    if (actiondetails.DeviceType != null && actiondetails.DeviceType == Constants.Itv2VirtualZoneActionTargetType && zonesCoreDsos.Where(i =>
                                    {
                                        using (var zone = i.ToDataServiceObject() as Itv2VirtualZone)
                                        {
                                            return zone != null && zone.GUID == actiondetails.DeviceGUID;
                                        }
                                    }).Any())
                                    {
                                        // virtual zone found in schedule
                                        filteredList.Add(actiondetails);
                                        // Recording the item under this schedule's ObjectID lets
                                        // the dispatch step later ask whether that schedule is
                                        // currently active.
                                        FillScheduleActionMappingCollection(collectionbyScheduleAction, actiondetails, timespec);
                                    }


                                }
                            }
                            else
                            {
                                // It is ACVS actions. So find if there is any specific event using this action.
                                DoFlow4ScheduleEventCheck4VirtualZone(journalaction.ActionGUID, zonesCoreDsos, collectionbyScheduleAction, timespec);
                            }
                        }
                    }

                }
            }

            // Dispatch happens once, after every schedule has been gathered, so each device gets a
            // single decision across all schedules rather than one decision per schedule.
            if (collectionbyScheduleAction.Any())
            {
                DoVirtualZoneScheduleAction(collectionbyScheduleAction);
            }

            #endregion //For Focus Virtual Zone
        }

        /// <summary>
        /// Returns every TimeInterval whose ScheduleID equals the schedule's ObjectID, as an array.
        /// It returns null when the query result is not a DataServiceCollection, and callers treat
        /// that the same as having no intervals.
        /// </summary>
        public static DataServiceObject[] FindTimeIntervalObject(int timespecobjId)
        {
            DataServiceObject[] tiDsOs = null;

            var param = new object[] { timespecobjId };
            var dsobjs =
                    ClientServerConnection.Instance.FindCollection(typeof(TimeInterval), "ScheduleID =? ", param) as DataServiceCollection;

            if (dsobjs != null)
            {
                tiDsOs = dsobjs.ToArray();
            }

            return tiDsOs;
        }

        /// <summary>
        /// Builds an interval's start from the date of the schedule's StartDateTime and the time of
        /// day in the interval's StartTime. It then shifts the result by the integer difference
        /// between the interval's first flagged weekday and that date's DayOfWeek. For example, a
        /// flagged day whose enum value is 1 and a start date whose DayOfWeek is 3 give -2, so the
        /// start moves two days earlier. The result is anchored to the schedule's StartDateTime and
        /// does not advance with the current date.
        /// </summary>
        private static DateTime GetStartTime(TimeSpec sched, TimeInterval ti)
        {
            // Hours, minutes and seconds come from the interval; the year, month and day come only
            // from the schedule.
            var StartTime = new DateTime(sched.StartDateTime.Year, sched.StartDateTime.Month, sched.StartDateTime.Day,
                ti.StartTime.Hours, ti.StartTime.Minutes, ti.StartTime.Seconds);

            // Both sides are compared as plain integers, so the shift depends on the numeric
            // values of DaysOfWeekTypes.
            var dow = (int)GetDayOfWeek(ti) - (int)StartTime.DayOfWeek;

            StartTime = StartTime.AddDays(dow);
            return StartTime;
        }

        /// <summary>
        /// Returns the first flagged day in the order Enum.GetValues yields, which is ascending by
        /// numeric value, and returns All when no day is flagged. DOW is never reset between items,
        /// but a true value returns immediately, and the All case does not assign DOW. The All case
        /// therefore never returns from inside the loop.
        /// </summary>
        private static DaysOfWeekTypes GetDayOfWeek(TimeInterval ti)
        {
            bool DOW = false;
            foreach (DaysOfWeekTypes item in Enum.GetValues(typeof(DaysOfWeekTypes)))
            {
                switch (item)
                {
                    case DaysOfWeekTypes.Sunday:
                        DOW = ti.Sunday;
                        break;
                    case DaysOfWeekTypes.Monday:
                        DOW = ti.Monday;
                        break;
                    case DaysOfWeekTypes.Tuesday:
                        DOW = ti.Tuesday;
                        break;
                    case DaysOfWeekTypes.Wednesday:
                        DOW = ti.Wednesday;
                        break;
                    case DaysOfWeekTypes.Thursday:
                        DOW = ti.Thursday;
                        break;
                    case DaysOfWeekTypes.Friday:
                        DOW = ti.Friday;
                        break;
                    case DaysOfWeekTypes.Saturday:
                        DOW = ti.Saturday;
                        break;
                    case DaysOfWeekTypes.All:
                        break;
                }
                if (DOW == true)
                    return item;
            }
            return DaysOfWeekTypes.All;
        }

        /// <summary>
        /// Adds the interval's DurationTime to the computed start, and a span past midnight rolls
        /// into the next day. For example, a 22:00 start plus three hours gives 01:00 on the
        /// following date, and only after that moment does the inactive schedule qualify.
        /// </summary>
        private static DateTime GetEndTime(TimeInterval ti, DateTime start)
        {
            var endTime = start.Add(ti.DurationTime);
            return endTime;
        }
        /// <summary>
        /// Follows the same three phases as the virtual-zone method, aimed at partitions: schedule
        /// filtering, item matching against the given partitions, and one DoAreaScheduleAction call
        /// at the end. The candidates already are DataServiceObject, so they are cast rather than
        /// converted. Partition items reached through event-linked actions join the same dictionary
        /// through DoFlow4ScheduleEventCheck4Area.
        /// </summary>
        public static void DoAction4ScheduleOnPartitions(DataServiceObject[] partitions)
        {
            CoreDSO[] schedulecoreDsOs = TimeSpecObject.FindScheduleObjectsInCache();
            #region For Area
            var collectionbyScheduleAction = new Dictionary<Guid, Dictionary<int, List<ITV2ActionItems>>>();
            // A null schedule array leaves the dictionary empty, so nothing is dispatched.
            if (schedulecoreDsOs != null)
            {
                foreach (CoreDSO schedulecoreDSO in schedulecoreDsOs)
                {
                    if (schedulecoreDSO == null)
                    {
                        continue;
                    }
                    var timespec = schedulecoreDSO.ToDataServiceObject() as TimeSpec;

                    if (timespec == null || (timespec.ObjectID == 1 || timespec.ObjectID == 10 || timespec.ObjectID == 11)) // 1 = Always, 10 = Never, 11 = Unscheduled
                    {
                        continue;
                    }

                    // filter out the schedules which are already active/inactive
                    DataServiceObject[] dsoTi = FindTimeIntervalObject(timespec.ObjectID);
                    DataServiceObject[] journalActions;
                    // The active branch takes its journal actions at once. An inactive schedule
                    // whose intervals have none finished yet contributes nothing in this call.
                    if (timespec.Active)
                    {
                        journalActions = FindAllJournalActionsByTimeSpecGuid(((ScheduleItem)timespec).GUID, "Active");
                    }
                    else
                    {
                        // for the inactive schedule check if the inactive time interval is expired or not
                        var ongoing = false;
                        if (dsoTi != null && dsoTi.Any())
                        {
                            // Each interval is judged on its own: one finished interval is enough,
                            // even if later intervals still lie ahead.
                            foreach (DataServiceObject dso in dsoTi)
                            {
                                var timeInterval = dso as TimeInterval;

                                DateTime start = GetStartTime(timespec, timeInterval);
                                DateTime endTime = GetEndTime(timeInterval, start);
                                ongoing = DateTime.Now > endTime;
                                if (ongoing)
                                {
                                    break;
                                }
                            }
                        }
                        if (!ongoing)
                        {
                            // if interval is not expired then continue with the next schedule
                            continue;
                        }
                        // This "Inactive" query runs only after an interval of the schedule has
                        // ended.
                        journalActions = FindAllJournalActionsByTimeSpecGuid(((ScheduleItem)timespec).GUID, "Inactive");
                    }

                    // Schedules for Area
                    if (journalActions == null)
                    {
                        continue;
                    }
                    foreach (DataServiceObject ja in journalActions)
                    {
                        // The journal action is disposed after its iteration; its ActionGUID is
                        // read inside the block.
                        using (var journalaction = ja as JournalActions)
                        {
                            if (journalaction == null)
                            {
                                continue;
                            }
                            // call object

                            ITV2Action acvsv2Action = FindItv2ActionObject(journalaction.ActionGUID);
                            // Items under a found ITV2Action are filtered directly. Otherwise the
                            // GUID goes to DoFlow4ScheduleEventCheck4Area, which applies the same
                            // partition filter to the event's linked actions.
                            if (acvsv2Action != null)
                            {
                                DataServiceObject[] actionItems = ITV2ActionItemsObject.FindAllActionsInDb4ParentId(acvsv2Action.ObjectID);
                                var filteredList = new List<ITV2ActionItems>();
                                // A null item list moves on to the next journal action.
                                if (actionItems == null) continue;

                                foreach (DataServiceObject ai in actionItems)
                                {
                                    var actiondetails = ai as ITV2ActionItems;
                                    if (actiondetails == null)
                                    {
                                        continue;
                                    }
                                    // Only partition items whose GUID is one of the given
                                    // partitions are collected. The candidates belong to the
                                    // caller and are left undisposed.
                                    if (actiondetails.DeviceType != null && actiondetails.DeviceType == Constants.Itv2PartitionActionTargetType && partitions.Where(i =>
                                    {
                                        var partition = i as Itv2IntrusionPartition;
                                        return partition != null && partition.GUID == actiondetails.DeviceGUID;
                                    }).Any())
                                    {
                                        // Areas found in schedule
                                        filteredList.Add(actiondetails);
                                        // Arm, ArmStay and Disarm items all land in the same list,
                                        // and DoAreaScheduleAction later chooses among them.
                                        FillScheduleActionMappingCollection(collectionbyScheduleAction, actiondetails, timespec);
                                    }


                                }
                            }
                            else
                            {
                                // It is ACVS actions. So find if there is any specific event using this action.
                                DoFlow4ScheduleEventCheck4Area(journalaction.ActionGUID, partitions, collectionbyScheduleAction, timespec);
                            }
                        }
                    }

                }

            }

            // Nothing is dispatched when no schedule touched any of the given partitions.
            if (collectionbyScheduleAction.Any())
            {
                DoAreaScheduleAction(collectionbyScheduleAction);
            }
            #endregion //For Area
        }

        /// <summary>
        /// Zone counterpart of the partition method. It keeps zone-type items whose GUID matches an
        /// Itv2IntrusionZone among the given objects, and finally lets DoZoneScheduleAction choose
        /// Bypass or Unbypass per zone. Array entries of other types never match, because the cast
        /// yields null for them.
        /// </summary>
        public static void DoAction4ScheduleOnZones(DataServiceObject[] zonesCoreDsos)
        {
            CoreDSO[] schedulecoreDsOs = TimeSpecObject.FindScheduleObjectsInCache();
            #region For Zone
            var collectionbyScheduleAction = new Dictionary<Guid, Dictionary<int, List<ITV2ActionItems>>>();
            if (schedulecoreDsOs != null)
            {
                foreach (CoreDSO schedulecoreDSO in schedulecoreDsOs)
                {
                    if (schedulecoreDSO == null)
                    {
                        continue;
                    }
                    var timespec = schedulecoreDSO.ToDataServiceObject() as TimeSpec;

                    // The inline comment names the three ObjectIDs that never take part in zone
                    // scheduling here.
                    if (timespec == null || (timespec.ObjectID == 1 || timespec.ObjectID == 10 || timespec.ObjectID == 11)) // 1 = Always, 10 = Never, 11 = Unscheduled
                    {
                        continue;
                    }

                    // filter out the schedules which are already active/inactive
                    DataServiceObject[] dsoTi = FindTimeIntervalObject(timespec.ObjectID);
                    DataServiceObject[] journalActions;
                    if (timespec.Active)
                    {
                        // Journal actions are queried by the schedule's GUID, while the dictionary
                        // later keys the same schedule by its ObjectID.
                        journalActions = FindAllJournalActionsByTimeSpecGuid(((ScheduleItem)timespec).GUID, "Active");
                    }
                    else
                    {
                        // for the inactive schedule check if the inactive time interval is expired or not
                        var ongoing = false;
                        if (dsoTi != null && dsoTi.Any())
                        {
                            foreach (DataServiceObject dso in dsoTi)
                            {
                                var timeInterval = dso as TimeInterval;

                                DateTime start = GetStartTime(timespec, timeInterval);
                                DateTime endTime = GetEndTime(timeInterval, start);
                                // An interval whose end equals the current instant does not count
                                // yet, because the comparison is strict.
                                ongoing = DateTime.Now > endTime;
                                if (ongoing)
                                {
                                    break;
                                }
                            }
                        }
                        if (!ongoing)
                        {
                            // if interval is not expired then continue with the next schedule
                            continue;
                        }
                        // Items reached from this query describe what should happen while the
                        // schedule is inactive.
                        journalActions = FindAllJournalActionsByTimeSpecGuid(((ScheduleItem)timespec).GUID, "Inactive");
                    }

                    // Schedules for Zone
                    if (journalActions == null)
                    {
                        continue;
                    }
                    foreach (DataServiceObject ja in journalActions)
                    {
                        // The journal action is disposed after its iteration; only its ActionGUID
                        // is used.
                        using (var journalaction = ja as JournalActions)
                        {
                            if (journalaction == null)
                            {
                                continue;
                            }
                            // call object

                            ITV2Action acvsv2Action = FindItv2ActionObject(journalaction.ActionGUID);
                            // A non-ITV2Action GUID is followed through
                            // DoFlow4ScheduleEventCheck4Zone with the same zone array.
                            if (acvsv2Action != null)
                            {
                                DataServiceObject[] actionItems = ITV2ActionItemsObject.FindAllActionsInDb4ParentId(acvsv2Action.ObjectID);
                                var filteredList = new List<ITV2ActionItems>();
                                if (actionItems == null) continue;

                                foreach (DataServiceObject ai in actionItems)
                                {
                                    var actiondetails = ai as ITV2ActionItems;
                                    if (actiondetails == null)
                                    {
                                        continue;
                                    }
                                    // Each item of the zone type costs a scan of the given array,
                                    // which stops at the first Itv2IntrusionZone with the same
                                    // GUID.
                                    if (actiondetails.DeviceType != null && actiondetails.DeviceType == Constants.Itv2ZoneActionTargetType && zonesCoreDsos.Where(i =>
                                    {
                                        var zone = i as Itv2IntrusionZone;
                                        return zone != null && zone.GUID == actiondetails.DeviceGUID;
                                    }).Any())
                                    {
                                        // Zones found in schedule
                                        filteredList.Add(actiondetails);
                                        // The item is stored under the zone's GUID and this
                                        // schedule's ObjectID, next to items from other schedules
                                        // for the same zone.
                                        FillScheduleActionMappingCollection(collectionbyScheduleAction, actiondetails, timespec);
                                    }


                                }
                            }
                            else
                            {
                                // It is ACVS actions. So find if there is any specific event using this action.
                                DoFlow4ScheduleEventCheck4Zone(journalaction.ActionGUID, zonesCoreDsos, collectionbyScheduleAction, timespec);
                            }
                        }
                    }

                }

            }

            if (collectionbyScheduleAction.Any())
            {
                // DoZoneScheduleAction catches its own errors, so a failure during dispatch does
                // not reach this method's caller.
                DoZoneScheduleAction(collectionbyScheduleAction);
            }
            #endregion //For Zone
        }

        /// <summary>
        /// Output counterpart of the partition method. It keeps output-type items whose GUID
        /// matches an Itv2IntrusionOutput among the given objects. DoOutputScheduleAction then
        /// chooses Inactive or Active per output.
        /// </summary>
        public static void DoAction4ScheduleOnOutputs(DataServiceObject[] outputsDsos)
        {
            CoreDSO[] schedulecoreDsOs = TimeSpecObject.FindScheduleObjectsInCache();
            #region For Output
            var collectionbyScheduleAction = new Dictionary<Guid, Dictionary<int, List<ITV2ActionItems>>>();
            if (schedulecoreDsOs != null)
            {
                foreach (CoreDSO schedulecoreDSO in schedulecoreDsOs)
                {
                    if (schedulecoreDSO == null)
                    {
                        continue;
                    }
                    var timespec = schedulecoreDSO.ToDataServiceObject() as TimeSpec;

                    if (timespec == null || (timespec.ObjectID == 1 || timespec.ObjectID == 10 || timespec.ObjectID == 11)) // 1 = Always, 10 = Never, 11 = Unscheduled
                    {
                        continue;
                    }

                    // filter out the schedules which are already active/inactive
                    DataServiceObject[] dsoTi = FindTimeIntervalObject(timespec.ObjectID);
                    DataServiceObject[] journalActions;
                    // Active schedules read their "Active" journal actions; inactive ones first
                    // need an interval that has ended.
                    if (timespec.Active)
                    {
                        journalActions = FindAllJournalActionsByTimeSpecGuid(((ScheduleItem)timespec).GUID, "Active");
                    }
                    else
                    {
                        // for the inactive schedule check if the inactive time interval is expired or not
                        var ongoing = false;
                        if (dsoTi != null && dsoTi.Any())
                        {
                            foreach (DataServiceObject dso in dsoTi)
                            {
                                var timeInterval = dso as TimeInterval;

                                DateTime start = GetStartTime(timespec, timeInterval);
                                DateTime endTime = GetEndTime(timeInterval, start);
                                // Each interval's end is recomputed on every call from the
                                // schedule's StartDateTime and the interval's duration.
                                ongoing = DateTime.Now > endTime;
                                if (ongoing)
                                {
                                    break;
                                }
                            }
                        }
                        if (!ongoing)
                        {
                            // if interval is not expired then continue with the next schedule
                            continue;
                        }
                        journalActions = FindAllJournalActionsByTimeSpecGuid(((ScheduleItem)timespec).GUID, "Inactive");
                    }

                    // Schedules for Output
                    if (journalActions == null)
                    {
                        continue;
                    }
                    foreach (DataServiceObject ja in journalActions)
                    {
                        // Disposed after each iteration; only ActionGUID is read from the journal
                        // action.
                        using (var journalaction = ja as JournalActions)
                        {
                            if (journalaction == null)
                            {
                                continue;
                            }
                            // call object

                            ITV2Action acvsv2Action = FindItv2ActionObject(journalaction.ActionGUID);
                            // A GUID that is not an ITV2Action is handed to
                            // DoFlow4ScheduleEventCheck4Output with the same output array.
                            if (acvsv2Action != null)
                            {
                                DataServiceObject[] actionItems = ITV2ActionItemsObject.FindAllActionsInDb4ParentId(acvsv2Action.ObjectID);
                                var filteredList = new List<ITV2ActionItems>();
                                if (actionItems == null) continue;

                                foreach (DataServiceObject ai in actionItems)
                                {
                                    var actiondetails = ai as ITV2ActionItems;
                                    if (actiondetails == null)
                                    {
                                        continue;
                                    }
                                    // Matching is by GUID against Itv2IntrusionOutput entries
                                    // only; other objects in the array are ignored.
                                    if (actiondetails.DeviceType != null && actiondetails.DeviceType == Constants.Itv2OutputActionTargetType && outputsDsos.Where(i =>
                                    {
                                        var output = i as Itv2IntrusionOutput;
                                        return output != null && output.GUID == actiondetails.DeviceGUID;
                                    }).Any())
                                    {
                                        // Outputs found in schedule
                                        filteredList.Add(actiondetails);
                                        FillScheduleActionMappingCollection(collectionbyScheduleAction, actiondetails, timespec);
                                    }


                                }
                            }
                            else
                            {
                                // It is ACVS actions. So find if there is any specific event using this action.
                                DoFlow4ScheduleEventCheck4Output(journalaction.ActionGUID, outputsDsos, collectionbyScheduleAction, timespec);
                            }
                        }
                    }

                }

            }

            if (collectionbyScheduleAction.Any())
            {
                // One decision is made per output GUID across all collected schedules.
                DoOutputScheduleAction(collectionbyScheduleAction);
            }
            #endregion //For Output
        }
        // For panel
        public static void DoFlow4ScheduleEventCheck4Server(Guid actionGuid)
        {
            // Follows a journal action that is a ChangeEventStateAction. The record is found by
            // GUID and fetched again by ObjectID to read its EventGUID. Every EventActionItemPair
            // for that event whose item is an ITV2Action then leads to that action's items.
            // Panel-type items among them run through DoPanelAction immediately, while other item
            // types are ignored on this path.
            ChangeEventStateAction action = FindEventActionObject(actionGuid);
            if (action != null)
            {
                // Event Found
                ChangeEventStateAction eventObj = FindEventGuid4MChangeEventStateAction(action.ObjectID);
                if (eventObj != null)
                {
                    // Only pairs whose item class is ITV2Action are returned, so the cast below
                    // drops only records of another type.
                    DataServiceObject[] colEventActionItemPair = FindEventActionItemCollection4MEventGuidInCache(eventObj.EventGUID);
                    if (colEventActionItemPair != null && colEventActionItemPair.Any())
                    {
                        // Find the action object which triggers this event. 
                        foreach (DataServiceObject actionItem in colEventActionItemPair)
                        {
                            var eventactionItemPair = actionItem as EventActionItemPair;
                            if (eventactionItemPair == null)
                            {
                                continue;
                            }
                            // Each pair's ActionItemGUID names an ITV2Action; a GUID that does not
                            // resolve is skipped.
                            ITV2Action acvsv2Action = FindItv2ActionObject(eventactionItemPair.ActionItemGUID);
                            if (acvsv2Action != null)
                            {
                                DataServiceObject[] actionitems = ITV2ActionItemsObject.FindAllActionsInDb4ParentId(acvsv2Action.ObjectID);
                                if (actionitems != null && actionitems.Any())
                                {
                                    foreach (DataServiceObject a in actionitems)
                                    {
                                        var actiondetails = a as ITV2ActionItems;
                                        if (actiondetails == null)
                                        {
                                            continue;
                                        }
                                        if (actiondetails.DeviceType != null && actiondetails.DeviceType == Constants.Itv2PanelActionTargetType)
                                        {
                                            // The panel action runs once for each matching item,
                                            // so two pairs pointing at the same panel trigger two
                                            // sync requests, which DoPanelAction may then drop on
                                            // its own checks.
                                            DoPanelAction(actiondetails.DeviceGUID, (ITV2PanelActions)actiondetails.ActionID);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }

        // For Area
        private static void DoFlow4ScheduleEventCheck4Area(Guid actionGuid, DataServiceObject[] floorCollection, Dictionary<Guid, Dictionary<int, List<ITV2ActionItems>>> collectionbyScheduleAction, TimeSpec timespec)
        {
            // Uses the same event chain as the panel variant, but instead of acting it records
            // partition items that match one of floorCollection's partitions. They are stored
            // under the schedule that referenced the event-state action. The dictionary belongs to
            // the caller, so these items compete with directly linked items in
            // DoAreaScheduleAction.
            ChangeEventStateAction action = FindEventActionObject(actionGuid);
            if (action != null)
            {
                ChangeEventStateAction eventObj = FindEventGuid4MChangeEventStateAction(action.ObjectID);
                if (eventObj != null)
                {
                    DataServiceObject[] colEventActionItemPair = FindEventActionItemCollection4MEventGuidInCache(eventObj.EventGUID);
                    if (colEventActionItemPair != null && colEventActionItemPair.Any())
                    {
                        foreach (DataServiceObject actionItem in colEventActionItemPair)
                        {
                            var eventactionItemPair = actionItem as EventActionItemPair;
                            if (eventactionItemPair == null)
                            {
                                continue;
                            }
                            ITV2Action acvsv2Action = FindItv2ActionObject(eventactionItemPair.ActionItemGUID);
                            if (acvsv2Action != null)
                            {
                                // A null item list for one linked action only skips that action;
                                // the other pairs are still processed.
                                DataServiceObject[] actionitems = ITV2ActionItemsObject.FindAllActionsInDb4ParentId(acvsv2Action.ObjectID);
                                var filteredList = new List<ITV2ActionItems>();
                                if (actionitems != null)
                                {
                                    foreach (DataServiceObject a in actionitems)
                                    {
                                        var actiondetails = a as ITV2ActionItems;
                                        if (actiondetails == null)
                                        {
                                            continue;
                                        }
                                        // floorCollection is the partition array passed in by
                                        // DoAction4ScheduleOnPartitions, matched by GUID against
                                        // Itv2IntrusionPartition entries only.
                                        if (actiondetails.DeviceType != null && actiondetails.DeviceType == Constants.Itv2PartitionActionTargetType && floorCollection.Where(i =>
                                            {
                                                var partition = i as Itv2IntrusionPartition;
                                                return partition != null && partition.GUID == actiondetails.DeviceGUID;
                                            }).Any())
                                        {
                                            // Areas found in schedule
                                            filteredList.Add(actiondetails);
                                            // The item is recorded under the referencing
                                            // schedule's ObjectID, not under anything from the
                                            // event, so that schedule's active state decides the
                                            // outcome later.
                                            FillScheduleActionMappingCollection(collectionbyScheduleAction, actiondetails, timespec);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }

        // For Zone
        private static void DoFlow4ScheduleEventCheck4Zone(Guid actionGuid, DataServiceObject[] floorCollection,
                                                           Dictionary<Guid, Dictionary<int, List<ITV2ActionItems>>> collectionbyScheduleAction, TimeSpec timespec)
        {
            // Zone version of the event chain: zone-type items whose GUID matches an
            // Itv2IntrusionZone in floorCollection are added to the caller's dictionary, and
            // nothing is executed here.
            ChangeEventStateAction action = FindEventActionObject(actionGuid);
            if (action != null)
            {
                ChangeEventStateAction eventObj = FindEventGuid4MChangeEventStateAction(action.ObjectID);
                if (eventObj != null)
                {
                    DataServiceObject[] colEventActionItemPair = FindEventActionItemCollection4MEventGuidInCache(eventObj.EventGUID);
                    if (colEventActionItemPair != null && colEventActionItemPair.Any())
                    {
                        foreach (DataServiceObject actionItem in colEventActionItemPair)
                        {
                            var eventactionItemPair = actionItem as EventActionItemPair;
                            if (eventactionItemPair == null)
                            {
                                continue;
                            }
                            // Each linked pair is resolved independently, so one event can
                            // contribute items from several ITV2Action records.
                            ITV2Action acvsv2Action = FindItv2ActionObject(eventactionItemPair.ActionItemGUID);
                            if (acvsv2Action != null)
                            {
                                DataServiceObject[] actionitems = ITV2ActionItemsObject.FindAllActionsInDb4ParentId(acvsv2Action.ObjectID);
                                var filteredList = new List<ITV2ActionItems>();
                                if (actionitems != null)
                                {
                                    foreach (DataServiceObject a in actionitems)
                                    {
                                        var actiondetails = a as ITV2ActionItems;
                                        if (actiondetails == null)
                                        {
                                            continue;
                                        }
                                        if (actiondetails.DeviceType != null && actiondetails.DeviceType == Constants.Itv2ZoneActionTargetType && floorCollection.Where(i =>
                                        {
                                            var zone = i as Itv2IntrusionZone;
                                            return zone != null && zone.GUID == actiondetails.DeviceGUID;
                                        }).Any())
                                        {
                                            // Zones found in schedule
                                            filteredList.Add(actiondetails);
                                            // These items join the directly linked zone items for
                                            // the same schedule and device in the caller's
                                            // dictionary.
                                            FillScheduleActionMappingCollection(collectionbyScheduleAction, actiondetails, timespec);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }
        // For Focus Virtual Zone
        private static void DoFlow4ScheduleEventCheck4VirtualZone(Guid actionGuid, CoreDSO[] floorCollection,
                                                           Dictionary<Guid, Dictionary<int, List<ITV2ActionItems>>> collectionbyScheduleAction, TimeSpec timespec)
        {
            // Virtual-zone version of the event chain. floorCollection arrives as CoreDSO, so each
            // candidate is converted to Itv2VirtualZone and disposed inside the comparison, as in
            // DoAction4ScheduleOnVirtualZones.
            ChangeEventStateAction action = FindEventActionObject(actionGuid);
            if (action != null)
            {
                ChangeEventStateAction eventObj = FindEventGuid4MChangeEventStateAction(action.ObjectID);
                if (eventObj != null)
                {
                    DataServiceObject[] colEventActionItemPair = FindEventActionItemCollection4MEventGuidInCache(eventObj.EventGUID);
                    if (colEventActionItemPair != null && colEventActionItemPair.Any())
                    {
                        foreach (DataServiceObject actionItem in colEventActionItemPair)
                        {
                            var eventactionItemPair = actionItem as EventActionItemPair;
                            if (eventactionItemPair == null)
                            {
                                continue;
                            }
                            ITV2Action acvsv2Action = FindItv2ActionObject(eventactionItemPair.ActionItemGUID);
                            if (acvsv2Action != null)
                            {
                                DataServiceObject[] actionitems = ITV2ActionItemsObject.FindAllActionsInDb4ParentId(acvsv2Action.ObjectID);
                                var filteredList = new List<ITV2ActionItems>();
                                if (actionitems != null)
                                {
                                    foreach (DataServiceObject a in actionitems)
                                    {
                                        var actiondetails = a as ITV2ActionItems;
                                        if (actiondetails == null)
                                        {
                                            continue;
                                        }
                                        if (actiondetails.DeviceType != null && actiondetails.DeviceType == Constants.Itv2VirtualZoneActionTargetType && floorCollection.Where(i =>
                                        {
                                            // The converted zone lives only for one comparison; it
                                            // is disposed before the next candidate is tried.
                                            using (Itv2VirtualZone zone = i.ToDataServiceObject() as Itv2VirtualZone)
                                            {
                                                return zone != null && zone.GUID == actiondetails.DeviceGUID;
                                            }
                                        }).Any())
                                        {
                                            // Zones found in schedule
                                            filteredList.Add(actiondetails);
                                            // The item is stored under the virtual zone's GUID,
                                            // which is the key DoVirtualZoneScheduleAction later
                                            // passes to DoVirtualZoneAction.
                                            FillScheduleActionMappingCollection(collectionbyScheduleAction, actiondetails, timespec);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }
        // For outputs
        private static void DoFlow4ScheduleEventCheck4Output(Guid actionGuid, DataServiceObject[] floorCollection,
                                                           Dictionary<Guid, Dictionary<int, List<ITV2ActionItems>>> collectionbyScheduleAction, TimeSpec timespec)
        {
            // Output version of the event chain: output-type items whose GUID matches an
            // Itv2IntrusionOutput in floorCollection are added, and the caller's
            // DoOutputScheduleAction decides later.
            ChangeEventStateAction action = FindEventActionObject(actionGuid);
            if (action != null)
            {
                ChangeEventStateAction eventObj = FindEventGuid4MChangeEventStateAction(action.ObjectID);
                if (eventObj != null)
                {
                    DataServiceObject[] colEventActionItemPair = FindEventActionItemCollection4MEventGuidInCache(eventObj.EventGUID);
                    if (colEventActionItemPair != null && colEventActionItemPair.Any())
                    {
                        foreach (DataServiceObject actionItem in colEventActionItemPair)
                        {
                            var eventactionItemPair = actionItem as EventActionItemPair;
                            if (eventactionItemPair == null)
                            {
                                continue;
                            }
                            ITV2Action acvsv2Action = FindItv2ActionObject(eventactionItemPair.ActionItemGUID);
                            if (acvsv2Action != null)
                            {
                                // Items are fetched by the linked action's ObjectID, the same way
                                // ActionChange finds its children.
                                DataServiceObject[] actionitems = ITV2ActionItemsObject.FindAllActionsInDb4ParentId(acvsv2Action.ObjectID);
                                var filteredList = new List<ITV2ActionItems>();
                                if (actionitems != null)
                                {
                                    foreach (DataServiceObject a in actionitems)
                                    {
                                        var actiondetails = a as ITV2ActionItems;
                                        if (actiondetails == null)
                                        {
                                            continue;
                                        }
                                        if (actiondetails.DeviceType != null && actiondetails.DeviceType == Constants.Itv2OutputActionTargetType && floorCollection.Where(i =>
                                        {
                                            var output = i as Itv2IntrusionOutput;
                                            return output != null && output.GUID == actiondetails.DeviceGUID;
                                        }).Any())
                                        {
                                            //Outputs found in schedule
                                            filteredList.Add(actiondetails);
                                            FillScheduleActionMappingCollection(collectionbyScheduleAction, actiondetails, timespec);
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
        /// Adds one action item to the two-level dictionary under its DeviceGUID and the schedule's
        /// ObjectID, creating whichever level is missing. For example, items a and b for device G
        /// from schedule 5, followed by item c for G from schedule 7, give {G: {5: [a, b], 7:
        /// [c]}}. Items are appended without a duplicate check. Any exception is caught here and
        /// does not reach the caller.
        /// </summary>
        private static void FillScheduleActionMappingCollection(Dictionary<Guid, Dictionary<int, List<ITV2ActionItems>>> CollectionbyScheduleAction, ITV2ActionItems actiondetails, TimeSpec timespec)
        {
            try
            {
                if (CollectionbyScheduleAction.ContainsKey(actiondetails.DeviceGUID))
                {
                    // gets the dic of deviceguid, schedule on vz
                    Dictionary<int, List<ITV2ActionItems>> itemsdic = CollectionbyScheduleAction[actiondetails.DeviceGUID];
                    // An inner dictionary that is present but null or empty is replaced by a fresh
                    // one holding just this item.
                    if (itemsdic != null && itemsdic.Any())
                    {
                        //check if the mapping is ready for this schedule
                        if (itemsdic.ContainsKey(timespec.ObjectID))
                        {
                            List<ITV2ActionItems> c;
                            c = itemsdic[timespec.ObjectID];

                            // gets collection of schedule on collection.
                            if (c != null && c.Any())
                            {
                                c.Add(actiondetails);
                            }
                            else
                            {
                                c = new List<ITV2ActionItems>() { actiondetails };
                            }
                            itemsdic[timespec.ObjectID] = c;
                        }
                        else
                        {
                            var achangelist = new List<ITV2ActionItems>() { actiondetails };
                            // The first item for a new schedule on a known device starts that
                            // schedule's list.
                            itemsdic.Add(timespec.ObjectID, achangelist);
                            CollectionbyScheduleAction[actiondetails.DeviceGUID] = itemsdic;
                        }
                    }
                    else
                    {
                        itemsdic = new Dictionary<int, List<ITV2ActionItems>>();
                        var actiondetailslist = new List<ITV2ActionItems>() { actiondetails };
                        itemsdic.Add(timespec.ObjectID, actiondetailslist);
                    }
                    // The write-back stores an inner dictionary created in the else branch above;
                    // for an existing one it rewrites the same reference.
                    CollectionbyScheduleAction[actiondetails.DeviceGUID] = itemsdic;
                }
                else
                {
                    // if the key not found then need to enter 
                    var itemsdic = new Dictionary<int, List<ITV2ActionItems>>();
                    var actiondetailsList = new List<ITV2ActionItems>() { actiondetails };
                    itemsdic.Add(timespec.ObjectID, actiondetailsList);
                    // The first item for a device creates both levels at once.
                    CollectionbyScheduleAction.Add(actiondetails.DeviceGUID, itemsdic);

                }
            }
            catch (Exception exception)
            {
                var message = String.Format(CultureInfo.InvariantCulture, "Exception: FillScheduleActionMappingCollection.  Exception Details: {0}\n Stack trace: {1}", exception.Message, exception.StackTrace);
            }
        }

        /// <summary>
        /// Makes one decision per partition GUID. If any schedule recorded for the partition is
        /// active now, only the active schedules' items count; otherwise the inactive ones do.
        /// CallCollectionAreaArmDisarm then picks Arm, Disarm or ArmStay in that priority, for
        /// example active schedule 5 with ArmStay plus active schedule 7 with Arm gives Arm. The
        /// try surrounds the whole loop, so an exception on one partition stops the rest and is not
        /// passed on.
        /// </summary>
        private static void DoAreaScheduleAction(Dictionary<Guid, Dictionary<int, List<ITV2ActionItems>>> areaCollectionbyScheduleAction)
        {
            try
            {
                foreach (var CollectionbyScheduleAction in areaCollectionbyScheduleAction)
                {
                    // find the activated schedule
                    var timespecs = CollectionbyScheduleAction.Value.Where(i =>
                        TimeSpecObject.FindScheduleObject(i.Key).Active);

                    // find the deactivated schedule
                    var timespecInActive = CollectionbyScheduleAction.Value.Where(i =>
                        !TimeSpecObject.FindScheduleObject(i.Key).Active);

                    if (timespecs.Any())
                    {
                        int actionVal = CallCollectionAreaArmDisarm(timespecs);
                        // -1 means no recognized partition action was found among the chosen
                        // schedules' items.
                        if (actionVal != -1)
                        {
                            // Do action on the area.
                            DoPartitionAction(CollectionbyScheduleAction.Key, (ITV2PartitionActions)actionVal);
                        }
                    }
                    else if (timespecInActive.Any())
                    {
                        // Inactive schedules are used only when none are active for this
                        // partition; their items come from "Inactive" journal actions.
                        int actionVal = CallCollectionAreaArmDisarm(timespecInActive);
                        if (actionVal != -1)
                        {
                            // Do action on the area.
                            DoPartitionAction(CollectionbyScheduleAction.Key, (ITV2PartitionActions)actionVal);
                        }
                    }


                }
            }
            catch (Exception exception)
            {
                var message = String.Format(CultureInfo.InvariantCulture, "Exception: DoAreaScheduleAction.  Exception Details: {0}\n Stack trace: {1}", exception.Message, exception.StackTrace);
            }
        }

        /// <summary>
        /// Zone version of the per-device decision: active schedules outrank inactive ones, and
        /// CallCollectionZoneBypassReset prefers Bypass over Unbypass. For example, one active
        /// schedule with Unbypass and another with Bypass gives Bypass.
        /// </summary>
        private static void DoZoneScheduleAction(Dictionary<Guid, Dictionary<int, List<ITV2ActionItems>>> zoneCollectionbyScheduleAction)
        {
            try
            {
                foreach (var CollectionbyScheduleAction in zoneCollectionbyScheduleAction)
                {
                    // find the activated schedule
                    var timespecs = CollectionbyScheduleAction.Value.Where(i =>
                        TimeSpecObject.FindScheduleObject(i.Key).Active);

                    // find the deactivated schedule
                    var timespecInActive = CollectionbyScheduleAction.Value.Where(i =>
                        !TimeSpecObject.FindScheduleObject(i.Key).Active);

                    if (timespecs.Any())
                    {
                        // The chosen number is cast to ITV2ZoneActions and goes through
                        // DoZoneAction's own lookups and controller check.
                        int actionVal = CallCollectionZoneBypassReset(timespecs);
                        if (actionVal != -1)
                        {
                            // Do action on the zone.
                            DoZoneAction(CollectionbyScheduleAction.Key, (ITV2ZoneActions)actionVal);
                        }
                    }
                    else if (timespecInActive.Any())
                    {
                        // Reached only when no schedule for this zone is active.
                        int actionVal = CallCollectionZoneBypassReset(timespecInActive);
                        if (actionVal != -1)
                        {
                            // Do action on the zone.
                            DoZoneAction(CollectionbyScheduleAction.Key, (ITV2ZoneActions)actionVal);
                        }
                    }


                }
            }
            catch (Exception exception)
            {
                var message = String.Format(CultureInfo.InvariantCulture, "Exception: DoAreaScheduleAction.  Exception Details: {0}\n Stack trace: {1}", exception.Message, exception.StackTrace);
            }
        }

        /// <summary>
        /// Virtual-zone version of the decision. It uses the zone chooser, which compares ActionID
        /// with ITV2ZoneActions values, and casts the resulting number to ITV2VirtualZoneActions.
        /// Changing either enum's numbers therefore changes what a virtual-zone item does here.
        /// </summary>
        private static void DoVirtualZoneScheduleAction(Dictionary<Guid, Dictionary<int, List<ITV2ActionItems>>> zoneCollectionbyScheduleAction)
        {
            try
            {
                foreach (var CollectionbyScheduleAction in zoneCollectionbyScheduleAction)
                {
                    // find the activated schedule
                    var timespecs = CollectionbyScheduleAction.Value.Where(i =>
                        TimeSpecObject.FindScheduleObject(i.Key).Active);

                    // find the deactivated schedule
                    var timespecInActive = CollectionbyScheduleAction.Value.Where(i =>
                        !TimeSpecObject.FindScheduleObject(i.Key).Active);

                    if (timespecs.Any())
                    {
                        // Active schedules decide first, and DoVirtualZoneAction then writes 1.0
                        // for Bypass or 0.0 otherwise.
                        int actionVal = CallCollectionZoneBypassReset(timespecs);
                        if (actionVal != -1)
                        {
                            // Do action on the virtual zone.
                            DoVirtualZoneAction(CollectionbyScheduleAction.Key, (ITV2VirtualZoneActions)actionVal);
                        }
                    }
                    else if (timespecInActive.Any())
                    {
                        int actionVal = CallCollectionZoneBypassReset(timespecInActive);
                        if (actionVal != -1)
                        {
                            // Do action on the virtual zone.
                            DoVirtualZoneAction(CollectionbyScheduleAction.Key, (ITV2VirtualZoneActions)actionVal);
                        }
                    }


                }
            }
            catch (Exception exception)
            {
                var message = String.Format(CultureInfo.InvariantCulture, "Exception: DoAreaScheduleAction.  Exception Details: {0}\n Stack trace: {1}", exception.Message, exception.StackTrace);
            }
        }

        /// <summary>
        /// Output version of the decision: active schedules outrank inactive ones, and
        /// CallCollectionOutputActiveInactive prefers Inactive over Active when both appear.
        /// </summary>
        private static void DoOutputScheduleAction(Dictionary<Guid, Dictionary<int, List<ITV2ActionItems>>> outputCollectionbyScheduleAction)
        {
            try
            {
                foreach (var CollectionbyScheduleAction in outputCollectionbyScheduleAction)
                {
                    // find the activated schedule
                    var timespecs = CollectionbyScheduleAction.Value.Where(i =>
                        TimeSpecObject.FindScheduleObject(i.Key).Active);

                    // find the deactivated schedule
                    var timespecInActive = CollectionbyScheduleAction.Value.Where(i =>
                        !TimeSpecObject.FindScheduleObject(i.Key).Active);

                    if (timespecs.Any())
                    {
                        // The chosen number is cast to ITV2OutputActions before DoOutputAction
                        // runs it.
                        int actionVal = CallCollectionOutputActiveInactive(timespecs);
                        if (actionVal != -1)
                        {
                            // Do action on the output.
                            DoOutputAction(CollectionbyScheduleAction.Key, (ITV2OutputActions)actionVal);
                        }
                    }
                    else if (timespecInActive.Any())
                    {
                        int actionVal = CallCollectionOutputActiveInactive(timespecInActive);
                        if (actionVal != -1)
                        {
                            // Do action on the output.
                            DoOutputAction(CollectionbyScheduleAction.Key, (ITV2OutputActions)actionVal);
                        }
                    }


                }
            }
            catch (Exception exception)
            {
                var message = String.Format(CultureInfo.InvariantCulture, "Exception: DoAreaScheduleAction.  Exception Details: {0}\n Stack trace: {1}", exception.Message, exception.StackTrace);
            }
        }

        /// <summary>
        /// Returns the action to apply as an int, checking Arm, then Disarm, then ArmStay, and
        /// returns -1 when none of them appears in any given schedule's items. Each test is true as
        /// soon as one schedule entry holds an item with that ActionID. The FindScheduleObject
        /// projection adds one lookup per matching schedule, but its results are only counted,
        /// never inspected.
        /// </summary>
        private static int CallCollectionAreaArmDisarm(IEnumerable<KeyValuePair<int, List<ITV2ActionItems>>> scheduleCollection)
        {
            // The input is materialized once. The callers pass lazy Where queries that look
            // schedules up on every enumeration, and each of the three tests below enumerates
            // again.
            var timespecList = scheduleCollection as KeyValuePair<int, List<ITV2ActionItems>>[] ?? scheduleCollection.ToArray();

            // if arm selected
            if (timespecList.Select(t => new { timeSpec = t, result = t.Value.Where(i => i.ActionID == (int)ITV2PartitionActions.Arm) }).Where(@t => @t.result.Any()).Select(@t => TimeSpecObject.FindScheduleObject(@t.timeSpec.Key)).ToList().Any())
            {
                return (int)ITV2PartitionActions.Arm;
            }

            // if disarm selected
            if (timespecList.Select(t => new { timeSpec = t, result = t.Value.Where(i => i.ActionID == (int)ITV2PartitionActions.Disarm) }).Where(@t => @t.result.Any()).Select(@t => TimeSpecObject.FindScheduleObject(@t.timeSpec.Key)).ToList().Any())
            {
                return (int)ITV2PartitionActions.Disarm;
            }

            // if arm stay selected
            if (timespecList.Select(t => new { timeSpec = t, result = t.Value.Where(i => i.ActionID == (int)ITV2PartitionActions.ArmStay) }).Where(@t => @t.result.Any()).Select(@t => TimeSpecObject.FindScheduleObject(@t.timeSpec.Key)).ToList().Any())
            {
                return (int)ITV2PartitionActions.ArmStay;
            }

            return -1;
        }

        /// <summary>
        /// Bypass wins over Unbypass, and -1 means neither appears. DoVirtualZoneScheduleAction
        /// also uses this result after a numeric cast.
        /// </summary>
        private static int CallCollectionZoneBypassReset(IEnumerable<KeyValuePair<int, List<ITV2ActionItems>>> scheduleCollection)
        {
            // Materialized once for the same reason as in the area chooser: the two tests below
            // would otherwise rerun the caller's schedule lookups.
            var timespecList = scheduleCollection as KeyValuePair<int, List<ITV2ActionItems>>[] ?? scheduleCollection.ToArray();

            // if bypass selected
            if (timespecList.Select(t => new { timeSpec = t, result = t.Value.Where(i => i.ActionID == (int)ITV2ZoneActions.Bypass) }).Where(@t => @t.result.Any()).Select(@t => TimeSpecObject.FindScheduleObject(@t.timeSpec.Key)).ToList().Any())
            {
                return (int)ITV2ZoneActions.Bypass;
            }

            // if reset selected
            if (timespecList.Select(t => new { timeSpec = t, result = t.Value.Where(i => i.ActionID == (int)ITV2ZoneActions.Unbypass) }).Where(@t => @t.result.Any()).Select(@t => TimeSpecObject.FindScheduleObject(@t.timeSpec.Key)).ToList().Any())
            {
                return (int)ITV2ZoneActions.Unbypass;
            }

            return -1;
        }

        /// <summary>
        /// Checks Inactive before Active, so an output with both actions in the chosen schedules is
        /// turned off; -1 means neither appears.
        /// </summary>
        private static int CallCollectionOutputActiveInactive(IEnumerable<KeyValuePair<int, List<ITV2ActionItems>>> scheduleCollection)
        {
            var timespecList = scheduleCollection as KeyValuePair<int, List<ITV2ActionItems>>[] ?? scheduleCollection.ToArray();

            // if off selected
            if (timespecList.Select(t => new { timeSpec = t, result = t.Value.Where(i => i.ActionID == (int)ITV2OutputActions.Inactive) }).Where(@t => @t.result.Any()).Select(@t => TimeSpecObject.FindScheduleObject(@t.timeSpec.Key)).ToList().Any())
            {
                return (int)ITV2OutputActions.Inactive;
            }

            // if on selected
            if (timespecList.Select(t => new { timeSpec = t, result = t.Value.Where(i => i.ActionID == (int)ITV2OutputActions.Active) }).Where(@t => @t.result.Any()).Select(@t => TimeSpecObject.FindScheduleObject(@t.timeSpec.Key)).ToList().Any())
            {
                return (int)ITV2OutputActions.Active;
            }

            return -1;
        }


        /// <summary>
        /// Returns the EventActionItemPair records for one event whose ActionItemClassType is
        /// ITV2Action's full type name. It returns null when the query result is not a
        /// DataServiceCollection, and the callers treat that like an empty result.
        /// </summary>
        public static DataServiceObject[] FindEventActionItemCollection4MEventGuidInCache(Guid eventguid)
        {
            DataServiceObject[] eventActionItemPairDsOs = null;

            var param = new object[] { eventguid, typeof(ITV2Action).FullName };
            var eventActionItemPairObjs = ClientServerConnection.Instance.FindCollection(typeof(EventActionItemPair),
                                                                                    "EventGUID=? and ActionItemClassType=?",
                                                                                    param) as DataServiceCollection;
            if (eventActionItemPairObjs != null)
            {
                eventActionItemPairDsOs = eventActionItemPairObjs.ToArray();

            }
            return eventActionItemPairDsOs;
        }

        /// <summary>
        /// Looks up the ChangeEventStateAction by ClassType and ObjectID and returns null when no
        /// object is found or it has another type. Callers already hold this record from
        /// FindEventActionObject and use the result only for its EventGUID.
        /// </summary>
        public static ChangeEventStateAction FindEventGuid4MChangeEventStateAction(int objectid)
        {
            var param = new object[] { typeof(ChangeEventStateAction).FullName, objectid };

            object eventFound = ClientServerConnection.Instance.FindObject(typeof(ChangeEventStateAction),
                                                                                    "ClassType = ? and ObjectID = ? ",
                                                                                    param);
            return eventFound as ChangeEventStateAction;
        }

        /// <summary>
        /// Searches CoreActionItem records for the given GUID whose ClassType is
        /// ChangeEventStateAction's full name. The as cast gives null when nothing matches.
        /// </summary>
        public static ChangeEventStateAction FindEventActionObject(Guid actionguid)
        {
            var param = new object[] { typeof(ChangeEventStateAction).FullName, actionguid };

            object actionFound = ClientServerConnection.Instance.FindObject(typeof(CoreActionItem), "ClassType = ? and GUID = ? ", param);

            return actionFound as ChangeEventStateAction;
        }
        /// <summary>
        /// Returns the JournalActions whose SourceGUID is the schedule's GUID and whose EnumValue
        /// equals currentstate. It returns null when the result is not a DataServiceCollection.
        /// </summary>
        public static DataServiceObject[] FindAllJournalActionsByTimeSpecGuid(Guid timespecGuid, string currentstate)
        {
            DataServiceObject[] colEventActionItemPair = null;

            var param = new object[] { timespecGuid, currentstate };
            var eventActionItemPairObjs =
                ClientServerConnection.Instance.FindCollection(typeof(JournalActions),
                                                                "SourceGUID=? and EnumValue = ?",
                                                                param) as DataServiceCollection;
            if (eventActionItemPairObjs != null)
            {
                colEventActionItemPair = eventActionItemPairObjs.ToArray();

            }
            return colEventActionItemPair;
        }

        /// <summary>
        /// Runs the same CoreActionItem query as FindEventActionObject, but for ITV2Action. The
        /// schedule methods use a null result to send a journal action down the event path instead.
        /// </summary>
        public static ITV2Action FindItv2ActionObject(Guid actionguid)
        {
            var param = new object[] { typeof(ITV2Action).FullName, actionguid };

            // The ClassType filter keeps records of other action classes out, so a GUID shared
            // with another type cannot be returned here.
            object actionFound = ClientServerConnection.Instance.FindObject(typeof(CoreActionItem), "ClassType = ? and GUID = ? ", param);

            return actionFound as ITV2Action;
        }

        #endregion

        #endregion
    }
}
