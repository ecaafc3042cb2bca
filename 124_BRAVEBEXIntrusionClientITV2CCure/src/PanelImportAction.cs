using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport;
using BRAVEBEX.Intrusion.Client.Common;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using System.Windows.Forms;
using System.ComponentModel;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    /// <summary>
    /// Import action implementation for the ITV2 panel
    /// </summary>
    public class PanelImportAction : IBroadcastExecutor
    {
        private IClientComponent component;

        #region IBroadcastExecutor Members
        /// <summary>
        /// Gets the name Display name to be shown to the user.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return Properties.Resources.Itv2Import;
            }
        }

        /// <summary>
        /// Gets the icon to be shown to the user.
        /// </summary>
        public Icon DisplayIcon
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the boolean indicating whether this action requires to show separator preceeding it.
        /// </summary>
        public bool Separator
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the client component.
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
        /// Import operation action, opening the import form as modal.
        /// </summary>
        /// <param name="args">Argument passed by the context menu action event</param>
        /// <returns>Always null</returns>
        public object Execute(EventArgs args)
        {
            // Collects the object IDs of every panel to import from, whether selected directly or
            // reached through a group.
            List<int> importFromTargetObjects = new List<int>();
            // After the loop this holds the last panel found, which is passed to the form along
            // with the full ID list.
            Itv2CCurePanel sourceCurePanel = null;
            if (component != null)
            {
                foreach (object obj in component.DataObjectKeys)
                {
                    // Each key is first tried as a group; anything that does not resolve to a
                    // group falls through to the panel lookup.
                    Group group = ClientServerConnection.Instance.FindObject(obj as ObjectKey) as Group;
                    if (group != null)
                    {
                        // Members are fetched by group ID; a null collection means the group
                        // contributes no panels.
                        IDataServiceCollection groupMembers = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", group.ObjectID) as IDataServiceCollection;
                        if (groupMembers != null)
                        {
                            foreach (DataServiceObject member in groupMembers)
                            {
                                // Each member's TargetObjectID is looked up as a panel, so
                                // non-panel members resolve to null and are skipped.
                                sourceCurePanel = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePanel), Convert.ToInt32(member["TargetObjectID"])) as Itv2CCurePanel;
                                if (sourceCurePanel != null)
                                {
                                    // IDs are not de-duplicated, so a panel selected directly and
                                    // also present in a selected group is added twice.
                                    importFromTargetObjects.Add(sourceCurePanel.ObjectID);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same lookup mode as the menu check, so keys hidden as non-panels there
                        // are also skipped here.
                        sourceCurePanel = ClientServerConnection.Instance.FindObject(obj as ObjectKey, false) as Itv2CCurePanel;
                        if (sourceCurePanel != null)
                        {
                            importFromTargetObjects.Add(sourceCurePanel.ObjectID);
                        }
                    }
                }
            }

            // The form opens only when at least one panel was resolved; an empty selection or an
            // empty group does nothing.
            if (importFromTargetObjects.Count > 0)
            {
                ImportOperationForm importOperationForm = new ImportOperationForm(importFromTargetObjects, sourceCurePanel);
                // Blocks until the user closes the import form; the result of the dialog is not
                // used.
                importOperationForm.ShowDialog();
            }

            return null;
        }

        /// <summary>
        /// Forms and Object list view will subscribe to this event.
        /// </summary>
        public event EventHandler<BroadcastExecutorEventArgs> ExecuteInvoked;

        /// <summary>
        /// Execute method implementation of the interface.
        /// </summary>
        /// <param name="sender">Action class triggering the event.</param>
        /// <param name="args">Argument passed in from the calling action.</param>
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
                    // Several panels may be selected; every panel key must pass the readiness
                    // check for the action to show.
                    foreach (ObjectKey key in ClientComponent.DataObjectKeys)
                    {
                        if (key.ClassType == typeof(Itv2CCurePanel))
                        {
                            Itv2CCurePanel curePanel = ClientServerConnection.Instance.FindObject(key, false) as Itv2CCurePanel;
                            if (curePanel == null)
                            {
                                return false;
                            }

                            // A panel must be online and must not be synchronizing, importing,
                            // waiting for import data, or downloading or queued for firmware.
                            if (!(curePanel.OnlineStatus == OnlineStatusEnum.Online) || curePanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || curePanel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization || curePanel.ImportStatus == ImportStatusEnum.Pending || curePanel.ImportStatus == ImportStatusEnum.ImportInProgress || curePanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download || curePanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Initiate)
                            {
                                return false;
                            }

                            // Stays true only while every panel seen so far is ready; the first
                            // unready or unresolved panel returns false at once.
                            result = true;
                        }
                        else if (key.ClassType == typeof(Group))
                        {
                            // The first group key decides the result alone, so keys after it,
                            // including unready panels, are never checked.
                            return ClientUtility.CanShowInContextMenuForPanelGroup(key);
                        }
                    }

                    // False when no key was a panel or group, so selections of other object types
                    // hide the action.
                    return result;
                }

                return false;
            }
        }
        #endregion
    }
}
