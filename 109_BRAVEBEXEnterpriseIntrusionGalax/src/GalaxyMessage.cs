using GalaxyProtocolLibrary.Common;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    public class GalaxyMessage
    {
        public ProtocolInterface.IProtocolMessage ProtocolMessage { get; set; }
        public Dictionary<string, object> Parameter { get; set; }
        public CommandType Command { get; set; }
        /// <summary>
        /// Each message starts with the configured retry count, read when the object is created.
        /// </summary>
        public int RetryCount = AppConfigReader.RetryCount;
               
    }
    /// <summary>
    /// As we can not use subclass fields by generic parameter (those are unknown at compile time), 
    /// we need to store additional information in another class.
    /// </summary>
    public class FunctionInfo
    {
        /// <summary>
        /// Holds a message, its parameters and command type together so generic code can reach them
        /// without the subclass fields.
        /// </summary>
        public FunctionInfo (ProtocolInterface.IProtocolMessage protocolMessage, Dictionary<string, object> parameter, CommandType command)
        {
            this.ProtocolMessage = protocolMessage;
            this.Parameter = parameter;
            this.Command = command;
        }

        public ProtocolInterface.IProtocolMessage ProtocolMessage { get; set; }
        public Dictionary<string, object> Parameter { get; set; }
        public CommandType Command { get; set; }
    }
}
