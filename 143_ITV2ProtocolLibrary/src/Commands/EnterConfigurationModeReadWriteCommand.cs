/*
 * Describes the command that enters read/write configuration mode for the protocol version fixed
 * at construction. GetMessageSequence returns a single EnterConfigurationModeReadWrite message
 * from the factory. Arguments travel through Parameter as a string-keyed dictionary.
 */
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    /// <summary>
    /// Enters configuration (programming) mode with an access code (0x0704).
    /// </summary>
    class EnterConfigurationModeReadWriteCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        /// <summary>
        /// Stays null until Parameter is set with a Dictionary&lt;string, object&gt;; the getter
        /// hands back that same instance, not a copy.
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;

        public EnterConfigurationModeReadWriteCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
            LogHelper.PrintVersions(_protocolVersion);
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.EnterConfigurationModeReadWrite, _protocolVersion) };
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
                _dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null;
            }
        }
    }
}
