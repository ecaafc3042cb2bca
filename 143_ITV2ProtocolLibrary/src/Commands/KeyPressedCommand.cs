/*
 * Turns a key press into one KeyPressedMessage taken from the factory for the version set at
 * construction; the version is also given to LogHelper.PrintVersions. GetMessageSequence builds a
 * new one-element list each time.
 */
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    class KeyPressedCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public KeyPressedCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
            LogHelper.PrintVersions(_protocolVersion);
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.KeyPressedMessage, _protocolVersion) };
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
                // A non-dictionary or null value is not rejected; Parameter simply reads back as
                // null afterwards.
                _dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null;
            }
        }
    }
}
