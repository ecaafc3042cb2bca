using System;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    [Serializable]
    public class Itv2OpenVirtualZoneManualAction : SetProperty, ICauseListAction, ITargetAction, IActionExecutor
    {
        #region Constructors
        /// <summary>
        /// Opens a virtual zone by writing ZoneOpenCloseStatus.Open to OpenCloseStatus.
        /// ConfigurationType is stored unchanged, and command subclasses supply it.
        /// </summary>
        public Itv2OpenVirtualZoneManualAction(string configurationtype)
            : base()
        {
            Property = "OpenCloseStatus";
            // The parse round trip gives back the same member, so Value holds the integer of Open.
            Value = Convert.ToInt32(Enum.Parse(typeof(ZoneOpenCloseStatus), ZoneOpenCloseStatus.Open.ToString()), CultureInfo.InvariantCulture);
            ConfigurationType = configurationtype;         
        }
        #endregion
    }
}
