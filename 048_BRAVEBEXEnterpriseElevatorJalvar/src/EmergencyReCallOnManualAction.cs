namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
	using System;
	using System.Globalization;
	using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
	using LanneDex.CrossFire.Common.Actions;
	using LanneDex.CrossFire.Common.Interfaces;

	/// <summary>
	/// This Class inherits the <see cref="SetProperty"/>.
	/// This class allows the user to carry out Emergency Re-call On.
	/// </summary>
	[Serializable]
	public class EmergencyReCallOnManualAction : SetProperty, ICauseListAction, ITargetAction, IActionExecutor
	{
		/// <summary>
		/// Constructor for EmergencyReCallOnManualAction.
		/// </summary>
		public EmergencyReCallOnManualAction(string configType)
		{
			// Both recall commands target the same property name and differ only in the value
			// written.
			Property = EmergencyReCallOnProperty.MethodName;
			// The value is the integer of the Activated member, found by parsing its own name back
			// to the enum and converting with the invariant culture.
			Value = Convert.ToInt32(Enum.Parse(typeof(EmergencyReCallStateEnum), EmergencyReCallStateEnum.Activated.ToString()), CultureInfo.InvariantCulture);
			// The configuration type comes from the derived command, which ties the action to its
			// client entry.
			ConfigurationType = configType;
		}
	}
}
