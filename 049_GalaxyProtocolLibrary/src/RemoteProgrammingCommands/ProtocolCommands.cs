/*
 * Builds zone bypass and bypass-reset commands, for one zone or for a list, plus an empty reply
 * handler for zone commands. All four command classes use the BypassZoneCommand header code.
 * Bypass versus reset reaches the body only through the MessageType passed to Helper. The group
 * forms need an int[] ZoneNumberList and return null without one. The single forms take a boxed
 * int, write a count of "01" and also store the zone on the context as a one-element array.
 */
using System;
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;
using System.Text;

// General Remote Programming Command
namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    /// <summary>
    /// Reply handler for zone commands. ParseData returns a new, empty dictionary.
    /// </summary>
    public class ZoneCommandResponse : ProtocolMessageBase
    {
        private Dictionary<string, Object> dictionaryParameter;

        public override object Parameter
        {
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

        public override Dictionary<string, Object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            dictionaryParameter = new Dictionary<string, Object>();
            string dataFromPanel = System.Text.Encoding.ASCII.GetString(data);
            if (!string.IsNullOrWhiteSpace(dataFromPanel))
            {
                dataFromPanel.ProcessResponseMessageString();
            }

            return dictionaryParameter;
        }

        public override byte[] PrepareData(ref object context)
        {
            var header = new byte[] { 0x11, 0x85 };
            var iResponse = new byte[1];

            // The reply is three bytes: the two header bytes and one zero byte.
            return (Helper.Combine(header, iResponse));
        }
    }

    /// <summary>
    /// Clears the bypass on several zones in one command. Parameter must hold ZoneNumberList as an
    /// int[] and AccountNumber as an int.
    /// </summary>
    public class GroupResetBypassedZoneCommand : ProtocolMessageBase
    {
        private Dictionary<string, Object> dictionaryParameter;

        public override object Parameter
        {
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
            var syncByte = "10";
            // A missing key, or a value that is not an int[], returns null instead of throwing.
            if (!dictionaryParameter.ContainsKey("ZoneNumberList"))
            {
                return null;
            }

            if (!(dictionaryParameter["ZoneNumberList"] is int[] list))
            {
                return null;
            }
                
            if (context is ProtocolLayerContext protocolLayerContext)
            {
                if (!string.IsNullOrWhiteSpace(protocolLayerContext.Syncbyte))
                {
                    syncByte = protocolLayerContext.Syncbyte;
                }
            }

            var stringBuilder = new StringBuilder();
            string deviceAdd = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("AddressCommand"));
            // The header is the bypass code, the sync byte and the zone count as two hex digits.
            // Zones {4, 5, 6} with sync "10" give code + "10" + "03".
            string commandHeader = $"{Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("BypassZoneCommand"))}{syncByte}{list.Length:x2}";
            // The header matches GroupBypassZoneCommand, so this MessageType is what makes the
            // body a reset.
            string commandText = Helper.FormGroupBypassOrResetSystemCommand(list, MessageType.GroupResetBypassedZoneCommand, commandHeader);
            stringBuilder.Append(deviceAdd + commandText);
            stringBuilder.Append(Helper.GenerateChecksum(deviceAdd + commandText));

            var commonMessages = new CommonMessages
            {
                MessageType = MessageType.GroupResetBypassedZoneCommand,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = DateTime.Now,
                MessageString = stringBuilder.ToString(),
            };
            // Only the message and command type are recorded. The group forms do not set
            // ZoneNumberList on the context.
            if (context is ProtocolLayerContext context1)
            {
                context1.CommonMessages = commonMessages;
                context1.LastSentMsg = CommandType.GroupResetBypassedZoneCommand;
            }

            // The hex text is upper-cased before conversion to bytes.
            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }

    /// <summary>
    /// Bypasses several zones in one command, built like GroupResetBypassedZoneCommand apart from
    /// the MessageType and the recorded command type.
    /// </summary>
    public class GroupBypassZoneCommand : ProtocolMessageBase
    {
        private Dictionary<string, Object> dictionaryParameter;

        public override object Parameter
        {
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
            var syncByte = "10";
            // Both checks run before the context is read, so a bad list leaves the context
            // untouched.
            if (!dictionaryParameter.ContainsKey("ZoneNumberList"))
            {
                return null;
            }

            if (!(dictionaryParameter["ZoneNumberList"] is int[] list))
            {
                return null;
            }

            if (context is ProtocolLayerContext protocolLayerContext)
            {
                if (!string.IsNullOrWhiteSpace(protocolLayerContext.Syncbyte))
                {
                    syncByte = protocolLayerContext.Syncbyte;
                }
            }

            var stringBuilder = new StringBuilder();
            string deviceAdd = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("AddressCommand"));
            // Same header as the group reset: code, sync byte, two-digit hex count.
            string commandHeader = $"{Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("BypassZoneCommand"))}{syncByte}{list.Length:x2}";
            // GroupBypassZoneCommand is the only value separating this body from the reset body.
            string commandText = Helper.FormGroupBypassOrResetSystemCommand(list, MessageType.GroupBypassZoneCommand, commandHeader);
            stringBuilder.Append(deviceAdd + commandText);
            stringBuilder.Append(Helper.GenerateChecksum(deviceAdd + commandText));

            var commonMessages = new CommonMessages
            {
                MessageType = MessageType.GroupBypassZoneCommand,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = DateTime.Now,
                MessageString = stringBuilder.ToString(),
            };
            if (context is ProtocolLayerContext context1)
            {
                context1.CommonMessages = commonMessages;
                // Records the bypass variant as the last sent command.
                context1.LastSentMsg = CommandType.GroupBypassZoneCommand;
            }

            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }

    /// <summary>
    /// Clears the bypass on a single zone. It mirrors BypassZoneCommand but passes the reset
    /// MessageType.
    /// </summary>
    public class ResetBypassedZoneCommand : ProtocolMessageBase
    {
        private Dictionary<string, Object> dictionaryParameter;

        public override object Parameter
        {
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
            var syncByte = "10";
            if (context is ProtocolLayerContext protocolLayerContext)
            {
                if (!string.IsNullOrWhiteSpace(protocolLayerContext.Syncbyte))
                {
                    syncByte = protocolLayerContext.Syncbyte;
                }
            }

            // ZoneNumberList must be a boxed int here. An int[] throws InvalidCastException.
            var zoneNumberList = (int)dictionaryParameter["ZoneNumberList"];
            var stringBuilder = new StringBuilder();
            string deviceAdd = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("AddressCommand"));
            // "01" is the fixed count of one zone, written in the same header as the single
            // bypass.
            string commandHeader = $"{Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("BypassZoneCommand"))}{syncByte}01";
            // Helper receives the zone and the reset MessageType. That type is the only difference
            // from BypassZoneCommand's body.
            string commandText = Helper.FormBypassOrResetSystemCommand(zoneNumberList, MessageType.ResetBypassedZoneCommand, commandHeader);
            stringBuilder.Append(deviceAdd + commandText);
            stringBuilder.Append(Helper.GenerateChecksum(deviceAdd + commandText));

            var commonMessages = new CommonMessages
            {
                MessageType = MessageType.ResetBypassedZoneCommand,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = DateTime.Now,
                MessageString = stringBuilder.ToString(),
            };
            if (context is ProtocolLayerContext context1)
            {
                context1.CommonMessages = commonMessages;
                // Like BypassZoneCommand, the single zone is stored as a one-element array on the
                // context.
                context1.ZoneNumberList = new[] { zoneNumberList };
                context1.LastSentMsg = CommandType.ResetBypassedZoneCommand;
            }

            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }
}
