/*
 * Wraps a PartitionDisarmCommand aimed at Itv2CCurePartition objects as an action configuration,
 * built once in the constructor.
 */
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using System.Xml.Serialization;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class PartitionDisarmAction : SetPropertyActionBase, IActionConfiguration
    {
        public PartitionDisarmAction()
        {
            // TargetType names the partition class and ConfigurationType names this action class,
            // each as a full type-name string that changes with any rename.
            this.ActionObject = new PartitionDisarmCommand()
            {
                TargetType = typeof(Itv2CCurePartition).FullName,
                ConfigurationType = typeof(PartitionDisarmAction).FullName
            };
        }

        public override System.Windows.Forms.Control Editor
        {
            get
            {
                // Passes the inherited editor through unchanged.
                return base.Editor;
            }
        }
    }
}
