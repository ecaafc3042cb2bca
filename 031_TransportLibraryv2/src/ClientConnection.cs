using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net;

namespace TransportLibrary.v2
{
    /// <summary>
    /// One connection to a remote end: a TCP client, a UDP client or a serial port. Built from a
    /// parameter dictionary keyed by ConnectionParamsNames through GetClientConnection, or handed
    /// out by a server through its ClientCreated callback.
    /// </summary>
    public abstract class ClientConnection : Communication
    {
        /// <summary>
        /// Raised with the new state when the connection opens or closes.
        /// </summary>
        public Action<Communication, ConnectionState> ConnectionStatusChanged;

        public ConnectionState ConnectionStatus { get; protected set; }

        /// <summary>
        /// The remote end of the connection; for a UDP client, the sender of the last datagram
        /// received. Null for a serial port.
        /// </summary>
        public EndPoint RemoteEndPoint { get; protected set; }

        /// <summary>
        /// Opens the connection. Opening may go on in the background; ConnectionStatusChanged
        /// tells when it is open.
        /// </summary>
        public abstract bool Connect();

        /// <summary>
        /// Sends the bytes and returns how many were sent; errors are reported through
        /// ErrorOccured.
        /// </summary>
        public abstract int SendData(byte[] dataToWrite);

        public abstract bool Disconnect();

        /// <summary>
        /// Builds a client from a parameter dictionary keyed by ConnectionParamsNames. The
        /// connection type key must hold a ConnectionType: TcpClient needs IP_ADDRESS and PORT,
        /// UdpClient the keys ClientConnectionUdp.GetClientConnection reads, SerialPort the port
        /// name and the serial settings. Any other type leaves the result null.
        /// </summary>
        public static ClientConnection GetClientConnection(Dictionary<string, object> connectionParams)
        {
            ClientConnection clientConnection = null;
            try
            {
                switch ((ConnectionType)connectionParams[ConnectionParamsNames.CONNECTION_TYPE])
                {
                    case ConnectionType.TcpClient:
                        if (string.IsNullOrEmpty(connectionParams[ConnectionParamsNames.IP_ADDRESS].ToString())
                            || string.IsNullOrEmpty(connectionParams[ConnectionParamsNames.PORT].ToString()))
                        {
                            throw new TransportLibraryException("IP Address or Port cannot be null or Empty");
                        }
                        clientConnection = new TCPClient(connectionParams[ConnectionParamsNames.IP_ADDRESS].ToString(), Convert.ToInt32(connectionParams[ConnectionParamsNames.PORT]),
                            GetConnectionTimeout(connectionParams), GetReceiveBufferSize(connectionParams));
                        break;
                    case ConnectionType.UdpClient:
                        clientConnection = ClientConnectionUdp.GetClientConnection(connectionParams);
                        break;
                    case ConnectionType.SerialPort:
                        if (string.IsNullOrEmpty(connectionParams[ConnectionParamsNames.COM_PORT_NAME].ToString()))
                        {
                            throw new TransportLibraryException("COM Port Name cannot be null or Empty");
                        }
                        clientConnection = new SerialConnection(connectionParams[ConnectionParamsNames.COM_PORT_NAME].ToString(),
                            (SerialCommParams.BaudRateEnum)connectionParams[ConnectionParamsNames.BAUD_RATE],
                            (SerialCommParams.DataBitsEnum)connectionParams[ConnectionParamsNames.DATA_BIT],
                            (Parity)connectionParams[ConnectionParamsNames.PARITY_BIT],
                            (StopBits)connectionParams[ConnectionParamsNames.STOP_BIT],
                            (SerialCommParams.FlowControlEnum)connectionParams[ConnectionParamsNames.FLOW_CONTROL],
                            (Handshake)connectionParams[ConnectionParamsNames.HAND_SHAKE],
                            GetConnectionTimeout(connectionParams), GetReceiveBufferSize(connectionParams));
                        break;
                }
            }
            catch (Exception e)
            {
                throw new TransportLibraryException("Exception Occured while creating an instance of ClientConnection, check your parameters", e);
            }
            return clientConnection;
        }

        /// <summary>
        /// RECEIVE_BUFFER_SIZE, or 1024 bytes when absent. The caller's dictionary is not changed.
        /// </summary>
        internal static int GetReceiveBufferSize(Dictionary<string, object> connectionParams)
        {
            return connectionParams.ContainsKey(ConnectionParamsNames.RECEIVE_BUFFER_SIZE)
                ? Convert.ToInt32(connectionParams[ConnectionParamsNames.RECEIVE_BUFFER_SIZE]) : 1024;
        }

        /// <summary>
        /// CONNECTION_TIMEOUT in milliseconds, or 2000 when absent.
        /// </summary>
        internal static int GetConnectionTimeout(Dictionary<string, object> connectionParams)
        {
            return connectionParams.ContainsKey(ConnectionParamsNames.CONNECTION_TIMEOUT)
                ? Convert.ToInt32(connectionParams[ConnectionParamsNames.CONNECTION_TIMEOUT]) : 2000;
        }
    }
}
