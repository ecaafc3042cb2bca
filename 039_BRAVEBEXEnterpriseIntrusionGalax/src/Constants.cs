/*
 * Holds compile-time string constants: the add-in's name and two message format identifiers.
 */
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyZoneAddin
{
    public class Constants
    {
        public const string GALAXY_ZONE_ADDIN = "GalaxyZoneAddin";
        public const string GalaxyJournalActivityMessageFormat = "BRAVEBEX.Intrusion.Galaxy";
        /// <summary>
        /// Starts with GalaxyJournalActivityMessageFormat's value, so a prefix test on that value
        /// also matches this one.
        /// </summary>
        public const string JournalGalaxyMessageFormat = "BRAVEBEX.Intrusion.Galaxy.Client.VictorResourceObjects.JournalGalaxyMessage";
    }
}
