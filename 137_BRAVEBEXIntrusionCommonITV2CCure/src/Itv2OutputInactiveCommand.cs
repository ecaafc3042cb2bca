/*
 * Parameterless output-deactivate action that pins ConfigurationType to a fixed client action
 * string; the base supplies Property and Value.
 */
using System;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    [Serializable]
    public class Itv2OutputInactiveCommand : Itv2OutputInactiveManualAction
    {
        public Itv2OutputInactiveCommand() 
            : base("BRAVEBEX.Intrusion.Client.ITV2CCureClient.OutputInactiveManualAction")
        {
        }
    }
}
