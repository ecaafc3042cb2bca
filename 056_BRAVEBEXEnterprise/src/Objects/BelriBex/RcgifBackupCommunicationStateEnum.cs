/*
 * Names three states, Unknown, Offline and Online, as a data contract with EnumMember on each
 * member.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Objects.BelriBex")]
	public enum RcgifBackupCommunicationStateEnum
	{
		[EnumMember]
		Unknown,
		[EnumMember]
		Offline,
		[EnumMember]
		Online
	}
}
