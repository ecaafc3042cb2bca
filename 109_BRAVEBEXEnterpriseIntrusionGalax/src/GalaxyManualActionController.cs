/*
 * Turns intrusion events, manual actions and event schedules into commands for Galaxy panels. The
 * change handlers look up the ActionItems whose source is the changed object. They pass each one
 * to DoAction, or to DoOppositeAction when an event goes Inactive. Those methods sort the target
 * into panel, zone, partition or output IDs and either enqueue a synchronization or call
 * ControlOperations on the controller registered for the device. Group targets branch off to
 * PerformActionForGroup, which buckets member indices per device and queues chunked commands on
 * each online controller. ProcessActiveEventSchedules rebuilds four shared dictionaries from the
 * active events' actions and then applies the entries that belong to one panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using Partition = BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Partition;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.PanelOperations;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using System.Globalization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using GalaxyProtocolLibrary.Common;

using System.Collections.Concurrent;
using System.Data.Common;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{

    /// <summary>
    /// The only state is the four schedule dictionaries below, which ProcessActiveEventSchedules
    /// recreates on each call before filling and reading them. The public (sender, EventArgs)
    /// methods can be attached as event handlers; the other public entry points take a panel's
    /// object ID.
    /// </summary>
    public class GalaxyManualActionController
    {
        /// <summary>
        /// Panel targets collected during a schedule pass, keyed by the action's TargetID with the
        /// action type string as value. PerformScheduledAction reads this field directly as well as
        /// through its parameter.
        /// </summary>
        private Dictionary<int, String> collectionPanelDictionary;
        /// <summary>
        /// Partition targets collected during a schedule pass, mapping target object ID to action
        /// type. A later arm or disarm action on the same ID replaces the stored type.
        /// </summary>
        private Dictionary<int, String> collectionAreaDictionary;
        /// <summary>
        /// Zone targets collected during a schedule pass, mapping target object ID to action type.
        /// A later bypass or reset action on the same ID replaces the stored type.
        /// </summary>
        private Dictionary<int, String> collectionZoneDictionary;
        /// <summary>
        /// Output targets collected during a schedule pass, mapping target object ID to action
        /// type. A later output-active or output-inactive action on the same ID replaces the stored
        /// type.
        /// </summary>
        private Dictionary<int, String> collectionOutputDictionary;
        /// <summary>
        /// Handles synchronize requests raised elsewhere. Event arguments of any other type are
        /// ignored. Otherwise the requested object IDs are enqueued as one Synchronization
        /// operation that carries the synchronization type the sender asked for.
        /// StartSynchronization, by contrast, fixes that type to Standard.
        /// </summary>
        public void SynchronizeActionOccured(object sender, EventArgs e)
        {
            try
            {
                // The as-cast yields null for any other EventArgs type, so such calls return
                // without enqueuing anything.
                SynchronizeEventArgs synchronizationArgs = (e as SynchronizeEventArgs);
                if (synchronizationArgs != null)
                {
                    // The processor receives its options as a name/value map; only the
                    // synchronization type is passed here.
                    Dictionary<string, object> requestedItems = new Dictionary<string, object>
                    {
                        { "SynchronizationType", synchronizationArgs.SynchronizationType }
                    };

                    // The IDs are handed to the shared processor as given; nothing here checks
                    // them against known panels.
                    ServerComponentKnownObjects.Instance.Processor.EnqueueOperation(synchronizationArgs.ObjectIds, OperationEnums.Synchronization, requestedItems);
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is kept. The exception is written to both the error and the
                // trace log and does not propagate to whoever raised the event.
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: SynchronizeActionOccured(). Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(logMessage);
                GalaxyServerHelper.WriteTraceLog(logMessage);
            }
        }
        /// <summary>
        /// Reads ActionItems from the server cache, not from the client connection. An item matches
        /// when its SourceType equals XFEvent's full type name and its SourceID equals the event ID
        /// as text. ProcessActiveEventSchedules uses this to gather each qualifying event's
        /// actions.
        /// </summary>
        private CoreDSO[] GetActionItemsForEvent(int eventObjectId)
        {
            // The filter names and values are matched by position, so the two arrays must stay in
            // the same order.
            string[] filterName = { "SourceType", "SourceID" };
            string[] filterValue = { typeof(XFEvent).FullName, eventObjectId.ToString() };
            return BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.GetObjectFromCache(typeof(ActionItem), filterName, filterValue);
        }
        /// <summary>
        /// Returns the cached GroupMember records whose GroupID equals the given group object ID.
        /// PerformActionForGroup expands a group target into panels, partitions, zones and outputs
        /// from these records. That caller treats a null or empty result as no members.
        /// </summary>
        public CoreDSO[] FindGroupMembers(int groupObjectId)
        {
            string[] filterName = { "GroupID" };
            string[] filterValue = { groupObjectId.ToString() };
            return BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.GetObjectFromCache(typeof(GroupMember), filterName, filterValue);
        }

        /// <summary>
        /// Records one action of an event in the shared schedule dictionaries, but only when the
        /// event is Active. Events that ProcessActiveEventSchedules admits through its schedule
        /// test alone pass through here without effect. For group targets the group command is sent
        /// at once instead of being recorded.
        /// </summary>
        private void PerformEventAction(ActionItem action, XFEvent xfEventObject)
        {
            if (xfEventObject.ActiveStatus == EventStateCode.Active)
            {
                // The fields are passed by ref, but the callee only adds or replaces entries. They
                // must already exist, and ProcessActiveEventSchedules creates them before any call
                // reaches here.
                GetScheduledObjectIdsFromAction(action, ref collectionPanelDictionary, ref collectionAreaDictionary, ref collectionZoneDictionary, ref collectionOutputDictionary, xfEventObject.ActiveStatus);
            }
        }
        /// <summary>
        /// Queries the client-server connection, not the cache, for every ManualAction whose Status
        /// equals Triggered. Each result is wrapped in a CoreDSO. Returns null when the result is
        /// not a DataServiceCollection, and ProcessActiveManualAction treats that as nothing to do.
        /// </summary>
        public CoreDSO[] FindAllManualAction()
        {
            // The status enum is bound to the single "?" placeholder as its int value.
            object[] filterValue = { (int)ManualActionStatus.Triggered };

            DataServiceCollection collection = (LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(LanneDex.CrossFire.Common.Objects.ManualAction), "Status = ? ", filterValue) as DataServiceCollection);

            if (collection != null)
            {
                // Wrapping each DataServiceObject in a CoreDSO gives callers the same element type
                // that the cache lookups return.
                return collection.Select(item => new CoreDSO(item)).ToArray();
            }
            return null;
        }
        /// <summary>
        /// Runs every ActionItem attached to one manual action as if its source had just become
        /// Active. panelObjectId is passed through so DoAction can narrow a panel synchronization
        /// to the panel being processed. Zone, partition, output and group targets are not filtered
        /// by it.
        /// </summary>
        private void PerformManualAction(ManualAction manualEvent, int panelObjectId)
        {
            CoreDSO[] CoreActionItems = GetActionItemsForManualAction(manualEvent.ObjectID);

            if (CoreActionItems != null)
            {
                foreach (CoreDSO coreAction in CoreActionItems)
                {
                    // A record that is not an ActionItem becomes null, which DoAction ignores.
                    ActionItem action = coreAction.ToDataServiceObject() as ActionItem;
                    DoAction(action, EventStateCode.Active, panelObjectId);
                }
            }
        }
        /// <summary>
        /// Does the same lookup as GetActionItemsForEvent, but for ManualAction sources and through
        /// a live FindCollection query. The two filter values are bound in order to the two
        /// placeholders. Returns null when the query result is not a DataServiceCollection.
        /// </summary>
        public CoreDSO[] GetActionItemsForManualAction(int eventObjectId)
        {
            string[] filterName = { "SourceType", "SourceID" };
            string[] filterValue = { typeof(ManualAction).FullName, eventObjectId.ToString((IFormatProvider)CultureInfo.InvariantCulture) };
            // FindCollection takes an object array, so the string pair is copied into one in the
            // same order as the placeholders.
            object[] filter = { filterValue[0], filterValue[1] };
            DataServiceCollection collection = (LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(ActionItem), "SourceType = ? and SourceID = ?", filter) as DataServiceCollection);

            if (collection != null)
            {
                return collection.Select(item => new CoreDSO(item)).ToArray();
            }
            return null;
        }

        /// <summary>
        /// Handles changes to an event object. For each changed property named ActiveStatus, it
        /// looks up the event's ActionItems. It runs them forward through DoAction when the event
        /// is now Active, and reverses them through DoOppositeAction when it is Inactive. Any other
        /// state leaves the actions untouched.
        /// </summary>
        public void EventObjectChanged(object sender, EventArgs args)
        {
            try
            {
                // With no sender there is no event to read, so nothing is looked up.
                if (sender == null)
                {
                    return;
                }

                LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs objectChangedEventArgs = args as LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs;
                // The sender is cast directly to CoreDSO, so a sender of any other type throws
                // here and the handler ends in its catch block.
                LanneDex.CrossFire.Common.Objects.XFEvent senderEventObject = ((LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO)sender).ToDataServiceObject() as LanneDex.CrossFire.Common.Objects.XFEvent;

                if (objectChangedEventArgs != null)
                {
                    // The lookup runs once per ActiveStatus entry in the change list. The state it
                    // acts on is the event's current ActiveStatus, not the property's recorded new
                    // value.
                    foreach (LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs propertyChangedEventArgs in objectChangedEventArgs.ChangedProperties)
                    {
                        if (propertyChangedEventArgs.Property == "ActiveStatus" && senderEventObject != null)
                        {
                            // Unlike GetActionItemsForEvent, this reads the ActionItems through a
                            // live query and passes the ObjectID as an int rather than as text.
                            DataServiceCollection eventActionCollection =
                                (LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(LanneDex.CrossFire.Common.Objects.ActionItem),
                                                                                                                                    "SourceType = ? AND SourceID = ?",
                                                                                                                                    new object[] { typeof(LanneDex.CrossFire.Common.Objects.XFEvent).FullName,
                                                                                                                                        senderEventObject.ObjectID}
                                                                                                                                    ) as DataServiceCollection);

                            // An event with no attached actions produces no calls.
                            if (eventActionCollection != null && eventActionCollection.Count > 0)
                            {
                                // DoAction is called without a panel ID, so a panel
                                // synchronization target enqueues every panel in its target list.
                                if (senderEventObject.ActiveStatus == EventStateCode.Active)
                                {
                                    foreach (DataServiceObject item in eventActionCollection)
                                    {
                                        LanneDex.CrossFire.Common.Objects.ActionItem action = (LanneDex.CrossFire.Common.Objects.ActionItem)item;
                                        DoAction(action, senderEventObject.ActiveStatus);
                                    }
                                }
                                else if (senderEventObject.ActiveStatus == EventStateCode.Inactive)
                                {
                                    // Inactive reverses arm/disarm and output state and resets
                                    // bypassed zones. Group targets are reversed inside
                                    // PerformActionForGroup instead, which receives the Inactive
                                    // state and picks the opposite command.
                                    foreach (DataServiceObject item in eventActionCollection)
                                    {
                                        LanneDex.CrossFire.Common.Objects.ActionItem action = (LanneDex.CrossFire.Common.Objects.ActionItem)item;
                                        DoOppositeAction(action, senderEventObject.ActiveStatus);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles changes to a ManualAction. It reacts only to a Status change whose new value is
        /// Triggered, and only when the manual action's Container holds exactly one item. That item
        /// is run as an Active action. A Status change to any other value, or a container with zero
        /// or several items, does nothing.
        /// </summary>
        public void StatusChangedHandler(object sender, EventArgs args)
        {
            try
            {
                // A null sender or null args ends the handler before any cast is attempted.
                if (sender == null)
                {
                    return;
                }

                if (args == null)
                {
                    return;
                }

                LanneDex.CrossFire.Common.Objects.ManualAction senderManualActionObject = sender as LanneDex.CrossFire.Common.Objects.ManualAction;
                LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs objectChangedEventArgs = args as LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs;

                // Senders that are not ManualAction objects are ignored.
                if (senderManualActionObject == null)
                {
                    return;
                }

                if (objectChangedEventArgs != null)
                {
                    foreach (LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs propertyChangedEventArgs in objectChangedEventArgs.ChangedProperties)
                    {
                        // Changes to any other property are skipped; only Status can trigger an
                        // action.
                        if (propertyChangedEventArgs.Property != "Status")
                        {
                            continue;
                        }

                        // NewValue goes through Convert.ToInt32 before the enum cast, so a boxed
                        // number or a numeric string both convert. A non-numeric string throws and
                        // is logged by the catch below.
                        LanneDex.CrossFire.Common.ObjectDefinitions.ManualActionStatus status =
                                        (LanneDex.CrossFire.Common.ObjectDefinitions.ManualActionStatus)Convert.ToInt32(propertyChangedEventArgs.NewValue,
                                                                                                                             CultureInfo.CurrentCulture);
                        
                        // Example: a manual action whose Container holds one ActionItem runs it
                        // when Triggered. With two items in the Container, nothing runs at all.
                        if (senderManualActionObject.Container.Count == 1)
                        {
                            if (status == LanneDex.CrossFire.Common.ObjectDefinitions.ManualActionStatus.Triggered)
                            {

                                // A container item that is not an ActionItem becomes null, and
                                // DoAction ignores it.
                                LanneDex.CrossFire.Common.Objects.ActionItem action = senderManualActionObject.Container[0] as LanneDex.CrossFire.Common.Objects.ActionItem;
                                DoAction(action, LanneDex.CrossFire.Common.ObjectDefinitions.EventStateCode.Active);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelObject.StatusChangedHandler().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(logMessage);
                GalaxyServerHelper.WriteTraceLog(logMessage);
            }
        }
        /// <summary>
        /// Runs one ActionItem forward. GetObjectIdsFromAction turns the target into at most one
        /// single-item list. Group targets are carried out inside that call and come back as four
        /// nulls, leaving nothing to do here. Exactly one branch runs, tested in the order panel,
        /// zone, partition, output. eventState affects only group targets.
        /// </summary>
        private void DoAction(LanneDex.CrossFire.Common.Objects.ActionItem action, LanneDex.CrossFire.Common.ObjectDefinitions.EventStateCode eventState, int panelObjectId = 0)
        {
            if (action != null)
            {
                List<int> panelObjectIds = null;
                List<int> partitionObjectIds = null;
                List<int> zoneObjectIds = null;
                List<int> outputObjectIds = null;
                // Each out list that is set holds just the action's TargetID.
                GetObjectIdsFromAction(action, out panelObjectIds, out partitionObjectIds, out zoneObjectIds, out outputObjectIds, eventState);

                // A panel target with any action type other than synchronization falls through to
                // the zone, partition and output tests, finds them null, and does nothing.
                if (panelObjectIds != null && panelObjectIds.Count > 0 && action.ActionType == ConstantDefinition.GalaxySynchronizationAction)
                {
                    // New Action Sync Code
                    if (panelObjectId > 0 && panelObjectIds.Contains(panelObjectId))
                    {
                        // panelObjectId stays 0 unless the call comes from PerformManualAction. A
                        // positive ID that is among the targets narrows the synchronization to
                        // that one panel.
                        StartSynchronization(new List<int> { panelObjectId });
                    }
                    else
                    {
                        // Without a matching panel ID, every panel in the target list is enqueued
                        // in one operation.
                        StartSynchronization(panelObjectIds.ToArray());
                    }
                }
                else if (zoneObjectIds != null && zoneObjectIds.Count > 0)
                {
                    // One ControlOperations instance serves every zone in the loop. Each zone is
                    // resolved to its panel through DeviceGUID, and the panel's ObjectKey selects
                    // the registered controller. A panel with no registered controller is skipped.
                    // Only the bypass and reset action types send anything, and the panel receives
                    // the ZoneIndex, not the object ID.
                    ControlOperations controlOperations = new ControlOperations();
                    foreach (int zoneObjectId in zoneObjectIds)
                    {
                        Zone zone;
                        Panel panel;

                        zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByObjectId(zoneObjectId);
                        panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByGuid(zone.DeviceGUID);

                        GalaxyPanelController _galaxyPanelController;
                        // TryGetValue leaves the controller null and returns false when the key is
                        // absent, so this test is what skips panels without a controller.
                        if (GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out _galaxyPanelController))
                        {
                            if (action.ActionType == ConstantDefinition.GalaxyBypassZoneAction)
                            {
                                controlOperations.BypassZone(_galaxyPanelController, zone.ZoneIndex);
                            }
                            else if (action.ActionType == ConstantDefinition.GalaxyResetZoneAction)
                            {
                                controlOperations.ResetZone(_galaxyPanelController, zone.ZoneIndex);
                            }
                        }
                    }
                }
                else if (partitionObjectIds != null && partitionObjectIds.Count > 0)
                {
                    // Partitions are resolved the same way as zones. The partition's GroupNumber
                    // is the number sent to the panel. Only the arm and disarm action types act,
                    // and any other type does nothing.
                    ControlOperations controlOperations = new ControlOperations();
                    foreach (int partitionObjectId in partitionObjectIds)
                    {
                        Partition partition;
                        Panel panel;

                        partition = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.FindPartitionByObjectId(partitionObjectId);
                        panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByGuid(partition.DeviceGUID);

                        GalaxyPanelController _galaxyPanelController;
                        if (GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out _galaxyPanelController))
                        {
                            if (action.ActionType == ConstantDefinition.GalaxyArmAction)
                            {
                                controlOperations.PartitionArmDisarmAction(_galaxyPanelController, partition.GroupNumber, ArmMode.Arm);
                            }
                            else if (action.ActionType == ConstantDefinition.GalaxyDisarmAction)
                            {
                                controlOperations.PartitionArmDisarmAction(_galaxyPanelController, partition.GroupNumber, ArmMode.DisArm);
                            }
                        }
                    }
                }
                else if (outputObjectIds != null && outputObjectIds.Count > 0)
                {
                    // Outputs are resolved the same way as zones. The panel receives OutputIndex
                    // with true for the output-active action type and false for the
                    // output-inactive one. Any other type does nothing.
                    ControlOperations controlOperations = new ControlOperations();
                    foreach (int outputObjectId in outputObjectIds)
                    {
                        Output output;
                        Panel panel;

                        output = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Output.FindOutputByObjectId(outputObjectId);
                        panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByGuid(output.DeviceGUID);

                        GalaxyPanelController _galaxyPanelController;
                        if (GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out _galaxyPanelController))
                        {
                            if (action.ActionType == ConstantDefinition.GalaxyOutputActiveAction)
                            {
                                controlOperations.OutputActiveInactiveAction(_galaxyPanelController, output.OutputIndex, true);
                            }
                            else if (action.ActionType == ConstantDefinition.GalaxyOutputInactiveAction)
                            {
                                controlOperations.OutputActiveInactiveAction(_galaxyPanelController, output.OutputIndex, false);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Enqueues a Standard synchronization for the given object IDs on the shared processor.
        /// The IDs are passed through unchanged, so an empty sequence is enqueued as well.
        /// </summary>
        private void StartSynchronization(IEnumerable<int> objectIds)
        {
            Dictionary<string, object> requestedItems = new Dictionary<string, object>
            {
                { "SynchronizationType", SynchronizationTypeEnum.Standard }
            };

            ServerComponentKnownObjects.Instance.Processor.EnqueueOperation(objectIds, OperationEnums.Synchronization, requestedItems);
        }

        /// <summary>
        /// Sorts an action by the full name of its TargetType. The matching list holds only
        /// TargetID, and the other three lists are null. A Group target is the exception: the group
        /// command is carried out here as a side effect through PerformActionForGroup, and all four
        /// lists come back null. An unknown or null TargetType also gives four nulls. Both callers
        /// test the action for null before calling.
        /// </summary>
        private void GetObjectIdsFromAction(ActionItem action, out List<int> panelObjectIds, out List<int> partitionObjectIds, out List<int> zoneObjectIds, out List<int> outputObjectIds, EventStateCode eventState)
        {
            if (action != null && action.TargetType != null && action.TargetType.FullName == typeof(Group).FullName)
            {
                // eventState is used only on this path, where it chooses between a group command
                // and its opposite.
                PerformActionForGroup(action, eventState);
                panelObjectIds = null;
                partitionObjectIds = null;
                zoneObjectIds = null;
                outputObjectIds = null;
            }
            else if (action != null && action.TargetType != null && action.TargetType.FullName == ConstantDefinition.GalaxyPanelActionTargetType)
            {
                // The list is created even when the action type is not a synchronization. DoAction
                // decides whether a panel target does anything.
                panelObjectIds = new List<int>() { action.TargetID };
                partitionObjectIds = null;
                zoneObjectIds = null;
                outputObjectIds = null;
            }
            else if (action != null && action.TargetType != null && action.TargetType.FullName == ConstantDefinition.GalaxyZoneActionTargetType)
            {
                panelObjectIds = null;
                partitionObjectIds = null;
                zoneObjectIds = new List<int>() { action.TargetID };
                outputObjectIds = null;
            }
            else if (action != null && action.TargetType != null && action.TargetType.FullName == ConstantDefinition.GalaxyPartitionActionTargetType)
            {
                panelObjectIds = null;
                partitionObjectIds = new List<int>() { action.TargetID };
                zoneObjectIds = null;
                outputObjectIds = null;
            }
            else if (action.TargetType != null && action.TargetType.FullName == ConstantDefinition.GalaxyOutputActionTargetType)
            {
                panelObjectIds = null;
                partitionObjectIds = null;
                zoneObjectIds = null;
                outputObjectIds = new List<int>() { action.TargetID };
            }
            else
            {
                // Unknown target types give four nulls, and callers treat that as nothing to do.
                panelObjectIds = null;
                partitionObjectIds = null;
                zoneObjectIds = null;
                outputObjectIds = null;
            }
        }
        /// <summary>
        /// Expands a group into its members and sends group-wide commands. Panel members only
        /// collect IDs for synchronization. Partition, zone and output members are resolved to
        /// their device GUID and bucketed by index range, so controllerGroupObjectIds maps device
        /// GUID to bucket to indices. The action type and eventState choose one command type and
        /// one field name. Each bucket is then sent to its panel's controller in sorted chunks of
        /// eight.
        /// </summary>
        private void PerformActionForGroup(ActionItem action, EventStateCode eventState)
        {
            Dictionary<Guid, Dictionary<int, List<int>>> controllerGroupObjectIds = new Dictionary<Guid, Dictionary<int, List<int>>>();
            List<int> panelobjectIds = new List<int>();
            int panelGroupId;
            // This is the largest number of indices placed in one command. The send loop below
            // splits each bucket into slices of this size.
            int TmpMaxCountPerCmd = 8;
            // cmdType stays Undefined when no case below assigns it.
            CommandType cmdType = CommandType.Undefined;
            string fieldname = string.Empty;

            // Members come from the cache, filtered by the action's TargetID used as the group ID.
            CoreDSO[] members = FindGroupMembers(action.TargetID);

            // A group with no members returns before the action type is examined, so not even a
            // panel synchronization is enqueued.
            if (members == null || !members.Any())
            {
                return;
            }

            foreach (CoreDSO GroupCoreDSO in members)
            {
                // A member record that is not a GroupMember is skipped.
                GroupMember GroupMembers = GroupCoreDSO.ToDataServiceObject() as GroupMember;
                if (GroupMembers != null)
                {
                    // A member's kind is read from the full name of its GroupType and compared
                    // with the same target-type names that GetObjectIdsFromAction uses.
                    if (GroupMembers.GroupType.FullName == ConstantDefinition.GalaxyPanelActionTargetType)
                    {
                        if (panelobjectIds == null)
                        {
                            panelobjectIds = new List<int>();
                        }
                        // Panel members are not bucketed; they only feed the synchronization case
                        // below.
                        panelobjectIds.Add(GroupMembers.TargetObjectID);
                    }
                    else if (GroupMembers.GroupType.FullName == ConstantDefinition.GalaxyPartitionActionTargetType)
                    {
                        // A partition that the persistence layer cannot find is left out of the
                        // commands.
                        var partition = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.FindPartitionByObjectId(GroupMembers.TargetObjectID);
                        if (partition != null)
                        {
                            // Integer division picks the bucket. GroupNumber 9 goes to bucket 1,
                            // and GroupNumber 3 goes to bucket 0.
                            panelGroupId = partition.GroupNumber / 8;
                            if (!controllerGroupObjectIds.ContainsKey(partition.DeviceGUID))
                            {

                                // The per-device dictionary is created when a device GUID is first
                                // seen, and the bucket list is created next. The Add on the last
                                // line of this block therefore always finds both keys.
                                controllerGroupObjectIds[partition.DeviceGUID] = new Dictionary<int, List<int>>();
                            }

                            if (!controllerGroupObjectIds[partition.DeviceGUID].ContainsKey(panelGroupId))
                            {
                                controllerGroupObjectIds[partition.DeviceGUID].Add(panelGroupId, new List<int>());
                            }
                            // Duplicate members add their number twice; nothing here removes
                            // repeats.
                            controllerGroupObjectIds[partition.DeviceGUID][panelGroupId].Add(partition.GroupNumber);
                        }
                    }
                    else if (GroupMembers.GroupType.FullName == ConstantDefinition.GalaxyZoneActionTargetType)
                    {
                        var zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByObjectId(GroupMembers.TargetObjectID);
                        if (zone != null)
                        {
                            // Zones are bucketed by 128. ZoneIndex 130 goes to bucket 1, and
                            // ZoneIndex 5 goes to bucket 0.
                            panelGroupId = zone.ZoneIndex / 128;
                            if (!controllerGroupObjectIds.ContainsKey(zone.DeviceGUID))
                            {

                                controllerGroupObjectIds[zone.DeviceGUID] = new Dictionary<int, List<int>>();
                            }

                            if (!controllerGroupObjectIds[zone.DeviceGUID].ContainsKey(panelGroupId))
                            {
                                controllerGroupObjectIds[zone.DeviceGUID].Add(panelGroupId, new List<int>());
                            }
                            // The ZoneIndex, not the zone's object ID, is what ends up in the
                            // command.
                            controllerGroupObjectIds[zone.DeviceGUID][panelGroupId].Add(zone.ZoneIndex);

                        }
                    }
                    else if (GroupMembers.GroupType.FullName == ConstantDefinition.GalaxyOutputActionTargetType)
                    {
                        var output = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Output.FindOutputByObjectId(GroupMembers.TargetObjectID);
                        if (output != null)
                        {
                            // Outputs are bucketed by 64. OutputIndex 70 goes to bucket 1, and
                            // OutputIndex 10 goes to bucket 0.
                            panelGroupId = output.OutputIndex / 64;
                            if (!controllerGroupObjectIds.ContainsKey(output.DeviceGUID))
                            {

                                controllerGroupObjectIds[output.DeviceGUID] = new Dictionary<int, List<int>>();
                            }

                            if (!controllerGroupObjectIds[output.DeviceGUID].ContainsKey(panelGroupId))
                            {
                                controllerGroupObjectIds[output.DeviceGUID].Add(panelGroupId, new List<int>());
                            }
                            controllerGroupObjectIds[output.DeviceGUID][panelGroupId].Add(output.OutputIndex);

                        }

                    }
                }
            }

            // The action type is compared with full type-name strings. Active runs the command the
            // type names, and Inactive runs its opposite. For example, the arm partition type sets
            // areas when Active and unsets them when Inactive. The field name tells
            // FormGalaxyCommand which list property receives the indices.
            switch (action.ActionType)
            {
                case "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.SyncCommand":
                    // Enqueues a Standard synchronization of the group's panel members. An empty
                    // list is passed on as it is.
                    StartSynchronization(panelobjectIds.ToArray());
                    break;

                case "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.ResetZoneCommand":
                    // Reset has no Inactive counterpart, so an Inactive state leaves cmdType
                    // Undefined while the field name is still set.
                    if (eventState == EventStateCode.Active)
                    {
                        cmdType = CommandType.ClearinputMemory_SetInput;
                    }
                    fieldname = "ZoneNumberList";
                    break;

                case "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.BypassZoneCommand":
                    // When Active, the bypass type deactivates the inputs. When Inactive, it
                    // restores them with the same command that the reset type uses.
                    if (eventState == EventStateCode.Active)
                    {
                        cmdType = CommandType.DeactivateInputs;
                    }
                    else if (eventState == EventStateCode.Inactive)
                    {
                        cmdType = CommandType.ClearinputMemory_SetInput;
                    }
                    fieldname = "ZoneNumberList";
                    break;

                case "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.DisarmPartitionCommand":
                    // When Active, the disarm type unsets the areas. When Inactive, it sets them
                    // again.
                    if (eventState == EventStateCode.Active)
                    {
                         cmdType = CommandType.UnsetAreas;
                    }
                    else if (eventState == EventStateCode.Inactive)
                    {
                        cmdType = CommandType.SetAreas;
                    }
                    fieldname = "AreaNumberList";
                    break;

                case "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.ArmPartitionCommand":
                    if (eventState == EventStateCode.Active)
                    {
                        cmdType = CommandType.SetAreas;
                    }
                    else if (eventState == EventStateCode.Inactive)
                    {
                        cmdType = CommandType.UnsetAreas;
                    }
                    fieldname = "AreaNumberList";
                    break;

                case "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.ActivateOutputCommand":
                    // When Active, the output-activate type activates the outputs. When Inactive,
                    // it deactivates them. The deactivate type below mirrors this.
                    if (eventState == EventStateCode.Active)
                    {
                         cmdType = CommandType.ActivateOutputs;
                    }
                    else if (eventState == EventStateCode.Inactive)
                    {
                        cmdType = CommandType.DeactivateOutputs;
                    }
                    fieldname = "OutputNumberList";
                    break;

                case "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.DeactivateOutputCommand":
                    if (eventState == EventStateCode.Active)
                    {
                        cmdType = CommandType.DeactivateOutputs;
                    }
                    else if (eventState == EventStateCode.Inactive)
                    {
                        cmdType = CommandType.ActivateOutputs;
                    }
                    fieldname = "OutputNumberList";
                    break;

                // Unknown action types leave cmdType Undefined and fieldname empty.
                default:
                    break;
            }

            // Flattens the map into one (device GUID, index list) pair per bucket. A device with
            // buckets 0 and 1 yields two pairs, each handled separately. One command therefore
            // never mixes indices from two buckets.
            foreach (var (controllerId, groupIds) in controllerGroupObjectIds.Keys.Cast<Guid>().SelectMany(controllerId => controllerGroupObjectIds[controllerId].Keys.Cast<int>(), (controllerId, groupid) => new { controllerId, groupid }).Select(e => new { e, list = controllerGroupObjectIds[e.controllerId][e.groupid] }).Select(entry => (entry.e.controllerId, _list: entry.list)))
            {
                // The panel record is found by device GUID, and its ObjectKey selects the
                // controller.
                var panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByGuid(controllerId);

                GalaxyPanelController galaxyPanelController;
                if (GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out galaxyPanelController))
                {
                    // InitiatePanelComm is called on every registered controller before its
                    // isOnline flag is read.
                    galaxyPanelController.InitiatePanelComm();
                }

                // This trace line is written once per bucket, and only for an online controller.
                if (galaxyPanelController != null && galaxyPanelController.isOnline)
                {
                    GalaxyServerHelper.WriteActionsTraceLog(string.Format(CultureInfo.InvariantCulture, "Performing GroupCommandActivity(): {1} Action : {0} : ActionType {2}", panel.IPAddress, action.Name, action.ActionType));
                    
                }
                
                // The list stored in the map is sorted in place. Example with eleven indices: at
                // count 0, eight are copied into a full slice. At count 8, 8 + 8 = 16 exceeds 11,
                // so the remaining three are copied into a slice of three.
                groupIds.Sort();
                for (int count = 0; count < groupIds.Count; count += TmpMaxCountPerCmd)
                {
                    int[] tmpGroupIds;
                    //It is the last group.
                    if ((count + TmpMaxCountPerCmd) > groupIds.Count)
                    {
                        tmpGroupIds = new int[(groupIds.Count - count)];
                        // For last group, copy the rest of items in the original array to target array.
                        groupIds.CopyTo(count, tmpGroupIds, 0, (groupIds.Count - count));
                    }
                    else
                    {
                        tmpGroupIds = new int[TmpMaxCountPerCmd];
                        groupIds.CopyTo(count, tmpGroupIds, 0, TmpMaxCountPerCmd);
                    }

                    // Each slice becomes its own command carrying the controller's AccountNumber
                    // and the slice under the chosen field name. It is queued with 0 as the second
                    // argument.
                    if (galaxyPanelController != null && galaxyPanelController.isOnline)
                    {
                        Dictionary<string, object> propertyValues = new Dictionary<string, object>
                                    {
                                        { "AccountNumber", galaxyPanelController.AccountNumber },
                                        { fieldname, tmpGroupIds }
                                   };

                        FunctionInfo cmdInfo = galaxyPanelController.FormGalaxyCommand(cmdType, propertyValues);
                        galaxyPanelController.InsertIntoTransactionQueue(cmdInfo, 0);
                    }
                    else
                    {
                        // The offline message names the panel when a controller exists. When
                        // TryGetValue found none, galaxyPanelController is null and the message
                        // falls back to the panel's IP address.
                        if (galaxyPanelController != null && galaxyPanelController.isOnline != true)
                        {
                            GalaxyServerHelper.WriteActionsTraceLog(string.Format(CultureInfo.InvariantCulture, "Failed to execute GroupCommandActivity() Panel: {1} is Offline Action : {0} : ActionType {2}", galaxyPanelController.PanelName, action.Name, action.ActionType));
                        }
                        else
                        {
                            GalaxyServerHelper.WriteActionsTraceLog(string.Format(CultureInfo.InvariantCulture, "Failed to execute GroupCommandActivity() Panel IPAddress: {1} is Offline Action : {0} : ActionType {2}", panel.IPAddress, action.Name, action.ActionType));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Merges one action of an active event into the schedule dictionaries, keyed by TargetID
        /// with the action type string as value. Group targets are carried out at once instead of
        /// being recorded. For zones, partitions and outputs, a later action replaces the stored
        /// type only when it is one of that kind's two known types. Panel entries are overwritten
        /// by any later type.
        /// </summary>
        private void GetScheduledObjectIdsFromAction(ActionItem action, ref Dictionary<int, String> panelObjectIds, ref Dictionary<int, String> partitionObjectIds, ref Dictionary<int, String> zoneObjectIds, ref Dictionary<int, String> outputObjectIds, EventStateCode eventState)
        {
            if (action != null && action.TargetType != null && action.TargetType.FullName == typeof(Group).FullName)
            {
                PerformActionForGroup(action, eventState);
            }
            else if (action != null && action.TargetType != null && action.TargetType.FullName == ConstantDefinition.GalaxyPanelActionTargetType)
            {
                // A later action on the same panel replaces the stored type whatever that type is.
                panelObjectIds[action.TargetID] = action.ActionType;
            }
            else if (action != null && action.TargetType != null && action.TargetType.FullName == ConstantDefinition.GalaxyZoneActionTargetType)
            {

                // Example: zone 17 first gets reset, then bypass, and bypass is stored. A further
                // action of an unrelated type leaves bypass in place. The first action stored for
                // a key is kept whatever its type.
                if (zoneObjectIds.Any() && zoneObjectIds.ContainsKey(action.TargetID))
                {
                    string ActionType;
                    zoneObjectIds.TryGetValue(action.TargetID, out ActionType);
                    if (ActionType != null && ActionType == action.ActionType)
                    {
                        // Equal types just rewrite the same value.
                        zoneObjectIds[action.TargetID] = action.ActionType;
                    }
                    else if (ActionType != null && ActionType != action.ActionType)
                    {
                        if (action.ActionType == ConstantDefinition.GalaxyBypassZoneAction)
                        {
                            zoneObjectIds[action.TargetID] = ConstantDefinition.GalaxyBypassZoneAction;
                        }
                        else if (action.ActionType == ConstantDefinition.GalaxyResetZoneAction)
                        {
                            zoneObjectIds[action.TargetID] = ConstantDefinition.GalaxyResetZoneAction;
                        }
                    }
                }
                else
                {
                    zoneObjectIds[action.TargetID] = action.ActionType;
                }
            }
            else if (action != null && action.TargetType != null && action.TargetType.FullName == ConstantDefinition.GalaxyPartitionActionTargetType)
            {
                // Partitions follow the same rule as zones: a later arm or disarm wins, and other
                // types keep the existing entry.
                if (partitionObjectIds.Any() && partitionObjectIds.ContainsKey(action.TargetID))
                {
                    string ActionType;
                    partitionObjectIds.TryGetValue(action.TargetID, out ActionType);
                    if (ActionType != null && ActionType == action.ActionType)
                    {
                        partitionObjectIds[action.TargetID] = action.ActionType;
                    }
                    else if (ActionType != null && ActionType != action.ActionType)
                    {
                        if (action.ActionType == ConstantDefinition.GalaxyArmAction)
                        {
                            partitionObjectIds[action.TargetID] = ConstantDefinition.GalaxyArmAction;
                        }
                        else if (action.ActionType == ConstantDefinition.GalaxyDisarmAction)
                        {
                            partitionObjectIds[action.TargetID] = ConstantDefinition.GalaxyDisarmAction;
                        }
                    }
                }
                else
                {
                    partitionObjectIds[action.TargetID] = action.ActionType;
                }
            }
            else if (action != null && action.TargetType != null && action.TargetType.FullName == ConstantDefinition.GalaxyOutputActionTargetType)
            {
                // Outputs follow the same rule: a later output-active or output-inactive action
                // wins, and other types keep the existing entry.
                if (outputObjectIds.Any() && outputObjectIds.ContainsKey(action.TargetID))
                {
                    string ActionType;
                    outputObjectIds.TryGetValue(action.TargetID, out ActionType);
                    if (ActionType != null && ActionType == action.ActionType)
                    {
                        outputObjectIds[action.TargetID] = action.ActionType;
                    }
                    else if (ActionType != null && ActionType != action.ActionType)
                    {
                        if (action.ActionType == ConstantDefinition.GalaxyOutputActiveAction)
                        {
                            outputObjectIds[action.TargetID] = ConstantDefinition.GalaxyOutputActiveAction;
                        }
                        else if (action.ActionType == ConstantDefinition.GalaxyOutputInactiveAction)
                        {
                            outputObjectIds[action.TargetID] = ConstantDefinition.GalaxyOutputInactiveAction;
                        }
                    }
                }
                else
                {
                    outputObjectIds[action.TargetID] = action.ActionType;
                }
            }
        }
        /// <summary>
        /// Applies the collected schedule dictionaries to one panel. Only one kind is acted on per
        /// call, tested in the order panel, zone, partition, output; once one dictionary is
        /// non-empty, the later ones are not looked at. Zone, partition and output entries are
        /// resolved to their panel and used only when that panel's ObjectID equals panelObjectId.
        /// The stored action type picks the command.
        /// </summary>
        private void PerformScheduledAction(int panelObjectId, Dictionary<int, String> panelObjectIds, Dictionary<int, String> partitionObjectIds, Dictionary<int, String> zoneObjectIds, Dictionary<int, String> outputObjectIds)
        {
            if (panelObjectIds != null && panelObjectIds.Any())
            {
                // This test reads the field, not the parameter; ProcessActiveEventSchedules passes
                // that same field, so both refer to one dictionary. Keys are action TargetIDs, so
                // a synchronization runs only when panelObjectId was itself an action target.
                if (collectionPanelDictionary.ContainsKey(panelObjectId))
                {
                    StartSynchronization(new List<int> { panelObjectId });
                }
            }
            else if (zoneObjectIds != null && zoneObjectIds.Count > 0)
            {
                // The whole dictionary is walked, and entries whose zone sits on another panel are
                // skipped by the panel test inside the loop.
                ControlOperations controlOperations = new ControlOperations();
                foreach (KeyValuePair<int, String> zoneObjectId in zoneObjectIds)
                {
                    Zone zone;
                    Panel panel;

                    zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByObjectId(zoneObjectId.Key);
                    panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByGuid(zone.DeviceGUID);

                    if (panel != null && panelObjectId == panel.ObjectID)
                    {
                        GalaxyPanelController _galaxyPanelController;
                        if (GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out _galaxyPanelController))
                        {
                            // The stored action type, not the action that produced it, chooses
                            // between bypass and reset.
                            if (zoneObjectId.Value == ConstantDefinition.GalaxyBypassZoneAction)
                            {
                                controlOperations.BypassZone(_galaxyPanelController, zone.ZoneIndex);
                            }
                            else if (zoneObjectId.Value == ConstantDefinition.GalaxyResetZoneAction)
                            {
                                controlOperations.ResetZone(_galaxyPanelController, zone.ZoneIndex);
                            }
                        }
                    }
                }
            }
            else if (partitionObjectIds != null && partitionObjectIds.Count > 0)
            {
                // Partitions on other panels are skipped. The stored type chooses arm or disarm of
                // the partition's GroupNumber.
                ControlOperations controlOperations = new ControlOperations();
                foreach (KeyValuePair<int, String> partitionObjectId in partitionObjectIds)
                {
                    Partition partition;
                    Panel panel;

                    partition = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.FindPartitionByObjectId(partitionObjectId.Key);
                    panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByGuid(partition.DeviceGUID);
                    if (panel != null && panelObjectId == panel.ObjectID)
                    {
                        GalaxyPanelController _galaxyPanelController;

                        if (GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out _galaxyPanelController))
                        {
                            if (partitionObjectId.Value == ConstantDefinition.GalaxyArmAction)
                            {
                                controlOperations.PartitionArmDisarmAction(_galaxyPanelController, partition.GroupNumber, ArmMode.Arm);
                            }
                            else if (partitionObjectId.Value == ConstantDefinition.GalaxyDisarmAction)
                            {
                                controlOperations.PartitionArmDisarmAction(_galaxyPanelController, partition.GroupNumber, ArmMode.DisArm);
                            }
                        }
                    }

                }
            }
            else if (outputObjectIds != null && outputObjectIds.Count > 0)
            {
                // Outputs on other panels are skipped. The stored type chooses whether OutputIndex
                // is switched active or inactive.
                ControlOperations controlOperations = new ControlOperations();
                foreach (KeyValuePair<int, String> outputObjectId in outputObjectIds)
                {
                    Output output;
                    Panel panel;

                    output = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Output.FindOutputByObjectId(outputObjectId.Key);
                    panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByGuid(output.DeviceGUID);

                    if (panel != null && panelObjectId == panel.ObjectID)
                    {
                        GalaxyPanelController _galaxyPanelController;
                        if (GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out _galaxyPanelController))
                        {
                            if (outputObjectId.Value == ConstantDefinition.GalaxyOutputActiveAction)
                            {
                                controlOperations.OutputActiveInactiveAction(_galaxyPanelController, output.OutputIndex, true);
                            }
                            else if (outputObjectId.Value == ConstantDefinition.GalaxyOutputInactiveAction)
                            {
                                controlOperations.OutputActiveInactiveAction(_galaxyPanelController, output.OutputIndex, false);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Replays event-driven actions for one panel. It recreates the four shared dictionaries
        /// and reads every XFEvent from the cache. It gathers the actions of qualifying events
        /// through PerformEventAction, then applies the result to panelObjectId through
        /// PerformScheduledAction. Group targets are sent during the gathering step and are not
        /// limited to the given panel. Any exception stops the pass and is swallowed.
        /// </summary>
        public void ProcessActiveEventSchedules(int panelObjectId)
        {
            try
            {
                // New dictionaries on every call mean nothing collected for one panel carries into
                // the next call.
                collectionPanelDictionary = new Dictionary<int, String>();
                collectionAreaDictionary = new Dictionary<int, string>();
                collectionOutputDictionary = new Dictionary<int, string>();
                collectionZoneDictionary = new Dictionary<int, string>();
                
                // The null filter arrays request every cached event.
                CoreDSO[] coreDSOEvents = BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.GetObjectFromCache(typeof(XFEvent), null, null);
                if (coreDSOEvents != null)
                {
                    foreach (CoreDSO eventItem in coreDSOEvents)
                    {
                        LanneDex.CrossFire.Common.Objects.XFEvent xfEventObject = eventItem.ToDataServiceObject() as LanneDex.CrossFire.Common.Objects.XFEvent;
                        // In the condition below, && binds tighter than ||, so it reads: Active,
                        // or (Enabled and ActiveScheduleID neither 0 nor 1). An inactive, enabled
                        // event with ActiveScheduleID 5 passes this test, but PerformEventAction
                        // then ignores it because it is not Active.
                        if (xfEventObject != null)
                        {
                            // Taking events which are either active or inactive based on their status
                            if (xfEventObject.ActiveStatus == EventStateCode.Active || xfEventObject.Enabled == true && xfEventObject.ActiveScheduleID != 0 && xfEventObject.ActiveScheduleID != 1)
                            {
                                // The actions come from the cache, matched on the event's
                                // ObjectID.
                                CoreDSO[] CoreActionItems = GetActionItemsForEvent(xfEventObject.ObjectID);
                                if (CoreActionItems != null)
                                {
                                    foreach (CoreDSO coreAction in CoreActionItems)
                                    {
                                        ActionItem action = coreAction.ToDataServiceObject() as ActionItem;
                                        // A record that is not an ActionItem reaches
                                        // PerformEventAction as null.
                                        PerformEventAction(action, xfEventObject);
                                    }
                                }
                            }
                        }
                    }
                    // This runs only when the cache returned an event array. With a null result,
                    // nothing is applied to the panel.
                    PerformScheduledAction(panelObjectId, collectionPanelDictionary, collectionAreaDictionary, collectionZoneDictionary, collectionOutputDictionary);
                }
            }
            catch { }
        }
        #region Manual Activities
        /// <summary>
        /// For one panel, re-runs the actions of every manual action currently Triggered, each
        /// through PerformManualAction and DoAction as an Active action. Only panel synchronization
        /// uses panelObjectId; zone, partition, output and group targets act on whichever panel
        /// they belong to.
        /// </summary>
        public void ProcessActiveManualAction(int panelObjectId)
        {
            try
            {
                CoreDSO[] coreDSOManualActions = FindAllManualAction();
                // A null or empty result from FindAllManualAction means there is nothing to
                // replay.
                if (coreDSOManualActions != null && coreDSOManualActions.Length != 0)
                {
                    foreach (CoreDSO e in coreDSOManualActions)
                    {
                        // Records that are not ManualAction objects are skipped.
                        ManualAction manualActionObject = e.ToDataServiceObject() as ManualAction;
                        if (manualActionObject != null)
                        {
                            PerformManualAction(manualActionObject, panelObjectId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception: ManualActionServerObject.ProcessActiveManualAction(). Exception Details: {0} ", ex.InnerException);
            }
        }
        #endregion
        #region DoOppositeAction
        /// <summary>
        /// Undoes an action when its event goes Inactive. Arm becomes disarm and disarm becomes
        /// arm, output active becomes inactive and the reverse, and a bypass becomes a zone reset.
        /// Reset actions and panel targets get no counterpart. Branches are tested in the order
        /// partition, output, zone, and exactly one runs. Group targets are reversed inside
        /// GetObjectIdsFromAction, where PerformActionForGroup receives the Inactive state.
        /// </summary>
        private void DoOppositeAction(ActionItem action, EventStateCode eventState)
        {
            if (action != null)
            {
                List<int> panelObjectIds = null;
                List<int> partitionObjectIds = null;
                List<int> zoneObjectIds = null;
                List<int> outputObjectIds = null;
                // The panel list is filled for panel targets but is not read below, so panel
                // targets produce no call.
                GetObjectIdsFromAction(action, out panelObjectIds, out partitionObjectIds, out zoneObjectIds, out outputObjectIds, eventState);

                if (partitionObjectIds != null && partitionObjectIds.Count > 0)
                {
                    ControlOperations controlOperations = new ControlOperations();
                    foreach (int partitionObjectId in partitionObjectIds)
                    {
                        Partition partition;
                        Panel panel;

                        partition = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.FindPartitionByObjectId(partitionObjectId);
                        panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByGuid(partition.DeviceGUID);
                        GalaxyPanelController _galaxyPanelController;
                        // Panels without a registered controller are skipped, as in DoAction.
                        if (GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out _galaxyPanelController))
                        {
                            if (action.ActionType == ConstantDefinition.GalaxyArmAction)
                            {
                                controlOperations.PartitionArmDisarmAction(_galaxyPanelController, partition.GroupNumber, ArmMode.DisArm);
                            }
                            else if (action.ActionType == ConstantDefinition.GalaxyDisarmAction)
                            {
                                controlOperations.PartitionArmDisarmAction(_galaxyPanelController, partition.GroupNumber, ArmMode.Arm);
                            }
                        }
                    }
                }
                else if (outputObjectIds != null && outputObjectIds.Count > 0)
                {
                    // Output target IDs are resolved to OutputIndex on the owning panel, and the
                    // opposite switch state is sent.
                    ControlOperations controlOperations = new ControlOperations();
                    foreach (int outputObjectId in outputObjectIds)
                    {
                        Output output;
                        Panel panel;

                        output = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Output.FindOutputByObjectId(outputObjectId);
                        panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByGuid(output.DeviceGUID);

                        GalaxyPanelController _galaxyPanelController;
                        if (GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out _galaxyPanelController))
                        {
                            if (action.ActionType == ConstantDefinition.GalaxyOutputActiveAction)
                            {
                                controlOperations.OutputActiveInactiveAction(_galaxyPanelController, output.OutputIndex, false);
                            }
                            else if (action.ActionType == ConstantDefinition.GalaxyOutputInactiveAction)
                            {
                                controlOperations.OutputActiveInactiveAction(_galaxyPanelController, output.OutputIndex, true);
                            }
                        }
                    }
                }
                else if (zoneObjectIds != null && zoneObjectIds.Count > 0)
                {
                    // Only the bypass type has a reversal, a reset of the same ZoneIndex; a reset
                    // action on an inactive event does nothing.
                    ControlOperations controlOperations = new ControlOperations();
                    foreach (int zoneObjectId in zoneObjectIds)
                    {
                        Zone zone;
                        Panel panel;

                        zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByObjectId(zoneObjectId);
                        panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByGuid(zone.DeviceGUID);

                        GalaxyPanelController _galaxyPanelController;
                        if (GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out _galaxyPanelController))
                        {
                            if (action.ActionType == ConstantDefinition.GalaxyBypassZoneAction)
                            {
                                controlOperations.ResetZone(_galaxyPanelController, zone.ZoneIndex);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
