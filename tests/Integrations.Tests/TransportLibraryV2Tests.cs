/*
 * Integration tests that run the v2 transport library end to end over loopback. Each test builds a
 * server or client from a parameter dictionary through the static factories. It attaches the
 * callbacks before Start or Connect and then waits on events or semaphores that those callbacks
 * signal, because data and status changes arrive on other threads. Messages reported through
 * ErrorOccured are gathered into a list and joined into the assertion messages, so a timed-out
 * wait shows what went wrong. Connections and servers are closed in finally blocks or at the end
 * of the test.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TransportLibrary.v2;
using Xunit;

namespace Integrations.Tests
{
    public class TransportLibraryV2Tests
    {
        /// <summary>
        /// Gets a port number that no socket was using a moment ago, so the tests don't depend on
        /// fixed port numbers.
        /// </summary>
        private static int FreePort(SocketType socketType, ProtocolType protocolType)
        {
            using (var s = new Socket(AddressFamily.InterNetwork, socketType, protocolType))
            {
                // Binding to port 0 makes the OS assign an ephemeral port, which LocalEndPoint
                // then reports.
                s.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                // The using block disposes the socket on return, which releases the port so a
                // server or client can bind it next.
                return ((IPEndPoint)s.LocalEndPoint).Port;
            }
        }

        [Fact]
        public void TcpServerAndClientExchangeBytes()
        {
            int port = FreePort(SocketType.Stream, ProtocolType.Tcp);
            // The server is set up from the same dictionary keys as a client: a connection type,
            // an address and a port.
            var server = Server.GetServer(new Dictionary<string, object>
            {
                { ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.TcpServer },
                { ConnectionParamsNames.IP_ADDRESS, "127.0.0.1" },
                { ConnectionParamsNames.PORT, port }
            });
            var errors = new List<string>();
            ClientConnection accepted = null;
            byte[] atServer = null;
            var serverGot = new ManualResetEventSlim();
            // The callback records InnerException as well as Message, so the cause is kept too.
            server.ErrorOccured = (c, e) => errors.Add("server: " + e.Message + " " + e.InnerException);
            server.ClientCreated = c => accepted = c;
            // Echo handler: it replies with 0x06 followed by the first byte received. If the
            // client sends 7E 01 7F, it gets back 06 7E. The event is set only after SendData, so
            // the client's wait below covers a reply that has already been sent.
            server.DataReceived = (c, bytes, n) =>
            {
                atServer = bytes;
                c.SendData(new byte[] { 0x06, bytes[0] });
                serverGot.Set();
            };
            // Start comes after the callbacks are attached, so the first accepted client and its
            // data already have handlers.
            Assert.True(server.Start());

            var client = ClientConnection.GetClientConnection(new Dictionary<string, object>
            {
                { ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.TcpClient },
                { ConnectionParamsNames.IP_ADDRESS, "127.0.0.1" },
                { ConnectionParamsNames.PORT, port },
                { ConnectionParamsNames.CONNECTION_TIMEOUT, 200 }
            });
            var connected = new ManualResetEventSlim();
            var clientGot = new ManualResetEventSlim();
            byte[] atClient = null;
            client.ErrorOccured = (c, e) => errors.Add("client: " + e.Message + " " + e.InnerException);
            // Only the Connected state sets the event. Connect returning true alone is not treated
            // as being connected, so the test waits for this event before it sends.
            client.ConnectionStatusChanged = (c, state) => { if (state == ConnectionState.Connected) connected.Set(); };
            client.DataReceived = (c, bytes, n) => { atClient = bytes; clientGot.Set(); };
            try
            {
                Assert.True(client.Connect());
                Assert.True(connected.Wait(10000), string.Join("; ", errors));
                // SendData returns the number of bytes it sent, which is 3 here.
                Assert.Equal(3, client.SendData(new byte[] { 0x7E, 0x01, 0x7F }));
                Assert.True(serverGot.Wait(10000), string.Join("; ", errors));
                Assert.True(clientGot.Wait(10000), string.Join("; ", errors));
                Assert.Equal(new byte[] { 0x7E, 0x01, 0x7F }, atServer);
                // The accepted server-side connection is a TCPClient, and its ReceivedData holds
                // the same three bytes that DataReceived delivered.
                Assert.Equal(new byte[] { 0x7E, 0x01, 0x7F }, ((TCPClient)accepted).ReceivedData);
                Assert.Equal(new byte[] { 0x06, 0x7E }, atClient);
                // The server learns the peer's address from the accepted connection, and over
                // loopback that address is 127.0.0.1.
                Assert.Equal(IPAddress.Loopback, ((IPEndPoint)accepted.RemoteEndPoint).Address);
            }
            finally
            {
                // Disconnect runs before Stop, so the client closes its side before the server
                // goes down.
                client.Disconnect();
                server.Stop();
            }
        }

        [Fact]
        public void UdpServerAndClientExchangeBytes()
        {
            // The free port is found with a datagram socket, because a UDP server will bind it.
            int port = FreePort(SocketType.Dgram, ProtocolType.Udp);
            var server = Server.GetServer(new Dictionary<string, object>
            {
                { ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.UdpServer },
                { ConnectionParamsNames.IP_ADDRESS, "127.0.0.1" },
                { ConnectionParamsNames.PORT, port }
            });
            var errors = new List<string>();
            var created = new List<ClientConnection>();
            byte[] atServer = null;
            var serverGot = new ManualResetEventSlim();
            server.ErrorOccured = (c, e) => errors.Add("server: " + e.Message + " " + e.InnerException);
            // The connections that the UDP server creates are collected in a list, and the test
            // checks its size afterwards.
            server.ClientCreated = c => created.Add(c);
            server.DataReceived = (c, bytes, n) =>
            {
                atServer = bytes;
                // The reply goes through the connection object c, so it is sent back to the sender
                // of the datagram.
                c.SendData(new byte[] { 0x06, bytes[0] });
                serverGot.Set();
            };
            Assert.True(server.Start(), string.Join("; ", errors));

            var client = ClientConnection.GetClientConnection(new Dictionary<string, object>
            {
                { ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.UdpClient },
                { ConnectionParamsNames.IP_ADDRESS, "127.0.0.1" },
                { ConnectionParamsNames.PORT, port }
            });
            var clientGot = new ManualResetEventSlim();
            byte[] atClient = null;
            client.ErrorOccured = (c, e) => errors.Add("client: " + e.Message + " " + e.InnerException);
            client.DataReceived = (c, bytes, n) => { atClient = bytes; clientGot.Set(); };
            try
            {
                // No Connected event is awaited for UDP; once Connect succeeds, the client sends
                // right away.
                Assert.True(client.Connect(), string.Join("; ", errors));
                Assert.Equal(2, client.SendData(new byte[] { 0x42, 0x43 }));
                Assert.True(serverGot.Wait(10000), string.Join("; ", errors));
                Assert.True(clientGot.Wait(10000), string.Join("; ", errors));
                Assert.Equal(new byte[] { 0x42, 0x43 }, atServer);
                Assert.Equal(new byte[] { 0x06, 0x42 }, atClient);
                // A single remote sender leads to exactly one created connection, even after the
                // reply has gone back.
                Assert.Single(created);
            }
            finally
            {
                client.Disconnect();
                server.Stop();
            }
        }

        [Fact]
        public void SerialConnectionBuildsAndReportsAPortThatWillNotOpen()
        {
            // The port name points to a device that does not exist, so opening it must fail. All
            // the other serial settings are valid.
            var client = ClientConnection.GetClientConnection(new Dictionary<string, object>
            {
                { ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.SerialPort },
                { ConnectionParamsNames.COM_PORT_NAME, "/dev/ttyNoSuchPort" },
                { ConnectionParamsNames.BAUD_RATE, SerialCommParams.BaudRateEnum.BAUD_RATE_115200 },
                { ConnectionParamsNames.DATA_BIT, SerialCommParams.DataBitsEnum.DATA_BITS_8 },
                { ConnectionParamsNames.PARITY_BIT, Parity.None },
                { ConnectionParamsNames.STOP_BIT, StopBits.One },
                { ConnectionParamsNames.FLOW_CONTROL, SerialCommParams.FlowControlEnum.FLOW_CONTROL_NONE },
                { ConnectionParamsNames.HAND_SHAKE, Handshake.None },
                { ConnectionParamsNames.CONNECTION_TIMEOUT, 5000 }
            });
            var failed = new ManualResetEventSlim();
            TransportLibraryException error = null;
            var states = new List<ConnectionState>();
            client.ErrorOccured = (c, e) => { error = e; failed.Set(); };
            client.ConnectionStatusChanged = (c, s) => states.Add(s);
            try
            {
                // Connect returns true even though the port cannot open, because the failure shows
                // up later as an error.
                Assert.True(client.Connect());
                Assert.True(failed.Wait(3000));
                // The failure is reported through ErrorOccured within 3 seconds, and its message
                // contains "ConnectAsync".
                Assert.Contains("ConnectAsync", error.Message);
                // No status change is reported at all, not even Disconnected, because the port
                // never opened.
                Assert.Empty(states);
            }
            finally
            {
                client.Disconnect();
            }
        }

        [Fact]
        public void TcpClientReconnectsAfterTheServerDropsItUntilDisconnected()
        {
            int port = FreePort(SocketType.Stream, ProtocolType.Tcp);
            var server = Server.GetServer(new Dictionary<string, object>
            {
                { ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.TcpServer },
                { ConnectionParamsNames.IP_ADDRESS, "127.0.0.1" },
                { ConnectionParamsNames.PORT, port }
            });
            var accepted = new List<ClientConnection>();
            // Semaphores are used here instead of reset events because each accept and each status
            // change must be counted one by one. A later Wait consumes exactly one Release.
            var acceptedChanged = new SemaphoreSlim(0);
            var acceptedStates = new List<ConnectionState>();
            server.ClientCreated = c =>
            {
                // Every accepted connection writes into the same acceptedStates list. The check
                // below runs before the second accept, so at that point the list holds only the
                // first connection's states.
                c.ConnectionStatusChanged = (cc, s) => acceptedStates.Add(s);
                lock (accepted) accepted.Add(c);
                acceptedChanged.Release();
            };
            server.DataReceived = (c, b, n) => { };
            Assert.True(server.Start());

            var client = ClientConnection.GetClientConnection(new Dictionary<string, object>
            {
                { ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.TcpClient },
                { ConnectionParamsNames.IP_ADDRESS, "127.0.0.1" },
                { ConnectionParamsNames.PORT, port },
                { ConnectionParamsNames.CONNECTION_TIMEOUT, 100 }
            });
            var states = new List<ConnectionState>();
            var stateChanged = new SemaphoreSlim(0);
            // The lock guards the list because the status callback runs on the library's threads
            // while the test thread reads it.
            client.ConnectionStatusChanged = (c, s) => { lock (states) states.Add(s); stateChanged.Release(); };
            try
            {
                client.Connect();
                // This first release is the Connected state, and the next wait is the server's
                // first accept.
                Assert.True(stateChanged.Wait(10000));
                Assert.True(acceptedChanged.Wait(10000));

                // The server side closes the connection: both ends report Disconnected and the
                // client connects again by itself.
                Assert.True(accepted[0].Disconnect());
                // The server side reports Disconnected before Disconnect returns, so this check
                // needs no wait.
                Assert.Equal(new[] { ConnectionState.Disconnected }, acceptedStates.ToArray());
                // These two waits take the client's Disconnected state and then its Connected
                // state after it reconnects by itself. The following wait takes the server's
                // second accept.
                Assert.True(stateChanged.Wait(10000));
                Assert.True(stateChanged.Wait(10000));
                Assert.True(acceptedChanged.Wait(10000));
                Assert.Equal(new[] { ConnectionState.Connected, ConnectionState.Disconnected, ConnectionState.Connected }, states.ToArray());

                // After Disconnect the client stays down and the server sees the connection close.
                Assert.True(client.Disconnect());
                // No further accept happens within 400 ms, which shows the client does not
                // reconnect after its own Disconnect.
                Assert.False(acceptedChanged.Wait(400));
                Assert.Equal(ConnectionState.Disconnected, client.ConnectionStatus);
                // The fourth recorded state comes from the explicit Disconnect: Connected,
                // Disconnected, Connected, Disconnected.
                Assert.Equal(4, states.Count);
                // accepted[1] is the connection from the reconnect, and it also ends up
                // Disconnected.
                Assert.Equal(ConnectionState.Disconnected, accepted[1].ConnectionStatus);
            }
            finally
            {
                client.Disconnect();
                server.Stop();
            }
        }

        [Fact]
        public void FactoriesRejectBadParametersAndSendOnAClosedTcpConnectionReports()
        {
            // A type the factory does not build gives null; a missing or malformed entry throws.
            Assert.Null(ClientConnection.GetClientConnection(new Dictionary<string, object>
            {
                { ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.TcpServer }
            }));
            // This call gives no PORT, so the factory throws instead of returning a client.
            Assert.Throws<TransportLibraryException>(() => ClientConnection.GetClientConnection(new Dictionary<string, object>
            {
                { ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.TcpClient },
                { ConnectionParamsNames.IP_ADDRESS, "127.0.0.1" }
            }));
            // An address string that cannot be parsed makes the UDP factory throw.
            Assert.Throws<TransportLibraryException>(() => ClientConnectionUdp.GetClientConnection(new Dictionary<string, object>
            {
                { ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.UdpClient },
                { ConnectionParamsNames.IP_ADDRESS, "not an address" },
                { ConnectionParamsNames.PORT, 1 }
            }));

            // Connect is never called on this client, so its TCP connection stays closed.
            var client = ClientConnection.GetClientConnection(new Dictionary<string, object>
            {
                { ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.TcpClient },
                { ConnectionParamsNames.IP_ADDRESS, "127.0.0.1" },
                { ConnectionParamsNames.PORT, 1 }
            });
            TransportLibraryException error = null;
            client.ErrorOccured = (c, e) => error = e;
            // Sending on a closed connection returns 0 bytes and reports the error. The message
            // can be checked right after the call because it is reported before SendData returns.
            Assert.Equal(0, client.SendData(new byte[] { 1 }));
            Assert.Equal("Failed to send data as TCP connection is closed.", error.Message);
        }

        [Fact]
        public void UdpServerStopAndBoundUdpClientDisconnectReleaseTheirPorts()
        {
            // The helper tries an exclusive bind on the port. A SocketException means something
            // still holds the port, and a successful bind is released again when the socket is
            // disposed.
            Func<int, bool> portIsFree = port =>
            {
                using (var s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { ExclusiveAddressUse = true })
                {
                    try { s.Bind(new IPEndPoint(IPAddress.Loopback, port)); return true; }
                    catch (SocketException) { return false; }
                }
            };

            int serverPort = FreePort(SocketType.Dgram, ProtocolType.Udp);
            var server = Server.GetServer(new Dictionary<string, object>
            {
                { ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.UdpServer },
                { ConnectionParamsNames.IP_ADDRESS, "127.0.0.1" },
                { ConnectionParamsNames.PORT, serverPort }
            });
            server.ClientCreated = c => { };
            server.DataReceived = (c, b, n) => { };
            Assert.True(server.Start());
            // While the server is running, its port cannot be bound, and after Stop it can.
            Assert.False(portIsFree(serverPort));
            server.Stop();
            Assert.True(portIsFree(serverPort));

            // a client bound to a local port to send and listen on it, as the OTIS driver's DEC client is
            int clientPort = FreePort(SocketType.Dgram, ProtocolType.Udp);
            // This client is set up with only a local address and port to send and listen on,
            // without a remote address or port.
            var client = ClientConnectionUdp.GetClientConnection(new Dictionary<string, object>
            {
                { ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.UdpClient },
                { ConnectionParamsNames.LOCALUDP_PORT_SEND_LISTEN, clientPort },
                { ConnectionParamsNames.LOCALUDP_IPAddress, "127.0.0.1" }
            });
            client.DataReceived = (c, b, n) => { };
            Assert.True(client.Connect());
            // Connect binds the local port, and Disconnect releases it again.
            Assert.False(portIsFree(clientPort));
            client.Disconnect();
            Assert.True(portIsFree(clientPort));

            // port 0: bound to a port the OS chooses on its local address, it sends and receives there
            client = ClientConnectionUdp.GetClientConnection(new Dictionary<string, object>
            {
                { ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.UdpClient },
                { ConnectionParamsNames.LOCALUDP_PORT_SEND_LISTEN, 0 },
                { ConnectionParamsNames.LOCALUDP_IPAddress, "127.0.0.1" }
            });
            var got = new ManualResetEventSlim();
            client.DataReceived = (c, b, n) => got.Set();
            Assert.True(client.Connect());
            // ReceiveTimeout makes ReceiveFrom throw after 5 seconds instead of blocking forever
            // if nothing arrives.
            using (var peer = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { ReceiveTimeout = 5000 })
            {
                peer.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                // This SendData overload takes the destination endpoint, which is the peer's
                // OS-chosen port.
                client.SendData(new byte[] { 1 }, peer.LocalEndPoint);
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                // ReceiveFrom fills in from with the client's address and the port the OS gave it,
                // and the reply is sent back to that endpoint.
                peer.ReceiveFrom(new byte[8], ref from);
                Assert.Equal(IPAddress.Loopback, ((IPEndPoint)from).Address);
                peer.SendTo(new byte[] { 2 }, from);
                // The reply reaches DataReceived, which shows the client listens on the same port
                // it sent from.
                Assert.True(got.Wait(5000));
            }
            client.Disconnect();
        }
    }
}
