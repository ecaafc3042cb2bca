/*
 * Gives an action a disarm command aimed at Galaxy partitions as its action object. The
 * constructor records the partition type and this action's own type on the command by full name,
 * and the editor comes unchanged from SetPropertyActionBase.
 */
using System;
using GalaxyCCureObjects = BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using LanneDex.CrossFire.Client.Actions;
using System.Windows.Forms;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{  
    /// <summary>
    /// The Disarm Partition Action.
    /// </summary>
    public class DisarmPartitionAction : SetPropertyActionBase, IActionConfiguration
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
        /// Initializes a new instance of the DisarmPartitionAction class.
        /// </summary>
        public DisarmPartitionAction()
        {            
            GalaxyCCureObjects.DisarmPartitionCommand galaxyDisarmPartitionCommand = new GalaxyCCureObjects.DisarmPartitionCommand();
            galaxyDisarmPartitionCommand.TargetType = typeof(GalaxyCCureObjects.GalaxyCCurePartition).FullName;
            galaxyDisarmPartitionCommand.ConfigurationType = typeof(DisarmPartitionAction).FullName;
            // The command is handed to the base class only after both of its type names are set,
            // so ActionObject never holds a half-described command.
            this.ActionObject = galaxyDisarmPartitionCommand;            
        }
        #endregion
    }
}
