namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
	using System;

	/// <summary>
	/// This Class inherits the <see cref="EmergencyReCallOnManualAction"/>.
	/// This class allows the user to carry out Emergency Re-call On.
	/// </summary>
	[Serializable]
	public class EmergencyReCallOnCommand : EmergencyReCallOnManualAction
	{
		/// <summary>
		/// Passes the client configuration type that identifies this command, so the same manual
		/// action can be raised under this name.
		/// </summary>
		public EmergencyReCallOnCommand() : base("BRAVEBEX.Enterprise.Client.Jalvaro.EmergencyReCallOn")
		{
		}
	}
}
