/*
 * Reports the outcome of a user import back to the server: a status string plus two int-keyed
 * maps, one to a user index and one to a status code. The constructor keeps the given maps by
 * reference. The status can only be set there, while the maps and object id can be swapped later.
 * execute wraps the current values into a status event argument and sends it through the shared
 * client-server connection as a Notify request.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import
{
    public class ImportUserNotificationToServer
    {
        private int _objectID;
        private string _status = string.Empty;
        private readonly DataServiceObject _coredso;
        private Dictionary<int, int> _PanelToUserIndexMap = new Dictionary<int, int>();
        private Dictionary<int, int> _PanelToStatusMap = new Dictionary<int, int>();
        public ImportUserNotificationToServer(DataServiceObject obj, int senderID, string instatus
            ,Dictionary<int,int> panelToUserIndexMap, Dictionary<int, int> panelToStatusMap)
        {
            _objectID = senderID;
            _status = instatus;
            _PanelToUserIndexMap = panelToUserIndexMap;
            _PanelToStatusMap = panelToStatusMap;
            _coredso = obj;
        }

        /// <summary>
        /// Read-only, unlike the other properties: the status is fixed at construction.
        /// </summary>
        public string Status
        {
            get
            {
                return _status;
            }
        }
        public int ObjectID
        {
            get
            {
                return _objectID;
            }
            set
            {
                _objectID = value;
            }
        }
        public Dictionary<int,int> PanelToUserIndexMap
        {
            get
            {
                return _PanelToUserIndexMap;
            }
            set
            {
                _PanelToUserIndexMap = value;
            }
        }

        public Dictionary<int, int> PanelToStatusMap
        {
            get
            {
                return _PanelToStatusMap;
            }
            set
            {
                _PanelToStatusMap = value;
            }
        }

        /// <summary>
        /// The request result is only checked for null to decide whether to trace success; failures
        /// surface as exceptions thrown on from the catch block.
        /// </summary>
        public void execute()
        {
            try
            {
                Trace.TraceInformation("ImportUserNotificationToServer execute  Start");
                // The argument order puts the status map before the user index map, the reverse of
                // the constructor's parameter order.
                Itv2UserImportStatus args = new Itv2UserImportStatus(null, ObjectID, Status, PanelToStatusMap, PanelToUserIndexMap);
                if (ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", _coredso, args, true) != null)
                {
                    Trace.TraceInformation("ImportUserNotificationToServer execute  Server Request succeeded");
                }
                Trace.TraceInformation("ImportUserNotificationToServer execute  End");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
