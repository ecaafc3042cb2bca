/*
 * Wraps a firmware data packet as a single FirmwareDataPacketMessage from the factory, built for
 * the protocol version given to the constructor. The new list from GetMessageSequence holds just
 * that one message.
 */
using System.Collections.Generic;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    public class FirmwareDataPacketCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public FirmwareDataPacketCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
        }

        public byte[] Execute()
        {
            return null;
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.FirmwareDataPacketMessage, _protocolVersion) };
        }

        public object Parameter
        {
            get { return _dictionaryParameter; }
            // A direct cast: null is accepted and stored, but any other non-dictionary value
            // throws InvalidCastException.
            set { _dictionaryParameter = (Dictionary<string, object>) value; }
        }
    }
}
