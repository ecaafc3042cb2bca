/*
 * Parameterless close-virtual-zone action that only fixes ConfigurationType to one client action
 * string; the base sets everything else.
 */
using System;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    [Serializable]
    public class CloseVirtualZoneCommand : Itv2CloseVirtualZoneManualAction
    {
        public CloseVirtualZoneCommand()
            : base("BRAVEBEX.Intrusion.Client.ITV2CCureClient.CloseVirtualZoneAction")
        {
        }
    }
}
