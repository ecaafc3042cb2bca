namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enum definition to represent various OutputType.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum OutputTypeEnum
    {
        /// <summary>
        /// OutputType None.
        /// </summary>
        [EnumMember]
        None = 100,
    }
}
