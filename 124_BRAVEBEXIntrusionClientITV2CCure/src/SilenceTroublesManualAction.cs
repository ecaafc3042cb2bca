/*
 * Sends a "silence troubles" notification for one partition or for a list of partition IDs, as a
 * Notify service request to the client interface engine. Each constructor sends at once by calling
 * the handler directly with the access code as sender. The handler is also registered as a
 * callback for SilenceTroublesEventArgs, so later notifications on the partition key send the
 * request again. The single-partition form registers in its constructor, and the list form
 * registers inside the handler. UnRegisterObjectKeyClientCallback detaches the handler.
 */
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class SilenceTroublesManualAction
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
        public SilenceTroublesManualAction(Itv2CCurePartition partition, string accessCode)
        {
            // Fields are set before registering because registration reads partition.ObjectKey.
            this.partition = partition;
            this.accessCode = accessCode;
            RegisterObjectKeyClientCallback();
            this.SlienceTroublesActionOccured(accessCode, null);
        }

        public SilenceTroublesManualAction(List<int> partitionIdsParam, string accessCode)
        {
            this.accessCode = accessCode;
            // The IDs are copied, so later changes to the caller's list do not affect this action.
            this.partitionIds = new List<int>();
            foreach (int item in partitionIdsParam)
            {
                this.partitionIds.Add(item);
            }
            // No registration here; the handler registers on the first partition when it runs.
            this.SlienceTroublesActionOccured(accessCode, null);
        }

        private void RegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(
                typeof(SilenceTroublesEventArgs),
                this.partition.ObjectKey,
                new EventHandler(SlienceTroublesActionOccured),
                NotificationReturn.Target);
        }

        /// <summary>
        /// Passes a new delegate bound to this instance's handler, with the same event type used
        /// for registration.
        /// </summary>
        public void UnRegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(
                typeof(SilenceTroublesEventArgs),
                new EventHandler(SlienceTroublesActionOccured));
        }

        private void SlienceTroublesActionOccured(object sender, EventArgs e)
        {
            if (this.partition != null)
            {
                // The sender's text must parse as an integer. On the first call it is the access
                // code, so "1234" is sent as 1234; otherwise Convert throws.
                SilenceTroublesEventArgs silenceTroublesEventArgs = new SilenceTroublesEventArgs(null, this.partition.ObjectID, this.partition.GroupNumber, Convert.ToInt32(sender.ToString()));
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[]
                {
                    this.partition,
                    silenceTroublesEventArgs,
                    true
                });
                return;
            }
            // An empty ID list sends nothing.
            if (this.partitionIds.Count > 0)
            {
                // The first ID decides whether anything is sent: if that partition is not found,
                // no partition gets a request.
                Itv2CCurePartition itv2CCurePartition = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePartition), this.partitionIds[0]) as Itv2CCurePartition;
                if (itv2CCurePartition != null)
                {
                    // Registration runs on every call of the handler, including calls raised by
                    // this same callback.
                    ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(SilenceTroublesEventArgs), itv2CCurePartition.ObjectKey, new EventHandler(this.SlienceTroublesActionOccured), NotificationReturn.Target);
                    foreach (int partitionId in this.partitionIds)
                    {
                        // IDs that do not resolve to a partition are skipped, and the rest are
                        // still sent in list order.
                        Itv2CCurePartition itv2CCurePartition2 = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePartition), partitionId) as Itv2CCurePartition;
                        if (itv2CCurePartition2 != null)
                        {
                            SilenceTroublesEventArgs silenceTroublesEventArgs = new SilenceTroublesEventArgs(null, itv2CCurePartition2.ObjectID, itv2CCurePartition2.GroupNumber, Convert.ToInt32(sender.ToString()));
                            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[]
                            {
                                itv2CCurePartition2,
                                silenceTroublesEventArgs,
                                true
                            });
                        }
                    }
                }
            }
        }
    }
}
