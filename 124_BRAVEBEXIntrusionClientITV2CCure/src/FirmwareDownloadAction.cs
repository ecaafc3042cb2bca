/*
 * Offers a firmware download item for panels and panel groups. When run, it gathers the ids of all
 * selected panels, asks the user for credentials once, and sends a single request that carries all
 * those ids. Group keys are expanded into member panels the same way as in the accept and reject
 * actions. ShowOnContextMenu is stricter than in those actions: every panel key seen must be ready
 * and must not already be in a firmware download.
 */
namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;
    using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

    public class FirmwareDownloadAction : IBroadcastExecutor

    {
        private IClientComponent component;

        public string DisplayName
        {
            get { return Properties.Resources.FirmwareDownload; }
        }

        public Icon DisplayIcon
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns true here, while the accept and reject actions return false.
        /// </summary>
        public bool Separator
        {
            get
            {
                return true;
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
        /// Builds panelIds across all keys, then shows the login dialog only if at least one panel
        /// was found. Cancelling the dialog sends nothing, and the return value is always null.
        /// </summary>
        public object Execute(EventArgs args)
        {
            Itv2CCurePanel panel = null;
            // Ids are appended in the order that keys and group members are visited.
            List<int> panelIds = new List<int>();

            if (this.component != null)
            {
                foreach (object key in this.component.DataObjectKeys)
                {
                    Group group = ClientServerConnection.Instance.FindObject(key as ObjectKey) as Group;

                    if (group != null)
                    {
                        IDataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[] { group.ObjectID }) as IDataServiceCollection;

                        if (collection != null)
                        {
                            foreach (DataServiceObject o in collection)
                            {
                                // Each member row's TargetObjectID is looked up as a panel; rows
                                // that do not resolve to a panel add no id.
                                panel = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePanel), Convert.ToInt32(o["TargetObjectID"])) as Itv2CCurePanel;
                                if (panel != null)
                                {
                                    panelIds.Add(panel.ObjectID);
                                }
                            }
                        }
                    }
                    else
                    {
                        panel = ClientServerConnection.Instance.FindObject(key as ObjectKey, false) as Itv2CCurePanel;
                        if (panel != null)
                        {
                            panelIds.Add(panel.ObjectID);
                        }
                    }
                }

                // With an empty id list no dialog appears and nothing is sent.
                if (panelIds.Count > 0)
                {
                    LoginForm frm = new LoginForm();
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // User name, password and the full id list travel in one event, so three
                        // selected panels produce one request rather than three.
                        FirmwreRequestEventArgs args1 = new FirmwreRequestEventArgs(frm.UserName, frm.Password, panelIds);
                        // The source slot receives panel, which holds whatever the most recent
                        // lookup in the loops returned, not necessarily the first panel found.
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { panel, args1, true });
                    }
                }
            }

            return null;
        }

        public void Execute(object sender, EventArgs args)
        {
            this.Execute(args);
        }

        public bool ShowOnContextMenu
        {
            get
            {
                bool ret = false;
                if (this.ClientComponent.DataObjectKeys != null)
                {
                    // Every panel key must pass. A missing, disabled or unready panel returns
                    // false at once, while a ready one sets ret and the loop goes on. A group key
                    // returns the group check immediately. For example, [ready A, ready C] give
                    // true, [ready A, offline B] give false, and [ready A, group G] give G's
                    // result.
                    foreach (ObjectKey key in this.ClientComponent.DataObjectKeys)
                    {
                        if (key.ClassType == typeof(Itv2CCurePanel))
                        {
                            Itv2CCurePanel panel = ClientServerConnection.Instance.FindObject(key, false) as Itv2CCurePanel;

                            if (panel == null || panel.Enabled == false)
                            {
                                return false;
                            }

                            // Besides the online, synchronization and import checks, a firmware
                            // download status of Initiate or Download also hides the item for that
                            // panel.
                            if (panel.OnlineStatus != BRAVEBEX.Intrusion.Common.ITV2Objects.OnlineStatusEnum.Online ||
                                 panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.NotSynchronized ||
                                 panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.Synchronizing ||
                                 panel.ImportStatus == BRAVEBEX.Intrusion.Common.ITV2Objects.ImportStatusEnum.ImportInProgress ||
                                 panel.ImportStatus == BRAVEBEX.Intrusion.Common.ITV2Objects.ImportStatusEnum.Unknown ||
                                 panel.FirmwareDownloadStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelFirmwareDownloadStatus.Initiate ||
                                 panel.FirmwareDownloadStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelFirmwareDownloadStatus.Download)
                            {
                                return false;
                            }

                            ret = true;
                        }
                        else if (key.ClassType == typeof(Group))
                        {
                            return ClientUtility.CanShowInContextMenuForPanelGroup(key);
                        }
                    }

                    // True only when at least one panel key passed and none failed; keys of other
                    // types leave ret unchanged.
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
