using System.Collections.Generic;
using System.Text;
using GalaxyProtocolLibrary.Messages;
using GalaxyProtocolLibrary.Common;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    /// <summary>
    /// Builds the switch-information request: the command-type hex, the synchronization block, then
    /// a checksum over both, sent as raw bytes.
    /// </summary>
    public class RioSwitchInformationProgramming : ProtocolMessageBase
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
        /// Parameter must hold "SynchronizationCommand" as a string and "AccountNumber" as an int,
        /// or the casts and lookups throw.
        /// </summary>
        public override byte[] PrepareData(ref object context)
        {
            StringBuilder MessageContent = new StringBuilder();
            //Command Type
            string CommandType = Helper.GetDescriptionString(Helper.StringToEnum<GalaxyProtocolLibrary.Common.CommandType>("RioSwitchInformationProgramming"));
            //Append Command Type to Message Content
            MessageContent.Append(CommandType);
            // The checksum below covers the command type and this block only, so both must be
            // appended in this order.
            string SynchronizationCommand = Helper.FormSynchronizationCommand((string)dictionaryParameter["SynchronizationCommand"]);
            //Append Synchronization Command to Message Contnet
            MessageContent.Append(SynchronizationCommand);
            //Generate Checksum for Message Content
            MessageContent.Append(Helper.GenerateChecksum(CommandType + SynchronizationCommand));

            CommonMessages commomnMessages = new CommonMessages()
            {
                MessageType = MessageType.RioSwitchInformationProgramming,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = System.DateTime.Now,
                MessageString = MessageContent.ToString()
            };

            //Update Last Sent Message Type
            ProtocolLayerContext protocolLayerContext = context as ProtocolLayerContext;
            // With no protocol context the bytes are still built, but the last-sent type is not
            // recorded for matching the reply.
            if (protocolLayerContext != null)
            {
                protocolLayerContext.CommonMessages = commomnMessages;
                // Sent as a synchronization command (the server component reads its reply under that
                // name); ProtocolLayer.ParseData picks the reply by the message type.
                protocolLayerContext.LastSentMsg = GalaxyProtocolLibrary.Common.CommandType.SynchronizationCommand;
            }
            //Convert Message content string in Hexadecimal to Byte array
            return Helper.HexString2Bytes(commomnMessages.MessageString.ToUpper());
        }
    }
}
