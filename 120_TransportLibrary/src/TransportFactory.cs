/*
 * Static creation methods for every transport kind. Each checks that the ConnectionType argument
 * names its own kind and that a required address or port name is not empty, then constructs the
 * concrete client or server object. A mismatched type or an empty string throws ArgumentException
 * before anything is built. None of these methods calls Start, so callers start the returned
 * object themselves. The server side uses the socket overload for every connection it accepts.
 */
using System;
using System.IO.Ports;
using System.Net.Sockets;
using static TransportLibrary.SerialHelper;

namespace TransportLibrary
{
	/// <summary>
	/// This class defines the functions to create instances of an object of type 
	/// TransportLayerClientBase and TransportLayerServerBase classes
	/// </summary>
	public class TransportFactory 
	{		        
        /// <summary>
        /// Overloaded method definition to avoid specifying connection type - This is for tcp communication
        /// Use this function to create a tcp client connection object (TcpConnection)
        /// </summary>
        /// <param name="serverIpAddress">IP Address as a string</param>
        /// <param name="serverPort">Port Number as an integer</param>
        /// <param name="receiveTimedOut"></param>
        /// <param name="maxRetry"></param>
        /// <param name="sizeOfReceiveBuffer"></param>
        /// <param name="connectionTimeOut"></param>
        /// <param name="isReceiveEnabled"></param>
        /// <param name="type">The connection type requested</param>
        /// <returns></returns>
        public static TransportLayerClientBase GetTcpClientTransportObject(string serverIpAddress,
																		   int serverPort,
																		   int receiveTimedOut = 1000,
																		   int maxRetry = 90,
																		   int sizeOfReceiveBuffer = 8 * 1024,
																		   int connectionTimeOut = 120 * 1000,
																		   bool isReceiveEnabled = true,
																		   ConnectionType type = ConnectionType.TcpClient)
        {
            // The type parameter defaults to the only value accepted, so this throws only when a
            // caller passes a different ConnectionType explicitly.
            if (type != ConnectionType.TcpClient)
            { throw new ArgumentException("Connection Type is invalid"); }
            // Only null or empty is rejected here; a malformed address or an out-of-range port is
            // not checked by this method.
            if (String.IsNullOrEmpty(serverIpAddress))
            { throw new ArgumentException("Connection parameters cannot be null or empty."); }

            // With defaults the object gets a receive timeout of 1000, 90 retries, a receive
            // buffer of 8 * 1024 = 8192 and a connection timeout of 120 * 1000 = 120000.
            return new TcpConnection(serverIpAddress, serverPort, receiveTimedOut, maxRetry, sizeOfReceiveBuffer, connectionTimeOut, isReceiveEnabled);
        }

        /// <summary>
        /// Wraps a socket that is already connected; TcpServer calls this for each accepted socket
        /// with all defaults, so every server-side client is a TcpConnection.
        /// </summary>
        public static TransportLayerClientBase GetTcpClientTransportObject(Socket aSocket,																		   
                                                                           int receiveTimedOut = 1000,
                                                                           int maxRetry = 90,
                                                                           int sizeOfReceiveBuffer = 8 * 1024,
                                                                           int connectionTimeOut = 120 * 1000,
                                                                           bool isReceiveEnabled = true)
        {
            // A null socket is reported as ArgumentException, not ArgumentNullException.
            if (aSocket == null)
            { throw new ArgumentException("Connected socket is null"); }

            return new TcpConnection(aSocket, receiveTimedOut, maxRetry, sizeOfReceiveBuffer, connectionTimeOut, isReceiveEnabled);
        }

	    /// <summary>
	    /// No address check is made here. UdpConnection replaces an empty address, or a port
	    /// outside 1 to 65534, with IPAddress.Any and port 0; for example, remote port 65535
	    /// becomes Any:0.
	    /// </summary>
	    public static TransportLayerClientBase GetUdpClientTransportObject(string hostIpAddress,
	                                                                       int hostPortNumber,
	                                                                       string remoteIpAddress,
	                                                                       int remotePortNumber,
	                                                                       bool isReceiveEnable = true,
                                                                           int receiveTimedOut = 1000,                                                                      
                                                                           ConnectionType type = ConnectionType.UdpClient)
	    {
            if (type != ConnectionType.UdpClient)
            { throw new ArgumentException("Connection Type is invalid"); }

	        // Note the argument order: isReceiveEnable comes before receiveTimedOut, unlike the
	        // TCP methods, where the timeout comes first.
	        return new UdpConnection(hostIpAddress, hostPortNumber, remoteIpAddress, remotePortNumber, isReceiveEnable, receiveTimedOut);
	    }

