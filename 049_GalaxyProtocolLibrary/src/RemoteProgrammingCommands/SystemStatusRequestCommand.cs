/*
 * Wraps a single status-request message whose PrepareData reads an int "AccountNumber" from its
 * own Parameter. This command does not copy its dictionary into that message, so the message's
 * Parameter has to be set before PrepareData runs.
 */
using ProtocolInterface;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ProtocolLibrary.RemoteProgrammingCommands;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class SystemStatusRequestCommand : IProtocolCommand
    {
        private Dictionary<string, object> dictionaryParameter = null;

        /// <summary>
        /// The full name selects the message type declared in the other imported namespace. A new
        /// instance is created on each call.
        /// </summary>
        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage>
                   {
                       new BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ProtocolLibrary.RemoteProgrammingCommands.SystemStatusRequest()
                   };
        }
        /// <summary>
        /// The setter casts, so non-dictionary values throw InvalidCastException.
        /// </summary>
        public object Parameter
        {
            get { return dictionaryParameter; }
            set { dictionaryParameter = (Dictionary<string, object>)value; }
        }
        public byte[] Execute()
        {
            return null;
        }
    }
}
