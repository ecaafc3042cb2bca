using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PanelOperations;


namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2EventArguments
{
    /// <summary>
    /// Carries several virtual-zone configuration writes in one event: each ConfigurationWriteType
    /// maps to its own parameter dictionary. The outer dictionary is stored by reference, not
    /// copied.
    /// </summary>
    internal class ConfigurationWriteVirtualZoneEventArgs : EventArgs
    {
        internal ConfigurationWriteVirtualZoneEventArgs(Dictionary<ConfigurationWriteType, Dictionary<string, object>> parameters)
        {
            Parameters = parameters;
        }

        public Dictionary<ConfigurationWriteType, Dictionary<string, object>> Parameters { get; private set; }
    }
}
