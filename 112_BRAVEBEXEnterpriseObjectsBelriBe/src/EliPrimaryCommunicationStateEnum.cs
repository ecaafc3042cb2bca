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
        Unknown,
        /// <summary>
        /// The communication state is offline.
        /// </summary>
        Offline,
        /// <summary>
        /// The communication state is online.
        /// </summary>
        Online
    }
}
