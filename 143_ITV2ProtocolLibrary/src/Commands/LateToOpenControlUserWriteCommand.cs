/*
 * Wraps the late-to-open control user write as a single LateToOpenControlUserWrite message from
 * the factory, built for the version fixed in the constructor. Each call to GetMessageSequence
 * gives a new list.
 */
using System.Collections.Generic;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    public class LateToOpenControlUserWriteCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public LateToOpenControlUserWriteCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
        }

        public byte[] Execute()
        {
            return null;
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.LateToOpenControlUserWrite, _protocolVersion) };
        }

        public object Parameter
        {
            get
            {
                return _dictionaryParameter;
            }
            set
            {
                // Only a Dictionary<string, object> or null may be assigned; any other type throws
                // InvalidCastException at this cast.
                _dictionaryParameter = (Dictionary<string, object>) value;
            }
        }
    }
}
