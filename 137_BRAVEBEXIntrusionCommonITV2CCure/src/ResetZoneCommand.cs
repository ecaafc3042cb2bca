/*
 * Parameterless reset-zone action; it only fixes ConfigurationType, and the base clears bypass
 * status.
 */
using System;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    [Serializable]
    public class ResetZoneCommand : Itv2ResetZoneManualAction
    {
        public ResetZoneCommand() 
            : base("BRAVEBEX.Intrusion.Client.ITV2CCureClient.ResetZoneAction")
        {
        }
    }
}
