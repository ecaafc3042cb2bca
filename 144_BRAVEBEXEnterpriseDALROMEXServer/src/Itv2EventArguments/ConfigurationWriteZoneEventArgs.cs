using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PanelOperations;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2EventArguments
{
    /// <summary>
    /// Carries the zone configuration writes for one event: each write type keys its own parameter
    /// dictionary. The dictionary is stored by reference and set only in the constructor.
    /// </summary>
    internal class ConfigurationWriteZoneEventArgs : EventArgs
    {
        internal ConfigurationWriteZoneEventArgs(Dictionary<ConfigurationWriteType, Dictionary<string, object>> parameters)
        {
            Parameters = parameters;
        }

        public Dictionary<ConfigurationWriteType, Dictionary<string, object>> Parameters { get; private set; }
    }
}
