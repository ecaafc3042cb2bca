/*
 * Turns user requests, event state changes, enabled manual actions and active scheduled events
 * into commands for ITV2 intrusion panels. The synchronization, firmware download and
 * configuration import handlers only pack their arguments into a parameter dictionary and queue an
 * operation on the shared processor. The event and manual-action paths read ActionItem records and
 * expand each target, either a single object or a group of members, into per-type ID lists through
 * GetObjectIdsFromAction. They then hand those lists to DoAction or DoOppositeAction, which look
 * up the persisted partition, zone, virtual zone or output, find the panel's controller and call
 * ControlOperations. The scheduled path instead merges the targets of every active event into
 * ID-to-action dictionaries and then runs a single category of commands.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using BRAVEBEX.Enterprise.DALROMEX.ServerComponent;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PanelOperations;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.BulkOperations;
using BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects;
using BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport;
using ITV2Import = BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers
{
    /// <summary>
    /// Declares no fields, so all state comes from the method arguments and the shared singletons:
    /// ServerComponentKnownObjects.Instance, ClientServerConnection.Instance and the
    /// BaseServerComponent cache. Each command method creates its own ControlOperations instance.
    /// </summary>
    class Itv2ManualActionController
    {
        #region handlers

        /// <summary>
        /// Manual Action Call For Synchronization Call
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">System.EventArgs e</param>
        public void SynchronizeActionOccured(Object sender, System.EventArgs e)
        {
            try
            {
                // Event args of any other type are ignored without logging.
                SynchronizeEventArgs synchronizeEventArgs = e as SynchronizeEventArgs;
                if (synchronizeEventArgs != null)
                {
                    // The requested synchronization type is the only parameter this handler
                    // supplies, stored under the string key "SynchronizationType" beside the
                    // object IDs.
                    Dictionary<string, object> parameters = new Dictionary<string, object>
                    {
                        {"SynchronizationType", synchronizeEventArgs.SynchronizationType}
                    };
                    ServerComponentKnownObjects.Instance.Processor.EnqueueOperation(synchronizeEventArgs.ObjectIds,
                                OperationEnums.Synchronization, parameters);
                }
            }
            catch (Exception exception)
            {
                // Exceptions raised while building the parameters or enqueueing are logged with
                // the method name as context and are not rethrown to the event raiser.
                Utility.LogException(exception, "Itv2ManualActionController.SynchronizeActionOccured().", string.Empty);
            }
        }

        /// <summary>
        /// Start Synchronization Process
        /// </summary>
        /// <param name="objectIds">IEnumerable</param>
        private void StartSynchronization(IEnumerable<int> objectIds)
        {
            // Always requests SynchronizationTypeEnum.All. DoAction calls this when a
            // synchronization action targets panels, and PerformScheduledAction calls it when any
            // panel is in the merged schedule.
            Dictionary<string, object> parameters = new Dictionary<string, object>
                      {
                          {"SynchronizationType", SynchronizationTypeEnum.All}
                      };
            ServerComponentKnownObjects.Instance.Processor.EnqueueOperation(objectIds, OperationEnums.Synchronization, parameters);
        }

        /// <summary>
        /// Manual Action For Firmware Download
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">System.EventArgs e</param>
        public async void FirmwareDownloadActionOccured(object sender, System.EventArgs e)
        {
            try
            {
                // Only FirmwreRequestEventArgs proceed; event args of any other type queue
                // nothing.
                FirmwreRequestEventArgs firmwreRequestEventArgs = e as FirmwreRequestEventArgs;
                if (firmwreRequestEventArgs != null)
                {
                    // The user name and password from the request are queued as dictionary entries
                    // keyed "Username" and "Password", next to the request's object IDs.
                    Dictionary<string, object> parameters = new Dictionary<string, object>
                      {
                          {"Username", firmwreRequestEventArgs.UserName},
                          {"Password", firmwreRequestEventArgs.Password}
                      };
                    ServerComponentKnownObjects.Instance.Processor.EnqueueOperation(firmwreRequestEventArgs.ObjIds, OperationEnums.FirmwareDownload, parameters);
                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, "Itv2ManualActionController.FirmwareDownloadActionOccured().", string.Empty);
            }

        }

       
        /// <summary>
        /// To Handle Event Object Changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void EventObjectChanged(object sender, System.EventArgs args)
        {
            try
            {
                // A null sender returns before the CoreDSO cast below. A non-null sender that is
                // not a CoreDSO throws on that cast and ends in the catch block.
                if (sender == null)
                {
                    return;
                }
                var eventArgs = args as ObjectChangedEventArgs;
                // The converted object is null when the sender does not hold an XFEvent, and the
                // ActiveStatus check below then skips every changed property.
                var eventObject = (((CoreDSO)sender).ToDataServiceObject()) as XFEvent;

                if (eventArgs != null)
                {
                    // Only a change of ActiveStatus triggers work. If the list names that property
                    // more than once, the action items are queried and run once per entry.
                    foreach (var item in eventArgs.ChangedProperties)
                    {
                        if (item.Property == "ActiveStatus" && eventObject != null)
                        {
                            // Fetches every ActionItem whose source is this event: SourceType is
                            // matched to the XFEvent type's full name and SourceID to the event's
                            // ObjectID.
                            var actionTriggered = ClientServerConnection.Instance.FindCollection(typeof(ActionItem),
                              "SourceType = ? AND SourceID = ?",
                              new object[] {typeof (XFEvent).FullName, eventObject.ObjectID}) as
                              DataServiceCollection;

                            if (actionTriggered != null && actionTriggered.Count > 0)
                            {
                                // Uses the event object's ActiveStatus rather than the changed
                                // property's new value. Active runs each item forward, Idle runs
                                // its reverse, and any other state does nothing.
                                if (eventObject.ActiveStatus == EventStateCode.Active)
                                {
                                    foreach (var eventActionItem in actionTriggered)
                                    {
                                        var action = (ActionItem) eventActionItem;
                                        DoAction(action);
                                    }
                                }
                                if (eventObject.ActiveStatus == EventStateCode.Idle)
                                {
                                    foreach (var eventActionItem in actionTriggered)
                                    {
                                        var action = (ActionItem) eventActionItem;
                                        // Example: a stay-arm item targeting partition 7 disarms
                                        // partition 7 when the event returns to Idle.
                                        DoOppositeAction(action);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// For Manual Action State Change Event Handling
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="args">System.EventArgs args</param>
        public void StatusChangedHandler(object sender, System.EventArgs args)
        {
            try
            {
                // A null sender or null args, or a sender that is not a ManualAction, ends the
                // handler without logging.
                if (sender == null) { return; }
                if (args == null) { return; }
                var manualActionObject = sender as ManualAction;
                var eventArgs = args as ObjectChangedEventArgs;
                if (manualActionObject == null) { return; }
                if (eventArgs != null)
                {
                    foreach (var item in eventArgs.ChangedProperties)
                    {
                        // Only the Status property matters; every other changed property is
                        // skipped.
                        if (item.Property != "Status") continue;
                        // NewValue is converted to int with the current culture and cast to the
                        // enum. A value that cannot be converted throws and is logged by the catch
                        // below.
                        var manualActionStatus = (ManualActionStatus)Convert.ToInt32(item.NewValue, CultureInfo.CurrentCulture);

                        // Runs only when the manual action's container holds exactly one entry.
                        // With zero entries, or with two or more, nothing is executed here, even
                        // on Enable.
                        if ((manualActionObject).Container.Count == 1
                            && manualActionStatus == ManualActionStatus.Enable)
                        {
                            // An entry that is not an ActionItem becomes null, and DoAction
                            // returns on null at once.
                            var action = (manualActionObject.Container[0]) as ActionItem;
                            DoAction(action);
                        }
                    }
                }

            }
            catch (Exception exception)
            {
                Utility.LogException(exception, "Itv2ManualActionController.StatusChangedHandler().", string.Empty);
            }
        }

        #endregion

        #region functions

        /// <summary>
        /// Reverses an action item when its event goes Idle. Categories are checked in the order
        /// partitions, outputs, zones, virtual zones, and only the first non-empty one runs.
        /// Partitions and outputs are passed over whenever any zone is present. Panel targets are
        /// gathered but never acted on here.
        /// </summary>
        private void DoOppositeAction(ActionItem action)
        {
            if (action == null) return;
            // Each list stays null unless GetObjectIdsFromAction finds a target of that type,
            // which is why every branch below checks for null before checking Count.
            List<int> panelObjectIds = null;
            List<int> partitionObjectIds = null;
            List<int> zoneObjectIds = null;
            List<int> virtualZoneObjectIds = null;
            List<int> outputObjectIds = null;

            GetObjectIdsFromAction(action, ref panelObjectIds, ref partitionObjectIds, ref zoneObjectIds,
                ref virtualZoneObjectIds, ref outputObjectIds);
            //Perform Partition Opposite Actions
            if (partitionObjectIds != null && partitionObjectIds.Count > 0 &&
                (zoneObjectIds == null || zoneObjectIds.Count == 0))
            {
                var controlOperations = new ControlOperations();
                for (var i = 0; i < partitionObjectIds.Count; i++)
                {
                    // The partition's DeviceID keys GetController directly. A partition whose
                    // panel has no controller is skipped and the loop continues.
                    var itv2Partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByObjectId(partitionObjectIds[i]);
                    var controller = Itv2ServerComponent.GetController(itv2Partition.DeviceID);
                    if(controller == null) continue;

                    // Stay arm and away arm both reverse to Disarmed, and Disarm reverses to
                    // FullyArmed, the same state DoAction uses for away arm. Any other action type
                    // sends nothing.
                    if (action.ActionType == Constants.Itv2StayArmAction ||
                        action.ActionType == Constants.Itv2AwayArmAction)
                    {
                        controlOperations.PartitionArmDisarmAction(controller, itv2Partition.GroupNumber,
                            itv2Partition.DeviceID, PartitionArmedStateEnum.Disarmed, string.Empty);
                    }
                    else if (action.ActionType == Constants.Itv2DisarmAction) 
                    {
                        controlOperations.PartitionArmDisarmAction(controller, itv2Partition.GroupNumber, itv2Partition.DeviceID,
                            PartitionArmedStateEnum.FullyArmed, string.Empty);
                    }

                }
                // Leaves before the output and virtual-zone branches even if the group also
                // contained those targets.
                return;
            }
            //Perform Output Opposite Actions
            if (outputObjectIds != null && outputObjectIds.Count > 0 &&
                (zoneObjectIds == null || zoneObjectIds.Count == 0))
            {
                var controlOperations = new ControlOperations();
                for (var i = 0; i < outputObjectIds.Count; i++)
                {
                    // An output reaches its controller in two steps: the output's DeviceID is
                    // looked up as a panel ObjectID, and that panel's ObjectID keys GetController.
                    var itv2OutputObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.FindOutputByObjectId(outputObjectIds[i]);
                    var itv2PaneObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(itv2OutputObject.DeviceID);
                    var controller = Itv2ServerComponent.GetController(itv2PaneObject.ObjectID);
                    if (controller == null) continue;
                    // This is the reverse of DoAction: an Active item sends false and an Inactive
                    // item sends true as the last argument. The panel's access code is converted
                    // to a string and trimmed first.
                    if (action.ActionType == Constants.Itv2OutputActiveAction)
                    {
                        controlOperations.OutputActiveInactiveAction(controller, 1, (int)itv2OutputObject.ITV2OutputType, itv2PaneObject.AccessCode.ToString().Trim(), false);
                    }
                    else if (action.ActionType == Constants.Itv2OutputInactiveAction)
                    {
                        controlOperations.OutputActiveInactiveAction(controller, 1, (int) itv2OutputObject.ITV2OutputType,
                            itv2PaneObject.AccessCode.ToString().Trim(), true);
                    }

                }
                // Returns before the zone branch. Reaching this point already means the zone list
                // was null or empty.
                return;
            }
            //Perform Zone Opposite Actions
            if (zoneObjectIds != null && zoneObjectIds.Count > 0)
            {
                var controlOperations = new ControlOperations();
                for (var i = 0; i < zoneObjectIds.Count; i++)
                {
                    var itv2ZoneObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByObjectId(zoneObjectIds[i]);
                    var controller = Itv2ServerComponent.GetController(itv2ZoneObject.DeviceID);
                    if (controller == null) continue;
                    if (action.ActionType == Constants.Itv2BypassZoneAction)
                    {
                        controlOperations.ResetZone(controller, itv2ZoneObject);
                    }
                    else if (action.ActionType == Constants.Itv2ResetZoneAction)
                    {
                        controlOperations.BypassZone(controller, itv2ZoneObject, null);
                    }
                }
                return;
            }
            //Perform Virtual Zone Opposite Actions
            if (virtualZoneObjectIds != null && virtualZoneObjectIds.Count > 0)
            {
                // Reached only when no partition, output or zone targets were found.
                DoOppositeVirtualZoneAction(action, virtualZoneObjectIds);
            }
        }

        /// <summary>
        /// Runs an action item forward and executes exactly one category, chosen in the order panel
        /// synchronization, zones, partitions, virtual zones, outputs. Example: a group holding
        /// zone 3 and partition 9 with a stay-arm item takes the zone branch only. Stay arm is
        /// neither bypass nor reset, so nothing at all is sent.
        /// </summary>
        private void DoAction(ActionItem action)
        {
            if (action == null) return;
            List<int> panelObjectIds = null;
            List<int> partitionObjectIds = null;
            List<int> zoneObjectIds = null;
            List<int> virtualZoneObjectIds = null;
            List<int> outputObjectIds = null;

            GetObjectIdsFromAction(action, ref panelObjectIds, ref partitionObjectIds, ref zoneObjectIds, ref virtualZoneObjectIds, ref outputObjectIds);
            // Panel IDs count only for a synchronization action. With any other action type they
            // are ignored and the chain falls through to the other categories.
            if (panelObjectIds != null && panelObjectIds.Count > 0 && action.ActionType == Constants.Itv2SynchronizationAction)
            {
                // All panel IDs from the target are queued together as one synchronization request
                // of type All.
                StartSynchronization(panelObjectIds.ToArray());
            }
            else if (zoneObjectIds != null && zoneObjectIds.Count > 0)
            {
                var controlOperations = new ControlOperations();
                for (var i = 0; i < zoneObjectIds.Count; i++)
                {
                    var itv2ZoneObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByObjectId(zoneObjectIds[i]);
                    // The zone's DeviceID keys GetController directly; a missing controller skips
                    // only that zone.
                    var controller = Itv2ServerComponent.GetController(itv2ZoneObject.DeviceID);
                    if(controller == null) continue;
                    // Bypass and reset are the only zone action types acted on; any other type
                    // leaves the zone untouched.
                    if (action.ActionType == Constants.Itv2BypassZoneAction)
                    {
                        controlOperations.BypassZone(controller, itv2ZoneObject, null);
                    }
                    else if (action.ActionType == Constants.Itv2ResetZoneAction)
                    {
                        controlOperations.ResetZone(controller, itv2ZoneObject);
                    }
                }
            }
            //Perform Partition Actions
            else if (partitionObjectIds != null && partitionObjectIds.Count > 0)
            {
                var controlOperations = new ControlOperations();
                for (var i = 0; i < partitionObjectIds.Count; i++)
                {
                    var itv2Partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByObjectId(partitionObjectIds[i]);
                    var controller = Itv2ServerComponent.GetController(itv2Partition.DeviceID);
                    if (controller == null) continue;


                    // Stay arm maps to StayArmed, away arm to FullyArmed and disarm to Disarmed.
                    // Each command uses the partition's GroupNumber and DeviceID.
                    if (action.ActionType == Constants.Itv2StayArmAction)
                    {

                        controlOperations.PartitionArmDisarmAction(controller, itv2Partition.GroupNumber, itv2Partition.DeviceID,
                                PartitionArmedStateEnum.StayArmed, string.Empty);
                    }
                    else if (action.ActionType == Constants.Itv2AwayArmAction)
                    {
                        controlOperations.PartitionArmDisarmAction(controller, itv2Partition.GroupNumber, itv2Partition.DeviceID,
                                PartitionArmedStateEnum.FullyArmed, string.Empty);
                    }
                    else if (action.ActionType == Constants.Itv2DisarmAction)
                    {
                        controlOperations.PartitionArmDisarmAction(controller, itv2Partition.GroupNumber, itv2Partition.DeviceID,
                                PartitionArmedStateEnum.Disarmed, string.Empty);
                    }

                }
            }
            //Perform Virtual Zone Actions
            else if (virtualZoneObjectIds != null && virtualZoneObjectIds.Count > 0)
            {
                // Virtual zones are handled only when no panel-synchronization, zone or partition
                // targets were found.
                DoVirtualZoneAction(action, virtualZoneObjectIds);
            }
            //Perform Output Actions
            else if (outputObjectIds != null && outputObjectIds.Count > 0)
            {
                var controlOperations = new ControlOperations();
                for (var i = 0; i < outputObjectIds.Count; i++)
                {
                    var itv2OutputObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.FindOutputByObjectId(outputObjectIds[i]);
                    // Same two-step controller lookup as in DoOppositeAction: from the output's
                    // DeviceID to the panel, then from the panel's ObjectID to the controller.
                    var itv2PaneObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(itv2OutputObject.DeviceID);
                    var controller = Itv2ServerComponent.GetController(itv2PaneObject.ObjectID);
                    if (controller == null) continue;
                    if (action.ActionType == Constants.Itv2OutputActiveAction)
                    {
                        // An Active item sends true and an Inactive item sends false as the final
                        // argument, after the output's ITV2OutputType cast to int and the trimmed
                        // access code.
                        controlOperations.OutputActiveInactiveAction(controller, 1, (int)itv2OutputObject.ITV2OutputType, itv2PaneObject.AccessCode.ToString().Trim(), true);
                    }
                    else if (action.ActionType == Constants.Itv2OutputInactiveAction)
                    {
                        controlOperations.OutputActiveInactiveAction(controller, 1, (int)itv2OutputObject.ITV2OutputType, itv2PaneObject.AccessCode.ToString().Trim(), false);
                    }
                }

            }
        }

        /// <summary>
        /// For Doing Virtual Zone Action
        /// </summary>
        /// <param name="action">ActionItem</param>
        /// <param name="virtualZoneObjectIds">System.Collections.Generic.List of int</param>
        private void DoVirtualZoneAction(ActionItem action, List<int> virtualZoneObjectIds)
        {
            // Sets the status bit of each virtual zone through its panel's controller. Virtual
            // zones that are missing or disabled, and panels without a controller, are skipped
            // without error.
            ControlOperations controlOperations = new ControlOperations();
            for (int i = 0; i < virtualZoneObjectIds.Count; i++)
            {
                var itv2ZoneObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindVirtualZoneByObjectId(virtualZoneObjectIds[i]);
                if (itv2ZoneObject != null && itv2ZoneObject.Enabled)
                {
                    // The lookup returns the panel object itself; its ObjectID is what keys
                    // GetController.
                    var panelDeviceID = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(itv2ZoneObject.DeviceID);
                    var controller = Itv2ServerComponent.GetController(panelDeviceID.ObjectID);
                    if (controller != null)
                    {
                        // The state is 1 only when the item's ActionType equals the
                        // open-virtual-zone command's full type-name string. Every other action
                        // type yields 0.
                        double virtualZoneState = 0;
                        if (action.ActionType == "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.OpenVirtualZoneCommand")
                        {
                            virtualZoneState = 1;
                        }
                        else
                        {
                            virtualZoneState = 0;
                        }
                        // The bit written is the mapping index for this zone number on this panel,
                        // not the zone number itself.
                        int virtualZoneIndex = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindVirtualZoneMappingIndex(itv2ZoneObject.ZoneNumber, itv2ZoneObject.DeviceID);
                        controlOperations.SetVirtualZoneStatusBits(controller, virtualZoneIndex, virtualZoneState);
                    }
                }
            }
        }
        /// <summary>
        /// For Doing Opposite Virtual Zone Action
        /// </summary>
        /// <param name="action">ActionItem</param>
        /// <param name="virtualZoneObjectIds">System.Collections.Generic.List of int</param>
        private void DoOppositeVirtualZoneAction(ActionItem action, List<int> virtualZoneObjectIds)
        {
            // Mirrors DoVirtualZoneAction for the reversal path. The only difference is which
            // command string produces state 1.
            ControlOperations controlOperations = new ControlOperations();
            for (int i = 0; i < virtualZoneObjectIds.Count; i++)
            {
                var itv2ZoneObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindVirtualZoneByObjectId(virtualZoneObjectIds[i]);
                if (itv2ZoneObject != null && itv2ZoneObject.Enabled)
                {
                    var panelDeviceID = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(itv2ZoneObject.DeviceID);
                    var controller = Itv2ServerComponent.GetController(panelDeviceID.ObjectID);
                    if (controller != null)
                    {
                        double virtualZoneState = 0;
                        // The state is 1 only when ActionType equals the close-virtual-zone
                        // command string. Every other type, including the open command, yields 0.
                        if (action.ActionType == "BRAVEBEX.Intrusion.Common.ITV2CCureObjects.CloseVirtualZoneCommand")
                        {
                            virtualZoneState = 1;
                        }
                        else
                        {
                            virtualZoneState = 0;
                        }
                        int virtualZoneIndex = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindVirtualZoneMappingIndex(itv2ZoneObject.ZoneNumber, itv2ZoneObject.DeviceID);
                        controlOperations.SetVirtualZoneStatusBits(controller, virtualZoneIndex, virtualZoneState);
                    }
                }
            }
        }

        /// <summary>
        /// Expands an action's target into per-type object ID lists through the ref parameters. A
        /// Group target is expanded into its members, and each member is sorted by its GroupType
        /// full name. Any other target fills exactly one list with the single TargetID. Lists are
        /// created only when needed, so callers get null for every type without targets, and a null
        /// or unrecognised TargetType leaves all five unchanged.
        /// </summary>
        private void GetObjectIdsFromAction(ActionItem action, ref List<int> panelObjectIds, ref List<int> partitionObjectIds,
            ref List<int> zoneObjectIds, ref List<int> virtualZoneObjectIds, ref List<int> outputObjectIds)
        {
            //Get Panel Ids
            if (action.TargetType != null && action.TargetType.FullName == typeof(Group).FullName)
            {

                // A missing or empty group returns with every list left as it came in, which is
                // null for both callers.
                var groupMembers = FindGroupMembers(action.TargetID);
                if (groupMembers == null || !groupMembers.Any()) return;

                foreach (var coreDsoObject in groupMembers)
                {
                    var groupMemberObject = coreDsoObject.ToDataServiceObject() as GroupMember;
                    if (groupMemberObject == null) continue;
                    // Member types are matched by full-name string against the Itv2 target
                    // constants, and members of any other type are dropped. A member listed twice
                    // is added twice, so the same object is then commanded twice.
                    if (groupMemberObject.GroupType.FullName == Constants.Itv2PanelActionTargetType)
                    {
                        if (panelObjectIds == null)
                        {
                            panelObjectIds = new List<int>();
                        }
                        panelObjectIds.Add(groupMemberObject.TargetObjectID);
                    }
                    else if (groupMemberObject.GroupType.FullName == Constants.Itv2PartitionActionTargetType)
                    {
                        if (partitionObjectIds == null)
                        {
                            partitionObjectIds = new List<int>();
                        }
                        partitionObjectIds.Add(groupMemberObject.TargetObjectID);
                    }
                    else if (groupMemberObject.GroupType.FullName == Constants.Itv2ZoneActionTargetType)
                    {
                        if (zoneObjectIds == null)
                        {
                            zoneObjectIds = new List<int>();
                        }
                        zoneObjectIds.Add(groupMemberObject.TargetObjectID);
                    }
                    else if (groupMemberObject.GroupType.FullName == Constants.Itv2VirtualZoneActionTargetType)
                    {
                        if (virtualZoneObjectIds == null)
                        {
                            virtualZoneObjectIds = new List<int>();
                        }
                        virtualZoneObjectIds.Add(groupMemberObject.TargetObjectID);
                    }
                    else if (groupMemberObject.GroupType.FullName == Constants.Itv2OutputActionTargetType)
                    {
                        if (outputObjectIds == null)
                        {
                            outputObjectIds = new List<int>();
                        }
                        outputObjectIds.Add(groupMemberObject.TargetObjectID);
                    }
                }
                return;
            }
            // For a non-group target, the first matching type check sets one list and returns.
            // Example: a zone target with TargetID 42 yields zoneObjectIds = [42], and the other
            // four lists stay null.
            if (action.TargetType != null && action.TargetType.FullName == Constants.Itv2PanelActionTargetType)
            {
                panelObjectIds = new List<int> { action.TargetID };
                return;
            }
            if (action.TargetType != null && action.TargetType.FullName == Constants.Itv2ZoneActionTargetType)
            {
                zoneObjectIds = new List<int> { action.TargetID };
                return;
            }
            if (action.TargetType != null && action.TargetType.FullName == Constants.Itv2VirtualZoneActionTargetType)
            {
                virtualZoneObjectIds = new List<int> {action.TargetID};
                return;
            }
            if (action.TargetType != null && action.TargetType.FullName == Constants.Itv2PartitionActionTargetType)
            {
                partitionObjectIds = new List<int> { action.TargetID };
                return;
            }
            if (action.TargetType != null && action.TargetType.FullName == Constants.Itv2OutputActionTargetType)
            {
                outputObjectIds = new List<int> { action.TargetID };
            }
        }

        #region scheduled

        /// <summary>
        /// Function To Process all active events schdules
        /// </summary>
        public void ProcessActiveEventSchedules()
        {
            // Each dictionary maps a target's object ID to an action type name and is shared
            // across all events. A target named by several active events therefore keeps one
            // entry, decided by the merge rule in GetScheduledObjectIdsFromAction. There is no
            // virtual-zone dictionary, so virtual zones are not handled on this path.
            var groupPanelIds = new Dictionary<int, string>();
            var groupPartitionIds = new Dictionary<int, string>();
            var groupOutputIds = new Dictionary<int, string>();
            var groupZoneIds = new Dictionary<int, string>();
            try
            {
                var events = BaseServerComponent.GetObjectFromCache(typeof(XFEvent), null, null);
                // When the cache returns null, nothing runs, not even PerformScheduledAction.
                if (events != null)
                {
                    foreach (var coreDsoObject in events)
                    {
                        var eventObject = coreDsoObject.ToDataServiceObject() as XFEvent;
                        if (eventObject != null)
                        {
                            // An event qualifies if it is Active, or if it is enabled with an
                            // ActiveScheduleID other than 0 and 1. Its action items are then
                            // fetched from the cache.
                            if (eventObject.ActiveStatus == EventStateCode.Active || (eventObject.Enabled &&
                                eventObject.ActiveScheduleID != 0 && eventObject.ActiveScheduleID != 1))
                            {
                                var actionItems = GetActionItemsForEvent(eventObject.ObjectID);
                                if (actionItems != null)
                                {
                                    foreach (var dataServiceObject in actionItems)
                                    {
                                        var actionItem = dataServiceObject.ToDataServiceObject() as ActionItem;
                                        // Only events whose status is Active add targets. An
                                        // enabled, scheduled event that is not Active has its
                                        // items fetched, but they contribute nothing.
                                        if (eventObject.ActiveStatus == EventStateCode.Active)
                                        {
                                            GetScheduledObjectIdsFromAction(actionItem, ref groupPanelIds, ref groupPartitionIds,
                            ref groupZoneIds, ref groupOutputIds);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Runs once after every event has been merged. With all four dictionaries
                    // empty, it sends nothing.
                    PerformScheduledAction(groupPanelIds, groupPartitionIds, groupZoneIds, groupOutputIds);

                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Executes the merged schedule, one category per call. Any panel entry wins and triggers a
        /// synchronization of type All, so partition, zone and output entries are ignored.
        /// Otherwise zones run, else partitions, else outputs. Example: {zone 4: bypass} together
        /// with {partition 2: away arm} bypasses zone 4 and leaves partition 2 untouched.
        /// </summary>
        private void PerformScheduledAction(Dictionary<int, string> panelObjectIds, Dictionary<int, string> partitionObjectIds,
            Dictionary<int, string> zoneObjectIds, Dictionary<int, string> outputObjectIds)
        {
            if (panelObjectIds != null && panelObjectIds.Any())
            {
                //if any panel Object is there in list. Than perform Sync.
               var panelObjectIdlist = panelObjectIds.Keys.ToList();
                // Only the dictionary keys are used for panels; the stored action type names play
                // no part.
                StartSynchronization(panelObjectIdlist);
                return;
            }
            if (zoneObjectIds != null && zoneObjectIds.Count > 0)
            {
                var controlOperations = new ControlOperations();
                foreach (var zoneObjectIdAction in zoneObjectIds)
                {
                    var itv2ZoneObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByObjectId(zoneObjectIdAction.Key);
                    // A missing controller skips only that zone. A stored value that is neither
                    // bypass nor reset sends nothing.
                    var controller = Itv2ServerComponent.GetController(itv2ZoneObject.DeviceID);
                    if (controller != null)
                    {
                        if (zoneObjectIdAction.Value == Constants.Itv2BypassZoneAction)
                        {
                            controlOperations.BypassZone(controller, itv2ZoneObject, null);
                        }
                        else if (zoneObjectIdAction.Value == Constants.Itv2ResetZoneAction)
                        {
                            controlOperations.ResetZone(controller, itv2ZoneObject);
                        }
                    }
                }
            }
            //Perform Partition Actions
            else if (partitionObjectIds != null && partitionObjectIds.Count > 0)
            {
                var controlOperations = new ControlOperations();
                foreach (var partitionIdAction in partitionObjectIds)
                {
                    var itv2Partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByObjectId(partitionIdAction.Key);
                    // Each partition's stored action name picks the armed state, using the same
                    // mapping as DoAction. Unrecognised names send no command.
                    var controller = Itv2ServerComponent.GetController(itv2Partition.DeviceID);
                    if (controller != null)
                    {
                        if (partitionIdAction.Value == Constants.Itv2AwayArmAction)
                        {
                            controlOperations.PartitionArmDisarmAction(controller, itv2Partition.GroupNumber, itv2Partition.DeviceID,
                                PartitionArmedStateEnum.FullyArmed, string.Empty);
                        }
                        else if (partitionIdAction.Value == Constants.Itv2StayArmAction)
                        {
                            controlOperations.PartitionArmDisarmAction(controller, itv2Partition.GroupNumber, itv2Partition.DeviceID,
                                PartitionArmedStateEnum.StayArmed, string.Empty);
                        }
                        else if (partitionIdAction.Value == Constants.Itv2DisarmAction)
                        {
                            controlOperations.PartitionArmDisarmAction(controller, itv2Partition.GroupNumber, itv2Partition.DeviceID,
                               PartitionArmedStateEnum.Disarmed, string.Empty);
                        }
                    }
                }
            }
            //Perform Output Actions
            else if (outputObjectIds != null && outputObjectIds.Count > 0)
            {
                var controlOperations = new ControlOperations();
                foreach (var outputIdAction in outputObjectIds)
                {
                    var itv2OutputObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.FindOutputByObjectId(outputIdAction.Key);
                    // Same two-step controller lookup as DoAction: from the output's DeviceID to
                    // the panel, then from the panel's ObjectID to the controller.
                    var itv2PaneObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(itv2OutputObject.DeviceID);
                    var controller = Itv2ServerComponent.GetController(itv2PaneObject.ObjectID);
                    if (controller != null)
                    {
                        if (outputIdAction.Value == Constants.Itv2OutputActiveAction)
                        {
                            // Here the access code is trimmed directly, while DoAction and
                            // DoOppositeAction call ToString on it first. Active sends true and
                            // Inactive sends false.
                            controlOperations.OutputActiveInactiveAction(controller, 1, (int)itv2OutputObject.ITV2OutputType, itv2PaneObject.AccessCode.Trim(), true);
                        }
                        else if (outputIdAction.Value == Constants.Itv2OutputInactiveAction)
                        {
                            controlOperations.OutputActiveInactiveAction(controller, 1, (int)itv2OutputObject.ITV2OutputType, itv2PaneObject.AccessCode.Trim(), false);
                        }
                    }
                }

            }
        }

        #endregion

        #region trigger

        /// <summary>
        /// Function To Process ActiveManualEvent
        /// </summary>
        public void ProcessActiveManualAction()
        {
            try
            {
                // Runs the items of every enabled manual action forward through DoAction. A null
                // result and an empty array both end early. Because the whole loop is inside one
                // try, an exception logged below stops the remaining manual actions.
                var manualActions = FindAllManualAction();
                if (manualActions == null || manualActions.Length == 0)
                {
                    return;
                }
                foreach (var eventAction in manualActions)
                {
                    // Records that do not convert to a ManualAction are skipped.
                    var manualEvent = eventAction.ToDataServiceObject() as ManualAction;
                    if (manualEvent != null)
                    {
                        PerformManualAction(manualEvent);
                    }

                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, "Itv2ManualActionController.ProcessActiveManualAction().", string.Empty);
            }
        }

        /// <summary>
        /// Get Action item for event
        /// </summary>
        /// <param name="eventObjectId">int</param>
        /// <returns></returns>
        private CoreDSO[] GetActionItemsForEvent(int eventObjectId)
        {
            // Builds parallel field-name and value arrays for the cache lookup. Index 0 pairs
            // SourceType with the XFEvent type's full name, and index 1 pairs SourceID with the
            // event ID as a string; for example, event 15 becomes "15".
            var fieldNames = new string[2];
            var valuesArray = new string[2];
            fieldNames[0] = "SourceType";
            valuesArray[0] = typeof(XFEvent).FullName;
            fieldNames[1] = "SourceID";
            valuesArray[1] = eventObjectId.ToString();
            return BaseServerComponent.GetObjectFromCache(typeof(ActionItem), fieldNames, valuesArray);
        }

        /// <summary>
        /// Find Group Member by Id
        /// </summary>
        /// <param name="groupObjectId">int </param>
        /// <returns></returns>
        public CoreDSO[] FindGroupMembers(int groupObjectId)
        {
            // Filters the cached GroupMember records by GroupID, with the ID passed in string
            // form. GetObjectIdsFromAction and GetScheduledObjectIdsFromAction both rely on it to
            // expand Group targets.
            var fieldNames = new string[1];
            var valuesArray = new string[1];

            fieldNames[0] = "GroupID";
            valuesArray[0] = groupObjectId.ToString();
            return BaseServerComponent.GetObjectFromCache(typeof(GroupMember), fieldNames, valuesArray);
        }

        /// <summary>
        /// Adds an action item's targets to the schedule dictionaries, keyed by object ID with the
        /// action type name as the value. Panel entries are always overwritten. For partitions,
        /// zones and outputs, an existing entry is replaced only by an action type that category
        /// recognises, so the later of two recognised actions wins. An unrecognised type can still
        /// create a new entry, which PerformScheduledAction then ignores. A null action or an
        /// unmatched TargetType changes nothing.
        /// </summary>
        private void GetScheduledObjectIdsFromAction(ActionItem action,
          ref Dictionary<int, string> panelObjectIds, ref Dictionary<int, string> partitionObjectIds,
          ref Dictionary<int, string> zoneObjectIds, ref Dictionary<int, string> outputObjectIds)
        {
            //Group
            if (action != null && action.TargetType != null && action.TargetType.FullName == typeof(Group).FullName)
            {

                var groupMembers = FindGroupMembers(action.TargetID);
                if (groupMembers == null || !groupMembers.Any()) return;

                foreach (var coreDsoObject in groupMembers)
                {
                    var groupMemberObject = coreDsoObject.ToDataServiceObject() as GroupMember;
                    if (groupMemberObject == null) continue;
                    // Group members are sorted into panel, partition, zone and output dictionaries
                    // only. Virtual-zone and other member types are dropped.
                    if (groupMemberObject.GroupType.FullName == Constants.Itv2PanelActionTargetType)
                    {
                        panelObjectIds[groupMemberObject.TargetObjectID] = action.ActionType;
                    }
                    else if (groupMemberObject.GroupType.FullName == Constants.Itv2PartitionActionTargetType)
                    {
                        // Example: partition 2 already holds away arm and this item is a disarm.
                        // Disarm is recognised, so partition 2 becomes disarm. Had the item been
                        // an output-active type, away arm would remain.
                        if (partitionObjectIds.Any() && partitionObjectIds.ContainsKey(groupMemberObject.TargetObjectID))
                        {
                            string actionName;
                            partitionObjectIds.TryGetValue(groupMemberObject.TargetObjectID, out actionName);
                            if (actionName != null && actionName == action.ActionType)
                            {
                                partitionObjectIds[groupMemberObject.TargetObjectID] = action.ActionType;
                            }
                            else if (actionName != null && actionName != action.ActionType)
                            {
                                if (action.ActionType == Constants.Itv2AwayArmAction)
                                {
                                    partitionObjectIds[groupMemberObject.TargetObjectID] = Constants.Itv2AwayArmAction;
                                }
                                else if (action.ActionType == Constants.Itv2StayArmAction)
                                {
                                    partitionObjectIds[groupMemberObject.TargetObjectID] = Constants.Itv2StayArmAction;
                                }
                                else if (action.ActionType == Constants.Itv2DisarmAction)
                                {
                                    partitionObjectIds[groupMemberObject.TargetObjectID] = Constants.Itv2DisarmAction;
                                }
                            }
                        }
                        else
                        {
                            partitionObjectIds[groupMemberObject.TargetObjectID] = action.ActionType;
                        }
                    }
                    else if (groupMemberObject.GroupType.FullName == Constants.Itv2ZoneActionTargetType)
                    {
                        // Applies the same merge rule to zones, where only bypass and reset can
                        // replace an existing entry.
                        if (zoneObjectIds.Any() && zoneObjectIds.ContainsKey(groupMemberObject.TargetObjectID))
                        {
                            string actionName;
                            zoneObjectIds.TryGetValue(groupMemberObject.TargetObjectID, out actionName);
                            if (actionName != null && actionName == action.ActionType)
                            {
                                zoneObjectIds[groupMemberObject.TargetObjectID] = action.ActionType;
                            }
                            else if (actionName != null && actionName != action.ActionType)
                            {
                                if (action.ActionType == Constants.Itv2BypassZoneAction)
                                {
                                    zoneObjectIds[groupMemberObject.TargetObjectID] = Constants.Itv2BypassZoneAction;
                                }
                                else if (action.ActionType == Constants.Itv2ResetZoneAction)
                                {
                                    zoneObjectIds[groupMemberObject.TargetObjectID] = Constants.Itv2ResetZoneAction;
                                }
                            }
                        }
                        else
                        {
                            zoneObjectIds[groupMemberObject.TargetObjectID] = action.ActionType;
                        }
                    }
                    else if (groupMemberObject.GroupType.FullName == Constants.Itv2OutputActionTargetType)
                    {
                        // Applies the same merge rule to outputs, where only active and inactive
                        // can replace an existing entry.
                        if (outputObjectIds.Any() && outputObjectIds.ContainsKey(groupMemberObject.TargetObjectID))
                        {
                            string actionName;
                            outputObjectIds.TryGetValue(groupMemberObject.TargetObjectID, out actionName);
                            if (actionName != null && actionName == action.ActionType)
                            {
                                outputObjectIds[groupMemberObject.TargetObjectID] = action.ActionType;
                            }
                            else if (actionName != null && actionName != action.ActionType)
                            {
                                if (action.ActionType == Constants.Itv2OutputActiveAction)
                                {
                                    outputObjectIds[groupMemberObject.TargetObjectID] = Constants.Itv2OutputActiveAction;
                                }
                                else if (action.ActionType == Constants.Itv2OutputInactiveAction)
                                {
                                    outputObjectIds[groupMemberObject.TargetObjectID] = Constants.Itv2OutputInactiveAction;
                                }
                            }
                        }
                        else
                        {
                            outputObjectIds[groupMemberObject.TargetObjectID] = action.ActionType;
                        }
                    }
                }
                return;
            }
            //Panel
            if (action != null && action.TargetType != null && action.TargetType.FullName == Constants.Itv2PanelActionTargetType)
            {
                // A direct panel target always overwrites its entry.
                panelObjectIds[action.TargetID] = action.ActionType;
                return;
            }
            //zone
            if (action != null && action.TargetType != null && action.TargetType.FullName == Constants.Itv2ZoneActionTargetType)
            {
                // A direct zone target uses the same merge rule as group members, returning as
                // soon as an entry is written. An unrecognised type leaves the stored action in
                // place.
                if (zoneObjectIds.Any() && zoneObjectIds.ContainsKey(action.TargetID))
                {
                    string actionName;
                    zoneObjectIds.TryGetValue(action.TargetID, out actionName);
                    if (actionName != null && actionName == action.ActionType)
                    {
                        zoneObjectIds[action.TargetID] = action.ActionType;
                        return;
                    }
                    if (actionName != null && actionName != action.ActionType)
                    {
                        if (action.ActionType == Constants.Itv2BypassZoneAction)
                        {
                            zoneObjectIds[action.TargetID] = Constants.Itv2BypassZoneAction;
                            return;
                        }
                        if (action.ActionType == Constants.Itv2ResetZoneAction)
                        {
                            zoneObjectIds[action.TargetID] = Constants.Itv2ResetZoneAction;
                            return;
                        }
                    }
                }
                else
                {
                    zoneObjectIds[action.TargetID] = action.ActionType;
                    return;
                }
            }
            //Partition
            if (action != null && action.TargetType != null && action.TargetType.FullName == Constants.Itv2PartitionActionTargetType)
            {
                // A direct partition target uses the merge rule with away arm, stay arm and disarm
                // as the recognised types.
                if (partitionObjectIds.Any() && partitionObjectIds.ContainsKey(action.TargetID))
                {
                    string actionName;
                    partitionObjectIds.TryGetValue(action.TargetID, out actionName);
                    if (actionName != null && actionName == action.ActionType)
                    {
                        partitionObjectIds[action.TargetID] = action.ActionType;
                        return;
                    }
                    if (actionName != null && actionName != action.ActionType)
                    {
                        if (action.ActionType == Constants.Itv2AwayArmAction)
                        {
                            partitionObjectIds[action.TargetID] = Constants.Itv2AwayArmAction;
                            return;
                        }
                        if (action.ActionType == Constants.Itv2StayArmAction)
                        {
                            partitionObjectIds[action.TargetID] = Constants.Itv2StayArmAction;
                            return;
                        }
                        if (action.ActionType == Constants.Itv2DisarmAction)
                        {
                            partitionObjectIds[action.TargetID] = Constants.Itv2DisarmAction;
                            return;
                        }
                    }
                }
                else
                {
                    partitionObjectIds[action.TargetID] = action.ActionType;
                    return;
                }
            }
            //Output
            if (action != null && action.TargetType != null && action.TargetType.FullName == Constants.Itv2OutputActionTargetType)
            {
                // A direct output target uses the merge rule with active and inactive as the
                // recognised types.
                if (outputObjectIds.Any() && outputObjectIds.ContainsKey(action.TargetID))
                {
                    string actionName;
                    outputObjectIds.TryGetValue(action.TargetID, out actionName);
                    if (actionName != null && actionName == action.ActionType)
                    {
                        outputObjectIds[action.TargetID] = action.ActionType;
                        return;
                    }
                    if (actionName != null && actionName != action.ActionType)
                    {
                        if (action.ActionType == Constants.Itv2OutputActiveAction)
                        {
                            outputObjectIds[action.TargetID] = Constants.Itv2OutputActiveAction;
                            return;
                        }
                        if (action.ActionType == Constants.Itv2OutputInactiveAction)
                        {
                            outputObjectIds[action.TargetID] = Constants.Itv2OutputInactiveAction;
                            return;
                        }
                    }
                }
                else
                {
                    outputObjectIds[action.TargetID] = action.ActionType;
                }
            }
            return;
        }
        /// <summary>
        /// Find All Manual action
        /// </summary>
        /// <returns></returns>
        public CoreDSO[] FindAllManualAction()
        {
            // Queries ManualAction records whose Status equals the integer value of Enable,
            // through the client-server connection rather than the cache. Each result is wrapped
            // in a new CoreDSO.
            var status = (int)ManualActionStatus.Enable;
            var whereClause = "Status = ? ";
            var values = new object[] { status };
            var manualActionCollection =
                ClientServerConnection.Instance.FindCollection(typeof(ManualAction), whereClause, values) as DataServiceCollection;

            // Returns null when the query result is not a DataServiceCollection, and an empty
            // array when the collection has no rows; ProcessActiveManualAction treats both the
            // same.
            if (manualActionCollection != null)
            {
                List<CoreDSO> coreDsoObjects = new List<CoreDSO>();
                foreach (DataServiceObject eventObject in manualActionCollection)
                {
                    CoreDSO coreObject = new CoreDSO(eventObject);
                    coreDsoObjects.Add(coreObject);
                }
                return coreDsoObjects.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Perform ActionItem In ManualAction Object
        /// </summary>
        /// <param name="manualEvent">ManualAction</param>
        private void PerformManualAction(ManualAction manualEvent)
        {
            // Runs each item of this manual action forward. Items that do not convert to
            // ActionItem arrive as null, and DoAction returns on them.
            var actionItems = GetActionItemsForManualAction(manualEvent.ObjectID);
            if (actionItems != null)
            {
                foreach (var dataServiceObject in actionItems)
                {
                    var actionItem = dataServiceObject.ToDataServiceObject() as ActionItem;
                    DoAction(actionItem);
                }
            }
        }

        /// <summary>
        /// Get Action Items for Manual Action
        /// </summary>
        /// <param name="eventObjectId">Manual Action Id</param>
        /// <returns></returns>
        public CoreDSO[] GetActionItemsForManualAction(int eventObjectId)
        {
            var fieldNames = new string[2];
            var valuesArray = new string[2];
            fieldNames[0] = "SourceType";
            valuesArray[0] = typeof(ManualAction).FullName;
            fieldNames[1] = "SourceID";
            valuesArray[1] = eventObjectId.ToString();
            // Queries the client-server connection directly. The ManualAction type's full name and
            // the ID in string form are bound to the two placeholders, in that order.
            var whereClause = "SourceType = ? and SourceID = ?";
            var values = new object[] { valuesArray[0], valuesArray[1] };
            var actionCollection =
                ClientServerConnection.Instance.FindCollection(typeof(ActionItem), whereClause, values) as DataServiceCollection;

            // As in FindAllManualAction, a result that is not a DataServiceCollection yields null,
            // and one with no rows yields an empty array.
            if (actionCollection != null)
            {
                List<CoreDSO> coreDsoObjects = new List<CoreDSO>();
                foreach (DataServiceObject eventObject in actionCollection)
                {
                    CoreDSO coreObject = new CoreDSO(eventObject);
                    coreDsoObjects.Add(coreObject);
                }
                return coreDsoObjects.ToArray();
            }
            return null;
        }

        #endregion
        #endregion

        #region Import

        /// <summary>
        /// Import Action Occured
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">System.EventArgs</param>
        internal void ImportActionOccured(Object sender, System.EventArgs e)
        {
            try
            {
                // Only ImportEventArgs proceed. The TemplateId selects one Itv2ExportObject by its
                // ObjectID.
                ImportEventArgs importEventArgs = e as ImportEventArgs;
                if (importEventArgs != null)
                {
                    object[] objectParamName = { importEventArgs.TemplateId };
                    var exportedObject =
                        ClientServerConnection.Instance.FindObject(typeof(Itv2ExportObject),
                            "ObjectID = ?", objectParamName) as Itv2ExportObject;
                    // If no export object is found, nothing is queued and nothing is logged.
                    if (exportedObject != null)
                    {
                        // ExportedData holds XML that is deserialized into a single import Panel
                        // before anything is queued. A document that fails to deserialize throws,
                        // is logged below, and nothing is enqueued.
                        string xmlString = exportedObject.ExportedData;
                        //Reading desrialized XML File
                        ITV2Import.Objects.Panel importData = new Itv2XmlSerializer().Deserialize<ITV2Import.Objects.Panel>(xmlString, null); 
                        // The whole deserialized panel is stored under the key "ImportData", and
                        // that one object goes with every ID in PanelObjectIds.
                        Dictionary<string, object> parameters = new Dictionary<string, object>
                      {
                          {"ImportData", importData}
                      };
                        ServerComponentKnownObjects.Instance.Processor.EnqueueOperation(importEventArgs.PanelObjectIds, 
                        OperationEnums.ImportConfiguration, parameters);
                    }
                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, "Itv2ManualActionController.ImportActionOccured().", string.Empty);
            }
        }

        #endregion

    }
}
