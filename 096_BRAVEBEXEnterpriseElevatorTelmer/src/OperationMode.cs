/*
 * Names four elevator operation modes with explicit integer values 0 through 3.
 */
namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
	/// <summary>
	/// Operation mode indices.
	/// </summary>
	public enum OperationMode : int
	{
		DefaultFloor = 0,
		AccesstoAuthorizedFloor = 1,
		UserEntryofDestinationFloor = 2,
		DefaultFloororUserEntryofDestinationFloor = 3
	}
}
