/*
 * Floor security states that SecureCommand and UnSecureCommand write as integer values.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Common.ElevatorObjects
{
	public enum FloorStatus
	{
		Normal	= 0,
		Secure	= 1,
		Unsecure	= 2
	}
}
