using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// Active or inactive state of an output. Zero is Unknown, so a field never set reads as
    /// Unknown; member names are the serialized values and must stay stable.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects")]
    public enum OutputActiveStatusLiteEnum
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Output is active
        /// </summary>
        [EnumMember]
        Active = 1,

        /// <summary>
        /// Output is inactive
        /// </summary>
        [EnumMember]
        Inactive =2
    }
}
