/*
 * Implements the manual Unset (disarm) verb for Galaxy partitions and partition groups.
 * ShowOnContextMenu checks each selected partition and its panel, looking a panel up again only
 * when the panel changes between partitions, or hands a group to a shared check. Execute sends
 * each directly selected partition at once and gathers group-reached partitions per panel. Every
 * request carries GalaxyPartitionDisarmEventArgs that map a panel's DeviceID to the GroupNumbers
 * to disarm.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.Interfaces;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    /// <summary>
    /// Client side managed class for Partition DisarmClientComponent.
    /// </summary>
    public class PartitionDisarmClientComponent : ManualActionExecutor
    {
        #region Constructors

        /// <summary>
        /// Explicit constructor for the Partition DisarmClientComponent class.
        /// </summary>
        public PartitionDisarmClientComponent()
            : base("Unset", null, new GalaxyCCureObjects.DisarmPartitionCommand(), true)
        {
        }
        #endregion

        #region Public overriden properties

        /// <summary>
        /// The ShowOnContextMenu property.
        /// </summary>
        /// <returns>Whether the disarm command is shown on the context menu.</returns>
        public override bool ShowOnContextMenu
        {
            get
            {
                bool actionResult = false;

                // With no keys the verb stays hidden. Otherwise each partition key must pass the
                // checks below, and the first group key decides the result alone.
                if (this.ClientComponent.DataObjectKeys != null)
                {
                    // deviceId holds the panel last checked, so consecutive partitions on one
                    // panel skip a repeat lookup. Example: partitions on panels 4, 4, 6 look up
                    // panel 4 once and panel 6 once, while 4, 6, 4 looks up panel 4 twice.
                    int deviceId = 0;
                    foreach (ObjectKey dataObject in this.ClientComponent.DataObjectKeys)
                    {
                        if (dataObject.ClassType == typeof(GalaxyCCurePartition))
                        {
                            GalaxyCCurePartition galaxyPartition = ClientServerConnection.Instance.FindObject(dataObject, false) as GalaxyCCurePartition;
                            // A partition that does not load or is disabled hides the verb for the
                            // whole selection, even if earlier keys passed.
                            if (galaxyPartition == null || galaxyPartition.Enabled == false)
                                return false;

                            if(deviceId != galaxyPartition.DeviceID)
                            {
                                deviceId = galaxyPartition.DeviceID;
                                GalaxyCCurePanel galaxyPanel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(GalaxyCCurePanel), galaxyPartition.DeviceID), false) as GalaxyCCurePanel;
                                // The panel must be enabled, online on the command channel, and
                                // neither synchronizing nor failed to synchronize; otherwise the
                                // verb is hidden.
                                if (galaxyPanel == null || galaxyPanel.Enabled == false ||
                                    galaxyPanel.CommandChannelStatus != ChannelStatusEnum.Online ||
                                    galaxyPanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing ||
                                    galaxyPanel.SynchronizationStatus == PanelSynchronizeStatus.SynchronizationFailed)
                                    return false;
                            }

                            // The result stays true only while each later partition also passes; a
                            // later group key replaces it with the group check.
                            actionResult = true;
                        }
                        else if(dataObject.ClassType == typeof(Group))
                        {
                            // The first group key ends the loop, so keys after it are never
                            // checked.
                            return global::GalaxyCCureClient.ClientUtility.CanShowInContextMenuForPartitionGroup(dataObject);
                        }  
                    }
                }

                // False when the keys hold neither partitions nor groups.
                return actionResult;
            }
        }

        #endregion

        #region public override methods

        /// <summary>
        /// The Execute method.
        /// </summary>
        /// <param name="args">The arguments for execution.</param>
        /// <returns>Always null.</returns>
        public override object Execute(EventArgs args)
        {
            try
            {
                // Without a client component there is no selection, and nothing is sent.
                if (this.ClientComponent != null)
                {
                    // partitionList maps a panel DeviceID to the GroupNumbers of the group-reached
                    // partitions on that panel.
                    Dictionary<int, List<int>> partitionList = new Dictionary<int, List<int>>();
                    GalaxyCCurePartition galaxyPartition = null;
                    GalaxyCCurePartition lastGroupPartition = null;

                    foreach (var dataObject in this.ClientComponent.DataObjectKeys)
                    {
                        // Each key is first tried as a group. A key that is not a group is then
                        // tried as a partition, and keys of any other type are ignored.
                        Group partitionGroup = ClientServerConnection.Instance.FindObject(dataObject as ObjectKey, false) as Group;
                        if (partitionGroup != null)
                        {
                            var partitionGroupObjects = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", partitionGroup.ObjectID) as IDataServiceCollection;
                            if (partitionGroupObjects != null)
                            {
                                List<int> partitionObjects = new List<int>();
                                // Null member rows are skipped, and each remaining row's
                                // TargetObjectID becomes a partition id. A value Convert.ToInt32
                                // cannot read throws into the catch below, ending the run after
                                // any requests already sent.
                                partitionObjects.AddRange(partitionGroupObjects.Where(groupObjectOfPartitions => groupObjectOfPartitions != null)
                                    .Select(groupObjectOfPartitions => Convert.ToInt32(groupObjectOfPartitions["TargetObjectID"])));

                                if (partitionObjects.Count > 0)
                                {
                                    for (int idx = 0; idx < partitionObjects.Count; idx++)
                                    {
                                        int partitionId = partitionObjects[idx];
                                        galaxyPartition =
                                            ClientServerConnection.Instance.FindObject(typeof(GalaxyCCurePartition),
                                                                                       partitionId,
                                                                                       false) as GalaxyCCurePartition;
                                        // Ids that do not load as partitions are skipped. Example:
                                        // members P1 (panel 2, number 4), P2 (panel 2, number 5)
                                        // and P3 (panel 9, number 1) give {2: [4, 5], 9: [1]},
                                        // with P3 as lastGroupPartition.
                                        if (galaxyPartition != null)
                                        {
                                            lastGroupPartition = galaxyPartition;
                                            // Numbers are appended without a duplicate check, so a
                                            // partition listed in two selected groups appears
                                            // twice in its panel's list.
                                            if (partitionList.ContainsKey(galaxyPartition.DeviceID))
                                            {
                                                partitionList[galaxyPartition.DeviceID].Add(galaxyPartition.GroupNumber);
                                            }
                                            else
                                            {
                                                partitionList.Add(galaxyPartition.DeviceID, new List<int> { galaxyPartition.GroupNumber });
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            galaxyPartition = ClientServerConnection.Instance.FindObject(dataObject as ObjectKey, false)
                                         as GalaxyCCurePartition;

                            if (galaxyPartition != null)
                            {
                                Dictionary<int, List<int>> singlePartition = new Dictionary<int, List<int>>();
                                singlePartition.Add(galaxyPartition.DeviceID, new List<int>
                                {
                                    galaxyPartition.GroupNumber
                                });

                                // Direct partitions go out as one request each, inside the loop
                                // and ahead of the batched request.
                                GalaxyPartitionDisarmEventArgs galaxyPartitionDisarmEventArgs = new GalaxyPartitionDisarmEventArgs(null, singlePartition);
                                // The partition is kept in its own map, out of the batched
                                // request sent after the loop.
                                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", galaxyPartition, galaxyPartitionDisarmEventArgs, true);
                            }
                        }
                    }
                    // One Notify carries every partition found through groups. The target is the
                    // last group member found in the loop.
                    if (partitionList.Count > 0 && lastGroupPartition != null)
                    {
                        GalaxyPartitionDisarmEventArgs galaxyPartitionDisarmEventArgs = new GalaxyPartitionDisarmEventArgs(null, partitionList);
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", lastGroupPartition, galaxyPartitionDisarmEventArgs, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is only traced. Requests already issued stay issued, and the method
                // still returns null.
                Trace.WriteLine(ex.Message);
            }

            return null;
        }
        #endregion\

        #region protected overriden methods

        /// <summary>
        /// The CanExecute method.
        /// </summary>        
        /// <returns>Always false.</returns>
        protected override bool CanExecute()
        {
            // Returns false for every selection; ShowOnContextMenu is what inspects the selection.
            return false;
        }

        #endregion
    }

}
