/*
 * Represents a cancel-download request as one protocol message. The constructor stores the version
 * and passes it to LogHelper.PrintVersions, and GetMessageSequence returns a new single-item list
 * with the factory's CancelDownloadMessage built for that version.
 */
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    public class CancelDownloadCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public CancelDownloadCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
            LogHelper.PrintVersions(_protocolVersion);
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage>{Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.CancelDownloadMessage, _protocolVersion)};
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
                // Non-dictionary input is turned into null here, so readers of Parameter must
                // handle a null dictionary.
                _dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null;
            }
        }
    }
}
