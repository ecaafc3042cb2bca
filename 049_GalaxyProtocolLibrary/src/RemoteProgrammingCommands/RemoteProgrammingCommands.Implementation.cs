using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    /// <summary>
    /// ConnectToPanel command
    /// </summary>
    public class ConnectToPanel : ProtocolMessageBase
    {
        /// <summary>
        /// Holds the caller's parameters. PrepareData reads only the "AccountNumber" entry, which
        /// must hold a boxed int.
        /// </summary>
        private Dictionary<string, object> dictionaryParameter;
        /// <summary>
        /// Parameter for the command
        /// </summary>
        public override object Parameter
        {
            // Returns the same dictionary instance that was set, not a copy, so later changes by
            // the caller show up here.
            get
            {
                return dictionaryParameter;
            }
            // Any value that is not a Dictionary<string, object> throws InvalidCastException here.
            // Null passes the cast, but PrepareData would then throw.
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
            Messages.CommonMessages commonMessage = new Messages.CommonMessages();
            commonMessage.MessageType = MessageType.ConnectToPanel;
            // The unboxing cast needs an int exactly; a boxed long or string with the same number
            // still throws.
            commonMessage.AccountNumber = (int)dictionaryParameter["AccountNumber"];
            // Local time of preparation, not the time of sending or of the panel's reply.
            commonMessage.MessageTime = DateTime.Now;
            // The wire text comes from the Description attribute on CommandType.ConnectToPanel.
            // Renaming the member keeps the round trip working, but removing the attribute changes
            // what is sent.
            commonMessage.MessageString = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>(Common.CommandType.ConnectToPanel.ToString()));
            // A context of any other type, or null, is ignored: the bytes are still returned but
            // nothing records that this command was sent.
            var protocolContext = context as ProtocolLayerContext;
            if (protocolContext != null)
            {
                protocolContext.CommonMessages = commonMessage;
                // The shared sequences in CommandType descriptions mean the bytes alone do not
                // identify the command, so LastSentMsg is what the reply handling can go by.
                protocolContext.LastSentMsg = CommandType.ConnectToPanel;
            }
            // ToUpper brings the hex text to one case before conversion, so the lowercase
            // Description strings and the uppercase ones are handled the same.
            return Helper.HexString2Bytes(commonMessage.MessageString.ToUpper());
        }
    }

    /// <summary>
    /// PasswordCheck command
    /// </summary>
    public class PasswordCheck : ProtocolMessageBase
    {
        /// <summary>
        /// Same parameter rule as ConnectToPanel: only "AccountNumber" is read, as a boxed int.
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
            Messages.CommonMessages commonMessage = new Messages.CommonMessages();
            commonMessage.MessageType = MessageType.PasswordCheck;
            commonMessage.AccountNumber = (int)dictionaryParameter["AccountNumber"];
            commonMessage.MessageTime = DateTime.Now;
            // CommandType.PasswordCheck is 6 while MessageType.PasswordCheck is 0x03, so the two
            // enums must not be cast into each other.
            commonMessage.MessageString = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>(Common.CommandType.PasswordCheck.ToString()));
            var protocolContext = context as ProtocolLayerContext;
            if (protocolContext != null)
            {
                protocolContext.CommonMessages = commonMessage;
                // This overwrites whatever command the context last recorded, so only the most
                // recent command is remembered.
                protocolContext.LastSentMsg = CommandType.PasswordCheck;
            }
            return Helper.HexString2Bytes(commonMessage.MessageString.ToUpper());
        }
    }

    /// <summary>
    /// RequestForPanelId command
    /// </summary>
    public class RequestForPanelId : ProtocolMessageBase
    {
        /// <summary>
        /// Same parameter rule as ConnectToPanel: only "AccountNumber" is read, as a boxed int.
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
            Messages.CommonMessages commonMessage = new Messages.CommonMessages();
            commonMessage.MessageType = MessageType.RequestForPanelId;
            commonMessage.AccountNumber = (int)dictionaryParameter["AccountNumber"];
            commonMessage.MessageTime = DateTime.Now;
            // CommandType.RequestForPanelId is 5 and MessageType.RequestForPanelId is 0x02; each
            // field is set from its own enum.
            commonMessage.MessageString = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>(Common.CommandType.RequestForPanelId.ToString()));
            var protocolContext = context as ProtocolLayerContext;
            if (protocolContext != null)
            {
                protocolContext.CommonMessages = commonMessage;
                protocolContext.LastSentMsg = CommandType.RequestForPanelId;
            }
            return Helper.HexString2Bytes(commonMessage.MessageString.ToUpper());
        }
    }

}
