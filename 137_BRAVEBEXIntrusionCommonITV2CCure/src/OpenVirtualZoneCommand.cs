/*
 * Parameterless open-virtual-zone action that sets ConfigurationType to a fixed client action
 * string and inherits Property and Value.
 */
using System;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
    [Serializable]
    public class OpenVirtualZoneCommand : Itv2OpenVirtualZoneManualAction
    {
        public OpenVirtualZoneCommand()
            : base("BRAVEBEX.Intrusion.Client.ITV2CCureClient.OpenVirtualZoneAction")
        {
        }
    }
}
