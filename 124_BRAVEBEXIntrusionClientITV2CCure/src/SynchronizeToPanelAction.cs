/*
 * Adds a context-menu command that asks for one selected ITV2 panel to be synchronized.
 * ShowOnContextMenu decides visibility from the current selection and the looked-up panel's status
 * fields. Execute, reached directly or through the two-argument overload, looks the panel up again
 * and sends a Notify request carrying a SynchronizeEventArgs for it. ClientComponent must be set
 * before either is used; otherwise the menu stays hidden and Execute sends nothing.
 */
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Client.Core;
using System.Drawing;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class SynchronizeToPanelAction : IBroadcastExecutor
    {
        private IClientComponent _clientComponent;

        public event EventHandler<BroadcastExecutorEventArgs> ExecuteInvoked;

        public IClientComponent ClientComponent
        {
            get { return _clientComponent; }
            set { _clientComponent = value; }
        }

        public Icon DisplayIcon
        {
            get { return null; }
        }

        public string DisplayName
        {
            get { return Properties.Resources.Itv2SynchronizeToPanel; }
        }

        public object Execute(EventArgs args)
        {
            // Acts only on a single selection; with no component or several keys nothing is sent.
            // The key's class is not checked here, so a non-panel object is dropped by the cast
            // below.
            if (_clientComponent != null && _clientComponent.DataObjectKeys.Count == 1)
            {
                Itv2CCurePanel panel = ClientServerConnection.Instance.FindObject(_clientComponent.DataObjectKeys[0] as ObjectKey) as Itv2CCurePanel;
                if (panel != null)
                {
                    // The ID list holds just this panel's ObjectID.
                    SynchronizeEventArgs e = new SynchronizeEventArgs(null, new List<int> { panel.ObjectID }, 2);
                    // Notify is reached through the generic ServiceRequest call by interface name,
                    // passing the panel, the event args and true.
                    ClientServerConnection.Instance.ServiceRequest(typeof(LanneDex.CrossFire.Common.ClientInterfaceLayer.IClientInterfaceEngine).FullName, "Notify", new Object[] { panel, e, true });
                }
            }
            // Returns null whether or not a request was sent.
            return null;
        }

        public void Execute(object sender, EventArgs args)
        {
            Execute(args);
        }

        public bool Separator
        {
            get { return false; }
        }

        public bool ShowOnContextMenu
        {
            get
            {
                // Stays false unless at least one key is a panel that passes every status check,
                // so a selection holding only non-panel objects hides the command.
                bool panelSelected = false;
                if (ClientComponent!=null)
                {
                    if (ClientComponent.DataObjectKeys != null)
                    {
                        // A multi-selection hides the command even when every key is a panel.
                        if (ClientComponent.DataObjectKeys.Count > 1)
                        {
                            return false;
                        }
                        foreach (ObjectKey key in ClientComponent.DataObjectKeys)
                        {
                            if (key.ClassType == typeof(Itv2CCurePanel))
                            {
                                // If the lookup returns no panel, the command is hidden.
                                Itv2CCurePanel panel = ClientServerConnection.Instance.FindObject(key, false) as Itv2CCurePanel;
                                if (panel == null)
                                {
                                    return false;
                                }

                                // Hidden while the panel is not online, is synchronizing or failed
                                // its last synchronization, has an import pending or running, or
                                // is initiating or downloading firmware; for example, an online
                                // panel whose last synchronization failed stays hidden.
                                if (panel.OnlineStatus != BRAVEBEX.Intrusion.Common.ITV2Objects.OnlineStatusEnum.Online
                                    || panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.Synchronizing
                                    || panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.SynchronizationFailed
                                    || panel.ImportStatus == BRAVEBEX.Intrusion.Common.ITV2Objects.ImportStatusEnum.Pending
                                    || panel.ImportStatus == BRAVEBEX.Intrusion.Common.ITV2Objects.ImportStatusEnum.ImportInProgress
                                    || panel.FirmwareDownloadStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelFirmwareDownloadStatus.Initiate
                                    || panel.FirmwareDownloadStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelFirmwareDownloadStatus.Download)
                                {
                                    return false;
                                }
                                else
                                {
                                    panelSelected = true;
                                }
                            }
                            // A selected group hides the command.
                            if(key.ClassType==typeof(LanneDex.CrossFire.Common.Objects.Group))
                            {
                                return false;
                            }
                        }
                        return panelSelected;
                    }
                }
                // A null component or null key collection also hides the command.
                return false;
            }
        }
    }
}
