namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
    using System;
    using System.Globalization;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
    using LanneDex.CrossFire.Common.Actions;
    using LanneDex.CrossFire.Common.Interfaces;

	/// <summary>
	/// This Class inherits the <see cref="SetProperty"/>.
	/// This class allows the user to carry out Personnel operations.
	/// </summary>
	[Serializable]
    public class PersonnelSynchronizationManualAction : SetProperty, ICauseListAction, ITargetAction, IActionExecutor
    {
        /// <summary>
        /// Constructor for PersonnelSynchronizationManualAction.
        /// </summary>
        public PersonnelSynchronizationManualAction(string configType)
        {
			// The action sets the property named by PersonnelSynchronizationOffProperty.
			Property = PersonnelSynchronizationOffProperty.MethodName;
            // Writes the integer of the NotAvailable member of PersonnelSyncState, found by
            // parsing its name with the invariant culture.
            Value = Convert.ToInt32(Enum.Parse(typeof(PersonnelSyncState), PersonnelSyncState.NotAvailable.ToString()), CultureInfo.InvariantCulture);
			// Stores the configuration type supplied by the derived command.
			ConfigurationType = configType;
		}
    }
}
