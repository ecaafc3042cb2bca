/*
 * Turns a section write into a command whose single message decides its own kind.
 * GetMessageSequence wraps the stored dictionary in SectionWriteOrEventReportingRead, whose
 * Parameter setter asks the factory for either the section write or the event reporting
 * configuration read, then forwards every other member to that inner message. The command's
 * Parameter must therefore be set before GetMessageSequence, because the wrapper copies it only
 * when it is created.
 */
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    /// <summary>
    /// Writes one programming section (0x0722); given event reporting parameters and no section, it reads the
    /// event reporting configuration (0x0761), as the event and open/close reporting status fetch asks.
    /// </summary>
    class SectionWriteCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public SectionWriteCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
            LogHelper.PrintVersions(_protocolVersion);
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            // The object initializer runs the wrapper's Parameter setter, so the inner message
            // exists before the list is returned, even when the stored dictionary is null.
            return new List<IProtocolMessage> { new SectionWriteOrEventReportingRead(_protocolVersion) { Parameter = _dictionaryParameter } };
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

    /// <summary>
    /// The message of the command, chosen by the parameters it is given (callers set them on the message).
    /// </summary>
    class SectionWriteOrEventReportingRead : IProtocolMessage
    {
        private readonly Itv2ProtocolVersion _protocolVersion;
        private IProtocolMessage _message;

        public SectionWriteOrEventReportingRead(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
        }

        public object Parameter
        {
            get { return _message.Parameter; }
            set
            {
                var parameters = value as Dictionary<string, object>;
                // Example: {EventReportingType: 1} gives the configuration read; adding
                // SectionNumber, or passing null or a non-dictionary, gives the section write.
                _message = Itv2ProtocolMessageFactory.GetMessage(parameters != null && !parameters.ContainsKey("SectionNumber") && parameters.ContainsKey("EventReportingType")
                    ? Itv2ProtocolMessage.EventReportingConfigurationReadMessage : Itv2ProtocolMessage.SectionWriteMessage, _protocolVersion);
                // The original value, not the cast, is forwarded, and each assignment replaces the
                // previous inner message.
                _message.Parameter = value;
            }
        }

        /// <summary>
        /// These members all need _message, which only the Parameter setter assigns.
        /// </summary>
        public byte[] PrepareData(ref object context) { return _message.PrepareData(ref context); }
        public Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext) { return _message.ParseData(data, ref protocolLayerContext); }
        public bool IsAckNeeded { get { return _message.IsAckNeeded; } }
        public int TimeOut { get { return _message.TimeOut; } }
        public int RetryCount { get { return _message.RetryCount; } }
        public override string ToString() { return _message.ToString(); }
    }
}
