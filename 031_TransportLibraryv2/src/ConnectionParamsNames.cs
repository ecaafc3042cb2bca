namespace TransportLibrary.v2
{
    /// <summary>
    /// Keys of the parameter dictionaries passed to Server.GetServer,
    /// ClientConnection.GetClientConnection and ClientConnectionUdp.GetClientConnection.
    /// </summary>
    public static class ConnectionParamsNames
    {
        /// <summary>A ConnectionType value; always required.</summary>
        public const string CONNECTION_TYPE = "ConnectionType";
        /// <summary>Remote address for clients, local address for servers.</summary>
        public const string IP_ADDRESS = "IPAddress";
        /// <summary>Remote port for clients, local port for servers.</summary>
        public const string PORT = "Port";
        /// <summary>Receive buffer size in bytes; 1024 when absent.</summary>
        public const string RECEIVE_BUFFER_SIZE = "ReceiveBufferSize";
        /// <summary>Milliseconds between connection attempts (TCP client, serial port); 2000 when absent.</summary>
        public const string CONNECTION_TIMEOUT = "ConnectionTimeout";
        /// <summary>Multicast group address (UDP multicast server and multicast send client).</summary>
        public const string MULTICAST_IP_ADDRESS = "MulticastIPAddress";
        /// <summary>Multicast group port (UDP multicast server and multicast send client).</summary>
        public const string MULTICAST_PORT = "MulticastPort";
        /// <summary>Local interface address of a UDP client.</summary>
        public const string LOCALUDP_IPAddress = "LocalUdpIPAddress";
        /// <summary>Time to live of the datagrams a multicast send client sends; 64 when absent.</summary>
        public const string LOCALUDP_TTL = "LocalUdpTtl";
        /// <summary>Local port a UDP client binds to, sending from and listening on it.</summary>
        public const string LOCALUDP_PORT_SEND_LISTEN = "LocalUdpPortSendListen";
        /// <summary>Serial port name, e.g. COM1.</summary>
        public const string COM_PORT_NAME = "COMPortName";
        /// <summary>A SerialCommParams.BaudRateEnum value.</summary>
        public const string BAUD_RATE = "BaudRate";
        /// <summary>A SerialCommParams.DataBitsEnum value.</summary>
        public const string DATA_BIT = "DataBit";
        /// <summary>A System.IO.Ports.Parity value.</summary>
        public const string PARITY_BIT = "ParityBit";
        /// <summary>A System.IO.Ports.StopBits value.</summary>
        public const string STOP_BIT = "StopBit";
        /// <summary>A SerialCommParams.FlowControlEnum value.</summary>
        public const string FLOW_CONTROL = "FlowControl";
        /// <summary>A System.IO.Ports.Handshake value.</summary>
        public const string HAND_SHAKE = "HandShake";
    }
}
