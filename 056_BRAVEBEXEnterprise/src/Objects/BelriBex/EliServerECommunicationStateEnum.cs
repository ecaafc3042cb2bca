/*
 * Gives the Unknown, Offline and Online states in a contract enum that marks none of them with
 * EnumMember.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Objects.BelriBex")]
	public enum EliServerECommunicationStateEnum
	{
		Unknown,
		Offline,
		Online
	}
}
