/*
 * Represents the late-to-open time user write as a single LateToOpenTimeUserWrite message from the
 * factory for the constructor's version. GetMessageSequence returns it in a new list on each call.
 */
using System.Collections.Generic;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    public class LateToOpenTimeUserWriteCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public LateToOpenTimeUserWriteCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
        }

        public byte[] Execute()
        {
            return null;
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.LateToOpenTimeUserWrite, _protocolVersion) };
        }

        public object Parameter
        {
            get
            {
                return _dictionaryParameter;
            }
            set
            {
                // Assigning a non-dictionary object throws InvalidCastException and leaves the
                // previous parameter in place; null is accepted.
                _dictionaryParameter = (Dictionary<string, object>)value;
            }
        }
    }
}
