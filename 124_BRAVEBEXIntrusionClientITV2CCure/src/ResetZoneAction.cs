/*
 * Sets up a property action that targets zones. The constructor builds a ResetZoneCommand, points
 * it at the Itv2CCureZone type with this class as its configuration type, and stores it as the
 * base class's action object. The editor is the base class's editor unchanged.
 */
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using System.Windows.Forms;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class ResetZoneAction : SetPropertyActionBase, IActionConfiguration
    {
        public ResetZoneAction()
        {
            // Both types are stored as full type names, not as Type objects.
            BRAVEBEX.Intrusion.Common.ITV2CCureObjects.ResetZoneCommand command = new BRAVEBEX.Intrusion.Common.ITV2CCureObjects.ResetZoneCommand
            {
                TargetType = typeof(BRAVEBEX.Intrusion.Common.ITV2CCureObjects.Itv2CCureZone).FullName,
                ConfigurationType = typeof(ResetZoneAction).FullName
            };
            base.ActionObject = command;
        }

        public override System.Windows.Forms.Control Editor
        {
            get
            {
                return base.Editor;
            }
        }
    }
}
