/*
 * Lets an operator pick a firmware file and sends a critical firmware-available notification for
 * one panel. The constructor stores the panel, registers the handler for
 * FirmwareAvailableCriticalEventArgs under the panel's object key, then runs the handler once, so
 * creating the object opens the file dialog at once. Later matching server notifications run the
 * same handler again until UnRegisterObjectKeyClientCallback removes it. The handler takes only
 * the chosen file's name and byte length and passes them, with the panel's ObjectID, to the client
 * interface engine's Notify service.
 */
using System;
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
  public class FirmwareAvailableCriticalDownloadManualAction
  {
    /// <summary>
    /// Panel whose ObjectKey scopes the callback and whose ObjectID is sent; it must be set before
    /// registration, which reads it.
    /// </summary>
    private Itv2CCurePanel panel;

    public FirmwareAvailableCriticalDownloadManualAction(Itv2CCurePanel panel)
    {
      this.panel = panel;
      //Register callback
      RegisterObjectKeyClientCallback();

      // The handler ignores sender and event args, so passing nulls is enough to trigger the first
      // prompt.
      this.FirmwareAvailableCriticalDownloadActionOccured(null, null);
    }

    private void RegisterObjectKeyClientCallback()
    {
      ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(FirmwareAvailableCriticalEventArgs), panel.ObjectKey, FirmwareAvailableCriticalDownloadActionOccured, NotificationReturn.SuccessOnly);
    }

    public void UnRegisterObjectKeyClientCallback()
    {
      // Removal matches on event type and handler only; the object key is not passed.
      ClientServerConnection.Instance.UnregisterClientCallback(typeof(FirmwareAvailableCriticalEventArgs), FirmwareAvailableCriticalDownloadActionOccured);
    }

    private void FirmwareAvailableCriticalDownloadActionOccured(object sender, EventArgs e)
    { 
      OpenFileDialog openFileDialog = new OpenFileDialog() 
      { 
        Filter =  Properties.Resources.Itv2FirmwareFileFilter,
        InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
        Title = Properties.Resources.Itv2FirmwareFileTitle 
      };

      // Cancelling or closing the dialog sends nothing.
      if (openFileDialog.ShowDialog() == DialogResult.OK)
      {
        // The file is opened read-only just to get its length; reader and stream stay open until
        // the Notify request returns, then are disposed.
        using (BinaryReader br = new BinaryReader(File.Open(openFileDialog.FileName, FileMode.Open, FileAccess.Read)))
        {
          DateTime t = DateTime.Now;
          Console.WriteLine(t);
          // The stream length is cast to int before sending, so a 2048-byte file sends 2048.
          int length = (int)br.BaseStream.Length;

          //Send event
          FirmwareAvailableCriticalEventArgs eventArgs = new FirmwareAvailableCriticalEventArgs(null, panel.ObjectID, length, openFileDialog.FileName);
          ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { panel, eventArgs, true });
        }
      }    
    }     
  }
}
