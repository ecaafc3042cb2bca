/*
 * Collects string constants shared across the library: add-in identifiers for each intrusion
 * object kind, and fully qualified type names for two journal activity message formats.
 */
namespace IntrusionLiteObjects
{
    public class Itv2Constants
    {
        public const string PanelAddin = "ITV2PanelAddin";
        public const string PartitionAddin = "ITV2PartitionAddin";
        public const string ZoneAddin = "ITV2ZoneAddin";
        public const string VirtualZoneAddin = "ITV2VirtualZoneAddin";
        public const string OutputAddin = "ITV2OutputAddin";
        /// <summary>
        /// These two values are namespace-qualified type names, one for the general intrusion
        /// journal message and one for the ITV2 journal message.
        /// </summary>
        public const string JournalActivityMessageFormat = "BRAVEBEX.Enterprise.Client.VictorIntrusionResourceObjects.JournalIntrusionMessage";
        public const string Itv2JournalActivityMessageFormat = "BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects.JournalITV2Message";
        public const string UserAddin = "ITV2UserAddin";
    }
}
