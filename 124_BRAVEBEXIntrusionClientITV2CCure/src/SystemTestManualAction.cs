/*
 * Requests a partition system test for one partition or for a list of partition IDs, as a Notify
 * service request to the client interface engine that carries the stored access code. Each
 * constructor sends at once by calling the handler directly with null event args. The handler is
 * also registered for PartitionSystemTestEventArgs on a partition key, so later notifications send
 * the request again. The list form registers only on that first direct call.
 * UnRegisterObjectKeyClientCallback detaches the handler.
 */
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class SystemTestManualAction
    {
        // Fields
        private readonly Itv2CCurePartition partition;
        private readonly string accessCode;
        /// <summary>
        /// Null in the single-partition form; the handler checks partition first, so the list is
        /// then never read.
        /// </summary>
        private List<int> partitionIds;

        // Methods
        public SystemTestManualAction(Itv2CCurePartition partition, string accessCode)
        {
            // Fields are set before registering because registration reads partition.ObjectKey.
            this.partition = partition;
            this.accessCode = accessCode;
            RegisterObjectKeyClientCallback();
            // The access code goes in as the sender; the stored access code is forwarded with
            // each request.
            this.SystemTestActionOccured(accessCode, null);
        }

        public SystemTestManualAction(List<int> partitionIdsParam, string accessCode)
        {
            this.accessCode = accessCode;
            // The IDs are copied, so later changes to the caller's list do not affect this action.
            this.partitionIds = new List<int>();
            foreach (int item in partitionIdsParam)
            {
                this.partitionIds.Add(item);
            }
            // Null event args here make the handler register its callback on this first call.
            this.SystemTestActionOccured(accessCode, null);
        }

        private void RegisterObjectKeyClientCallback()
        {
            // Registers this instance's handler for system-test notifications on the partition's
            // key.
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(PartitionSystemTestEventArgs), this.partition.ObjectKey, new EventHandler(this.SystemTestActionOccured), NotificationReturn.Target);
        }

        public void UnRegisterObjectKeyClientCallback()
        {
            // Passes a new delegate bound to this instance's handler, with the same event type
            // used for registration.
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(PartitionSystemTestEventArgs), new EventHandler(this.SystemTestActionOccured));
        }

        private void SystemTestActionOccured(object sender, EventArgs e)
        {
            if (this.partition != null)
            {
                // The stored access code is used rather than the sender, so a callback-triggered
                // request repeats the constructor's code.
                PartitionSystemTestEventArgs partitionSystemTestEventArgs = new PartitionSystemTestEventArgs(null, this.partition.ObjectID, this.partition.GroupNumber, this.accessCode);
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[]
                {
                    this.partition,
                    partitionSystemTestEventArgs,
                    true
                });
                return;
            }
            // An empty ID list sends nothing.
            if (this.partitionIds.Count > 0)
            {
                Itv2CCurePartition itv2CCurePartition = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePartition), this.partitionIds[0]) as Itv2CCurePartition;
                if (itv2CCurePartition != null)
                {
                    // The callback is registered on the first partition only, once, on the
                    // constructor's own call (no event args); if it is not found, no test is sent
                    // for any partition.
                    if (e == null)
                    {
                        ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(PartitionSystemTestEventArgs), itv2CCurePartition.ObjectKey, new EventHandler(this.SystemTestActionOccured), NotificationReturn.Target);
                    }
                    foreach (int partitionId in this.partitionIds)
                    {
                        // IDs that do not resolve to a partition are skipped, and the rest are
                        // still sent.
                        Itv2CCurePartition itv2CCurePartition2 = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePartition), partitionId) as Itv2CCurePartition;
                        if (itv2CCurePartition2 != null)
                        {
                            PartitionSystemTestEventArgs partitionSystemTestEventArgs = new PartitionSystemTestEventArgs(null, itv2CCurePartition2.ObjectID, itv2CCurePartition2.GroupNumber, this.accessCode);
                            // One request per found partition, in list order.
                            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[]
                            {
                                itv2CCurePartition2,
                                partitionSystemTestEventArgs,
                                true
                            });
                        }
                    }
                }
            }
        }
    }
}
