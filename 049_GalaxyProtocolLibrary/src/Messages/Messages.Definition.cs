using GalaxyProtocolLibrary.Common;
using System;

namespace GalaxyProtocolLibrary.Messages
{
    /// <summary>
    /// Messages Common to all categories, Translated Strings holds the extracted information about the messages
    /// </summary>
    public class CommonMessages
    {
        /// <summary>
        /// Message Category "ConnectToPanelCommands/RemoteProgrammingStrings/RemoteCommandStrings"
        /// </summary>
        public MessageCategory MessageCategory
        {
            // Not set by the command classes here, so it keeps its default, ConnectToPanelCommands
            // (0x00).
            get;
            set;
        }
        /// <summary>
        /// Message type "refer to MessageType enum"
        /// </summary>
        public MessageType MessageType
        {
            get;
            set;
        }
        /// <summary>
        /// Message String "As Sent by Panel"
        /// </summary>
        public string MessageString
        {
            // For the outgoing commands here this holds the Description hex text as read, before
            // ToUpper is applied.
            get;
            set;
        }
        /// <summary>
        /// Message Time
        /// </summary>
        public DateTime MessageTime
        {
            // Set by the command classes from DateTime.Now, so it is local time with no time zone
            // stored.
            get;
            set;
        }
        /// <summary>
        /// Account Number
        /// </summary>
        public int AccountNumber
        {
            get;
            set;
        }
        /// <summary>
        /// Controller Object
        /// </summary>
        public int ControllerObjectId
        {
            // Not set by the command classes here, so it stays 0.
            get;
            set;
        }
    }
}
