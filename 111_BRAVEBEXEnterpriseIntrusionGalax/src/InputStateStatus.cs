using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// State of an input as exchanged between services. Values travel by member name, so renaming
    /// one breaks peers; an unset field defaults to zero, which reads as Unknown.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects")]
    public enum InputStateStatus
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember]
        Unknown = 0,
        /// <summary>
        /// Input Status Is Active
        /// </summary>
        [EnumMember]
        Active = 1,
        /// <summary>
        /// Input Status Is Inactive
        /// </summary>
        [EnumMember]
        Inactive = 2,
        /// <summary>
        /// Input Status Is Disabled
        /// </summary>
        [EnumMember]
        Disabled = 3
    }
}
