using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Common.ElevatorObjects
{
	/// <summary>
	/// The numeric values may be stored or sent elsewhere; keep them fixed.
	/// </summary>
	public enum FloorSide
	{
		FRONT	= 0,
		REAR	= 1,
		SIDE_NONE	= 2,
		// the names the BelreRen objects (085) use: NoSide is SIDE_NONE; Both = front and rear
		NoSide	= SIDE_NONE,
		Both	= 3
	}
}
