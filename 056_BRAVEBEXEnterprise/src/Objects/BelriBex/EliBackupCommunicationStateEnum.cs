/*
 * Lists the Unknown, Offline and Online states as a data-contract enum, with each member marked
 * EnumMember.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Objects.BelriBex")]
	public enum EliBackupCommunicationStateEnum
	{
		[EnumMember]
		Unknown,
		[EnumMember]
		Offline,
		[EnumMember]
		Online
	}
}
