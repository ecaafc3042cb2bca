/*
 * Command for the name "PollCommand". Its sequence is a new list holding one PollCommand message.
 */
using ProtocolInterface;
using System.Collections.Generic;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class PollCmd : IProtocolCommand
    {
        private  Dictionary<string, object> dictionaryParameter = null;
        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage>
                   {
                       new PollCommand()
                   };
          
        }

        /// <summary>
        /// The setter throws InvalidCastException unless given a Dictionary&lt;string, object&gt;
        /// or null. The stored dictionary is not passed to the message.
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
