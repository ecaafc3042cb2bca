/*
 * Builds group arm and group disarm commands for a list of areas, plus an empty reply handler for
 * group commands. Both command classes follow the same path. They check that AreaNumberList is an
 * int[], pick the sync byte, build a header that carries the area count, let Helper form the body
 * and append a checksum. Finally they record the message on the ProtocolLayerContext. The two
 * classes differ only in the MessageType passed to Helper and the command type recorded on the
 * context, since both use the ArmSystemCommand header code.
 */
using System;
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;
using System.Text;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    /// <summary>
    /// Reply handler for group commands. ParseData returns a new, empty dictionary.
    /// </summary>
    public class GroupCommandResponse : ProtocolMessageBase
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
    /// Sends an arm command covering several areas at once. Parameter must be set to a dictionary
    /// holding AreaNumberList and AccountNumber before PrepareData is called.
    /// </summary>
    public class GroupArmSystemCommand : ProtocolMessageBase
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
                dictionaryParameter = (Dictionary<string, Object>) value;
            }
        }

        public override bool IsAckNeeded => false;

        public override byte[] PrepareData(ref object context)
        {
            var syncByte = "10";
            // A missing key returns null instead of throwing, so callers must handle a null
            // result.
            if (!dictionaryParameter.ContainsKey("AreaNumberList"))
            {
                return null;
            }

            // A single boxed int is also rejected here. Only an int[] passes.
            if (!(dictionaryParameter["AreaNumberList"] is int[] list))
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
            // The header is the command code, the sync byte, the list length as two lowercase hex
            // digits, then "08". Three areas with sync "10" give code + "10" + "03" + "08". The
            // later ToUpper makes the case irrelevant. A list longer than 255 would give more than
            // two digits.
            string commandHeader = $"{Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("ArmSystemCommand"))}{syncByte}{list.Length:x2}08";
            // The header is shared with disarm, so the MessageType passed here is what lets Helper
            // tell arm from disarm.
            string commandText = Helper.FormGroupArmOrDisarmSystemCommand(list, MessageType.GroupArmSystemCommand, commandHeader);
            stringBuilder.Append(deviceAdd + commandText);
            stringBuilder.Append(Helper.GenerateChecksum(deviceAdd + commandText));

            var commonMessages = new CommonMessages
            {
                MessageType = MessageType.GroupArmSystemCommand,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = DateTime.Now,
                MessageString = stringBuilder.ToString(),
            };
            if (context is ProtocolLayerContext context1)
            {
                context1.CommonMessages = commonMessages;
                context1.LastSentMsg = CommandType.GroupArmSystemCommand;
            }

            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }

    }

    /// <summary>
    /// Sends a disarm command covering several areas. It needs the same parameters as
    /// GroupArmSystemCommand.
    /// </summary>
    public class GroupDisarmSystemCommand : ProtocolMessageBase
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
            var syncByte = "10";
            if (!dictionaryParameter.ContainsKey("AreaNumberList"))
            {
                return null;
            }

            if (!(dictionaryParameter["AreaNumberList"] is int[] list))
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
            // Uses the ArmSystemCommand code, just like the arm class. The difference lies only in
            // the MessageType passed on the next line.
            string commandHeader = $"{Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("ArmSystemCommand"))}{syncByte}{ list.Length:x2}08";
            string commandText = Helper.FormGroupArmOrDisarmSystemCommand(list, MessageType.GroupDisarmSystemCommand, commandHeader);
            stringBuilder.Append(deviceAdd + commandText);
            stringBuilder.Append(Helper.GenerateChecksum(deviceAdd + commandText));

            var commonMessages = new CommonMessages
            {
                MessageType = MessageType.GroupDisarmSystemCommand,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = DateTime.Now,
                MessageString = stringBuilder.ToString(),
            };
            if (context is ProtocolLayerContext context1)
            {
                context1.CommonMessages = commonMessages;
                // Records the disarm command type, so the context tells which of the two group
                // commands went out last.
                context1.LastSentMsg = CommandType.GroupDisarmSystemCommand;
            }

            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }
}
