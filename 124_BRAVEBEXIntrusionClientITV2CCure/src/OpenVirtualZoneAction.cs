/*
 * Configures an open-virtual-zone action: the constructor gives the base class an
 * OpenVirtualZoneCommand aimed at Itv2CCureVirtualZone objects, and Editor returns the base editor
 * unchanged.
 */
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Client.Actions;
using System.Windows.Forms;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class OpenVirtualZoneAction : SetPropertyActionBase, IActionConfiguration
    {
        public OpenVirtualZoneAction()
        {
            // TargetType and ConfigurationType are full type names, so renaming or moving either
            // class changes the strings set on the command.
            this.ActionObject = new OpenVirtualZoneCommand()
            {
                TargetType = typeof(Itv2CCureVirtualZone).FullName,
                ConfigurationType = typeof(OpenVirtualZoneAction).FullName
            };
        }

        public override Control Editor
        {
            get
            {
                return base.Editor;
            }
        }
    }
}
