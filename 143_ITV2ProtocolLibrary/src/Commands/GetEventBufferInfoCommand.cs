/*
 * Represents a request for event-buffer information as one GetEventBufferInformation message from
 * the factory. The message is built for the version the constructor stores and passes to
 * LogHelper.PrintVersions, and each GetMessageSequence call returns a fresh single-item list.
 */
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    class GetEventBufferInfoCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public GetEventBufferInfoCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
            LogHelper.PrintVersions(_protocolVersion);
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage>() { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.GetEventBufferInformation, _protocolVersion) };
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
                // This cast throws InvalidCastException for a non-dictionary value, unlike a
                // type-checked setter; null is stored as null.
                _dictionaryParameter = (Dictionary<string, object>)value;
            }
        }
    }
}
