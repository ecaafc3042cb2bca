using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PanelOperations;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2EventArguments
{
    /// <summary>
    /// Carries one configuration write: which kind of write it is and its named parameter values.
    /// The parameter dictionary is stored by reference, and both properties are set only in the
    /// constructor.
    /// </summary>
    internal class ConfigurationWriteEventArgs : EventArgs
    {
        internal ConfigurationWriteEventArgs(ConfigurationWriteType type, Dictionary<string, object> parameters)
        {
            WriteType = type;
            Parameters = parameters;
        }

        public Dictionary<string, object> Parameters { get; private set; }

        public ConfigurationWriteType WriteType { get; private set; }
    }
}
