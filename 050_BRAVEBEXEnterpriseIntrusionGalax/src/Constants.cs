/*
 * Holds the string constants shared by the add-in: the name it registers methods and verbs under,
 * and two journal message format identifiers.
 */
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxySecondaryDeviceAddin
{
    /// <summary>
    /// The Constants
    /// </summary>
    public class Constants
    {
        #region Fields

        /// <summary>
        /// The galaxy secondary device addin
        /// </summary>
        public const string GALAXY_SECONDARY_DEVICE_ADDIN = "GalaxySecondaryDeviceAddin";
        public const string GalaxyJournalActivityMessageFormat = "BRAVEBEX.Intrusion.Galaxy";
        /// <summary>
        /// GetJournalToAlertMaps uses this as its journal map key.
        /// </summary>
        public const string JournalGalaxyMessageFormat = "BRAVEBEX.Intrusion.Galaxy.Client.VictorResourceObjects.JournalGalaxyMessage";

        #endregion Fields
    }
}
