/*
 * Sends a bypass or reset command for one zone of the panel held in the constructor. It finds the
 * zone record from the panel's ObjectID and the zone number, then passes that record to the client
 * interface engine's Notify service.
 */
using System.Windows;
using System.Windows.Controls;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Intrusion.Common.Interfaces;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;

namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp
{
    public class ZoneActionHandler : IVkZoneActionHandler
    {
        private readonly DataServiceObject _dso;
        public ZoneActionHandler(DataServiceObject dso)
        {
            _dso = dso;
        }

        public void ByPassReset(BypassReset mode, int zoneNumber)
        {
            // The zone is matched by DeviceID, which is the panel's ObjectID, plus ZoneNumber;
            // only the first result is used.
            var args = new object[] { _dso["ObjectID"], zoneNumber };
            IDataServiceCollection zoneObjList =
                       ClientServerConnection.Instance.FindCollection(
                          typeof(Itv2IntrusionZone), "DeviceID = ? and ZoneNumber = ?",
                          args) as IDataServiceCollection;
            if (zoneObjList != null)
            {
                object commandArgs = null;
                // Any mode other than Bypass sends a reset.
                if (mode == BypassReset.Bypass)
                {
                    commandArgs = new ZoneBypassEventArgs(null, int.Parse(zoneObjList[0]["ObjectID"].ToString()));
                }
                else
                {
                    commandArgs = new ZoneResetEventArgs(null, int.Parse(zoneObjList[0]["ObjectID"].ToString()));
                }
                // Nothing is sent when the lookup returns no collection.
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify",
                                    new object[] { zoneObjList[0], commandArgs, true });
            }
            
           
        }

       
        /// <summary>
        /// Not read by ByPassReset; the zone comes from its zoneNumber argument.
        /// </summary>
        public int SelectedZone { get; set; }
    }
}
