using System;

namespace CommunicationManager
{
    /// <summary>
    /// Transport Layer Constants
    /// </summary>
    public static class TransportLayerConstants
    {
        /// <summary>
        /// IP Address
        /// </summary>
        public const String IPADDRESS = "IPAddress";
        /// <summary>
        /// IP Port
        /// </summary>
        public const String IPPORT = "IPPort";
        /// <summary>
        /// Baud Rate
        /// </summary>
        public const string BAUDRATE = "BaudRate";
        /// <summary>
        /// Data Bits
        /// </summary>
        public const string DATABITS = "DataBits";
        /// <summary>
        /// Flow Control
        /// </summary>
        public const string FLOWCONTROL = "FlowControl";
        /// <summary>
        /// Parity
        /// </summary>
        public const string PARITY = "Parity";
        /// <summary>
        /// StopBits
        /// </summary>
        public const string STOPBITS = "StopBits";
        /// <summary>
        /// Serial Port
        /// </summary>
        public const string SERIALPORT = "SerialPort";
        /// <summary>
        /// Handshake
        /// </summary>
        public const string HANDSHAKE = "Handshake";
    }

    /// <summary>
    /// Communication Manager Constants
    /// </summary>
    public static class CommunicationManagerConstants
    {
        /// <summary>
        /// Device Identifier
        /// </summary>
        public const String DEVICEID = "DeviceId";
        /// <summary>
        /// Channel Identifier
        /// </summary>
        public const String CHANNELID = "ChannelId";
    }
}
