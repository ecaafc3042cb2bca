using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
    /// <summary>
    /// Defines the possible communication states of the Elevator Backup Physical Module.
    /// </summary>
    /// <seealso cref="EliPrimaryCommunicationStateEnum"/>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Objects.BelriBex")]
    public enum EliBackupCommunicationStateEnum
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
