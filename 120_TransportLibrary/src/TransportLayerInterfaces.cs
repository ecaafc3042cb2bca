/*
 * Enumerations shared by the transport library: a device's connection status, the lifecycle state
 * of a connection, and which kind of transport is used.
 */
namespace TransportLibrary
{
    public enum DeviceStatus
    {
        None,
        IsConnected,
        IsNotConnected,
        MaxRetriesAttempted,
    }

    public enum ConnectionState
    {
        None,
        UnknownState,
        ConnectedState,
        ExitState,
    }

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
}
