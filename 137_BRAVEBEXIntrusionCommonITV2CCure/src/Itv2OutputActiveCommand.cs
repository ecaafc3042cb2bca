/*
 * Parameterless output-activate action that pins ConfigurationType to a fixed client action
 * string; Property and Value come from the base.
 */
using System;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    [Serializable]
    public class Itv2OutputActiveCommand : Itv2OutputActiveManualAction
    {
        public Itv2OutputActiveCommand() 
            : base("BRAVEBEX.Intrusion.Client.ITV2CCureClient.OutputActiveManualAction")
        {
        }
    }
}
