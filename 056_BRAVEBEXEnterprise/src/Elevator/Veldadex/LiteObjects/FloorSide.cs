/*
 * Names the two sides of a floor, FRONT and REAR, as an enum.
 */
namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
	public enum FloorSide
	{
		FRONT,
		REAR
	}
}
