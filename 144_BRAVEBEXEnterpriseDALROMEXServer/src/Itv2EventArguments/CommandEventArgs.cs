using System;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2EventArguments
{
    /// <summary>
    /// Describes an outgoing command: its name, its named parameter values, and whether a response
    /// is required, which defaults to false. All three properties have public setters, so handlers
    /// can change them after construction.
    /// </summary>
    public class CommandEventArgs : EventArgs
    {

        public CommandEventArgs(string commandName, Dictionary<string, object> parameters, bool isResponseRequired = false)
        {
            CommandName = commandName;
            Parameters = parameters;
            IsResponseRequired = isResponseRequired;
        }

        public string CommandName { get; set; }

        public Dictionary<string, object> Parameters { get; set; }

        public bool IsResponseRequired { get; set; }
    }
}
