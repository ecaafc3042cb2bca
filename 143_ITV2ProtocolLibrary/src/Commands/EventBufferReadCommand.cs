/*
 * Represents an event-buffer read as one message. The constructor keeps the version and hands it
 * to LogHelper.PrintVersions, and every GetMessageSequence call creates a new list containing the
 * factory's EventBufferReadMessage for that version.
 */
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    public class EventBufferReadCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public EventBufferReadCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
            LogHelper.PrintVersions(_protocolVersion);
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage>() { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.EventBufferReadMessage, _protocolVersion) };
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
                // Assigning something other than a Dictionary<string, object> clears the stored
                // parameter instead of failing.
                _dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null;
            }
        }
    }
}
