/*
 * Command for the exact, case-sensitive name "StatusRequest". Its sequence is a new list with one
 * StatusRequest message from this same namespace.
 */
using ProtocolInterface;
using System.Collections.Generic;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class StatusRequestCommand : IProtocolCommand
    {
        private Dictionary<string, object> dictionaryParameter = null;
        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage>
                   {
                       new StatusRequest()
                   };
            
        }

        /// <summary>
        /// The setter throws InvalidCastException for non-dictionary values. The stored dictionary
        /// is not given to the message.
        /// </summary>
        public object Parameter
        {
            get { return dictionaryParameter; }
            set { dictionaryParameter = (Dictionary<string, object>)value; }
        }
        /// <summary>
        /// Returns null.
        /// </summary>
        public byte[] Execute()
        {
            return null;
        }
    }
}
