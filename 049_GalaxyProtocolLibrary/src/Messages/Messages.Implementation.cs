using GalaxyProtocolLibrary.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalaxyProtocolLibrary.Messages
{
    /// <summary>
    /// message sent by panel when After the panel receives a valid two bit Fl check sum from recognized panel host combination 
    /// </summary>
    public class GalaxyConnectToPanelMessage
    {
        /// <summary>
        /// Remote Key for validating next message
        /// </summary>
        public string RemoteKey
        {
            // Kept as text exactly as received. No format is checked here.
            get;
            set;
        }
        /// <summary>
        /// System ACCT Number
        /// </summary>
        public string SystemAccountNumber
        {
            get;
            set;
        }
        /// <summary>
        /// Out put index
        /// </summary>
        public int OutputIndex
        {
            // Left at 0 when not filled in, which cannot be told apart from an index of 0.
            get;
            set;
        }
        /// <summary>
        /// Zone Index
        /// </summary>
        public int ZoneIndex
        {
            get;
            set;
        }
        /// <summary>
        /// Flitcher Check Sum
        /// </summary>
        public string FletcherChecksum
        {
            get;
            set;
        }
        /// <summary>
        /// Panel Max Addreess
        /// </summary>
        public string PanelMacAddress
        {
            get;
            set;
        }
        /// <summary>
        /// Panel Serial Number
        /// </summary>
        public string PanelSerialNumber
        {
            get;
            set;
        }
        /// <summary>
        /// Panel II
        /// </summary>
        public string PanelId
        {
            get;
            set;
        }
        /// <summary>
        /// Reason For Connection
        /// </summary>
        public string ReasonForConnection
        {
            get;
            set;
        }
        /// <summary>
        /// Area Account Number List
        /// </summary>
        public string[] AreaAccountNumberList
        {
            // Null until it is filled in; readers must check before indexing.
            get;
            set;
        }
        /// <summary>
        /// Panel Software Version
        /// </summary>
        public string SoftwareVersion
        {
            get;
            set;
        }
        /// <summary>
        /// Panel Software Version Modifier
        /// </summary>
        public char SoftwareVersionModifier
        {
            // Left at '\0' when not filled in.
            get;
            set;
        }
        /// <summary>
        /// Panel Model Number
        /// </summary>
        public int PanelModelNumber
        {
            // Left at 0 when not filled in.
            get;
            set;
        }
        /// <summary>
        /// Panel Software Version Date
        /// </summary>
        public string SoftwareVersionDate
        {
            get;
            set;
        }

        /// <summary>
        /// Remote software version
        /// </summary>
        public string RemoteVersion
        {
            get;
            set;
        }
    }
}
