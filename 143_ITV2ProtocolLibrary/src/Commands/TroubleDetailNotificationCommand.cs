/*
 * Wraps a trouble detail notification as one TroubleDetailNotification message from the factory
 * for the version fixed in the constructor, which also forwards it to LogHelper.PrintVersions.
 * GetMessageSequence builds a new single-entry list each time.
 */
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    public class TroubleDetailNotificationCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public TroubleDetailNotificationCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
            LogHelper.PrintVersions(_protocolVersion);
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
                // Null is accepted, while any non-dictionary value throws InvalidCastException
                // before the field is touched.
                _dictionaryParameter = (Dictionary<string, object>)value;
            }
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.TroubleDetailNotification, _protocolVersion) };
        }
    }
}
