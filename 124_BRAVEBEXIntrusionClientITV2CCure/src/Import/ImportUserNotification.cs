/*
 * Packages the parameters of a user import and sends them to the server as one notification. The
 * parameters are user index ids grouped under int keys, a sync flag, panel object ids, a total
 * user count and a list of user index blocks. The constructor stores the caller's collections as
 * given, and the properties let any value be replaced before sending. execute builds the event
 * arguments from the current property values and issues a single Notify service request through
 * the shared client-server connection.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import
{
    public class ImportUserNotification
    {
        private int totalImportingUsers;
        private bool syncUsers;
        private List<int> panelids = new List<int>();
        private List<int> partitionUserBlocks = new List<int>();
        private int objectID;
        private Dictionary<int, List<int>> itv2userIndexids = new Dictionary<int, List<int>>();
        private readonly DataServiceObject coredso;

        /// <summary>
        /// The lists and dictionary are kept as references, not copies, so changes the caller makes
        /// after construction show up in what execute sends.
        /// </summary>
        public ImportUserNotification(DataServiceObject obj, int senderID, Dictionary<int, List<int>> userindexIds, bool sync, List<int> panelIds,int totaluser,List<int> PartitionIdsblk)
        {
            coredso = obj;
            objectID = senderID;
            itv2userIndexids = userindexIds;
            syncUsers = sync;
            panelids = panelIds;
            totalImportingUsers = totaluser;
            partitionUserBlocks = PartitionIdsblk;

        }
        public int TotalImportingUsers
        {
            get
            {
                return totalImportingUsers;
            }
            set
            {
                totalImportingUsers = value;
            }
        }

        public bool SyncUsers
        {
            get
            {
                return syncUsers;
            }
            set
            {
                syncUsers = value;
            }
        }
        public int ObjectID
        {
            get
            {
                return objectID;
            }
            set
            {
                objectID = value;
            }
        }

        public List<int> PanelObjectIds
        {
            get
            {
                return panelids;
            }
            set
            {
                panelids = value;
            }
        }

        public Dictionary<int, List<int>> Itv2UserIndexIds
        {
            get
            {
                return itv2userIndexids;
            }
            set
            {
                itv2userIndexids = value;
            }
        }



        /// <summary>
        /// Exposes the constructor's partition-block list under a different name; it is the last
        /// value handed to the import event arguments.
        /// </summary>
        public List<int> Itv2UserIndexBlocks
        {
            get
            {
                return partitionUserBlocks;
            }
            set
            {
                partitionUserBlocks = value;
            }
        }

        /// <summary>
        /// Reads every property at call time, so setters used after construction take effect. A
        /// null reply from the service request only skips the success trace, and any exception is
        /// thrown on to the caller.
        /// </summary>
        public void execute()
        {
            try
            {
                Trace.TraceInformation("ImportUserNotification execute  Start");
                // The first argument is passed as null; the rest follow the same order as this
                // class's constructor parameters.
                Itv2UserImportArgs args = new Itv2UserImportArgs(null, ObjectID, Itv2UserIndexIds, SyncUsers, PanelObjectIds,totalImportingUsers, Itv2UserIndexBlocks);
                if (ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", coredso, args, true) != null)
                {
                    Trace.TraceInformation("ImportUserNotification execute  Server Request succeeded");
                }
                Trace.TraceInformation("ImportUserNotification execute  End");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
