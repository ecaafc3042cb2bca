/*
 * Wraps the firmware-available message as a one-message sequence that the factory builds for the
 * version passed to the constructor. GetMessageSequence creates a new list per call, and the class
 * itself never reads the Parameter dictionary it stores.
 */
using System.Collections.Generic;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    public class FirmwareAvailableCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public FirmwareAvailableCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
        }

        public byte[] Execute()
        {
            return null;
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.FirmwareAvailableMessage, _protocolVersion) };
        }

        public object Parameter
        {
            get
            {
                return _dictionaryParameter;
            }
            set
            {
                // Values of any other type, or null, leave the parameter null.
                _dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null;
            }
        }
    }
}
