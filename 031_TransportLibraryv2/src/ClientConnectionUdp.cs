using System;
using System.Collections.Generic;
using System.Net;

namespace TransportLibrary.v2
{
    /// <summary>
    /// UDP client connection: a ClientConnection that can also send a datagram to any end point.
    /// </summary>
    public abstract class ClientConnectionUdp : ClientConnection
    {
        /// <summary>
        /// Sends one datagram to the given end point and returns its length.
        /// </summary>
        public abstract int SendData(byte[] dataToWrite, EndPoint remoteendpoint);

        /// <summary>
        /// Builds a UDP client from a parameter dictionary keyed by ConnectionParamsNames; the
        /// connection type must be UdpClient, any other type leaves the result null. The keys
        /// present pick the form:
        /// MULTICAST_IP_ADDRESS, MULTICAST_PORT and LOCALUDP_IPAddress (LOCALUDP_TTL optional, 64)
        /// give a client that sends to a multicast group from that local interface;
        /// LOCALUDP_PORT_SEND_LISTEN (LOCALUDP_IPAddress optional, every interface) gives a client
        /// bound to that local port that sends and receives on it;
        /// otherwise IP_ADDRESS and PORT give a client connected to that remote end point.
        /// </summary>
        public new static ClientConnectionUdp GetClientConnection(Dictionary<string, object> connectionParams)
        {
            ClientConnectionUdp clientConnection = null;
            try
            {
                if ((ConnectionType)connectionParams[ConnectionParamsNames.CONNECTION_TYPE] == ConnectionType.UdpClient)
                {
                    int receiveBufferSize = GetReceiveBufferSize(connectionParams);
                    if (connectionParams.ContainsKey(ConnectionParamsNames.MULTICAST_IP_ADDRESS))
                    {
                        int ttl = connectionParams.ContainsKey(ConnectionParamsNames.LOCALUDP_TTL) ? Convert.ToInt32(connectionParams[ConnectionParamsNames.LOCALUDP_TTL]) : 64;
                        clientConnection = new UDPClient(connectionParams[ConnectionParamsNames.MULTICAST_IP_ADDRESS].ToString(), Convert.ToInt32(connectionParams[ConnectionParamsNames.MULTICAST_PORT]),
                            connectionParams[ConnectionParamsNames.LOCALUDP_IPAddress].ToString(), receiveBufferSize, ttl);
                    }
                    else if (connectionParams.ContainsKey(ConnectionParamsNames.LOCALUDP_PORT_SEND_LISTEN))
                    {
                        string localIp = connectionParams.ContainsKey(ConnectionParamsNames.LOCALUDP_IPAddress) ? connectionParams[ConnectionParamsNames.LOCALUDP_IPAddress].ToString() : string.Empty;
                        clientConnection = new UDPClient(Convert.ToInt32(connectionParams[ConnectionParamsNames.LOCALUDP_PORT_SEND_LISTEN]), localIp, receiveBufferSize);
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(connectionParams[ConnectionParamsNames.IP_ADDRESS].ToString())
                            || string.IsNullOrEmpty(connectionParams[ConnectionParamsNames.PORT].ToString()))
                        {
                            throw new TransportLibraryException("IP Address or Port cannot be null or Empty");
                        }
                        clientConnection = new UDPClient(connectionParams[ConnectionParamsNames.IP_ADDRESS].ToString(), Convert.ToInt32(connectionParams[ConnectionParamsNames.PORT]), receiveBufferSize);
                    }
                }
            }
            catch (Exception e)
            {
                throw new TransportLibraryException("Exception Occured while creating an instance of ClientConnectionUdp, check your parameters", e);
            }
            return clientConnection;
        }
    }
}
