/*
 * Plain holder for one zone's name, number, type and board, with no behaviour.
 */
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    public class ZoneInfo
    {
        public string ZoneName { get; set; }
        public int ZoneNumber { get; set; }
        public string ZoneType { get; set; }
        public string ZoneBoard { get; set; }
    }
}
