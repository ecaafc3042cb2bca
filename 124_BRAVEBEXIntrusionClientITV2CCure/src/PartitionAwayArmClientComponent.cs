/*
 * Offers an away-arm entry on the client context menu for intrusion partitions and carries it out.
 * ShowOnContextMenu vets the selected partitions and their panels, or defers to a group helper.
 * Execute walks the same selection. For a group it sends an away-arm request through the client
 * interface engine for each member partition whose panel is online. For a single partition it
 * opens a modal PartitionOperationForm instead. Exceptions go to the trace output, and Execute
 * always returns null.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Objects;
using System;
using System.Diagnostics;
using System.Security;
using System.Security.Principal;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
using CommonUtilityClasses;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class PartitionAwayArmClientComponent : ManualActionExecutor
    {
        /// <summary>
        /// Gives the base class the label "AwayArm" and a new PartitionAwayArmCommand; nothing else
        /// is set up here.
        /// </summary>
        public PartitionAwayArmClientComponent() : base("AwayArm", null, new PartitionAwayArmCommand(), true)
        { }

        /// <summary>
        /// True only if at least one partition key passes and no partition before any group key
        /// fails. A key fails when the partition is missing or disabled, or its panel is missing,
        /// disabled, offline or synchronizing. The first group key ends the scan with the helper's
        /// answer, so keys after it are never checked; other key types are skipped. Example: [A
        /// passes, group G] returns the helper's result for G; [A passes, B disabled] returns
        /// false; an empty list returns false.
        /// </summary>
        public override bool ShowOnContextMenu
        {
            get
            {
                bool show = false;
                if (ClientComponent.DataObjectKeys != null)
                {
                    foreach (ObjectKey key in ClientComponent.DataObjectKeys)
                    {
                        if (key.ClassType == typeof(Itv2CCurePartition))
                        {
                            Itv2CCurePartition partition = ClientServerConnection.Instance.FindObject(key, false) as Itv2CCurePartition;
                            if (partition == null || !partition.Enabled)
                            {
                                return false;
                            }
                            Itv2CCurePanel panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), new object[] { partition.DeviceID })) as Itv2CCurePanel;
                            if (panel == null || !panel.Enabled || panel.OnlineStatus != OnlineStatusEnum.Online || panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing)
                            {
                                return false;
                            }
                            else
                            {
                                show = true;
                            }
                        }
                        else if (key.ClassType == typeof(LanneDex.CrossFire.Common.Objects.Group))
                        {
                            return ClientUtility.CanShowInContextMenuForPartitionGroup(key);
                        }
                    }
                    return show;
                }
                return false;
            }
        }

        protected override bool CanExecute()
        {
            return false;
        }

        public override object Execute(EventArgs args)
        {
            try
            {
                if ((this.ClientComponent != null))
                {
                    // Each key is tried first as a group and then as a partition; the as casts
                    // leave the lookup that does not match null, so a key normally takes only one
                    // of the two branches.
                    foreach (object key in this.ClientComponent.DataObjectKeys)
                    {
                        LanneDex.CrossFire.Common.Objects.Group group = ClientServerConnection.Instance.FindObject(key as ObjectKey) as LanneDex.CrossFire.Common.Objects.Group;
                        Itv2CCurePartition partitionP;
                        if (group != null)
                        {
                            IDataServiceCollection groupMembers = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[] { group.ObjectID }) as IDataServiceCollection;
                            if (groupMembers != null)
                            {
                                foreach (DataServiceObject groupMember in groupMembers)
                                {
                                    if (groupMember != null)
                                    {
                                        // Convert.ToInt32 turns a null TargetObjectID into 0 and
                                        // throws on a non-numeric value, which abandons every
                                        // remaining key through the catch below.
                                        Itv2CCurePartition partition = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePartition), Convert.ToInt32(groupMember["TargetObjectID"])) as Itv2CCurePartition;
                                        if (partition != null)
                                        {
                                            Itv2CCurePanel panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), new object[] { partition.DeviceID })) as Itv2CCurePanel;
                                            // Only online status is tested here, not the enabled
                                            // and synchronizing checks in ShowOnContextMenu; a
                                            // member whose panel is offline or missing is skipped
                                            // without notice.
                                            if (panel != null && panel.OnlineStatus == OnlineStatusEnum.Online)
                                            {
                                                ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(PartitionArmEventArgs), partition.ObjectKey, new EventHandler(this.PartitionArmActionOccured), NotificationReturn.SyncNotification);
                                                // The request holds the partition's ObjectID, its
                                                // GroupNumber as an integer, the panel's AccessCode
                                                // and the AwayArm target state.
                                                PartitionArmEventArgs _PartitionArmEventArgs = new PartitionArmEventArgs(null, partition.ObjectID, Convert.ToInt32(partition.GroupNumber), panel.AccessCode, PartitionArmedStateEnum.AwayArm);
                                                // Sent to the Notify service of the client interface
                                                // engine with the partition, the request and true;
                                                // the return value is not examined.
                                                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { partition, _PartitionArmEventArgs, true });
                                                ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(PartitionArmEventArgs), partition.ObjectKey, new EventHandler(this.PartitionArmActionOccured), NotificationReturn.SyncNotification);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // ShowDialog blocks, so with several partitions selected each dialog opens
                        // only after the previous one closes.
                        partitionP = ClientServerConnection.Instance.FindObject(key as ObjectKey, false) as Itv2CCurePartition;
                        if (partitionP != null)
                        {
                            PartitionOperationForm partitionOperationForm = new PartitionOperationForm(partitionP);
                            partitionOperationForm.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is traced, so the caller gets the same null as on success and
                // cannot tell how many requests were sent.
                Trace.WriteLine(ex.Message);
            }
            return null;
        }

        private void PartitionArmActionOccured(object sender, EventArgs e)
        {

        }
    }
}
