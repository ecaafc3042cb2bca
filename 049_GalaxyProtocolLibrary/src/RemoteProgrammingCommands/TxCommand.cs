/*
 * Builds a Tx command. The message string is just the description text of the TxCommand enum
 * member, upper-cased and converted from hex to bytes, without a checksum, and it carries the
 * account number from the parameter dictionary. When a ProtocolLayerContext is passed, the built
 * message and TxCommand are recorded there as the last sent command before returning.
 */
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;
using System.Collections.Generic;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class TxCommand : ProtocolMessageBase
    {
        private Dictionary<string, object> dictionaryParameter;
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

        public override bool IsAckNeeded => false;

        public override byte[] PrepareData(ref object context)
        {
            // Parameter must already hold an int under "AccountNumber". Otherwise this initializer
            // throws and the context stays unchanged.
            CommonMessages commomnMessages = new CommonMessages()
            {
                MessageType = MessageType.TxCommand,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = System.DateTime.Now,
                MessageString = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("TxCommand"))
            };

            //Update Last Sent Message Type
            ProtocolLayerContext protocolLayerContext = context as ProtocolLayerContext;
            // With a null or non-ProtocolLayerContext context, nothing is recorded, but the bytes
            // are still produced.
            if (protocolLayerContext != null)
            {
                protocolLayerContext.CommonMessages = commomnMessages;
                protocolLayerContext.LastSentMsg = CommandType.TxCommand;
            }
            return Helper.HexString2Bytes(commomnMessages.MessageString.ToUpper());
        }
    }
}
