/*
 * Sets up a configurable set-property action, SecureZone, and a manual executor, SecureZoneInput,
 * both built on SecureZoneCommand. The action creates the command, sets its target type and its
 * own configuration type, and hands it to the base as the action object. The input wraps a
 * separate new command instance, is hidden from the context menu and reports that it cannot
 * execute.
 */
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;

namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    public class SecureZone : SetPropertyActionBase, IActionConfiguration
    {
        public SecureZone()
        {
            SecureZoneCommand secureZoneCommand = new SecureZoneCommand();
            // Binds the command to JalvaroCCUREElevatorObject by full type name string; renaming
            // or moving that type changes which objects match.
            secureZoneCommand.TargetType = typeof(JalvaroCCUREElevatorObject).FullName;
            secureZoneCommand.ConfigurationType = typeof(SecureZone).FullName;
            // The command is assigned last, so the base receives it with both type-name strings
            // already filled in.
            base.ActionObject = (IActionExecutor)secureZoneCommand;
        }

        public override Control Editor
        {
            get
            {
                return base.Editor;
            }
        }
    }

    public class SecureZoneInput : ManualActionExecutor
    {
        public SecureZoneInput()
            : base(Properties.Resources.EmergecyRecallOn, null, new SecureZoneCommand(), true)
        {
        }

        public override bool ShowOnContextMenu => false;

        protected override bool CanExecute()
        {
            return false;
        }
    }
}
