/*
 * Command object for reading user access codes, shaped like the other command classes. The version
 * passed to the constructor selects which variant of the message the factory builds for the
 * one-element sequence. Parameter keeps only a string-keyed dictionary.
 */
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    /// <summary>
    /// Reads user access codes (0x0736).
    /// </summary>
    class UserReadAccessCodesCommand : IProtocolCommand
    {
        /// <summary>
        /// Readonly and always set by the constructor, so the Unknown initializer is never what
        /// GetMessageSequence sees.
        /// </summary>
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public UserReadAccessCodesCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
            LogHelper.PrintVersions(_protocolVersion);
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.UserReadAccessCodesMessage, _protocolVersion) };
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
                // A value of the wrong type becomes null silently, so a caller that passes some
                // other collection will later read null back.
                _dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null;
            }
        }
    }
}
