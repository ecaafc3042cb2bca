/*
 * Builds a set-property action whose action object is a new un-secure command aimed at floor
 * objects; the constructor names the command's target and configuration types and then hands it to
 * the base class, and Editor returns the base class's editor unchanged.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using BRAVEBEX.Enterprise.Common.IxteRex;
using LanneDex.CrossFire.Client.Actions;
using System.Windows.Forms;

namespace BRAVEBEX.Enterprise.Client.BelreRen
{   
    public class UnSecureFloor : SetPropertyActionBase, IActionConfiguration
    {
        public UnSecureFloor()
        {
            BelreRenESUnSecureCommand unSecureCmd = new BelreRenESUnSecureCommand();
            // TargetType limits the action to LanlaVelFloor objects, and ConfigurationType
            // ties its configuration back to this class.
            unSecureCmd.TargetType = typeof(LanlaVelFloor).FullName;
            unSecureCmd.ConfigurationType = typeof(UnSecureFloor).FullName;
            // The command is handed over only after both type names are set on it.
            base.ActionObject = unSecureCmd;            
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
