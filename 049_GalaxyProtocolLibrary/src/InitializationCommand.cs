/*
 * Defines the command the factory returns for "ConnectToPanel". Its sequence runs the panel-id
 * request, the logon steps, presence, transmit, connect and password check, then two status
 * requests. It stores a parameter dictionary but produces no bytes itself.
 */
using ProtocolInterface;
using System.Collections.Generic;
using GalaxyProtocolLibrary.RemoteProgrammingCommands;
using GalaxyProtocolLibrary.Messages;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ProtocolLibrary.RemoteProgrammingCommands;

namespace GalaxyProtocolLibrary
{
    public class InitializationCommand : IProtocolCommand
    {
        private Dictionary<string, object> dictionaryParameter = null;

        /// <summary>
        /// Builds a new list of eleven messages on every call, in the order they are listed. The
        /// two status messages use full names so each type comes from its intended namespace. The
        /// command's dictionary is not handed to any message here.
        /// </summary>
        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage>()
                   {
                       new RequestForPanelId(),
                       new LogonCommand(),
                       new FirstLogonCommand(),
                       new SecondLogonCommand(),
                       new ThirdLogonCommand(),
                       new PresenceCommand(),
                       new TxCommand(),
                       new ConnectToPanel(),
                       new PasswordCheck(),
                       new GalaxyProtocolLibrary.RemoteProgrammingCommands.StatusRequest(),
                       new BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ProtocolLibrary.RemoteProgrammingCommands.SystemStatusRequest()
                   };
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public byte[] Execute()
        {
            return null;
        }

        /// <summary>
        /// The setter throws InvalidCastException for any non-dictionary value and accepts null.
        /// </summary>
        public object Parameter
        {
            get { return dictionaryParameter; }
            set { dictionaryParameter = (Dictionary<string, object>)value; }
        }

    }
}
