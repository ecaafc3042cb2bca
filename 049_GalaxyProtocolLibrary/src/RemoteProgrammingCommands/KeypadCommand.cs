/*
 * Builds a keypad command from the string in "SendKeyPadCommand" and records it on the
 * ProtocolLayerContext. Unlike the other commands here, it inserts no sync byte. It also takes its
 * leading address from the KeypadCommand code instead of AddressCommand. The body, formed by
 * Helper.FormStatusCommand, is followed by a checksum over the address and body, and the hex text
 * is returned as bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class KeypadCommand: ProtocolMessageBase
    {
        private Dictionary<string, object> dictionaryParameter;

        public override object Parameter {
            get
            {
                return dictionaryParameter;
            }

            set
            {
                dictionaryParameter = (Dictionary<string, Object>)value;
            }
        }

        public override bool IsAckNeeded => false;

        public override byte[] PrepareData(ref object context)
        {
            // Using 'as' yields null for any other context type. In that case the recording step
            // below is skipped, but the bytes are still returned.
            var protocolLayerContext = context as ProtocolLayerContext;
            var stringBuilder = new StringBuilder();

            string deviceAdd = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("KeypadCommand"));
            stringBuilder.Append(deviceAdd);

            // SendKeyPadCommand must be a string, or the cast throws InvalidCastException.
            string addPINEntrySendCmd = Helper.FormStatusCommand((string)dictionaryParameter["SendKeyPadCommand"]);
            stringBuilder.Append(addPINEntrySendCmd);
            // The checksum covers the address plus the formed body, in the same order they were
            // appended.
            stringBuilder.Append(Helper.GenerateChecksum(deviceAdd + addPINEntrySendCmd));

            var commonMessages = new CommonMessages
            {
                MessageType = MessageType.SendKeyPadCommand,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = DateTime.Now,
                MessageString = stringBuilder.ToString(),
            };
            if (protocolLayerContext != null)
            {
                protocolLayerContext.CommonMessages = commonMessages;
                protocolLayerContext.LastSentMsg = CommandType.KeypadCommand;
            }

            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }
}
