/*
 * Groups enums for rejected-personnel journal messages (which check failed and why) and for the
 * packet data type, Clm or Dlm.
 */
namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities
{
	public class CommonEnum
	{
		public enum JournalPersonnelRejectedMessageType
		{
			Clearance,
			Credential,
			Schedule,
			Admitted
		}

		public enum JournalPersonnelRejectedReasonMessageType
		{
			Disabled,
			DisabledByInactivity,
			Lost,
			Stolen,
			Expired,
			None
		}
		
		public enum PacketDataType
		{
			Clm,
			Dlm
		}
	}
}
