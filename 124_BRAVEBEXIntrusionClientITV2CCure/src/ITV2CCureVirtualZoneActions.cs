/*
 * Client components that send a close or open request for each selected virtual zone. Execute
 * walks the component's data object keys and resolves each one through ClientServerConnection. For
 * every key that yields an Itv2CCureVirtualZone, it builds a VirtualZoneCloseManualAction or
 * VirtualZoneOpenManualAction. That constructor registers a callback and sends the request, and
 * the callback is then removed at once. Both classes hide themselves from the context menu and
 * report CanExecute as false.
 */
using System;
using System.Drawing;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Diagnostics;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class CloseVirtualZoneClientComponent : ManualActionExecutor
    {
        public CloseVirtualZoneClientComponent()
            : base("CloseVirtualZone", (Icon)null, new CloseVirtualZoneCommand(), true)
        {
            return;
        }

        public override bool ShowOnContextMenu
        {
            get
            {
                return false;
            }
        }

        protected override bool CanExecute()
        {
            return false;
        }

        public override Object Execute(EventArgs args)
        {
            try
            {
                // With no client component the method does nothing and returns null.
                if (null != ClientComponent)
                {

                    foreach (object item in ClientComponent.DataObjectKeys)
                    {
                        // A key whose object is not an Itv2CCureVirtualZone comes back null from
                        // the cast and is skipped.
                        Itv2CCureVirtualZone virtualZone = ClientServerConnection.Instance.FindObject(item as ObjectKey, false) as Itv2CCureVirtualZone;
                        if (null != virtualZone)
                        {
                            VirtualZoneCloseManualAction action = new VirtualZoneCloseManualAction(virtualZone);
                            // The constructor has already sent the request, so unregistering right
                            // away removes the callback it registered.
                            action.UnRegisterObjectKeyClientCallback();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any one zone ends the whole loop, so later zones get no
                // request; only the message is traced and null is still returned.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            return null;
        }

    }

    public class OpenVirtualZoneClientComponent : ManualActionExecutor
    {
        public OpenVirtualZoneClientComponent()
            : base("OpenVirtualZone", (Icon)null, new OpenVirtualZoneCommand(), true)
        {
            return;
        }

        public override bool ShowOnContextMenu
        {
            get
            {
                return false;
            }
        }

        protected override bool CanExecute()
        {
            return false;
        }

        public override Object Execute(EventArgs args)
        {
            try
            {
                if (null != ClientComponent)
                {

                    foreach (object item in ClientComponent.DataObjectKeys)
                    {
                        Itv2CCureVirtualZone virtualZone = ClientServerConnection.Instance.FindObject(item as ObjectKey, false) as Itv2CCureVirtualZone;
                        if (null != virtualZone)
                        {
                            // Same flow as the close component, but builds
                            // VirtualZoneOpenManualAction, which sends the open request.
                            VirtualZoneOpenManualAction action = new VirtualZoneOpenManualAction(virtualZone);
                            action.UnRegisterObjectKeyClientCallback();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            return null;
        }
    }
}
