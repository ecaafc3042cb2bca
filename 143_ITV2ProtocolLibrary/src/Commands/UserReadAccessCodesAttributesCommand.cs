/*
 * Command object for reading user access code attributes. It keeps the protocol version given at
 * construction and logs it. Its message sequence is a single factory-built message for that
 * version. Parameter holds a string-keyed dictionary or null.
 */
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    /// <summary>
    /// Reads user access code attributes (0x0737).
    /// </summary>
    class UserReadAccessCodesAttributesCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public UserReadAccessCodesAttributesCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
            LogHelper.PrintVersions(_protocolVersion);
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            // A new single-element list is built on each call, so a caller can change the list
            // without affecting later calls.
            return new List<IProtocolMessage> { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.UserReadAccessCodesAttributesMessage, _protocolVersion) };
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
                // A non-dictionary value, including null, leaves the parameter null.
                _dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null;
            }
        }
    }
}
