/*
 * Builds a property-set action that asks a panel to start synchronization. Its constructor sets
 * the property name, the start-synchronization status code and the configuration type the caller
 * passes in.
 */
using System;
using System.Globalization;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects
{
    [Serializable()]
    public class SynchronizeManualAction : SetProperty, ICauseListAction, ITargetAction, IActionExecutor
    {

        public SynchronizeManualAction(string configurationtype)
        {
            this.Property = "SynchonizationStatus";
            // Parses the enum name back to the same member, then stores its integer code as the
            // property value.
            base.Value = Convert.ToInt32(System.Enum.Parse(typeof(PanelSynchronizeStatus), PanelSynchronizeStatus.StartSynchronization.ToString()),CultureInfo.InvariantCulture); ;
            this.ConfigurationType = configurationtype;
        }
    }
}
