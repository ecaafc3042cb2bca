/*
 * Holds three public string constants; being const, their values are compiled into any calling
 * assembly, so changing one means rebuilding those callers.
 */
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyPartitionAddin
{
    public class Constants
    {
        #region Constant String Variables
        public const string GALAXY_PARTITION_ADDIN = "GalaxyPartitionAddin";
        public const string GalaxyJournalActivityMessageFormat = "BRAVEBEX.Intrusion.Galaxy";
        public const string JournalGalaxyMessageFormat = "BRAVEBEX.Intrusion.Galaxy.Client.VictorResourceObjects.JournalGalaxyMessage";
        #endregion
    }
}
