/*
 * Context-menu action "Synchronize from Panel" that requests a panel synchronization.
 * ShowOnContextMenu shows it when every selected panel is enabled, online and idle, meaning no
 * synchronization, import or firmware download is pending or running. It defers instead to a group
 * check at the first group key it meets. Execute gathers panel IDs from directly selected panels
 * and from the members of selected groups. It then sends one SynchronizeEventArgs carrying the
 * whole list through a Notify service request.
 */
using Microsoft.VisualBasic.CompilerServices;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.Objects;
using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class SynchronizationClientComponent : ManualActionExecutor
    {
        public SynchronizationClientComponent()
            : base("Synchronize from Panel", 
                  null, 
                  (ICauseListAction)new SyncCommand(), 
                  true)
        {
        }

        public override bool ShowOnContextMenu
        {
            get
            {
                bool result;
                if (this.ClientComponent.DataObjectKeys != null)
                {
                    // Stays false unless at least one panel passes; keys of other types are
                    // ignored, so a selection of only zones gives false.
                    bool show = false;
                    foreach (ObjectKey objKey in this.ClientComponent.DataObjectKeys)
                    {
                        if (objKey.ClassType == typeof(Itv2CCurePanel))
                        {
                            // Checking panel objects
                            var panel = ClientServerConnection.Instance.FindObject(objKey, false) as Itv2CCurePanel;
                            // One missing or disabled panel hides the entry for the whole
                            // selection.
                            if (panel == null || !panel.Enabled)
                            {
                                result = false;
                                return result;
                            }
                            if (panel.OnlineStatus != BRAVEBEX.Intrusion.Common.ITV2Objects.OnlineStatusEnum.Online
                                || panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing
                                || panel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization
                                || panel.ImportStatus == ImportStatusEnum.Pending 
                                || panel.ImportStatus == ImportStatusEnum.ImportInProgress 
                                || panel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download
                                || panel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Initiate)
                            {
                                result = false;
                                return result;
                            }
                            show = true;
                        }
                        else if (objKey.ClassType == typeof(Group))
                        {
                            // The first group key returns its check's result at once, so later
                            // keys are not examined. [group, failing panel] depends only on the
                            // group, while [failing panel, group] gives false.
                            return ClientUtility.CanShowInContextMenuForPanelGroup(objKey);
                        }
                    }
                    result = show;
                }
                else
                {
                    result = false;
                }
                return result;
            }
        }

        protected override bool CanExecute()
        {
            // Always false, whatever is selected.
            return false;
        }

        public override object Execute(EventArgs args)
        {
            if (this.ClientComponent != null)
            {
                // Holds the result of the most recent panel lookup and is later passed as the
                // first Notify argument.
                Itv2CCurePanel itv2CCurePanel = null;
                List<int> list = new List<int>();
                foreach (object current in this.ClientComponent.DataObjectKeys)
                {
                    // Each key is tried as a group first; keys that are not groups fall to the
                    // panel lookup below.
                    Group group = ClientServerConnection.Instance.FindObject(current as ObjectKey) as Group;
                    if (group != null)
                    {
                        IDataServiceCollection dataServiceCollection = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[]
                        {
                            group.ObjectID
                        }) as IDataServiceCollection;
                        if (dataServiceCollection != null)
                        {
                            foreach (DataServiceObject member in dataServiceCollection)
                            {
                                // Members that are not panels give null and add nothing to the
                                // list.
                                itv2CCurePanel = (ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePanel), Convert.ToInt32(member["TargetObjectID"])) as Itv2CCurePanel);
                                if (itv2CCurePanel != null)
                                {
                                    // A panel selected directly and also through a group is added
                                    // twice.
                                    list.Add(itv2CCurePanel.ObjectID);
                                }
                            }
                        }
                    }
                    else
                    {
                        itv2CCurePanel = (ClientServerConnection.Instance.FindObject(current as ObjectKey, false) as Itv2CCurePanel);
                        if (itv2CCurePanel != null)
                        {
                            list.Add(itv2CCurePanel.ObjectID);
                        }
                    }
                }
                // Nothing is sent when no panel was found.
                if (list.Count > 0)
                {
                    // All collected IDs go in one request, in the order they were gathered.
                    var syncEventArgs = new SynchronizeEventArgs(null, list, 1);
                    ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[]
                    {
                        itv2CCurePanel,
                        syncEventArgs,
                        true
                    });
                }
            }
            return null;
        }
    }
}
