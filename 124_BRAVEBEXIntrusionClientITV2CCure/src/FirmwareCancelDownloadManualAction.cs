/*
 * Sends a request to cancel the firmware download on one panel. The constructor stores the panel,
 * registers the handler for CancelFirmwareDownloadEventArgs under the panel's object key, and then
 * calls the handler once, so creating the object sends a cancel immediately with no prompt. Each
 * later matching notification sends another cancel until the callback is unregistered.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;

using LanneDex.CrossFire.Common.ClientInterfaceLayer;

using LanneDex.CrossFire.Client.Actions;



using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
  public class FirmwareCancelDownloadManualAction
  {
    /// <summary>
    /// Supplies both the callback key and the single target ID; set before registration.
    /// </summary>
    private Itv2CCurePanel panel; 
   
    public FirmwareCancelDownloadManualAction(Itv2CCurePanel panel)
    {
      this.panel = panel;
      //Register callback
      RegisterObjectKeyClientCallback();

      // Sender and args are unused, so nulls trigger the first cancel.
      this.FirmwareCancelDownloadActionOccured(null,null);
    }

    private void RegisterObjectKeyClientCallback()
    {
      ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(CancelFirmwareDownloadEventArgs), panel.ObjectKey, FirmwareCancelDownloadActionOccured, NotificationReturn.SuccessOnly);
    }

    public void UnRegisterObjectKeyClientCallback()
    {
      ClientServerConnection.Instance.UnregisterClientCallback(typeof(CancelFirmwareDownloadEventArgs), FirmwareCancelDownloadActionOccured);
    }

    private void FirmwareCancelDownloadActionOccured(object sender, EventArgs e)
    { 
      // The cancel event takes a list of targets; here it always holds only this panel's ObjectID.
      List<int> targetIDList = new List<int>() { panel.ObjectID };

      //Send event
      CancelFirmwareDownloadEventArgs eventArgs = new CancelFirmwareDownloadEventArgs(null, targetIDList);
      ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { panel, eventArgs, true });
    }     
  }
}
