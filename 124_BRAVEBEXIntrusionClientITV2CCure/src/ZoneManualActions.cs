/*
 * Sends manual bypass and reset notifications for a single Itv2CCureZone. Each class registers its
 * handler on the zone's ObjectKey for its own event-args type, ZoneBypassEventArgs or
 * ZoneResetEventArgs, and then invokes the handler once directly. The handler asks the client
 * interface engine to Notify with event args built from the zone's ObjectID. Unlike the
 * virtual-zone actions, no mapping lookup is made, so a request is sent on every call.
 * UnRegisterObjectKeyClientCallback removes the handler.
 */
using System;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class ZoneBypassManualAction
    {
        private readonly Itv2CCureZone zone = null;
        
        /// <summary>
        /// The zone must be non-null, because registration reads its ObjectKey and the handler
        /// reads its ObjectID.
        /// </summary>
        public ZoneBypassManualAction(Itv2CCureZone zone)
        {
            this.zone = zone;
            // Registering before the direct call leaves the handler hooked up until
            // UnRegisterObjectKeyClientCallback is called.
            this.RegisterObjectKeyClientCallback();
            this.ZoneBypassActionOccured(null, null);
        }

        private void RegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(BRAVEBEX.Enterprise.Common.IntrusionEventArgs.ZoneBypassEventArgs),
                                        this.zone.ObjectKey,
                                        new EventHandler(ZoneBypassActionOccured),
                                        NotificationReturn.EventArgsOnly);
        }

        public void UnRegisterObjectKeyClientCallback()
        {
            // A fresh delegate over this instance and method equals the registered one under
            // delegate equality.
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(BRAVEBEX.Enterprise.Common.IntrusionEventArgs.ZoneBypassEventArgs),
                                                                     new EventHandler(ZoneBypassActionOccured));
        }

        void ZoneBypassActionOccured(object sender, EventArgs e)
        {
            // The args carry a null first argument and the zone's ObjectID; sender and e are
            // ignored, which is why the constructor's null, null call is valid.
            ZoneBypassEventArgs user = new ZoneBypassEventArgs(null, zone.ObjectID);
            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new Object[] { this.zone, user, true });
        }
    }

    public class ZoneResetManualAction
    {
        private readonly Itv2CCureZone zone = null;

        public ZoneResetManualAction(Itv2CCureZone zone)
        {
            this.zone = zone;
            this.RegisterObjectKeyClientCallback();
            this.ZoneResetActionOccured(null, null);
        }

        private void RegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(BRAVEBEX.Enterprise.Common.IntrusionEventArgs.ZoneResetEventArgs),
                                        this.zone.ObjectKey,
                                        new EventHandler(ZoneResetActionOccured),
                                        NotificationReturn.EventArgsOnly);
        }

        public void UnRegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(BRAVEBEX.Enterprise.Common.IntrusionEventArgs.ZoneResetEventArgs),
                                                                     new EventHandler(ZoneResetActionOccured));
        }

        void ZoneResetActionOccured(object sender, EventArgs e)
        {
            // Mirrors the bypass handler, using ZoneResetEventArgs instead.
            ZoneResetEventArgs user = new ZoneResetEventArgs(null, zone.ObjectID);
            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new Object[] { this.zone, user, true });
        }
    }
}
