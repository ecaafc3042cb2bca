using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;

namespace BRAVEBEX.Enterprise.Client.OTIS
{
    /// <summary>
    /// This is the SetPropertyActionBase for the UnSecure Floor functinality
    /// </summary>
    public class UnSecureFloor : SetPropertyActionBase, IActionConfiguration
    {
        /// <summary>
        /// This is the Default Constructer for Floor Un-Secure
        /// Setting the Actionbase
        /// </summary>
        public UnSecureFloor()
        {
            // Mirrors SecureFloor but uses OTISEsUnSecureCommand. The target is still
            // OTISCCUREFloor, and ConfigurationType names this class rather than SecureFloor.
            ActionObject = new OTISEsUnSecureCommand()
            {
                TargetType = typeof(OTISCCUREFloor).FullName,
                ConfigurationType = typeof(UnSecureFloor).FullName
            };
        }

        /// <summary>
        /// This return the Action Editor
        /// </summary>
        /// Editor
        public override System.Windows.Forms.Control Editor => base.Editor;

    }
}
