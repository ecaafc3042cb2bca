/*
 * Defines the shared connection enums, the library's exception type and the abstract Server base,
 * whose static GetServer reads a parameter dictionary and returns a TCP or UDP server matching the
 * requested connection type. Any problem while building the server comes back as a
 * TransportLibraryException.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Net.Sockets;

namespace TransportLibrary.v2
{
    /// <summary>
    /// SerialConnection sets Connected after a successful open and Disconnected after a close.
    /// </summary>
    public enum ConnectionState
    {
        Unknown,
        Connected,
        Disconnected,
        Error
    }

    /// <summary>
    /// GetServer accepts only TcpServer, UdpServer and UdpMulticast; the client types belong to
    /// ClientConnection.
    /// </summary>
    public enum ConnectionType
    {
        None,
        TcpClient,
        UdpClient,
        SerialPort,
        TcpServer,
        UdpServer,
        UdpMulticast
    }

    public abstract class Server : TransportLibrary.v2.Communication
    {
        /// <summary>
        /// UDPServer calls this once for each new remote endpoint, before that endpoint's first
        /// data reaches DataReceived.
        /// </summary>
        public Action<ClientConnection> ClientCreated;

        /// <summary>
        /// Missing keys, null values, non-numeric ports and values that aren't a ConnectionType all
        /// throw inside the try and are rethrown as the wrapping exception below.
        /// </summary>
        public static Server GetServer(Dictionary<string, object> connectionParams)
        {
            Server server = null;
            try
            {
                switch ((ConnectionType)connectionParams[ConnectionParamsNames.CONNECTION_TYPE])
                {
                    case ConnectionType.TcpServer:
                        // For TcpServer only the port is checked for emptiness, while the IP
                        // address is still read and converted below.
                        if (string.IsNullOrEmpty(connectionParams[ConnectionParamsNames.PORT].ToString()))
                        {
                            throw new TransportLibraryException("IP Address or Port cannot be null or Empty");
                        }
                        // The 1024-byte default is added to the caller's own dictionary, so it is
                        // still present after the call returns.
                        if (!connectionParams.ContainsKey(ConnectionParamsNames.RECEIVE_BUFFER_SIZE))
                        {
                            connectionParams.Add(ConnectionParamsNames.RECEIVE_BUFFER_SIZE, 1024);
                        }
                        server = new TCPServer(connectionParams[ConnectionParamsNames.IP_ADDRESS].ToString(), Convert.ToInt32(connectionParams[ConnectionParamsNames.PORT]), Convert.ToInt32(connectionParams[ConnectionParamsNames.RECEIVE_BUFFER_SIZE]));
                        break;
                    case ConnectionType.UdpServer:
                        if (string.IsNullOrEmpty(connectionParams[ConnectionParamsNames.IP_ADDRESS].ToString())
                            || string.IsNullOrEmpty(connectionParams[ConnectionParamsNames.PORT].ToString()))
                        {
                            throw new TransportLibraryException("IP Address or Port cannot be null or Empty");
                        }
                        if (!connectionParams.ContainsKey(ConnectionParamsNames.RECEIVE_BUFFER_SIZE))
                        {
                            connectionParams.Add(ConnectionParamsNames.RECEIVE_BUFFER_SIZE, 1024);
                        }
                        server = new UDPServer(connectionParams[ConnectionParamsNames.IP_ADDRESS].ToString(), Convert.ToInt32(connectionParams[ConnectionParamsNames.PORT]), Convert.ToInt32(connectionParams[ConnectionParamsNames.RECEIVE_BUFFER_SIZE]));

                        break;
                    case ConnectionType.UdpMulticast:
                        if (string.IsNullOrEmpty(connectionParams[ConnectionParamsNames.IP_ADDRESS].ToString()) ||
                            string.IsNullOrEmpty(connectionParams[ConnectionParamsNames.MULTICAST_IP_ADDRESS].ToString()) ||
                            string.IsNullOrEmpty(connectionParams[ConnectionParamsNames.MULTICAST_PORT].ToString()))
                        {
                            throw new TransportLibraryException("IP Address or Multicast IP Address or Port cannot be null or Empty");
                        }
                        if (!connectionParams.ContainsKey(ConnectionParamsNames.RECEIVE_BUFFER_SIZE))
                        {
                            connectionParams.Add(ConnectionParamsNames.RECEIVE_BUFFER_SIZE, 1024);
                        }
                        server = new UDPServer(connectionParams[ConnectionParamsNames.IP_ADDRESS].ToString(), connectionParams[ConnectionParamsNames.MULTICAST_IP_ADDRESS].ToString(),
                             Convert.ToInt32(connectionParams[ConnectionParamsNames.MULTICAST_PORT]), Convert.ToInt32(connectionParams[ConnectionParamsNames.RECEIVE_BUFFER_SIZE]));
                        break;
                }
            }
            catch (Exception e)
            {
                // Every failure, including the TransportLibraryExceptions thrown above, is wrapped
                // here with the caught exception as its inner exception.
                throw new TransportLibraryException("Exception Occured while creating an instance of Server, check your parameters", e);
            }
            // Connection types without a case here return null without throwing.
            return server;
        }

        public abstract bool Start();

        public abstract bool Stop();
    }

    public class TransportLibraryException : System.ApplicationException
    {
        public TransportLibraryException(String message) : base(message) { }
        public TransportLibraryException(String message, Exception e) : base(message, e) { }

        /// <summary>
        /// Optional extra text that callers may attach to the exception.
        /// </summary>
        public String AdditionalExceptionInfo { get; set; }
    }

}
