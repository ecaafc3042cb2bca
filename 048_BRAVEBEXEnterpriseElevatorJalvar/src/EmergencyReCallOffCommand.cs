namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
    using System;

	/// <summary>
	/// This Class inherits the <see cref="EmergencyReCallOffManualAction"/>.
	/// This class allows the user to carry out Emergency Re-call Off.
	/// </summary>
	[Serializable]
    public class EmergencyReCallOffCommand : EmergencyReCallOffManualAction
    {
        /// <summary>
        /// Passes the client configuration type for the recall-off command to the shared manual
        /// action.
        /// </summary>
        public EmergencyReCallOffCommand() : base("BRAVEBEX.Enterprise.Client.Jalvaro.EmergencyReCallOff")
        {
        }
    }
}
