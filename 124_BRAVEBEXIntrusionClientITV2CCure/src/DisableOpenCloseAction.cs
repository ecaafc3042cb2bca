/*
 * Adds a context-menu action that sends one request to the server to disable opening and closing
 * for the selected panels. Execute reads the component's selected keys. A Group key is expanded
 * into the TargetObjectID values of its GroupMember rows. Any other key is loaded directly as an
 * Itv2CCurePanel. If it ends with at least one ID and a panel object, it calls the client
 * interface engine's Notify service once, passing PanelEnableOpenCloseEventArgs with false as the
 * third argument. ShowOnContextMenu checks the same keys to decide whether the item is offered.
 */
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using System;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using Trace = System.Diagnostics.Trace;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
	public class DisableOpenCloseAction : IBroadcastExecutor, IExecutor
	{
		/// <summary>
		/// Holds the component whose selected keys are acted on. Execute does nothing while it is
		/// null.
		/// </summary>
		private IClientComponent component;
		/// <summary>
		/// Name that will appear on menu item.
		/// </summary>
		public string DisplayName
		{
			get { return Resources.DisableOpenCloseManualActionText; }
		}

		/// <summary>
		/// Icon that will appear next to the dipslay name.
		/// </summary>
		public Icon DisplayIcon
		{
			get { return null; }
		}

		/// <summary>
		/// If set to true a horizontal line will be included above the menu item to separate it from others.
		/// </summary>
		public bool Separator
		{
			get { return true; }
		}

		/// <summary>
		/// The client component to which this action has to be added
		/// </summary>
		public IClientComponent ClientComponent
		{
			get { return component; }
			set { component = value; }
		}

        /// <summary>
        /// Execute
        /// </summary>
        public Object Execute(EventArgs args)
		{
			var panelIDs = new List<int>();
			Itv2CCurePanel itv2CCurePanel = null;

			try
			{
				if (component != null)
				{
					// Panel IDs build up across all selected keys, so a mixed selection is sent as
					// a single request.
					foreach(var dataObjectKey in component.DataObjectKeys)
					{
                        var group = ClientServerConnection.Instance.FindObject(dataObjectKey as ObjectKey) as Group;

                        if (group != null)
                        {
                            var groupMemberCollection = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", group.ObjectID) as IDataServiceCollection;

                            if (groupMemberCollection != null)
                            {
                                // Null member rows are skipped, and each TargetObjectID is
                                // converted with Convert.ToInt32.
                                panelIDs.AddRange(groupMemberCollection.Where(groupObjectOfPartitions => groupObjectOfPartitions != null)
                                    .Select(groupObjectOfPartitions => Convert.ToInt32(groupObjectOfPartitions["TargetObjectID"])));


                                // Because the list builds up, this always reloads the first ID
                                // overall. For example, selecting group A with members 5 and 7,
                                // then group B with member 9, gives [5, 7, 9] and loads panel 5
                                // both times.
                                if (panelIDs.Count > 0)
                                    itv2CCurePanel = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePanel), panelIDs[0]) as Itv2CCurePanel;
                            }
                        }
                        else
                        {
                            // A key that is not a panel gives null here and sets the variable to
                            // null, even if earlier keys had found one.
                            itv2CCurePanel = ClientServerConnection.Instance.FindObject(dataObjectKey as ObjectKey, false) as Itv2CCurePanel;

                            if (itv2CCurePanel != null)
                                panelIDs.Add(itv2CCurePanel.ObjectID);
                        }
                    }
					// Both checks are needed because the panel variable follows the last key
					// processed. A trailing key that is neither a group nor a panel blocks the
					// request even when IDs were collected.
					if (panelIDs.Count > 0 && itv2CCurePanel != null)
					{
						var panelEnableOpenCloseEventArgs = new PanelEnableOpenCloseEventArgs(null, panelIDs, false);
						ClientServerConnection.Instance.ServiceRequest(typeof(LanneDex.CrossFire.Common.ClientInterfaceLayer.IClientInterfaceEngine).FullName, "Notify", new object[]
						{
							itv2CCurePanel,
							panelEnableOpenCloseEventArgs,
							true
						});
					}
				}
			}
			catch (Exception exception)
			{
				// Only the message is traced. The caller still gets null whether the call
				// succeeded or failed.
				Trace.WriteLine(exception.Message);
			}
			return null;
		}
        
		/// <summary>
		/// Event-handler form of the action. The sender is ignored.
		/// </summary>
		public void Execute(object sender, EventArgs args)
		{
			Execute(args);
		}


        public bool ShowOnContextMenu
        {
            get
            {
                var show = false;
                if (ClientComponent.DataObjectKeys != null)
                {
                    // Each panel key must be present, enabled, online and idle, or the item is
                    // hidden at once. The first Group key decides the result alone, and later keys
                    // are not checked.
                    foreach (ObjectKey item in ClientComponent.DataObjectKeys)
                    {
                        if (item.ClassType == typeof(Itv2CCurePanel))
                        {
                            Itv2CCurePanel ccurePanel = ClientServerConnection.Instance.FindObject(item, false) as Itv2CCurePanel;
                            if (ccurePanel == null || ccurePanel.Enabled == false)
                                return false;

                            // Hidden while the panel is synchronizing, importing, or starting or
                            // running a firmware download.
                            if (ccurePanel.OnlineStatus != OnlineStatusEnum.Online ||
                                    ccurePanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing ||
                                    ccurePanel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization ||
                                    ccurePanel.ImportStatus == ImportStatusEnum.ImportInProgress ||
                                    ccurePanel.ImportStatus == ImportStatusEnum.Pending ||
                                    ccurePanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Initiate ||
                                    ccurePanel.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download
                                )
                                return false;

                            show = true;
                        }
                        else if (item.ClassType == typeof(Group))
                            return ClientUtility.CanShowInContextMenuForPanelGroup(item);
                    }

                    return show;

                }
                // No keys means no menu item.
                return false;
            }
        }




        /// <summary>
        /// Declared for the interface. Nothing in this class raises it.
        /// </summary>
        public event EventHandler<BroadcastExecutorEventArgs> ExecuteInvoked;
	}
}
