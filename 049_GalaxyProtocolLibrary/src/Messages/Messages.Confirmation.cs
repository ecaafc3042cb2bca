using GalaxyProtocolLibrary.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalaxyProtocolLibrary.Messages
{
    /// <summary>
    /// Presence Command Response Message from the panel
    /// </summary>
    public class PresenceCommandResponse : ProtocolMessageBase
    {
        /// <summary>
        /// Stored only so the base contract is met. PrepareData does not read it.
        /// </summary>
        private Dictionary<string, object> dictionaryParameter;
        /// <summary>
        /// Parameter for the message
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
        /// Defines whether the message needs Acknowledgement from panel
        /// </summary>
        public override bool IsAckNeeded
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Function used to prepare the response
        /// </summary>
        /// <param name="context"> Context sent from protocol layer</param>
        /// <returns></returns>
        public override byte[] PrepareData(ref object context)
        {
            // The header is added without encoding and must come first. Only the payload below
            // goes through EncodeDecodeData.
            byte[] header = new byte[] { 0x11, 0x84 };
            byte[] payload = new byte[] { 0x0F, 0x0F, 0x01, 0x06, 0x07, 0x09, 0x00 };
            // A new array is built on each call, so callers may change the result without
            // affecting later calls.
            return Helper.Combine(new byte[][] { header, Helper.EncodeDecodeData(payload) });
        }
    }

    /// <summary>
    /// Presence command
    /// </summary>
    public class PresenceCommand : ProtocolMessageBase
    {
        /// <summary>
        /// Only "AccountNumber" is read, and it must be a boxed int.
        /// </summary>
        private Dictionary<string, object> dictionaryParameter;
        /// <summary>
        /// Parameter for the command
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
        /// Defines whether the command need Acknowledgement from panel
        /// </summary>
        public override bool IsAckNeeded
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Function used to prepare the command
        /// </summary>
        /// <param name="context"> Context sent from protocol layer</param>
        /// <returns></returns>
        public override byte[] PrepareData(ref object context)
        {
            CommonMessages commonMessage = new CommonMessages();
            commonMessage.MessageType = MessageType.PresenceCommand;
            commonMessage.AccountNumber = (int)dictionaryParameter["AccountNumber"];
            commonMessage.MessageTime = DateTime.Now;
            // The value is turned into a string and back into the same value, so only the
            // Description attribute of PresenceCommand decides the bytes.
            commonMessage.MessageString = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>(CommandType.PresenceCommand.ToString()));
            var protocolContext = context as ProtocolLayerContext;
            if (protocolContext != null)
            {
                protocolContext.CommonMessages = commonMessage;
                protocolContext.LastSentMsg = CommandType.PresenceCommand;
            }
            return Helper.HexString2Bytes(commonMessage.MessageString.ToUpper());
        }
    }
}
