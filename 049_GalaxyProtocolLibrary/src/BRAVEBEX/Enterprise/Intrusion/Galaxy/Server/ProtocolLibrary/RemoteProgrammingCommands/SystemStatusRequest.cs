/*
 * Builds the system-status request frame as bytes and records it on the protocol context.
 * PrepareData joins a prefix taken from the AddressCommand description with a status body that
 * helpers build from the StatusRequest description, a sync byte and a fixed suffix, then appends a
 * checksum of that joined text. The account number comes from the parameter dictionary. When the
 * context is a ProtocolLayerContext, the built message and the sent command type are stored on it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GalaxyProtocolLibrary;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;
using ProtocolInterface;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ProtocolLibrary.RemoteProgrammingCommands
{
    public class SystemStatusRequest : ProtocolMessageBase
    {
        #region Private Memebers

        /// <summary>
        /// Must hold an "AccountNumber" entry boxed as int before PrepareData runs. Otherwise the
        /// lookup or the cast throws.
        /// </summary>
        private Dictionary<string, object> dictionaryParameter;

        #endregion

        #region Protocol Message Base Member

        public override object Parameter
        {
            get { return dictionaryParameter; }
            // The cast throws InvalidCastException for any value that is not a Dictionary<string,
            // object>. A null value is stored, but PrepareData then fails when it indexes it.
            set { dictionaryParameter = (Dictionary<string, object>)value; }
        }

        public override bool IsAckNeeded
        {
            get { return false; }
        }

        public override byte[] PrepareData(ref object context)
        {
            // This default stays in use when the context is null, when it is not a
            // ProtocolLayerContext, or when its Syncbyte is null or whitespace.
            string syncbyte = "10";
            ProtocolLayerContext protocolLayerContext = context as ProtocolLayerContext;
            if (protocolLayerContext != null && !string.IsNullOrWhiteSpace(protocolLayerContext.Syncbyte))
            {
                syncbyte = protocolLayerContext.Syncbyte;
            }

            StringBuilder sendCommand = new StringBuilder();
            String AUCommand = GalaxyProtocolLibrary.Helper.GetDescriptionString(GalaxyProtocolLibrary.Helper.StringToEnum<CommandType>("AddressCommand"));
            string SysStatReqCommand = GalaxyProtocolLibrary.Helper.FormStatusCommand(GalaxyProtocolLibrary.Helper.GetDescriptionString(GalaxyProtocolLibrary.Helper.StringToEnum<CommandType>(GalaxyProtocolLibrary.Common.CommandType.StatusRequest.ToString())) + syncbyte + "01FFFFFF");
            // The checksum below is computed over exactly this prefix-plus-body text, so it does
            // not cover itself.
            sendCommand.Append(AUCommand + SysStatReqCommand);
            //Calculate the checksum and append to the sent command
            sendCommand.Append(GalaxyProtocolLibrary.Helper.GenerateChecksum(AUCommand + SysStatReqCommand));

            CommonMessages message = new CommonMessages()
            {
                MessageType = MessageType.SystemStatusRequest,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = DateTime.Now,
                MessageString = sendCommand.ToString()

            };

            // The context object itself is changed; the ref argument is never reassigned.
            if (protocolLayerContext != null)
            {
                protocolLayerContext.CommonMessages = message;
                protocolLayerContext.LastSentMsg = CommandType.SystemStatusRequest;
            }
            // The message string is upper-cased before Helper.HexString2Bytes turns it into the
            // returned bytes.
            return Helper.HexString2Bytes(message.MessageString.ToUpper());

        }
        #endregion

    }
}
