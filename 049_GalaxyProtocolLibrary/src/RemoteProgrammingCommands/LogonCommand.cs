/*
 * Builds the outgoing logon command. It works the same way as the other parameterless commands: it
 * takes the hex text described on CommandType.LogonCommand and records it, with the account number
 * and the current time, as the context's CommonMessages. It sets LastSentMsg so the reply can be
 * matched, then returns the hex as bytes.
 */
using System;
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class LogonCommand : ProtocolMessageBase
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
            {
                return false;
            }
        }

        public override byte[] PrepareData(ref object context)
        {

            // Needs "AccountNumber" in Parameter as a boxed int; the command carries no other
            // data, so the frame is just the command's hex.
            CommonMessages commonMessages = new CommonMessages
            {
                MessageType = MessageType.LogonCommand,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],

                MessageTime = DateTime.Now,
                MessageString = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("LogonCommand"))
            };

            ProtocolLayerContext protocolLayerContext = context as ProtocolLayerContext;
            if (protocolLayerContext != null)
            {
                protocolLayerContext.CommonMessages = commonMessages;
                protocolLayerContext.LastSentMsg = CommandType.LogonCommand;
            }
            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }
}
