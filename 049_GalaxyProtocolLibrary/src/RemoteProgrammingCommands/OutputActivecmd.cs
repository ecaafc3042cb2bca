/*
 * Returned by the factory for "OutputActiveCommand". Its sequence is a new list with a single
 * OutputActiveCommand message.
 */
using ProtocolInterface;
using System.Collections.Generic;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class OutputActivecmd : IProtocolCommand
    {
        private Dictionary<string, object> dictionaryParameter = null;

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage>
                   {
                       new OutputActiveCommand()
                   };
        }

        /// <summary>
        /// Stores the dictionary for callers. A value of the wrong type throws InvalidCastException
        /// from the cast.
        /// </summary>
        public object Parameter
        {
            get { return dictionaryParameter; }
            set { dictionaryParameter = (Dictionary<string, object>)value; }
        }

        /// <summary>
        /// Always null.
        /// </summary>
        public byte[] Execute()
        {
            return null;
        }
    }
}