        /// <summary>
        /// Use this function to create a serial communication object for Serial communication Request
        /// </summary>
        public static TransportLayerClientBase GetSerialTransportObject(BaudRateEnum baudRate,
                                                                        Parity parityBits,
                                                                        StopBits stopBits,
                                                                        DataBitsEnum dataBits,
                                                                        string portName,
                                                                        FlowControlEnum flowControl,
                                                                        Handshake handShake,
                                                                        int maxRetries = 120,
                                                                        ConnectionType type = ConnectionType.SerialPort)
        {
            // Only the default SerialPort value is accepted for type.
            if (type != ConnectionType.SerialPort)
            { throw new ArgumentException("Connection Type is invalid"); }
            // Only the port name is validated; baud rate, parity, stop bits, data bits and flow
            // control are passed through unchecked.
            if (String.IsNullOrEmpty(portName))
            { throw new ArgumentException("Port Name cannot be null or empty."); }

            // With the default, the serial object is given 120 retries.
            return new SerialPortCommunication(baudRate, parityBits, stopBits, dataBits, portName, flowControl, handShake, maxRetries);
        }
        
        /// <summary>
        /// Overloaded function to create TCP server transport object
        /// </summary>
        /// <param name="localIpAddress">Local IP address as a string</param>
        /// <param name="localPort">Local Port number as an integer</param>
        /// <param name="type">Connection Type requested</param>
        /// <returns></returns>
        public static TransportLayerServerBase GetTcpServerTransportObject(string localIpAddress,
                                                                           int localPort,                                                                       
                                                                           ConnectionType type = ConnectionType.TcpServer)
        {
            // As with the other methods, any explicit type other than TcpServer throws.
            if (type != ConnectionType.TcpServer)
            { throw new ArgumentException("Connection Type is invalid"); }
            if (String.IsNullOrEmpty(localIpAddress))
            { throw new ArgumentException("Connection parameters cannot be null or empty."); }
            
            // TcpServer only stores the address and port; nothing listens until Start is called on
            // the returned object.
            return new TcpServer(localIpAddress, localPort);
        }

        public static TransportLayerServerBase GetUdpServerTransportObject(string hostIpAddress,
                                                                            int hostPortNumber,
                                                                            int receiveTimedOut = 1000,
                                                                            ConnectionType type = ConnectionType.UdpServer)
        {
            // Only the UdpServer value is accepted for type.
            if (type != ConnectionType.UdpServer)
            { throw new ArgumentException("Connection Type is invalid"); }
            // Only emptiness is checked; the port is passed through without a range check.
            if (String.IsNullOrEmpty(hostIpAddress))
            { throw new ArgumentException("Connection parameters cannot be null or empty."); }
            
            // The receive timeout defaults to 1000, the same value the UDP client uses.
            return new UdpServer(hostIpAddress, hostPortNumber, receiveTimedOut);
        }

        
        /// <summary>
        /// Returned as a client object because one multicast object both sends to and receives from
        /// the group.
        /// </summary>
        public static TransportLayerClientBase GetUdpMulticastTransportObject (string ipAddress, 
                                                                               int port, 
                                                                               ConnectionType type = ConnectionType.UdpMulticast)
        {
            if (type != ConnectionType.UdpMulticast)
            { throw new ArgumentException("Connection Type is invalid"); }
            // The port is not validated; an empty group address is the only input rejected besides
            // the type.
            if (String.IsNullOrEmpty(ipAddress))
            { throw new ArgumentException("Connection parameters cannot be null or empty."); }

            // UdpMulticast parses the address only on its setup thread, so a malformed group
            // address surfaces through OnError after Start rather than here.
            return new UdpMulticast(ipAddress, port);
        }
	}
}
