/*
 * Builds a SetProperty action that switches an output on by writing the Active member of
 * OutputActiveStatusEnum, as an integer, to ActiveStatus.
 */
using System;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using LanneDex.CrossFire.Common.Actions;
using System.Globalization;
using LanneDex.CrossFire.Common.Interfaces;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    [Serializable]
    public class Itv2OutputActiveManualAction : SetProperty, ICauseListAction,ITargetAction,IActionExecutor
    {
        #region Constructors

        public Itv2OutputActiveManualAction(string configurationtype)
            : base()
        {
            Property = "ActiveStatus";
            // Convert.ToInt32 on the parsed enum yields its underlying number, so Value holds an
            // int, not the enum.
            Value = Convert.ToInt32(Enum.Parse(typeof(OutputActiveStatusEnum), OutputActiveStatusEnum.Active.ToString()), CultureInfo.InvariantCulture);
            ConfigurationType = configurationtype;
        }

        #endregion



    }
}
