/*
 * Configurable action whose ActionObject is a SyncCommand aimed at Itv2CCurePanel, with this class
 * named as its configuration type. The editor is the base class's, unchanged.
 */
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using System.Windows.Forms;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class SynchronizationAction : SetPropertyActionBase, IActionConfiguration
    {
        public SynchronizationAction()
        {
            // Both types are stored as namespace-qualified full-name strings.
            SyncCommand syncCommand = new SyncCommand
            {
                TargetType = typeof(Itv2CCurePanel).FullName,
                ConfigurationType = typeof(SynchronizationAction).FullName
            };
            base.ActionObject = syncCommand;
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
