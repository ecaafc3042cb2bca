/*
 * Builds the outgoing area-information request. The command prefix comes from the Description of
 * CommandType.AreaInformationProgramming and is followed by the encoded synchronization packet. A
 * checksum over both is appended, and the result is sent as bytes. PrepareData also records the
 * message and the raw request text in the protocol context, so that ProtocolLayer.ParseData can
 * match the reply. ParseData is not implemented and throws.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    /// <summary>
    /// Area Information Programming class
    /// </summary>
    public class AreaInformationProgramming : ProtocolMessageBase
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
                // Requires a Dictionary<string, object>; any other type throws
                // InvalidCastException here.
                dictionaryParameter = (Dictionary<string, object>)value;
            }
        }

        /// <summary>
        /// Is Ack Needed field
        /// </summary>
        public override bool IsAckNeeded
        {
            // No acknowledgement is requested for this message.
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
            var messageString = new StringBuilder();
            string areainformationprogramming = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("AreaInformationProgramming"));
            messageString.Append(areainformationprogramming);
            // Needs the SynchronizationCommand key holding a string; a missing key throws
            // KeyNotFoundException.
            var syncCommandString = (string)dictionaryParameter[SynchronizationCommandParameters.SynchronizationCommand];
            string syncpacket = Helper.FormSynchronizationCommand(syncCommandString);
            messageString.Append(syncpacket);
            // The checksum covers the prefix and the packet together.
            messageString.Append(Helper.GenerateChecksum(areainformationprogramming + syncpacket));
            var commonmessage = new CommonMessages
            {
                MessageType = MessageType.AreaInformationProgramming,
                AccountNumber = (int)dictionaryParameter[ConnectToPanelParameters.AccountNumber],
                MessageTime = DateTime.Now,
                MessageString = messageString.ToString()
            };
            var lastSendContext = context as ProtocolLayerContext;
            if (lastSendContext != null)
            {
                lastSendContext.CommonMessages = commonmessage;
                // Keeps the unencoded request text, not the encoded packet.
                lastSendContext.CommandAreaInfo = syncCommandString;
                // Sent as a synchronization command (the server component reads its reply under that
                // name); ProtocolLayer.ParseData picks the reply by the message type.
                lastSendContext.LastSentMsg = CommandType.SynchronizationCommand;
            }

            // Upper-casing first is harmless to the parse, which accepts either case.
            return Helper.HexString2Bytes(commonmessage.MessageString.ToUpper());
        }
    }
}
