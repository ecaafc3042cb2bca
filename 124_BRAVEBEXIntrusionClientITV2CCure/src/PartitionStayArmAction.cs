/*
 * Wraps a PartitionStayArmCommand aimed at Itv2CCurePartition objects as an action configuration,
 * built once in the constructor.
 */
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using System.Xml.Serialization;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class PartitionStayArmAction : SetPropertyActionBase, IActionConfiguration
    {
        public PartitionStayArmAction()
        {
            // Both values come from typeof(...).FullName, so the command records type names that
            // change if either class is renamed or moved.
            this.ActionObject = new PartitionStayArmCommand()
            {
                TargetType = typeof(Itv2CCurePartition).FullName,
                ConfigurationType = typeof(PartitionStayArmAction).FullName,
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
