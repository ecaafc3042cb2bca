/*
 * Builds the outgoing DataAck command. PrepareData looks up the hex text for CommandType.DataAck
 * and wraps it, with the account number and the current time, in a CommonMessages record. When a
 * ProtocolLayerContext is passed, it stores that record and marks DataAck as the last sent
 * command. It then returns the upper-cased hex as bytes.
 */
using System;
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class DataAck : ProtocolMessageBase
    {
        Dictionary<string, object> dictionaryParameter;
        public override object Parameter
        {
            get
            {
                return dictionaryParameter;
            }
            set
            {
                dictionaryParameter = (Dictionary<string, object>)value;
            }
        }

        public override bool IsAckNeeded
        {
            get
            { return false; }
        }

        public override byte[] PrepareData(ref object context)
        {
            // Parameter must already hold an "AccountNumber" entry boxed as int; a missing key or
            // another boxed type throws here. The record is tagged ConnectToPanel, as in
            // PollCommand and PollDataCommand.
            CommonMessages commonMessages = new CommonMessages
            {
                MessageType = MessageType.ConnectToPanel,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],

                MessageTime = DateTime.Now,
                MessageString = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("DataAck"))
            };

            ProtocolLayerContext protocolLayerContext = context as ProtocolLayerContext;
            if (protocolLayerContext != null)
            {
                protocolLayerContext.CommonMessages = commonMessages;
                protocolLayerContext.LastSentMsg = CommandType.DataAck;
            }
            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }
}
