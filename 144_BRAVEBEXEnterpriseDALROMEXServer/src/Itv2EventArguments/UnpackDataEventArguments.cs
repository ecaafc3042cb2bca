using System;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2EventArguments
{
    /// <summary>
    /// Wraps a dictionary of unpacked values keyed by name. The dictionary is passed by reference.
    /// </summary>
    public class UnpackDataEventArguments : EventArgs
    {
        public UnpackDataEventArguments(Dictionary<string, object> data)
        {
            Data = data;
        }

        public Dictionary<string, object> Data { get; private set; }
    }
}
