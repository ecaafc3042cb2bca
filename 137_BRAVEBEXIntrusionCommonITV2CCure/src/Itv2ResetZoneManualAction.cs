/*
 * Builds a SetProperty action targeting a zone's BypassStatus; the constructor sets Property,
 * Value and ConfigurationType and the class adds nothing more.
 */
using System;
using System.Globalization;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    [Serializable]
    public class Itv2ResetZoneManualAction : SetProperty, ICauseListAction, ITargetAction,IActionExecutor
    {

        #region Constructors
        /// <summary>
        /// Reset clears zone bypass by writing ZoneBypassStatusEnum.NotBypassed to BypassStatus.
        /// </summary>
        public Itv2ResetZoneManualAction(string configurationtype) : base()
        {
            Property = "BypassStatus";
            // Value is the integer of NotBypassed, got by parsing the member's name and converting
            // the result with Convert.ToInt32.
            Value = Convert.ToInt32(Enum.Parse(typeof(ZoneBypassStatusEnum), ZoneBypassStatusEnum.NotBypassed.ToString()), CultureInfo.InvariantCulture);
            ConfigurationType = configurationtype;
        }

        #endregion
    }
}
