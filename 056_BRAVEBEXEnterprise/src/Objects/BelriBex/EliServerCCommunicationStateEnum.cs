/*
 * Declares Unknown, Offline and Online as a data-contract enum without EnumMember marks.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Objects.BelriBex")]
	public enum EliServerCCommunicationStateEnum
	{
		Unknown,
		Offline,
		Online
	}
}
