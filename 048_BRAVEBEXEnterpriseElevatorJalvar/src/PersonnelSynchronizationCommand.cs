namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
	using System;

	/// <summary>
	/// This Class inherits the <see cref="PersonnelSynchronizationManualAction"/>.
	/// This class allows the user to carry out personnel synchronization.
	/// </summary>
	[Serializable]
	public class PersonnelSynchronizationCommand : PersonnelSynchronizationManualAction
	{
		/// <summary>
		/// Passes the client configuration type that identifies the personnel synchronization
		/// command.
		/// </summary>
		public PersonnelSynchronizationCommand() : base("BRAVEBEX.Enterprise.Client.Jalvaro.PersonnelSynchronization")
		{
		}
	}
}
