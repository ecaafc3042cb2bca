/*
 * Holds Unknown, Offline and Online in a data-contract enum; no member has EnumMember.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Objects.BelriBex")]
	public enum EliServerDCommunicationStateEnum
	{
		Unknown,
		Offline,
		Online
	}
}
