/*
 * Lists the Unknown, Offline and Online states as a contract enum whose members have no
 * EnumMember.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Objects.BelriBex")]
	public enum RcgifServerECommunicationStateEnum
	{
		Unknown,
		Offline,
		Online
	}
}
