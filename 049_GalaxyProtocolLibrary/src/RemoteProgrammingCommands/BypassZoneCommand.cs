/*
 * Builds the command that bypasses a single zone. The command is assembled as hex text: the device
 * address, a header with the sync byte and a count of one, and a body formed by Helper. A checksum
 * over that text is appended. The finished message is recorded on the ProtocolLayerContext, and
 * the method returns the bytes decoded from the hex text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class BypassZoneCommand: ProtocolMessageBase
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
            // "10" is used unless the context supplies a non-blank Syncbyte.
            var syncByte = "10";
            if (context is ProtocolLayerContext protocolLayerContext)
            {
                if (!string.IsNullOrWhiteSpace(protocolLayerContext.Syncbyte))
                {
                    syncByte = protocolLayerContext.Syncbyte;
                }
            }

            // Here ZoneNumberList must be a boxed int, not the int[] used by the group commands.
            // Any other type throws InvalidCastException.
            int zoneNumberList = (int)dictionaryParameter["ZoneNumberList"];
            var stringBuilder = new StringBuilder();
            string deviceAdd = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("AddressCommand"));
            // The trailing "01" is the zone count, fixed at one for this single-zone form.
            string commandHeader = $"{Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("BypassZoneCommand"))}{syncByte}01";
            string commandText = Helper.FormBypassOrResetSystemCommand(zoneNumberList,MessageType.BypassZoneCommand, commandHeader);
            stringBuilder.Append(deviceAdd + commandText);
            // The checksum covers the address plus the command text and is appended after both.
            stringBuilder.Append(Helper.GenerateChecksum(deviceAdd + commandText));

            var commonMessages = new CommonMessages
            {
                MessageType = MessageType.BypassZoneCommand,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = DateTime.Now,
                MessageString = stringBuilder.ToString(),
            };
            // Stores the message, the zone as a one-element array, and the command type on the
            // shared context. Without a ProtocolLayerContext, nothing is recorded but the bytes
            // are still returned.
            if (context is ProtocolLayerContext context1)
            {
                context1.CommonMessages = commonMessages;
                context1.ZoneNumberList = new[] {zoneNumberList};
                context1.LastSentMsg = CommandType.BypassZoneCommand;
            }

            // The hex text is upper-cased before conversion to bytes.
            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }
}
