/*
 * Builds the arm request for one area. The frame is the AddressCommand prefix followed by the
 * ArmSystemCommand prefix, the sync byte, a fixed field, the hex area and an arm flag, with a
 * checksum on the end. The sync byte comes from the protocol context when it is set there.
 * PrepareData writes the message, the command type and the area back into that context for reply
 * handling. ParseData is not implemented and throws.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    /// <summary>
    /// Arm System Command class
    /// </summary>
    public class ArmSystemCommand : ProtocolMessageBase
    {
        private Dictionary<string, object> dictionaryParameter;

        /// <summary>
        /// Parameter
        /// </summary>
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

        /// <summary>
        /// Is Ack Needed field
        /// </summary>
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        /// <summary>
        /// Parse Data method
        /// </summary>
        /// <param name="actualData"></param>
        /// <param name="protocolLayerContext"></param>
        /// <returns></returns>
        public override Dictionary<string, object> ParseData(byte[] actualData, ref object protocolLayerContext)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Prepare Data method.
        /// </summary>
        /// <param name="context">protocol context object</param>
        /// <returns></returns>
        public override byte[] PrepareData(ref object context)
        {
            // This is the default used when the context has no sync byte or it is blank.
            string syncbyte = "10";
            var lastSendContext = context as ProtocolLayerContext;
            if (lastSendContext != null && !string.IsNullOrWhiteSpace(lastSendContext.Syncbyte))
            {
                syncbyte = lastSendContext.Syncbyte;
            }
            // Expects an "area/…" string with a decimal area before the '/'. A missing key throws
            // KeyNotFoundException.
            string areaNumberList = (string)dictionaryParameter[RemoteCommandParameters.AreaNumberList];
            var messageString = new StringBuilder();
            string addresscommand = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("AddressCommand"));
            // The sync byte is placed right after the command's Description text.
            string armsystemcommand = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("ArmSystemCommand")) + syncbyte + "0108";
            // The area is written as two hex digits followed by "03".
            string command = Helper.FormArmOrDisarmSystemCommand(areaNumberList, MessageType.ArmSystemCommand, armsystemcommand);

            messageString.Append(addresscommand + command);
            // The checksum covers the address prefix and the command together.
            messageString.Append(Helper.GenerateChecksum(addresscommand + command));
            var commonmessage = new CommonMessages
            {
                MessageType = MessageType.ArmSystemCommand,
                AccountNumber = (int)dictionaryParameter[ConnectToPanelParameters.AccountNumber],
                MessageTime = DateTime.Now,
                MessageString = messageString.ToString()
            };
            if (lastSendContext != null)
            {
                lastSendContext.CommonMessages = commonmessage;
                lastSendContext.LastSentMsg = CommandType.ArmSystemCommand;
                int index = areaNumberList.IndexOf('/');
                string area = areaNumberList.Substring(0, index);
                // Stores one more than the area number that was sent, for example "4/…" is stored
                // as 5. This is the form that FormGroupArmOrDisarmSystemCommand reduces by one.
                lastSendContext.AreaNumberList = new[] { (Convert.ToInt32(area) + 1) };
            }
            // The hex text is upper-cased and returned as bytes.
            return Helper.HexString2Bytes(commonmessage.MessageString.ToUpper());
        }
    }
}
