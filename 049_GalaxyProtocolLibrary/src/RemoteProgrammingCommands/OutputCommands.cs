/*
 * Builds commands that switch outputs active or inactive, for one output or for a list, plus an
 * empty reply handler for output commands. All four command classes use the OutputActiveCommand
 * header code. The active or inactive choice reaches the body only through the MessageType passed
 * to Helper. The group forms take an int[] OutputNumberList, return null when it is missing or of
 * another type, and put the list length in the header. The single forms take a boxed int and write
 * a count of "01". Each class appends a checksum over address plus command text and records the
 * message and command type on the ProtocolLayerContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    /// <summary>
    /// Reply handler for output commands. ParseData returns a new, empty dictionary.
    /// </summary>
    public class OutputCommandResponse : ProtocolMessageBase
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
    /// Deactivates several outputs in one command. Parameter must hold OutputNumberList as an int[]
    /// and AccountNumber as an int.
    /// </summary>
    public class GroupOutputInActiveCommand : ProtocolMessageBase
    {
        /// <summary>
        /// Stays null until Parameter is set, so PrepareData before that throws
        /// NullReferenceException on the ContainsKey call.
        /// </summary>
        private Dictionary<string, object> dictionaryParameter;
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
            if (!dictionaryParameter.ContainsKey("OutputNumberList"))
            {
                // Returning null rather than throwing lets the caller detect a missing list.
                return null;
            }

            // A single boxed int fails this test and also returns null. The single-output classes
            // below take that form.
            if (!(dictionaryParameter["OutputNumberList"] is int[] list))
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
            // The header is the code, the sync byte and the list length as two hex digits, with no
            // "08" suffix unlike the group arm header. Outputs {1, 2} with sync "10" give code +
            // "10" + "02".
            string commandHeader = $"{Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("OutputActiveCommand"))}{syncByte}{list.Length:x2}";
            // The header is identical for activate and deactivate, so this MessageType alone
            // carries the inactive choice into the body.
            string commandText = Helper.FormGroupActiveOrInActiveCommand(list, MessageType.GroupOutputInActiveCommand, commandHeader);
            stringBuilder.Append(deviceAdd + commandText);
            stringBuilder.Append(Helper.GenerateChecksum(deviceAdd + commandText));

            var commonMessages = new CommonMessages
            {
                MessageType = MessageType.GroupOutputInActiveCommand,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = DateTime.Now,
                MessageString = stringBuilder.ToString(),
            };

            // The same object tested above. The message is recorded only when the context is a
            // ProtocolLayerContext.
            if (context is ProtocolLayerContext context1)
            {
                context1.CommonMessages = commonMessages;
                context1.LastSentMsg = CommandType.GroupOutputInActiveCommand;
            }

            // The hex text is upper-cased before conversion to bytes.
            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }

    /// <summary>
    /// Activates several outputs in one command. It is built exactly as GroupOutputInActiveCommand,
    /// apart from the MessageType and the recorded command type.
    /// </summary>
    public class GroupOutputActiveCommand : ProtocolMessageBase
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
            // A missing list returns null before the sync byte or the context is touched.
            if (!dictionaryParameter.ContainsKey("OutputNumberList"))
            {
                return null;
            }

            if (!(dictionaryParameter["OutputNumberList"] is int[] list))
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
            // Same header layout as the inactive group form: code, sync byte, two-digit hex count.
            string commandHeader = $"{Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("OutputActiveCommand"))}{syncByte}{list.Length:x2}";
            // GroupOutputActiveCommand is the only value that distinguishes this body from the
            // inactive one.
            string commandText = Helper.FormGroupActiveOrInActiveCommand(list, MessageType.GroupOutputActiveCommand, commandHeader);
            stringBuilder.Append(deviceAdd + commandText);
            stringBuilder.Append(Helper.GenerateChecksum(deviceAdd + commandText));

            var commonMessages = new CommonMessages
            {
                MessageType = MessageType.GroupOutputActiveCommand,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = DateTime.Now,
                MessageString = stringBuilder.ToString(),
            };

            if (context is ProtocolLayerContext context1)
            {
                context1.CommonMessages = commonMessages;
                // Records the active variant as the last sent command.
                context1.LastSentMsg = CommandType.GroupOutputActiveCommand;
            }

            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }

    /// <summary>
    /// Deactivates a single output. The count in the header is fixed at one.
    /// </summary>
    public class OutputInActiveCommand : ProtocolMessageBase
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

            // OutputNumberList must be a boxed int here. An int[] as used by the group forms
            // throws InvalidCastException.
            int outputNumberList = (int)dictionaryParameter["OutputNumberList"];
            var stringBuilder = new StringBuilder();
            string deviceAdd = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("AddressCommand"));
            // "01" is the fixed count of one output.
            string commandHeader = $"{Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("OutputActiveCommand"))}{syncByte}01";
            // Helper receives the single number and the inactive MessageType. The header is the
            // same as for OutputActiveCommand.
            string commandText = Helper.FormActiveOrInActiveCommand(outputNumberList, MessageType.OutputInActiveCommand, commandHeader);
            stringBuilder.Append(deviceAdd + commandText);
            stringBuilder.Append(Helper.GenerateChecksum(deviceAdd + commandText));

            var commonMessages = new CommonMessages
            {
                MessageType = MessageType.OutputInActiveCommand,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = DateTime.Now,
                MessageString = stringBuilder.ToString(),
            };
            if (context is ProtocolLayerContext context1)
            {
                context1.CommonMessages = commonMessages;
                // Unlike the single zone commands, no output number is stored on the context.
                context1.LastSentMsg = CommandType.OutputInActiveCommand;
            }

            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }

    /// <summary>
    /// Activates a single output, built like OutputInActiveCommand except for the MessageType and
    /// the recorded command type.
    /// </summary>
    public class OutputActiveCommand : ProtocolMessageBase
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

            
            // Requires a boxed int, the same as the inactive single form.
            int outputNumberList = (int)dictionaryParameter["OutputNumberList"];
            var stringBuilder = new StringBuilder();
            string deviceAdd = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("AddressCommand"));
            string commandHeader = $"{Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("OutputActiveCommand"))}{syncByte}01";
            // OutputActiveCommand here is the only difference from the inactive single command.
            string commandText = Helper.FormActiveOrInActiveCommand(outputNumberList, MessageType.OutputActiveCommand, commandHeader);
            stringBuilder.Append(deviceAdd + commandText);
            stringBuilder.Append(Helper.GenerateChecksum(deviceAdd + commandText));

            var commonMessages = new CommonMessages
            {
                MessageType = MessageType.OutputActiveCommand,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = DateTime.Now,
                MessageString = stringBuilder.ToString(),
            };
            if (context is ProtocolLayerContext layerContext)
            {
                layerContext.CommonMessages = commonMessages;
                layerContext.LastSentMsg = CommandType.OutputActiveCommand;
            }

            // The hex text is upper-cased before conversion to bytes.
            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }
}
