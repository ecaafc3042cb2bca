/*
 * Does the same for the plural case: SecureZones builds a SecureZonesCommand aimed at
 * JalvaroCCUREUnrestrictedCLM objects, records its own type as the configuration type and hands
 * the command to the base. SecureZonesInput uses the same resource as SecureZoneInput, stays off
 * the context menu and always reports that it cannot execute.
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
    public class SecureZones : SetPropertyActionBase, IActionConfiguration
    {
        public SecureZones()
        {
            SecureZonesCommand secureZonesCommand = new SecureZonesCommand();
            // Targets are matched by full type name, so this command applies only to
            // JalvaroCCUREUnrestrictedCLM objects; renaming or moving that type changes the
            // string.
            secureZonesCommand.TargetType = typeof(JalvaroCCUREUnrestrictedCLM).FullName;
            secureZonesCommand.ConfigurationType = typeof(SecureZones).FullName;
            base.ActionObject = (IActionExecutor)secureZonesCommand;
        }

        public override Control Editor
        {
            get
            {
                return base.Editor;
            }
        }
    }

    public class SecureZonesInput : ManualActionExecutor
    {
        /// <summary>
        /// This input gets its own new command instance, not the one the SecureZones action
        /// configures, so no TargetType or ConfigurationType is set on it here.
        /// </summary>
        public SecureZonesInput()
            : base(Properties.Resources.EmergecyRecallOn, null, new SecureZonesCommand(), true)
        {
        }

        public override bool ShowOnContextMenu => false;

        protected override bool CanExecute()
        {
            return false;
        }
    }
}
