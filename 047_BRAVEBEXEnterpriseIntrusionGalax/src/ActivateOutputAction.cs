/*
 * Defines a configurable action that activates a Galaxy output. The constructor builds an
 * activate-output command aimed at the GalaxyCCureOutput type, records this action class as the
 * command's configuration type, and stores the command as the action's payload.
 */
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using System.Windows.Forms;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    public class ActivateOutputAction : SetPropertyActionBase, IActionConfiguration
    {
        public ActivateOutputAction():base()
        {
            ActivateOutputCommand cmd = new ActivateOutputCommand();
            cmd.TargetType = typeof(GalaxyCCureOutput).FullName;
            cmd.ConfigurationType = typeof(ActivateOutputAction).FullName;
            ActionObject = cmd;
        }

        /// <summary>
        /// Adds no editor of its own and returns the base editor unchanged.
        /// </summary>
        public override Control Editor
        {
            get
            {
                return base.Editor;
            }
        }
    }
}
