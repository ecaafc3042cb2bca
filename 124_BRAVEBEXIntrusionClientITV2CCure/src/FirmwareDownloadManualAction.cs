/*
 * Lets an operator choose a firmware file and sends a firmware download request for one panel. The
 * constructor stores the panel, registers the handler under the panel's object key and calls it
 * once, so the file dialog opens as soon as the object is built. Registration and removal both use
 * this class's own type as the key type rather than an event-args type. The handler sends the
 * chosen file's path, its length and a one-element target list holding the panel's ObjectID.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO; 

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
  public class FirmwareDownloadManualAction
  {
    private Itv2CCurePanel panel;

    public FirmwareDownloadManualAction(Itv2CCurePanel panel)
    {
      this.panel = panel;
      //Register callback
      RegisterObjectKeyClientCallback();

      // Nulls suffice because the handler never reads sender or args.
      this.FirmwareDownloadActionOccured(null,null);
    }

    private void RegisterObjectKeyClientCallback()
    {
      ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(FirmwareDownloadManualAction), panel.ObjectKey, FirmwareDownloadActionOccured, NotificationReturn.SuccessOnly);
    }

    public void UnRegisterObjectKeyClientCallback()
    {
      ClientServerConnection.Instance.UnregisterClientCallback(typeof(FirmwareDownloadManualAction), FirmwareDownloadActionOccured);
    }

    private void FirmwareDownloadActionOccured(object sender, EventArgs e)
    { 
      // Built before the dialog, so it is discarded unused when the operator cancels.
      List<int> targetIDList = new List<int>() { panel.ObjectID };

      OpenFileDialog openFileDialog = new OpenFileDialog() 
      { 
        Filter =  Properties.Resources.Itv2FirmwareFileFilter,
        InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
        Title = Properties.Resources.Itv2FirmwareFileTitle 
      };

      // Only an OK result sends the request.
      if (openFileDialog.ShowDialog() == DialogResult.OK)
      {
        // Length comes from FileInfo without opening the file and is cast to int, so a 4096-byte
        // file sends 4096.
        FileInfo fi = new FileInfo(openFileDialog.FileName);

        //Send event
        FirmwareDownloadEventArgs eventArgs = new FirmwareDownloadEventArgs(null, targetIDList, (int)fi.Length, openFileDialog.FileName);
        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { panel, eventArgs, true });
      }
    }     
  }
}
