/*
 * Offers the Unknown, Offline and Online states for the data contract and marks every value with
 * EnumMember.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Objects.BelriBex")]
	public enum RcgifPrimaryCommunicationStateEnum
	{
		[EnumMember]
		Unknown,
		[EnumMember]
		Offline,
		[EnumMember]
		Online
	}
}
