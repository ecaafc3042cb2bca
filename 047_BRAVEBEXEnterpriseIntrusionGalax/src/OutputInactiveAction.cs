/*
 * Executor that deactivates Galaxy outputs selected in the client, either one at a time or through
 * groups that contain them. Execute resolves each selected key. A directly chosen output gets its
 * own deactivate request at once. Outputs reached through groups are collected into one per-device
 * map of output indexes, which is sent as a single request after the loop. ShowOnContextMenu
 * offers the verb only when each selected output and its panel pass state checks, or it defers to
 * a shared helper for a group.
 */
using System;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using LanneDex.CrossFire.Common.Actions;
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    /// <summary>
    /// Empty subclass; its full type name is the key under which GalaxyOutputClientComponent
    /// registers it.
    /// </summary>
    public class OutputInactiveAction : OutputInactiveClientComponent
    {
    }
    public class OutputInactiveClientComponent : ManualActionExecutor
    {
        /// <summary>
        /// Passes the display name "Deactivate" and a command object to the base executor.
        /// </summary>
        public OutputInactiveClientComponent()
            : base("Deactivate", null, new ActivateOutputCommand(), true)
        {
        }
        public override object Execute(System.EventArgs args)
        {
            // With no client component there is no selection, and nothing is sent.
            if (ClientComponent != null)
            {
                // Maps each device ID to the output indexes to deactivate on it. For example,
                // group outputs at device 2 index 4 and device 2 index 6 give {2: [4, 6]}.
                Dictionary<int, List<int>> outputIndexesForEachDevice = new Dictionary<int, List<int>>();
                GalaxyCCureOutput galaxyInactiveOutput = null;
                GalaxyCCureOutput batchTargetOutput = null;
                foreach (ObjectKey objectKey in ClientComponent.DataObjectKeys)
                {
                    // Each key is tried as a group first, and is treated as a single output only
                    // when no group is found.
                    Group outputGroup = ClientServerConnection.Instance.FindObject(objectKey as ObjectKey, false) as Group;
                    if (outputGroup != null)
                    {
                        IDataServiceCollection dataCollection = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", outputGroup.ObjectID) as IDataServiceCollection;
                        if (dataCollection != null)
                        {
                            List<int> outputObjectIds = new List<int>();
                            // Null members are skipped, and each remaining member's TargetObjectID
                            // is converted to an integer.
                            outputObjectIds.AddRange(dataCollection.Where<DataServiceObject>(groupObjectOfOutputs => groupObjectOfOutputs != null).Select(groupObjectOfOutputs => Convert.ToInt32(groupObjectOfOutputs["TargetObjectID"])));
                            if (outputObjectIds.Count > 0)
                            {
                                for (int index = 0; index < outputObjectIds.Count; index++)
                                {
                                    int outputId = outputObjectIds[index];
                                    // Member IDs that do not resolve to a GalaxyCCureOutput are
                                    // skipped without error.
                                    galaxyInactiveOutput = ClientServerConnection.Instance.FindObject(typeof(GalaxyCCureOutput), outputId, false) as GalaxyCCureOutput;
                                    if (galaxyInactiveOutput != null)
                                    {
                                        batchTargetOutput = galaxyInactiveOutput;
                                        if (outputIndexesForEachDevice.ContainsKey(galaxyInactiveOutput.DeviceID))
                                        {
                                            // Indexes are not deduplicated, so an output that
                                            // belongs to two selected groups appears twice in its
                                            // device's list.
                                            outputIndexesForEachDevice[galaxyInactiveOutput.DeviceID].Add(galaxyInactiveOutput.OutputIndex);
                                        }
                                        else
                                        {
                                            outputIndexesForEachDevice.Add(galaxyInactiveOutput.DeviceID, new List<int> { galaxyInactiveOutput.OutputIndex });
                                        }
                                    }

                                }
                            }
                        }
                    }
                    else
                    {
                        // A key that is neither a group nor an output sends nothing.
                        galaxyInactiveOutput = ClientServerConnection.Instance.FindObject(objectKey as ObjectKey, false) as GalaxyCCureOutput;
                        if (galaxyInactiveOutput != null)
                        {
                            Dictionary<int, List<int>> singleOutputIndexes = new Dictionary<int, List<int>>();
                            singleOutputIndexes.Add(galaxyInactiveOutput.DeviceID, new List<int> { galaxyInactiveOutput.OutputIndex });
                            GalaxyOutputDeactivateEventArgs eventArgsForOutputCommand = new GalaxyOutputDeactivateEventArgs(null, singleOutputIndexes);
                            // The entry is kept out of the shared map, so the batched request after
                            // the loop does not send this output again.
                            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", galaxyInactiveOutput, eventArgsForOutputCommand, true);
                        }
                    }
                }
                // Group outputs go in one request. That request uses the last group output found as
                // its target object.
                if (outputIndexesForEachDevice.Count > 0 && batchTargetOutput != null)
                {
                    GalaxyOutputDeactivateEventArgs eventArgsForOutputCommand = new GalaxyOutputDeactivateEventArgs(null, outputIndexesForEachDevice);
                    ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", batchTargetOutput, eventArgsForOutputCommand, true);
                }
            }

            return null;
        }
        protected override bool CanExecute()
        {
            return false;
        }
        public override bool ShowOnContextMenu
        {
            get
            {

                // Does not read any output's monitor state; it only records that some output
                // passed the checks, so a selection with no outputs or groups hides the verb.
                bool isInactive = false;
                if (ClientComponent.DataObjectKeys != null)
                {
                    foreach (ObjectKey objectKey in ClientComponent.DataObjectKeys)
                    {
                        if (objectKey.ClassType == typeof(GalaxyCCureOutput))
                        {
                            GalaxyCCureOutput outputObject = ClientServerConnection.Instance.FindObject(objectKey, false) as GalaxyCCureOutput;
                            // A single missing or disabled output hides the verb for the whole
                            // selection.
                            if (outputObject == null || outputObject.Enabled == false) { return false; }
                            // Unlike the activate verb, this looks the panel up again for every
                            // output, even when consecutive outputs share a device.
                            GalaxyCCurePanel panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(GalaxyCCurePanel), outputObject.DeviceID), false) as GalaxyCCurePanel;
                            // The panel must exist, be enabled and have its command channel
                            // online, and it must be neither synchronizing nor failed in
                            // synchronization.
                            if (panel == null || panel.Enabled == false || panel.CommandChannelStatus != BRAVEBEX.Enterprise.Common.IntrusionObjects.ChannelStatusEnum.Online || panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.Synchronizing || panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.SynchronizationFailed)
                            {
                                return false;
                            }
                            isInactive = true;
                        }
                        else if (objectKey.ClassType == typeof(Group))
                        {
                            // The first group key settles the result outright. Later keys are
                            // never examined, and outputs before it have already passed their
                            // checks.
                            return global::GalaxyCCureClient.ClientUtility.CanShowInContextMenuForOutputGroup(objectKey);
                        }

                    }
                    return isInactive;
                }
                return false;
            }
        }
    }
}
