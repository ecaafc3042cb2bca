/*
 * Offers an accept-firmware-download item for panels and panel groups, and when run sends one
 * accept notice per panel through the client interface engine. Execute expands each selected group
 * into its member panels, while ShowOnContextMenu decides from panel state whether the item
 * appears. Both read the selection from the component assigned through ClientComponent.
 */
namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;
    using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

    public class FirmwareAcceptDownloadAction : IBroadcastExecutor
    {
        private IClientComponent component;

        public string DisplayName
        {
            get { return Properties.Resources.AcceptFirmwareDownload; }
        }

        public Icon DisplayIcon
        {
            get
            {
                return null;
            }
        }

        public bool Separator
        {
            get
            {
                return false;
            }
        }

        public IClientComponent ClientComponent
        {
            get
            {
                return this.component;
            }

            set
            {
                this.component = value;
            }
        }

        /// <summary>
        /// Walks every selected key. A key that resolves to a Group is expanded through its
        /// GroupMember rows, and any other key is looked up directly as a panel. Each panel found
        /// gets its own Notify call with the accept flag true. Keys that resolve to neither are
        /// skipped without error, and the return value is always null.
        /// </summary>
        public object Execute(EventArgs args)
        {
            Itv2CCurePanel panel = null;

            if (this.component != null)
            {
                foreach (object key in this.component.DataObjectKeys)
                {
                    Group group = ClientServerConnection.Instance.FindObject(key as ObjectKey) as Group;

                    if (group != null)
                    {
                        // Member rows are read by GroupID. Each row's TargetObjectID is converted
                        // to an int and looked up as a panel, so members of other types come back
                        // null and are skipped.
                        IDataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[] { group.ObjectID }) as IDataServiceCollection;

                        if (collection != null)
                        {
                            foreach (DataServiceObject o in collection)
                            {
                                panel = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePanel), Convert.ToInt32(o["TargetObjectID"])) as Itv2CCurePanel;
                                if (panel != null)
                                {
                                    AcceptRejectFwEventArgs args1 = new AcceptRejectFwEventArgs(panel.ObjectID, true);
                                    // The request goes to the client interface engine's Notify
                                    // with the panel as source, the accept arguments, and a final
                                    // true. One request is sent per panel, so a group of five
                                    // panels yields five calls.
                                    ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { panel, args1, true });
                                }
                            }
                        }
                    }
                    else
                    {
                        // Non-group keys are resolved as panels; a key that is not a panel yields
                        // null and sends nothing.
                        panel = ClientServerConnection.Instance.FindObject(key as ObjectKey, false) as Itv2CCurePanel;
                        if (panel != null)
                        {
                            AcceptRejectFwEventArgs args1 = new AcceptRejectFwEventArgs(panel.ObjectID, true);
                            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { panel, args1, true });
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Matches the EventHandler shape so the action can be wired to an event; the sender is
        /// ignored and the null result is discarded.
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            this.Execute(args);
        }

        public bool ShowOnContextMenu
        {
            get
            {
                bool ret = false;
                // With no key collection the item is hidden.
                if (this.ClientComponent.DataObjectKeys != null)
                {
                    // Key order decides the answer. A missing or disabled panel hides the item at
                    // once, a panel that is not ready is skipped, the first ready panel shows the
                    // item, and the first group key hands the decision to the group check. For
                    // example, keys [ready A, disabled B] give true, while [disabled B, ready A]
                    // give false.
                    foreach (ObjectKey key in this.ClientComponent.DataObjectKeys)
                    {
                        if (key.ClassType == typeof(Itv2CCurePanel))
                        {
                            Itv2CCurePanel panel = ClientServerConnection.Instance.FindObject(key, false) as Itv2CCurePanel;

                            if (panel == null || panel.Enabled == false)
                            {
                                return false;
                            }

                            // A panel counts as ready only when it is online, synchronized
                            // (neither NotSynchronized nor Synchronizing), and has an import
                            // status other than in progress or unknown.
                            if (panel.OnlineStatus != BRAVEBEX.Intrusion.Common.ITV2Objects.OnlineStatusEnum.Online ||
                                 panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.NotSynchronized ||
                                 panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.Synchronizing ||
                                 panel.ImportStatus == BRAVEBEX.Intrusion.Common.ITV2Objects.ImportStatusEnum.ImportInProgress ||
                                 panel.ImportStatus == BRAVEBEX.Intrusion.Common.ITV2Objects.ImportStatusEnum.Unknown)
                            {
                                continue;
                            }

                            return true;
                        }
                        else if (key.ClassType == typeof(Group))
                        {
                            return ClientUtility.CanShowInContextMenuForPanelGroup(key);
                        }
                    }

                    // ret is never changed inside the loop, so reaching this line means no ready
                    // panel or group key was found, and the result is false.
                    return ret;
                }
                else
                {
                    return false;
                }
            }
        }

        public event EventHandler<BroadcastExecutorEventArgs> ExecuteInvoked;
    }
}
