/*
 * Builds a SetProperty action that requests panel synchronisation by writing
 * PanelSynchronizeStatus.Synchronizing, as an integer, to the SynchonizationStatus property.
 */
using System;
using System.Globalization;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    [Serializable]
    public class Itv2SynchronizeManualAction : SetProperty, ICauseListAction,ITargetAction,IActionExecutor
    {
        #region Constructors

        public Itv2SynchronizeManualAction(string configurationtype)
            : base()
        {
            // Property is set to this exact string, spelling included.
            Property = "SynchonizationStatus";
            // Convert.ToInt32 gives the enum member's numeric value, so Value is an int.
            Value = Convert.ToInt32(Enum.Parse(typeof(PanelSynchronizeStatus), PanelSynchronizeStatus.Synchronizing.ToString()), CultureInfo.InvariantCulture); 
            ConfigurationType = configurationtype;
        }
        
        #endregion
    }
}
