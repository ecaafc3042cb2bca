/*
 * Defines the states Unknown, Offline and Online in a data contract without EnumMember attributes.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Objects.BelriBex")]
	public enum RcgifServerDCommunicationStateEnum
	{
		Unknown,
		Offline,
		Online
	}
}
