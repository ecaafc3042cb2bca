/*
 * Builds the outgoing poll-data command. It uses the same steps as PollCommand: it takes the hex
 * described on CommandType.PollDataCommand and stores it, with the account number and the time, as
 * a ConnectToPanel CommonMessages record on the shared context. It marks PollDataCommand as last
 * sent and returns the upper-cased hex as bytes.
 */
using System;
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class PollDataCommand : ProtocolMessageBase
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

            CommonMessages commonMessages = new CommonMessages
            {
                MessageType = MessageType.ConnectToPanel,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],

                MessageTime = DateTime.Now,
                MessageString = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("PollDataCommand"))
            };

            // The bytes are returned whether or not a ProtocolLayerContext was passed; only the
            // shared send state depends on it.
            ProtocolLayerContext protocolLayerContext = context as ProtocolLayerContext;
            if (protocolLayerContext != null)
            {
                protocolLayerContext.CommonMessages = commonMessages;
                protocolLayerContext.LastSentMsg = CommandType.PollDataCommand;
            }
            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }
}
