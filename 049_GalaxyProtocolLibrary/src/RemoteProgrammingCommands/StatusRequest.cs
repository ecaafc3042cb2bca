/*
 * Builds a status request sent behind an address command. The StatusRequest command text is joined
 * with a sync byte and "00" and passed through Helper.FormStatusCommand. That result is prefixed
 * with the address command text and followed by a checksum over both parts. The sync byte is taken
 * from the shared ProtocolLayerContext when it carries one. The same context then receives the
 * built message and StatusRequest as the last sent command. The returned bytes are the upper-cased
 * hex message converted by Helper.HexString2Bytes.
 */
using System.Text;
using GalaxyProtocolLibrary.Messages;
using GalaxyProtocolLibrary.Common;
using System.Collections.Generic;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class StatusRequest : ProtocolMessageBase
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
            // Default sync byte. It is used when no ProtocolLayerContext is passed or when its
            // Syncbyte is null, empty or only whitespace.
            string syncByte = "10";
            ProtocolLayerContext protocolLayerContext = context as ProtocolLayerContext;
            if (protocolLayerContext != null && !string.IsNullOrWhiteSpace(protocolLayerContext.Syncbyte))
            {
                syncByte = protocolLayerContext.Syncbyte;
            }
            StringBuilder MessageContent = new StringBuilder();
            //Address Command
            string AddressCommand = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("AddressCommand"));
            // The text handed to FormStatusCommand is the StatusRequest description, then the sync
            // byte, then "00". With the default sync byte the tail is "1000".
            string StatusIRUCommandwithCheckSum = Helper.FormStatusCommand(Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("StatusRequest")) + syncByte + "00");
            //Append Address Command to Message Content
            MessageContent.Append(AddressCommand + StatusIRUCommandwithCheckSum);
            //Generate Checksum for Message Content
            MessageContent.Append(Helper.GenerateChecksum(AddressCommand + StatusIRUCommandwithCheckSum));

            //IRU Command
            CommonMessages commomnMessages = new CommonMessages()
            {
                MessageType = MessageType.StatusRequest,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = System.DateTime.Now,
                MessageString = MessageContent.ToString()
            };

            //Update Last Sent Message Type
            if (protocolLayerContext != null)
            {
                protocolLayerContext.CommonMessages = commomnMessages;
                // Recorded only when a context was passed. The reply parser is selected by this
                // value.
                protocolLayerContext.LastSentMsg = CommandType.StatusRequest;
            }
            //Convert Message content string in Hexadecimal to Byte array
            return Helper.HexString2Bytes(commomnMessages.MessageString.ToUpper());
        }
    }
}
