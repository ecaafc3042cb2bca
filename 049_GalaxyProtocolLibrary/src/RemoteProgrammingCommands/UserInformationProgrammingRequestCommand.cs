/*
 * Wraps one UserInformationProgramming message. The factory reaches it only through
 * "UserInformationProgramming", and every GetMessageSequence call returns a new single-message
 * list.
 */
using ProtocolInterface;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ProtocolLibrary.RemoteProgrammingCommands;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class UserInformationProgrammingRequestCommand : IProtocolCommand
    {
        private Dictionary<string, object> dictionaryParameter = null;

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage>
                   {
                       new UserInformationProgramming()
                   };
        }
        /// <summary>
        /// The setter casts to Dictionary&lt;string, object&gt;, so other types throw
        /// InvalidCastException. The message is created without this value.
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
