/*
 * Gives an action an arm command aimed at Galaxy partitions as its action object. The constructor
 * fills in the command's target and configuration type names, and the editor is the one
 * SetPropertyActionBase supplies.
 */
using System;
using GalaxyCCureObjects = BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using LanneDex.CrossFire.Client.Actions;
using System.Windows.Forms;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{ 
    /// <summary>
    /// The Arm Partition Action.
    /// </summary>
    public class ArmPartitionAction : SetPropertyActionBase, IActionConfiguration
    {       
        #region Public Properties

        /// <summary>
        /// Editor.
        /// </summary>
        public override Control Editor
        {
            get
            {
                return base.Editor;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ArmPartitionAction class.
        /// </summary>
        public ArmPartitionAction()
        {            
            GalaxyCCureObjects.ArmPartitionCommand galaxyArmPartitionCommand = new GalaxyCCureObjects.ArmPartitionCommand();
            // Both values are full type names. The command records the partition class it acts on
            // and the action class that configures it.
            galaxyArmPartitionCommand.TargetType = typeof(GalaxyCCureObjects.GalaxyCCurePartition).FullName;
            galaxyArmPartitionCommand.ConfigurationType = typeof(ArmPartitionAction).FullName;
            this.ActionObject = galaxyArmPartitionCommand;            
        }

        #endregion
    }
}
