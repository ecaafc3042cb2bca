/*
 * Sends a manual close or open notification for one Itv2CCureVirtualZone. Each class registers its
 * handler for VirtualZoneEventArgs on the zone's ObjectKey and then calls that handler once
 * directly. The handler maps the zone to its Itv2PanelZoneMapping and asks the client interface
 * engine to Notify with a VirtualZoneEventArgs carrying the mapping's VirtualZoneIndex. The two
 * classes differ only in the last argument, 0 for close and 1 for open. The client components call
 * UnRegisterObjectKeyClientCallback right after construction.
 */
using System;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using LanneDex.CrossFire.Common.Core;
using CommonUtilityClasses;


namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class VirtualZoneCloseManualAction
    {
        private readonly Itv2CCureVirtualZone virtualZone = null;

        /// <summary>
        /// A null zone fails with NullReferenceException when its ObjectKey is read during
        /// registration.
        /// </summary>
        public VirtualZoneCloseManualAction(Itv2CCureVirtualZone virtualZone)
        {
            this.virtualZone = virtualZone;
            // The handler is registered before the direct call below, so it stays hooked to this
            // zone's key until UnRegisterObjectKeyClientCallback is called.
            this.RegisterObjectKeyClientCallback();
            // Passing null sender and args is fine because the handler reads neither.
            this.VirtualZoneCloseActionOccured(null, null);
        }

        private void RegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.VirtualZoneEventArgs),
                                        this.virtualZone.ObjectKey,
                                        new EventHandler(VirtualZoneCloseActionOccured),
                                        NotificationReturn.EventArgsOnly);
        }

        public void UnRegisterObjectKeyClientCallback()
        {
            // A new EventHandler over the same instance and method compares equal, under delegate
            // equality, to the one passed at registration.
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.VirtualZoneEventArgs),
                                                                     new EventHandler(VirtualZoneCloseActionOccured));
        }

        void VirtualZoneCloseActionOccured(object sender, EventArgs e)
        {
            // The placeholders are filled in order, ZoneNumber then DeviceID, which is matched
            // against PanelID; for example, zone 5 on device 12 queries ZoneNumber = 5 and PanelID
            // = 12.
            object[] parameters = { virtualZone.ZoneNumber, virtualZone.DeviceID };
            Itv2PanelZoneMapping mapping = ClientServerConnection.Instance.FindObject(typeof(Itv2PanelZoneMapping), "ZoneNumber = ? and PanelID = ?", parameters) as Itv2PanelZoneMapping;
            // If no mapping exists, nothing is sent and no error is raised.
            if (null != mapping)
            {
                // The first argument is null and the last is 0 here, where
                // VirtualZoneOpenManualAction passes 1.
                VirtualZoneEventArgs user = new VirtualZoneEventArgs(null, mapping.VirtualZoneIndex, 0);
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new Object[] { virtualZone, user, true });
            }
        }
    }

    public class VirtualZoneOpenManualAction
    {
        private readonly Itv2CCureVirtualZone virtualZone = null;

        public VirtualZoneOpenManualAction(Itv2CCureVirtualZone virtualZone)
        {
            this.virtualZone = virtualZone;
            this.RegisterObjectKeyClientCallback();
            this.VirtualZoneOpenActionOccured(null, null);
        }

        private void RegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.VirtualZoneEventArgs),
                                        this.virtualZone.ObjectKey,
                                        new EventHandler(VirtualZoneOpenActionOccured),
                                        NotificationReturn.EventArgsOnly);
        }

        public void UnRegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.VirtualZoneEventArgs),
                                                                     new EventHandler(VirtualZoneOpenActionOccured));
        }

        void VirtualZoneOpenActionOccured(object sender, EventArgs e)
        {
            object[] parameters = { virtualZone.ZoneNumber, virtualZone.DeviceID };
            Itv2PanelZoneMapping mapping = ClientServerConnection.Instance.FindObject(typeof(Itv2PanelZoneMapping), "ZoneNumber = ? and PanelID = ?", parameters) as Itv2PanelZoneMapping;
            if (null != mapping)
            {
                // Identical to the close handler except for the final argument 1.
                VirtualZoneEventArgs user = new VirtualZoneEventArgs(null, mapping.VirtualZoneIndex, 1);
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new Object[] { virtualZone, user, true });
            }
        }
    }
}
