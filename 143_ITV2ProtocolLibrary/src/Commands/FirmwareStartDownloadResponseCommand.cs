/*
 * Yields a two-message sequence for one protocol version: a CommandResponseMessage followed by a
 * FirmwareDataPacketMessage, both from the message factory.
 */
using System.Collections.Generic;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    public class FirmwareStartDownloadResponseCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public FirmwareStartDownloadResponseCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
        }

        public byte[] Execute()
        {
            return null;
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            // List order is the sequence order: index 0 is the command response and index 1 the
            // data packet, both built for the same stored version.
            return new List<IProtocolMessage>
                {
                    Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.CommandResponseMessage, _protocolVersion),
                    Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.FirmwareDataPacketMessage, _protocolVersion)
                };
        }

        public object Parameter
        {
            get { return _dictionaryParameter; }
            // Direct cast: null passes through, while any other non-dictionary value raises
            // InvalidCastException.
            set { _dictionaryParameter = (Dictionary<string, object>)value; }
        }
    }
}
