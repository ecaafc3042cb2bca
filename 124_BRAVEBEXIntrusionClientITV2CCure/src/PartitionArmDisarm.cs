/*
 * Provides the context-menu command that opens the arm/disarm dialog for the selected partitions.
 * Execute flattens the selection into partition object IDs: each group becomes the TargetObjectID
 * values of its GroupMember rows, and each plain partition adds its own ID. It then shows
 * PartitionOperationForm modally with that list. ShowOnContextMenu queries all selected partitions
 * through one OR filter. It hides the command if any partition is disabled or its panel is
 * missing, offline, synchronizing, in an unknown sync state or downloading firmware. It returns
 * ClientUtility's answer as soon as it meets a group key.
 */
namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;
    using Properties;
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;

    public class PartitionArmDisarm : IBroadcastExecutor, IExecutor
    {
        /// <summary>
        /// Set through ClientComponent, and Execute skips all work while it is null.
        /// </summary>
        private IClientComponent component;
        public event EventHandler<BroadcastExecutorEventArgs> ExecuteInvoked;

        public object Execute(EventArgs args)
        {
            try
            {
                List<int> list = new List<int>();
                if (this.component != null)
                {
                    foreach (object key in this.component.DataObjectKeys)
                    {
                        // Each key is tried as a group first, and a key that is not a group falls
                        // through to the partition lookup.
                        Group group = ClientServerConnection.Instance.FindObject(key as ObjectKey) as Group;
                        if (group != null)
                        {
                            IDataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[] { group.ObjectID }) as IDataServiceCollection;
                            if (collection != null)
                            {
                                // Group members add their TargetObjectID directly, with no
                                // partition or panel lookup. Duplicates are kept, so a partition
                                // that is selected and also in a selected group appears twice.
                                list.AddRange(from groupObjectOfPartitions in (IEnumerable<DataServiceObject>)collection
                                              where groupObjectOfPartitions != null
                                              select Convert.ToInt32(groupObjectOfPartitions["TargetObjectID"]));
                            }
                        }
                        else
                        {
                            Itv2CCurePartition partition = ClientServerConnection.Instance.FindObject(key as ObjectKey, false) as Itv2CCurePartition;
                            if (partition != null)
                            {
                                list.Add(partition.ObjectID);
                            }
                        }
                    }
                    // The dialog opens even when the list is empty, and ShowDialog blocks until
                    // the user closes it.
                    new PartitionOperationForm(list).ShowDialog();
                }
            }
            catch (Exception exception)
            {
                // Any failure, including one inside the dialog, is only traced, and the method
                // returns null on every path.
                Trace.WriteLine(exception.Message);
            }
            return null;
        }

        private void PartitionArmActionOccured(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This event-handler-shaped overload drops the sender and forwards to Execute(EventArgs).
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            this.Execute(args);
        }

        public string DisplayName
        {
            get
            {
                return Resources.ArmDisarmContextMenu;
            }
        }

        public Icon DisplayIcon
        {
            get
            {
                return null;
            }
        }

        public bool Separator
        {
            get
            {
                return true;
            }
        }

        public bool ShowOnContextMenu
        {
            get
            {
                // Starts false and is never set afterwards, so it is returned only when no
                // decision was reached.
                bool show = false;
                if (this.ClientComponent.DataObjectKeys != null)
                {
                    string whereClause = string.Empty;
                    List<object> list = new List<object>();
                    int partitionCount = 0;
                    foreach (ObjectKey key in this.ClientComponent.DataObjectKeys)
                    {
                        if (key.ClassType == typeof(Itv2CCurePartition))
                        {
                            // Builds a "ObjectID = ? OR ObjectID = ?" filter with one parameter
                            // per partition key. The " OR " is placed before every term after the
                            // first.
                            if (partitionCount > 0)
                            {
                                whereClause = whereClause + " OR ";
                            }
                            whereClause = whereClause + "ObjectID = ?";
                            // Takes the first value of the key's identifier as the parameter for
                            // this term, so the parameters stay in the same order as the
                            // placeholders.
                            list.Add(((object[])key.ObjectIdentifier.Values)[0]);
                            partitionCount++;
                        }
                        else if (key.ClassType == typeof(Group))
                        {
                            // A group key ends the scan at once, even if partition keys were
                            // collected before it.
                            return ClientUtility.CanShowInContextMenuForPartitionGroup(key);
                        }
                    }
                    // The filter is empty when no key was a partition, so no query runs and the
                    // getter returns false.
                    if (!string.IsNullOrEmpty(whereClause))
                    {
                        // Example: selected partitions with IDs 5 and 9 produce one query with
                        // parameters {5, 9} instead of two separate lookups.
                        DataServiceCollection partitionCollection = ClientServerConnection.Instance.FindCollection(typeof(Itv2CCurePartition), whereClause, list.ToArray()) as DataServiceCollection;
                        if (partitionCollection != null)
                        {
                            // A single disabled partition hides the command for the whole
                            // selection.
                            if (((IEnumerable<DataServiceObject>)partitionCollection).Any(p => (bool)p["Enabled"] == false))
                            {
                                return false;
                            }
                            foreach (DataServiceObject partition in partitionCollection)
                            {
                                // The panel is found through the partition's DeviceID field, and
                                // the second argument to FindObject is false.
                                Itv2CCurePanel panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), new object[] { partition["DeviceID"] }), false) as Itv2CCurePanel;
                                if ((panel == null) || (panel.OnlineStatus != OnlineStatusEnum.Online) || (panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing) || (panel.SynchronizationStatus == PanelSynchronizeStatus.Unknown) || (panel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download))
                                {
                                    return false;
                                }
                            }
                            // Reached only when every returned partition passed the checks, which
                            // includes an empty result.
                            return true;
                        }
                    }
                    // Reached when the query did not produce a DataServiceCollection.
                    return show;
                }
                return false;
            }
        }

        public LanneDex.CrossFire.Client.Core.IClientComponent ClientComponent
        {
            get
            {
                return this.component;
            }
            set
            {
                this.component = value;
            }
        }
    }
}
