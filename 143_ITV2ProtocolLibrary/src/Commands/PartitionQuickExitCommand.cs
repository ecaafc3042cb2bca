/*
 * Represents a partition quick exit as one PartitionQuickExitMessage from the factory for the
 * version given to the constructor, which also passes that version to LogHelper.PrintVersions.
 * Every GetMessageSequence call returns a new single-item list.
 */
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Commands
{
    class PartitionQuickExitCommand : IProtocolCommand
    {
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;
        private Dictionary<string, object> _dictionaryParameter;

        public PartitionQuickExitCommand(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
            LogHelper.PrintVersions(_protocolVersion);
        }

        public List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage>() { Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.PartitionQuickExitMessage, _protocolVersion) };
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
                // A wrong-typed value throws InvalidCastException here, keeping the earlier
                // dictionary; null clears it.
                _dictionaryParameter = (Dictionary<string, object>)value;
            }
        }
    }
}
