/*
 * Builds a configurable action whose action object is a SyncCommand aimed at GalaxyCCurePanel
 * objects.
 */
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    public class SynchronizationAction : SetPropertyActionBase, IActionConfiguration
    {
        public SynchronizationAction()
        {
            SyncCommand internalActionExecutor = new SyncCommand();
            // The command stores full type-name strings that tie it to the panel type and back to
            // this configuration class, not Type objects.
            internalActionExecutor.TargetType = typeof(GalaxyCCurePanel).FullName;
            internalActionExecutor.ConfigurationType = typeof(SynchronizationAction).FullName;

            this.ActionObject = internalActionExecutor;
        }

        public override Control Editor
        {
            get
            {
                return base.Editor;
            }
        }
    }
}
