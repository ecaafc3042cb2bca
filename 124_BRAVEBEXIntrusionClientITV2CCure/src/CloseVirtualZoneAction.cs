/*
 * Configures a close-virtual-zone action: the constructor gives the base class a
 * CloseVirtualZoneCommand aimed at Itv2CCureVirtualZone objects, and Editor returns the base
 * editor unchanged.
 */
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Client.Actions;
using System.Windows.Forms;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class CloseVirtualZoneAction : SetPropertyActionBase, IActionConfiguration
    {
        public CloseVirtualZoneAction()
        {
            // TargetType and ConfigurationType are full type names, so renaming or moving either
            // class changes the strings set on the command.
            this.ActionObject = new CloseVirtualZoneCommand()
            {
                TargetType = typeof(Itv2CCureVirtualZone).FullName,
                ConfigurationType = typeof(CloseVirtualZoneAction).FullName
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
