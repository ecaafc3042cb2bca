namespace IntrusionLiteObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Zone definition (type) as the zone and virtual zone lites show it; same values as the
    /// server's ZoneDefinitionEnum (139), whose value the DSO stores as int.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum Itv2ZoneDefinitionLiteEnum
    {
        [EnumMember]
        NullZone = 0,
        [EnumMember]
        Standard,
        [EnumMember]
        Disabled = NullZone,
        [EnumMember]
        Unknown = 3,
        [EnumMember]
        ZONE_IS_UNKNOWN
    }
}
