/*
 * Builds the second logon request. The message string is just the description text of the command
 * enum member, with no checksum appended. It is tagged with the int account number from the
 * parameter dictionary and converted from hex to bytes. When a ProtocolLayerContext is passed, the
 * built message and SecondLogonComamnd are stored there as the last sent command before the bytes
 * are returned.
 */
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;
using System.Collections.Generic;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class SecondLogonCommand : ProtocolMessageBase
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

        /// <summary>
        /// Parameter must already hold an int under "AccountNumber". A missing key or a value of
        /// another type makes this initializer throw, and nothing is written to the context.
        /// </summary>
        public override byte[] PrepareData(ref object context)
        {
            CommonMessages commomnMessages = new CommonMessages()
            {
                MessageType = MessageType.SecondLogonComamnd,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = System.DateTime.Now,
                MessageString = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("SecondLogonComamnd"))
            };

            //Update Last Sent Message Type
            ProtocolLayerContext protocolLayerContext = context as ProtocolLayerContext;
            // A null context or one of another type is skipped, and the bytes are still returned.
            if (protocolLayerContext != null)
            {
                protocolLayerContext.CommonMessages = commomnMessages;
                protocolLayerContext.LastSentMsg = CommandType.SecondLogonComamnd;
            }
            return Helper.HexString2Bytes(commomnMessages.MessageString.ToUpper());
        }
    }
}
