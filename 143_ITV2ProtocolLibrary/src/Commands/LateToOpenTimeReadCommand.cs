/*
 * Represents the late-to-open time read as one LateToOpenReadTimeMessage. The message is obtained
 * from the factory for the protocol version stored at construction and returned in a fresh
 * single-entry list.
 */
using System.Collections.Generic;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    public class LateToOpenTimeReadCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public LateToOpenTimeReadCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.LateToOpenReadTimeMessage, _protocolVersion) };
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
                // The cast admits a dictionary or null; anything else throws InvalidCastException
                // before the field changes.
                _dictionaryParameter = (Dictionary<string, object>)value;
            }
        }
    }
}
