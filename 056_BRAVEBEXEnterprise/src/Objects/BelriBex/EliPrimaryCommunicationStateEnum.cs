/*
 * Defines the Unknown, Offline and Online states in a data contract, with every member carrying
 * EnumMember.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Objects.BelriBex")]
	public enum EliPrimaryCommunicationStateEnum
	{
		[EnumMember]
		Unknown,
		[EnumMember]
		Offline,
		[EnumMember]
		Online
	}
}
