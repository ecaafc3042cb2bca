/*
 * Packages a command request as a single-message sequence whose message comes from
 * Itv2ProtocolMessageFactory for CommandRequestMessage and the version fixed at construction; the
 * caller-set Parameter dictionary is only held, not read, by this class.
 */
using System.Collections.Generic;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    public class CommandRequestCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public CommandRequestCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.CommandRequestMessage, _protocolVersion) };
        }

        public byte[] Execute()
        {
            return null;
        }

        public object Parameter
        {
            get
            {
                return _dictionaryParameter;
            }
            set
            {
                // Null or any non-dictionary object ends up as a null parameter, so this setter
                // never throws.
                _dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null;
            }
        }
    }
}
