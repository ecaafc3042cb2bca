/*
 * Wraps a single bypass-zone write as one SingleBypassZoneWrite message from the factory, built
 * for the protocol version fixed at construction. GetMessageSequence returns it in a new list, and
 * Parameter holds caller data unread by this class.
 */
using System.Collections.Generic;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    public class SingleBypassZoneWriteCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public SingleBypassZoneWriteCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
        }

        public byte[] Execute()
        {
            return null;
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.SingleBypassZoneWrite, _protocolVersion) };
        }

        public object Parameter
        {
            get
            {
                return _dictionaryParameter;
            }
            set
            {
                // A value of the wrong type, or null, is turned into null instead of throwing.
                _dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null;
            }
        }
    }
}
