/*
 * Wraps a presence command as an IProtocolCommand: GetMessageSequence hands callers the single
 * PresenceCommand message to package and send, and Parameter holds a caller-supplied dictionary.
 */
using System.Collections.Generic;
using ProtocolInterface;
using GalaxyProtocolLibrary;
using GalaxyProtocolLibrary.Messages;

namespace GalaxyProtocolLibrary
{
    public class PresenceCommandCommand : IProtocolCommand
    {
        #region ---------------------properties------------------------

        private Dictionary<string, object> dictionaryParameter;
        public object Parameter
        {
            get
            {
                return dictionaryParameter;
            }
            set
            {
                // Any value that is not a Dictionary<string, object> throws InvalidCastException
                // here, while null passes the cast and is stored as null.
                dictionaryParameter = (Dictionary<string, object>)value;
            }
        }
        #endregion

        #region ---------------------constructors-----------------------
        #endregion

        #region ---------------------Public Methods---------------------
        /// <summary>
        /// returns a list of protocol messages that need to be packaged and executed.
        /// </summary>
        public List<IProtocolMessage> GetMessageSequence()
        {
            // Each call builds a new list holding a new PresenceCommand, so two sequences never
            // share a message instance.
            return new List<IProtocolMessage>() { new PresenceCommand() };
        }

        /// <summary>
        /// Execute the given command
        /// </summary>
        public byte[] Execute()
        {
            return null;
        }
        #endregion
    }
}
