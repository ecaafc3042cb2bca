/*
 * On construction, builds a PersonnelSynchronizationCommand aimed at JalvaroCCUREElevatorObject,
 * records this class as its configuration type, and stores the command as the ActionObject.
 */
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using System.Windows.Forms;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;

namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    public class PersonnelSynchronization : SetPropertyActionBase, IActionConfiguration
    {
        public PersonnelSynchronization() : base()
        {
            PersonnelSynchronizationCommand perSync = new  PersonnelSynchronizationCommand();
            // Both types are stored by their full name strings rather than as Type objects.
            perSync.TargetType = typeof(JalvaroCCUREElevatorObject).FullName;
            perSync.ConfigurationType = typeof(PersonnelSynchronization).FullName;
            

            ActionObject = perSync;
        }

        public override Control Editor
        {
            get
            {
                // Passes through to the base editor unchanged.
                return base.Editor;
            }
        }
    }
}
