/*
 * Sets out the Unknown, Offline and Online states as a data-contract enum whose members lack
 * EnumMember.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Objects.BelriBex")]
	public enum RcgifServerCCommunicationStateEnum
	{
		Unknown,
		Offline,
		Online
	}
}
