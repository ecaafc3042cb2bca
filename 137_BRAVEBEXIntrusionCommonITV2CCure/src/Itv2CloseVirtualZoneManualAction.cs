/*
 * Builds a SetProperty action that closes a virtual zone: the constructor fills Property, Value
 * and ConfigurationType in that order and adds no other behaviour.
 */
using System;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    [Serializable]
    public class Itv2CloseVirtualZoneManualAction : SetProperty, ICauseListAction,ITargetAction,IActionExecutor
    {
        #region Constructors

        /// <summary>
        /// The caller's string is kept unchanged as ConfigurationType; CloseVirtualZoneCommand
        /// passes a fixed one.
        /// </summary>
        public Itv2CloseVirtualZoneManualAction(string configurationtype)
            : base()
        {
            Property = "OpenCloseStatus";
            // Writes ZoneOpenCloseStatus.Close as its integer value; the parse round trip gives
            // back the same member.
            Value = Convert.ToInt32(Enum.Parse(typeof(ZoneOpenCloseStatus), ZoneOpenCloseStatus.Close.ToString()), CultureInfo.InvariantCulture);
            ConfigurationType = configurationtype;
        }
        #endregion
    }
}
