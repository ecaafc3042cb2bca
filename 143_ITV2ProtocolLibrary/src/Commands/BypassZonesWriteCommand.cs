/*
 * Wraps the bypass-zones write as a one-message sequence. The constructor fixes the protocol
 * version, and each GetMessageSequence call returns a fresh list with the factory's
 * BypassZonesWriteMessage for that version, while Parameter keeps a string-keyed dictionary.
 */
using System.Collections.Generic;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    public class BypassZonesWriteCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public BypassZonesWriteCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
        }

        public byte[] Execute()
        {
            return null;
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.BypassZonesWriteMessage, _protocolVersion) };
        }

        public object Parameter
        {
            get
            {
                return _dictionaryParameter;
            }
            set
            {
                // Any other type of value, or null, is stored as null instead of causing a cast
                // failure.
                _dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null;
            }
        }
    }
}
