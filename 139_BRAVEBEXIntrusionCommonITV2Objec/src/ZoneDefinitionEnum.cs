namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    /// <summary>
    /// Definition (type) of an ITV2 zone, as stored on the zone and read from the panel's zone definition
    /// sections (by member name; 143 names a panel's null zone "Disabled"). A member the panel has a code for
    /// has that code as its number (143's ZoneDefinitions), which the import and a definition change write back.
    /// </summary>
    public enum ZoneDefinitionEnum
    {
        NullZone = 0,
        Standard,
        Disabled = NullZone,
        Unknown = 3,
        ZONE_IS_UNKNOWN,
    }
}
