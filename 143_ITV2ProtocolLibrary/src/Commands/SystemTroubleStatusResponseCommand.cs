/*
 * Wraps the system-trouble status response as a single SystemTroubleStatusResponseMessage from the
 * factory. The message is built for the version stored by the constructor and passed to
 * LogHelper.PrintVersions, and GetMessageSequence returns it in a new list.
 */
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    class SystemTroubleStatusResponseCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public SystemTroubleStatusResponseCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
            LogHelper.PrintVersions(_protocolVersion);
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage>() {Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.SystemTroubleStatusResponseMessage, _protocolVersion)};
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
                // Hard cast: a dictionary or null is stored, while any other type throws
                // InvalidCastException and the field keeps its old value.
                _dictionaryParameter = (Dictionary<string, object>)value;
            }
        }
    }
}
