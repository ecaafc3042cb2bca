/*
 * Builds the third logon request. The message string is only the description text of the
 * ThirdLogonComamnd enum member, with no checksum added, tagged with the account number and
 * converted from hex to bytes. When a ProtocolLayerContext is passed, the built message and
 * ThirdLogonComamnd are stored there as the last sent command, which the reply handling reads.
 */
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;
using System.Collections.Generic;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class ThirdLogonCommand : ProtocolMessageBase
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
            // Requires Parameter to have been set with an int under "AccountNumber". A missing key
            // or another type throws before any context update.
            CommonMessages commomnMessages = new CommonMessages()
            {
                MessageType = MessageType.ThirdLogonComamnd,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = System.DateTime.Now,
                MessageString = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("ThirdLogonComamnd"))
            };

            //Update Last Sent Message Type
            ProtocolLayerContext protocolLayerContext = context as ProtocolLayerContext;
            // A null or foreign context is skipped, and the bytes are still returned.
            if (protocolLayerContext != null)
            {
                protocolLayerContext.CommonMessages = commomnMessages;
                protocolLayerContext.LastSentMsg = CommandType.ThirdLogonComamnd;
            }
            return Helper.HexString2Bytes(commomnMessages.MessageString.ToUpper());
        }
    }
}
