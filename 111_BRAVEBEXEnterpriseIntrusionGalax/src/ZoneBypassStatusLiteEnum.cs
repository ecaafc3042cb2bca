using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// Zone Bypass Status
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects")]
    public enum ZoneBypassStatusLiteEnum
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Zone state is bypassed
        /// </summary>
        [EnumMember]
        Bypassed = 1,

        /// <summary>
        /// Zone state is notbypassed
        /// </summary>
        [EnumMember]
        NotBypassed = 2 
    }
}
