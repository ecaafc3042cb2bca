/*
 * Adds a "Synchronize from Panel" context-menu command that asks for a sync of the selected
 * intrusion panels. The menu property checks each selected key. It shows the entry only when the
 * panels are enabled, online and not already synchronizing, and it hands group keys to a shared
 * helper. Execute turns the selection, including group members, into a list of panel IDs and sends
 * one object-sync notification through the client-server connection.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using GalaxyCCureClient;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using System;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    public class SynchronizationClientComponent : ManualActionExecutor
    {
        /// <summary>
        /// Passes the menu caption and a fresh SyncCommand to the base executor.
        /// </summary>
        public SynchronizationClientComponent() : base("Synchronize from Panel", null, new SyncCommand(), true) { }

        public override bool ShowOnContextMenu
        {
            get
            {
                // With no selection there is nothing to synchronize, so the entry is hidden.
                if (this.ClientComponent.DataObjectKeys == null)
                    return false;

                bool canShow = false;

                foreach (ObjectKey key in this.ClientComponent.DataObjectKeys)
                {
                    if (key.ClassType == typeof(GalaxyCCurePanel))
                    {
                        GalaxyCCurePanel panel = ClientServerConnection.Instance.FindObject(key, false) as GalaxyCCurePanel;

                        // A single unusable panel hides the entry for the whole selection, even if
                        // other selected panels qualify.
                        if (panel == null || !panel.Enabled)
                            return false;

                        // A panel whose command channel is not Online, or whose sync is starting
                        // or already running, cannot take a new sync request.
                        if (panel.CommandChannelStatus != ChannelStatusEnum.Online ||
                            panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing ||
                            panel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization)
                            return false;

                        canShow = true;
                    }
                    else if (key.ClassType == typeof(Group))
                    {
                        // The first group key decides the result on its own, and keys after it are
                        // never checked.
                        return ClientUtility.CanShowInContextMenuForPanelGroup(key);
                    }
                }

                // This is true only when at least one panel key passed and no group key was met;
                // keys of other types are skipped.
                return canShow;
            }
        }

        public override object Execute(EventArgs args)
        {
            if (null != this.ClientComponent)
            {
                GalaxyCCurePanel panel = null;
                List<int> panelIDList = new List<int>();
                    
                foreach (Object obj in this.ClientComponent.DataObjectKeys)
                { 
                    // Each key is first tried as a Group, and if that lookup yields nothing it is
                    // treated as a panel key.
                    Group objGroup = ClientServerConnection.Instance.FindObject(obj as ObjectKey, false) as Group;
                    if (null != objGroup)
                    {
                        // Group membership comes from GroupMember rows with a matching GroupID;
                        // each row's TargetObjectID is looked up as a panel, and members that are
                        // not panels are dropped.
                        IDataServiceCollection collection = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", objGroup.ObjectID) as IDataServiceCollection;
                        if (null != collection)
                        {
                            foreach (DataServiceObject obj2 in collection)
                            {
                                panel = ClientServerConnection.Instance.FindObject(typeof(GalaxyCCurePanel), Convert.ToInt32(obj2["TargetObjectID"]), false) as GalaxyCCurePanel;
                                if (null != panel)
                                {
                                    panelIDList.Add(panel.ObjectID);
                                }
                            }
                        }
                    }
                    else
                    {
                        panel = ClientServerConnection.Instance.FindObject(obj as ObjectKey, false) as GalaxyCCurePanel;
                        if (null != panel)
                        {
                            panelIDList.Add(panel.ObjectID);
                        }
                    }
                }

                // Nothing is sent when no key resolved to a panel; otherwise all collected IDs go
                // in one ObjectSync request, passed along with the panel last assigned in the
                // loop.
                if (panelIDList.Count > 0)
                {
                    SynchronizeEventArgs synchronizeEventArgs = new SynchronizeEventArgs(null, panelIDList, SyncEnum.ObjectSync);
                    ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", panel, synchronizeEventArgs, true);
                }
            }

            return null;
        }

        protected override bool CanExecute()
        {
            return false;
        }
    }
}
