/*
 * Same pattern as the single-zone action, but it targets SecureZonesState. The parameterless
 * command subclass fixes the configuration type passed to the base constructor.
 */
using LanneDex.CrossFire.Common.Actions;
using System;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
    [Serializable]
    public class SecureZonesCommand : SecureZonesManualAction
    {
        public SecureZonesCommand()     : base("BRAVEBEX.Enterprise.Client.Jalvaro.SecureZones")
        {
        }
    }

    [Serializable]
    public class SecureZonesManualAction : SetProperty
    {
        public SecureZonesManualAction(string configType)
        {
            Property = "SecureZonesState";
            // Value starts as null, because only the property name and configuration type come
            // from construction.
            Value = null;
            ConfigurationType = configType;
        }
    }
}
