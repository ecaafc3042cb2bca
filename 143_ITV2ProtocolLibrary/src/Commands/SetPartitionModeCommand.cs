/*
 * Represents setting a partition mode as a single SetPartitionModeMessage from the factory. The
 * message uses the version the constructor keeps and forwards to LogHelper.PrintVersions, and a
 * new list is built for each GetMessageSequence call.
 */
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    class SetPartitionModeCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public SetPartitionModeCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
            LogHelper.PrintVersions(_protocolVersion);
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage>() { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.SetPartitionModeMessage, _protocolVersion) };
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
                // The cast accepts a dictionary or null and throws InvalidCastException for
                // anything else, leaving the old value.
                _dictionaryParameter = (Dictionary<string, object>)value;
            }
        }
    }
}
