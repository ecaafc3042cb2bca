namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    /// <summary>
    /// Definition (type) of an ITV2 zone, as stored on the zone and read from the panel's zone definition
    /// sections (by member name; 143 names a panel's null zone "Disabled").
    /// </summary>
    public enum ZoneDefinitionEnum
    {
        NullZone = 0,
        Standard,
        Disabled,
        Unknown,
        ZONE_IS_UNKNOWN,
    }
}
