/*
 * Builds a SetProperty action that switches an output off, writing OutputActiveStatusEnum.Inactive
 * as an integer to the same ActiveStatus property the activate action uses.
 */
using System;

using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using System.Globalization;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    [Serializable]
    public class Itv2OutputInactiveManualAction : SetProperty, ICauseListAction,ITargetAction,IActionExecutor
    {
        #region Constructors

        public Itv2OutputInactiveManualAction(string configurationtype)
            : base()
        {
            Property = "ActiveStatus";

            // Parsing the member's own name gives back Inactive, and Convert.ToInt32 turns it into
            // its numeric value.
            Value = Convert.ToInt32(Enum.Parse(typeof(OutputActiveStatusEnum), OutputActiveStatusEnum.Inactive.ToString()), CultureInfo.InvariantCulture); 
            ConfigurationType = configurationtype;
        }

        
        #endregion
       
    }
}
