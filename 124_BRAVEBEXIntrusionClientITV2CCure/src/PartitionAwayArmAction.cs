/*
 * Wraps a PartitionAwayArmCommand aimed at Itv2CCurePartition objects as an action configuration,
 * built once in the constructor.
 */
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using System.Xml.Serialization;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class PartitionAwayArmAction : SetPropertyActionBase, IActionConfiguration
    {
        public PartitionAwayArmAction()
        {
            // Both values are full type-name strings, so renaming or moving either class changes
            // what the command records.
            this.ActionObject = new PartitionAwayArmCommand()
            {
                TargetType = typeof(Itv2CCurePartition).FullName,
                ConfigurationType = typeof(PartitionAwayArmAction).FullName
            };
        }

        public override System.Windows.Forms.Control Editor
        {
            get
            {
                // Passes the inherited editor through unchanged; this override adds no behavior.
                return base.Editor;
            }
        }
    }
}
