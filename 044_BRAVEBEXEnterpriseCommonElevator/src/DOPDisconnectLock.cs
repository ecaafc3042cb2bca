/*
 * Three numbered lock modes; Kiosk falls back to Open when none is stored.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Common.ElevatorObjects
{
	public enum DOPDisconnectLock
	{
		Specific	= 0,
		Open	= 1,
		Lock	= 2
	}
}
