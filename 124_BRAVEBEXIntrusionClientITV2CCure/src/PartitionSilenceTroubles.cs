/*
 * Provides the context-menu command that silences troubles on the selected partitions. Execute
 * builds a list of partition object IDs. Groups are expanded into their member partitions whose
 * panel is online, and directly selected partitions are added as they are. It then asks for an
 * access code. If the dialog returns OK, it creates a SilenceTroublesManualAction from the list
 * and the code and calls UnRegisterObjectKeyClientCallback on it. ShowOnContextMenu requires each
 * selected partition to be enabled, with an enabled, online and settled panel. It passes the
 * decision to ClientUtility at the first group key.
 */
namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;
    using Properties;
    using LanneDex.CrossFire.Client.ClientComponentsFramework;
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.CrossFire.Common.Actions;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;

    public class PartitionSilenceTroubles : IBroadcastExecutor, IExecutor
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
                        Group group = ClientServerConnection.Instance.FindObject(key as ObjectKey) as Group;
                        if (group != null)
                        {
                            IDataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[] { group.ObjectID }) as IDataServiceCollection;
                            if (collection != null)
                            {
                                foreach (DataServiceObject groupMember in (IEnumerable<DataServiceObject>)collection)
                                {
                                    if (groupMember != null)
                                    {
                                        // Members are looked up by type and integer ID, so a
                                        // target that is not a partition yields null and is
                                        // skipped.
                                        Itv2CCurePartition partition = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePartition), Convert.ToInt32(groupMember["TargetObjectID"])) as Itv2CCurePartition;
                                        if (partition != null)
                                        {
                                            Itv2CCurePanel panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), new object[] { partition.DeviceID })) as Itv2CCurePanel;
                                            // Group partitions whose panel is missing or offline
                                            // are dropped silently. Directly selected partitions
                                            // get no panel check here.
                                            if ((panel != null) && (panel.OnlineStatus == OnlineStatusEnum.Online))
                                            {
                                                list.Add(partition.ObjectID);
                                            }
                                        }
                                    }
                                }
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
                    // The access-code prompt appears even if no partition was collected.
                    AccessCodeForm form = new AccessCodeForm();
                    // Cancel or any other result besides OK sends nothing.
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        new SilenceTroublesManualAction(list, form.accesscode).UnRegisterObjectKeyClientCallback();
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures in lookup, prompt or action are only traced, and the method returns
                // null on every path.
                Trace.WriteLine(exception.Message);
            }
            return null;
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
                return Resources.SilenceTroubles;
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
                // Becomes true only after a partition key passes every check. A selection with no
                // partition key and no group key therefore returns false.
                bool show = false;
                if (this.ClientComponent.DataObjectKeys != null)
                {
                    foreach (ObjectKey key in this.ClientComponent.DataObjectKeys)
                    {
                        if (key.ClassType == typeof(Itv2CCurePartition))
                        {
                            // A missing or disabled partition hides the command for the whole
                            // selection.
                            Itv2CCurePartition partition = ClientServerConnection.Instance.FindObject(key, false) as Itv2CCurePartition;
                            if ((partition == null) || !partition.Enabled)
                            {
                                return false;
                            }
                            // The panel is looked up by the partition's DeviceID.
                            Itv2CCurePanel panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), new object[] { partition.DeviceID })) as Itv2CCurePanel;
                            if (panel != null)
                            {
                                // The panel must be enabled and online, and its synchronization
                                // state must be neither Synchronizing nor Unknown.
                                if (((panel == null) || !panel.Enabled) || (((panel.OnlineStatus != OnlineStatusEnum.Online) || (panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing)) || (panel.SynchronizationStatus == PanelSynchronizeStatus.Unknown)))
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                            // The loop goes on, so every remaining partition key must also pass.
                            show = true;
                        }
                        else if (key.ClassType == typeof(Group))
                        {
                            // A group key returns ClientUtility's decision at once, even after
                            // partitions have already passed.
                            return ClientUtility.CanShowInContextMenuForPartitionGroup(key);
                        }
                    }
                    return show;
                }
                return false;
            }
        }

        public IClientComponent ClientComponent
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
