/*
 * Represents system testing as one SystemTestingMessage obtained from the factory for the
 * constructor's version, which is also handed to LogHelper.PrintVersions. Each GetMessageSequence
 * call returns a fresh one-item list.
 */
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    class SystemTestingCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public SystemTestingCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
            LogHelper.PrintVersions(_protocolVersion);
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.SystemTestingMessage, _protocolVersion) };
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
                // Assigning a non-dictionary throws InvalidCastException, and the previous value
                // stays when the cast fails; assigning null stores null.
                _dictionaryParameter = (Dictionary<string, object>)value;
            }
        }
    }
}
