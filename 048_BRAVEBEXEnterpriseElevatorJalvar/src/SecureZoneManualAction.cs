/*
 * Prepares a SetProperty action that targets the SecureZoneState property. The parameterless
 * command subclass passes a fixed configuration type string to the base constructor.
 */
using LanneDex.CrossFire.Common.Actions;
using System;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
    [Serializable]
    public class SecureZoneCommand : SecureZoneManualAction
    {
       public SecureZoneCommand()     : base("BRAVEBEX.Enterprise.Client.Jalvaro.SecureZone")
        {

        }
    }

    [Serializable]
    public class SecureZoneManualAction : SetProperty
    {
        public SecureZoneManualAction(string configType)
        {
            Property = "SecureZoneState";
            // Value is set to null, and no constructor argument supplies it.
            Value = null;
            ConfigurationType = configType;
        }
    }
}
