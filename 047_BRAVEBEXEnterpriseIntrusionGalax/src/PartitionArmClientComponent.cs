/*
 * Implements the manual Set (arm) verb for Galaxy partitions and partition groups.
 * ShowOnContextMenu decides whether the verb is offered by checking each selected partition and
 * its panel, or by handing a group to a shared check. Execute resolves the selected keys: directly
 * selected partitions are sent one by one, while partitions reached through groups are gathered
 * per panel. Every request carries GalaxyPartitionArmEventArgs that map a panel's DeviceID to the
 * GroupNumbers to arm.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.Interfaces;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using System.Linq;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    /// <summary>
    /// Client side managed class for Partition ArmClientComponent.
    /// </summary>
    public class PartitionArmClientComponent : ManualActionExecutor
    {
        #region Constructors

        /// <summary>
        /// Explicit constructor for the Partition ArmClientComponent class.
        /// </summary>
        public PartitionArmClientComponent() : base("Set", null, new GalaxyCCureObjects.ArmPartitionCommand(), true)
        {
        }
        #endregion        

        #region Public overriden properties

        /// <summary>
        /// The ShowOnContextMenu property.
        /// </summary>
        /// <returns>Whether the arm command is shown on the context menu.</returns>
        public override bool ShowOnContextMenu
        {
            get
            {
                bool actionResult = false;

                // With no keys the verb stays hidden. With keys, each partition key must pass
                // every check below, and the first group key decides the result on its own.
                if (this.ClientComponent.DataObjectKeys != null)
                {
                    foreach (ObjectKey dataObject in this.ClientComponent.DataObjectKeys)
                    {
                        // A partition counts only if it loads and is enabled, and if its panel,
                        // found by the partition's DeviceID, is enabled, online on the command
                        // channel, and neither synchronizing nor failed to synchronize. Any one
                        // failure hides the verb for the whole selection.
                        if (dataObject.ClassType == typeof(GalaxyCCurePartition))
                        {
                            GalaxyCCurePartition galaxyPartition = ClientServerConnection.Instance.FindObject(dataObject, false) as GalaxyCCurePartition;
                            if (galaxyPartition == null || galaxyPartition.Enabled == false)
                                return false;

                            GalaxyCCurePanel galaxyPanel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(GalaxyCCurePanel), galaxyPartition.DeviceID), false) as GalaxyCCurePanel;
                            if (galaxyPanel == null || galaxyPanel.Enabled == false ||
                                galaxyPanel.CommandChannelStatus != ChannelStatusEnum.Online ||
                                galaxyPanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing ||
                                galaxyPanel.SynchronizationStatus == PanelSynchronizeStatus.SynchronizationFailed)
                                return false;
                            
                            // The result stays true only while each later partition also passes; a
                            // later group key replaces it with the group check.
                            actionResult = true;
                        }                      
                        else if(dataObject.ClassType == typeof(Group))
                        {
                            // The first group key ends the loop, so keys after it, partitions
                            // included, are never checked.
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
                    GalaxyCCurePartition batchTarget = null;

                    foreach (var dataObject in this.ClientComponent.DataObjectKeys)
                    {
                        // Each key is first tried as a group. A key that is not a group falls to
                        // the else branch and is tried as a partition; keys of any other type are
                        // ignored.
                        Group partitionGroup = ClientServerConnection.Instance.FindObject(dataObject as ObjectKey, false) as Group;
                        if (partitionGroup != null)
                        {
                            var partitionGroupObjects = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", partitionGroup.ObjectID) as IDataServiceCollection;
                            if (partitionGroupObjects != null)
                            {
                                List<int> partitionObjects = new List<int>();
                                // Null member rows are skipped, and each remaining row's
                                // TargetObjectID becomes a partition id. A value Convert.ToInt32
                                // cannot read throws, which ends the whole execution in the catch
                                // below after any requests already sent.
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
                                        // members P1 (panel 5, number 1), P2 (panel 5, number 3)
                                        // and P3 (panel 7, number 2) give {5: [1, 3], 7: [2]},
                                        // with P3 as batchTarget.
                                        if (galaxyPartition != null)
                                        {
                                            batchTarget = galaxyPartition;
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
                                Dictionary<int, List<int>> singlePartitionList = new Dictionary<int, List<int>>();
                                singlePartitionList.Add(galaxyPartition.DeviceID, new List<int>
                                {
                                    galaxyPartition.GroupNumber
                                });

                                // Direct partitions are sent inside the loop, so their requests go
                                // out before the batched one.
                                GalaxyPartitionArmEventArgs galaxyPartitionArmArgs = new GalaxyPartitionArmEventArgs(null, singlePartitionList);
                                // A separate map keeps this partition out of the batched
                                // request sent after the loop.
                                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", galaxyPartition, galaxyPartitionArmArgs, true);
                            }
                        }
                    }
                    // One Notify carries every partition found through groups, keyed by panel. The
                    // target is the last partition found through a group.
                    if (partitionList.Count > 0 && batchTarget != null)
                    {
                        GalaxyPartitionArmEventArgs galaxyPartitionArmArgs = new GalaxyPartitionArmEventArgs(null, partitionList);
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", batchTarget, galaxyPartitionArmArgs, true); 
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
