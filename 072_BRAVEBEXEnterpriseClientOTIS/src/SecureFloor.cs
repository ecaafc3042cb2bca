using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;

namespace BRAVEBEX.Enterprise.Client.OTIS
{
    /// <summary>
    /// This is the SetPropertyActionBase for the Secure Floor functinality
    /// </summary>
    public class SecureFloor : SetPropertyActionBase, IActionConfiguration
    {
        /// <summary>
        /// This is the Default Constructer for Floor Secure
        /// Setting the Actionbase
        /// </summary>
        public SecureFloor()
        {
            // The action targets only OTISCCUREFloor objects, and ConfigurationType names this
            // class so the configured action is tied back to this editor. Both names come from
            // typeof, so renaming a type keeps them in step.
            ActionObject = new OTISEsSecureCommand()
            {
                TargetType = typeof(OTISCCUREFloor).FullName,
                ConfigurationType = typeof(SecureFloor).FullName
            };
        }

        /// <summary>
        /// This return the Action Editor
        /// </summary>
        /// Editor
        public override System.Windows.Forms.Control Editor => base.Editor;

    }
}
