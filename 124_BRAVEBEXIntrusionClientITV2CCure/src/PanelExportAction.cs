using System;
using System.Drawing;
using LanneDex.CrossFire.Client.Core;
using BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport;
using BRAVEBEX.Intrusion.Client.Common;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Windows.Forms;
using System.ComponentModel;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    /// <summary>
    /// Export action for the ITV2 panel.
    /// </summary>
    public class PanelExportAction : IBroadcastExecutor
    {
        private IClientComponent component;

        #region IBroadcastExecutor Members
        /// <summary>
        /// Gets the name shown to the user on the context menu.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return Properties.Resources.Itv2Export;
            }
        }

        /// <summary>
        /// Gets the icon shown to the user on the context menu.
        /// </summary>
        public Icon DisplayIcon
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the boolean indicating whether separator needs to be shown.
        /// </summary>
        public bool Separator
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the ClientComponent.
        /// </summary>
        public IClientComponent ClientComponent
        {
            get
            {
                return component;
            }

            set
            {
                component = value;
            }
        }

        /// <summary>
        /// Executes the export action by opening the export form as modal.
        /// </summary>
        /// <param name="args">The event argument</param>
        /// <returns>Always null</returns>
        public object Execute(EventArgs args)
        {
            // Exporting only works on exactly one selected object; with zero or several keys, or
            // no component, nothing opens.
            if (component != null && component.DataObjectKeys.Count == 1)
            {
                // The key is looked up again on the client connection, so a key that does not
                // resolve to an Itv2CCurePanel (for example a group) is silently ignored.
                Itv2CCurePanel selectedPanel = ClientServerConnection.Instance.FindObject(component.DataObjectKeys[0] as ObjectKey) as Itv2CCurePanel;
                if (selectedPanel != null)
                {
                    ExportOperationForm exportOperationForm = new ExportOperationForm(selectedPanel);
                    // Blocks until the user closes the export form; the result of the dialog is
                    // not used.
                    exportOperationForm.ShowDialog();
                }
            }

            // Callers always get null, whether or not the form was shown.
            return null;
        }

        /// <summary>
        /// This event is invoked when the export action is invoked
        /// </summary>
        public event EventHandler<BroadcastExecutorEventArgs> ExecuteInvoked;

        /// <summary>
        /// Executes the export Action
        /// </summary>
        /// <param name="sender">the action raising this event</param>
        /// <param name="args">the event argument</param>
        public void Execute(object sender, EventArgs args)
        {
            // Forwards to the single-argument overload so both entry points behave the same.
            this.Execute(args);
        }

        /// <summary>
        /// Gets a value indicating whether to show it in the context menu.
        /// </summary>
        public bool ShowOnContextMenu
        {
            get
            {
                bool result = false;
                if (ClientComponent.DataObjectKeys != null)
                {
                    // More than one selected key hides the action, matching the single-panel rule
                    // in Execute.
                    if (ClientComponent.DataObjectKeys.Count > 1)
                    {
                        return false;
                    }

                    foreach (ObjectKey key in ClientComponent.DataObjectKeys)
                    {
                        if (key.ClassType == typeof(Itv2CCurePanel))
                        {
                            // Unlike Execute, this lookup passes false as the second argument, so
                            // menu building uses a different lookup mode.
                            Itv2CCurePanel curePanel = ClientServerConnection.Instance.FindObject(key, false) as Itv2CCurePanel;

                            // A panel key that cannot be resolved hides the action rather than
                            // offering an export that would do nothing.
                            if (curePanel == null)
                            {
                                return false;
                            }

                            //Do not show it for a panel being synchronized or downloading firmware
                            if (curePanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || curePanel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization || curePanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download || curePanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Initiate)
                            {
                                return false;
                            }

                            // Unlike import, this check does not look at the online status or the
                            // import status of the panel.
                            result = true;
                        }
                        else if (key.ClassType == typeof(Group))
                        {
                            // Groups are never exported, even if they contain panels.
                            return false;
                        }
                    }

                    // True only when the single key was a ready panel; a key of any other class
                    // type leaves this false.
                    return result;
                }

                return false;
            }
        }
        #endregion
    }
}
