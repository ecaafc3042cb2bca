/*
 * Defines the command that writes access codes. The version passed to the constructor is kept and
 * also handed to LogHelper.PrintVersions. It later selects the form of the single
 * AccessCodesWriteMessage that GetMessageSequence obtains from Itv2ProtocolMessageFactory.
 * Parameter holds the caller's dictionary, and Execute returns no bytes.
 */
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    public class AccessCodesWriteCommand : IProtocolCommand
    {
        /// <summary>
        /// Parameters as dictionary object
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;

        public AccessCodesWriteCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
            LogHelper.PrintVersions(_protocolVersion);
        }
        public List<IProtocolMessage> GetMessageSequence()
        {
            // Each call builds a new one-element list, so the sequence always contains exactly
            // this one message.
            return new List<IProtocolMessage>() { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.AccessCodesWriteMessage, _protocolVersion) };
        }

        /// <summary>
        /// Execute command
        /// </summary>
        /// <returns></returns>
        public byte[] Execute()
        {
            return null;
        }

        /// <summary>
        /// Parameter
        /// </summary>
        public object Parameter
        {
            get
            {
                return this._dictionaryParameter;
            }
            set
            {
                // A value of the wrong type is quietly turned into null rather than throwing. A
                // caller that passes anything else later reads back null from the getter.
                this._dictionaryParameter = (value is Dictionary<string, object>)
                                               ? (Dictionary<string, object>)value : null;
            }
        }
    }
}
