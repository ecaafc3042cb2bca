/*
 * Provides the context-menu command that runs a system test on the selected partitions. Execute
 * collects partition object IDs: members of a selected group count only when their panel is
 * online, and directly selected partitions always count. It then prompts for an access code. On
 * OK, it creates a SystemTestManualAction with the list and the code and calls
 * UnRegisterObjectKeyClientCallback on it. ShowOnContextMenu decides from the first key that is
 * either a partition or a group, because both branches return. Any later keys are never examined.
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

    public class PartitionSystemTest : IBroadcastExecutor, IExecutor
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
                                        // Members are resolved by type and integer TargetObjectID,
                                        // so a target that is not a partition is skipped.
                                        Itv2CCurePartition partition = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePartition), Convert.ToInt32(groupMember["TargetObjectID"])) as Itv2CCurePartition;
                                        if (partition != null)
                                        {
                                            Itv2CCurePanel panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), new object[] { partition.DeviceID })) as Itv2CCurePanel;
                                            // Group partitions on a missing or offline panel are
                                            // left out. Directly selected partitions are added
                                            // without this check.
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
                    // The prompt appears even when the list is empty.
                    AccessCodeForm form = new AccessCodeForm();
                    // Only an OK result sends the test, and any other result sends nothing.
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        new SystemTestManualAction(list, form.accesscode).UnRegisterObjectKeyClientCallback();
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure is only traced, and the method returns null on every path.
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
                return Resources.Itv2SystemTest;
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

                if (this.ClientComponent.DataObjectKeys != null)
                {
                    // Keys of other classes are skipped, so the first partition or group key
                    // decides the result.
                    foreach (ObjectKey key in this.ClientComponent.DataObjectKeys)
                    {
                        if (key.ClassType == typeof(Itv2CCurePartition))
                        {
                            Itv2CCurePartition partition = ClientServerConnection.Instance.FindObject(key, false) as Itv2CCurePartition;
                            // A missing or disabled partition hides the command.
                            if ((partition == null) || !partition.Enabled)
                            {
                                return false;
                            }
                            // The panel is looked up by the partition's DeviceID.
                            Itv2CCurePanel panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), new object[] { partition.DeviceID })) as Itv2CCurePanel;

                            if (panel != null )
                            {
                                // The panel must be enabled and online, and its synchronization
                                // state must be neither Synchronizing nor Unknown.
                                if ((panel == null) || !panel.Enabled || ((((panel.OnlineStatus != OnlineStatusEnum.Online) || (panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing)) || (panel.SynchronizationStatus == PanelSynchronizeStatus.Unknown))))
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }

                            
                            // Only a partition that is disarmed, or armed stay with its alarm
                            // silenced, allows a test. Example: a partition in StayAlarmIsSilenced
                            // on an online, settled panel returns true, and any other armed state
                            // returns false.
                            switch (partition.PartitionArmedState)
                            {
                                case PartitionArmedStateEnum.Disarm:
                                case PartitionArmedStateEnum.StayAlarmIsSilenced:
                                    return true;
                            }
                            return false;
                        }
                        if (key.ClassType == typeof(Group))
                        {
                            // A group key returns ClientUtility's decision for that group.
                            return ClientUtility.CanShowInContextMenuForPartitionGroup(key);
                        }
                    }
                }
                // Reached when there are no keys or none is a partition or group key.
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
