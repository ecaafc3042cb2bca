namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyOutputAddin
{
    /// <summary>Constant class.</summary>
    public class Constants
    {
        /// <summary>Intrusion Output Plugin</summary>
        public const string GALAXY_OUTPUT_ADDIN = "GalaxyOutputAddin";
    }
}
