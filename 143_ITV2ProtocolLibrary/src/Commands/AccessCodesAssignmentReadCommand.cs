/*
 * Defines the command that reads access code assignments. GetMessageSequence asks
 * Itv2ProtocolMessageFactory for one UserReadAccessCodeAssignmentMessage, built for the protocol
 * version given at construction. Parameter holds a dictionary supplied by the caller, and Execute
 * produces no bytes of its own.
 */
using System.Collections.Generic;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    public class AccessCodesAssignmentReadCommand : IProtocolCommand
    {
        private Dictionary<string, object> _dictionaryParameter;
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;

        /// <summary>
        /// Constructor for command
        /// </summary>
        /// <param name="protocolVersion"></param>
        public AccessCodesAssignmentReadCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
        }
        public List<IProtocolMessage> GetMessageSequence()
        {
            // The list is new on every call and always holds exactly one message, which the
            // factory builds for the stored version.
            return new List<IProtocolMessage>() { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.UserReadAccessCodeAssignmentMessage, _protocolVersion) };
        }

        /// <summary>
        /// Execute command
        /// </summary>
        /// <returns></returns>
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
                // This is a hard cast, so a non-null value that is not a Dictionary<string,
                // object> throws InvalidCastException; null is stored as null.
                this._dictionaryParameter = (Dictionary<string, object>)value;
            }
        }
    }
}
