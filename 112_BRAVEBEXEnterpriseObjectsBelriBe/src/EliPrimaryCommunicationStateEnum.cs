using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
    /// <summary>
    /// Defines the possible communication states of the Elevator Primary Physical Module.
    /// </summary>
    /// <seealso cref="EliBackupCommunicationStateEnum"/>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Objects.BelriBex")]
    public enum EliPrimaryCommunicationStateEnum
    {
        /// <summary>
        /// The communication state is unknown.
        /// </summary>
        [EnumMember]
        Unknown,
        /// <summary>
        /// The communication state is offline.
        /// </summary>
        [EnumMember]
        Offline,
        /// <summary>
        /// The communication state is online.
        /// </summary>
        [EnumMember]
        Online
    }
}
