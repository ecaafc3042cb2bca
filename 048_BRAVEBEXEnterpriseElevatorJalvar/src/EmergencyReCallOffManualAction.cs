namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
	using System;
	using System.Globalization;
	using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
	using LanneDex.CrossFire.Common.Actions;
	using LanneDex.CrossFire.Common.Interfaces;

	/// <summary>
	/// This Class inherits the <see cref="SetProperty"/>.
	/// This class allows the user to carry out Emergency Re-call Off.
	/// </summary>
	[Serializable]
    public class EmergencyReCallOffManualAction : SetProperty, ICauseListAction, ITargetAction, IActionExecutor
    {
        /// <summary>
        /// Constructor for EmergencyReCallOffManualAction.
        /// </summary>
        public EmergencyReCallOffManualAction(string configType)
        {
			// The property name is the same one the recall-on action sets, so on and off write the
			// same property.
			Property = EmergencyReCallOnProperty.MethodName;
            // Writes the integer of the DeActivated member; the only difference from the recall-on
            // action is this value.
            Value = Convert.ToInt32(Enum.Parse(typeof(EmergencyReCallStateEnum), EmergencyReCallStateEnum.DeActivated.ToString()), CultureInfo.InvariantCulture);
			// Stores the configuration type supplied by the derived command.
			ConfigurationType = configType;
		}
    }
}
