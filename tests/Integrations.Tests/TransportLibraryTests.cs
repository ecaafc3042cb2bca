/*
 * Exercises the TCP and UDP transports end to end over loopback sockets. Each test asks the
 * factory for transports on free ports, subscribes to their callback events, starts them, and then
 * waits on thread-safe collections or reset events that those callbacks fill from the library's
 * own threads. Every wait is bounded by Wait, so a lost event fails an assertion instead of
 * hanging the run. Transports are stopped in finally blocks so ports are handed back before the
 * next test. The last tests check port conflicts, stop and restart, and the factory's argument
 * checks.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using TransportLibrary;
using Xunit;
using static TransportLibrary.SerialHelper;

namespace Integrations.Tests
{
    // 120 TransportLibrary: TCP and UDP transports built through TransportFactory on 127.0.0.1.
    // UdpMulticast is not tested: it cannot be kept on loopback (it joins and sends on the
    // default-route interface, TTL 2).
    public class TransportLibraryTests
    {
        /// <summary>
        /// Upper bound in milliseconds for every wait on an event or a collection, so a callback
        /// that never comes fails its assertion after 5 seconds.
        /// </summary>
        const int Wait = 5000;

        /// <summary>
        /// Binds a loopback listener to port 0 so the OS picks a free port, reads that port back
        /// and stops the listener, leaving the port for the caller to bind.
        /// </summary>
        static int FreeTcpPort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            // After Start, LocalEndpoint holds the port the OS assigned rather than the 0 that was
            // requested.
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Same idea for UDP: a datagram socket is bound to port 0, and the using block closes it
        /// on return, which releases the port.
        /// </summary>
        static int FreeUdpPort()
        {
            using (var s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                s.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)s.LocalEndPoint).Port;
            }
        }

        // Cleanup only: a transport that cannot stop is left to end with the test process.
        static void StopQuietly(TransportLayerBase transport)
        {
            // Only TransportLibraryException is swallowed, so any other exception from Stop still
            // fails the test.
            try { transport.Stop(); } catch (TransportLibraryException) { }
        }

        /// <summary>
        /// The callbacks pass a buffer together with a count, and only the first count bytes are
        /// payload, so the decode is limited to them.
        /// </summary>
        static string Text(byte[] bytes, int count) => Encoding.ASCII.GetString(bytes, 0, count);

        static byte[] Bytes(string s) => Encoding.ASCII.GetBytes(s);

        [Fact]
        public void Tcp_ServerAndClient_ExchangeBytesBothWays_WithConnectedAndReceivedEvents()
        {
            int port = FreeTcpPort();
            var server = TransportFactory.GetTcpServerTransportObject("127.0.0.1", port);
            TransportLayerClientBase serverSide = null;
            EndPoint acceptedFrom = null;
            var accepted = new ManualResetEventSlim();
            var serverGot = new BlockingCollection<string>();
            // Raised once for each accepted connection. The handler hooks the data event before
            // calling Start on the connection object and sets accepted last, so the test reads
            // serverSide only after it has been assigned.
            server.ClientConnectionObjectCreatedCallBackEvent += (sender, conn, ep, bytes, n) =>
            {
                serverSide = conn;
                acceptedFrom = ep;
                conn.ProcessDataCallBackEvent += (s, b, count) => serverGot.Add(Text(b, count));
                conn.Start();
                accepted.Set();
            };
            server.Start();

            // Argument order shared with the other TCP client tests: a 200 ms receive timeout,
            // maxRetry 0, and 200 ms between connection attempts.
            var client = TransportFactory.GetTcpClientTransportObject("127.0.0.1", port, 200, 0, 1024, 200, true);
            var connected = new ManualResetEventSlim();
            var clientGot = new BlockingCollection<string>();
            // Only IsConnected opens the gate; every other status is ignored here.
            client.ConnectionStatusCallBackEvent += (s, status) => { if (status == DeviceStatus.IsConnected) connected.Set(); };
            client.ProcessDataCallBackEvent += (s, b, count) => clientGot.Add(Text(b, count));
            try
            {
                client.Start();
                Assert.True(connected.Wait(Wait), "client never raised IsConnected");
                Assert.True(accepted.Wait(Wait), "server never raised ClientConnectionObjectCreated");
                Assert.IsType<TcpConnection>(serverSide);
                Assert.Equal(IPAddress.Loopback, ((IPEndPoint)acceptedFrom).Address);

                // SendData returns the number of bytes handed over: "ping" in ASCII is 4 bytes.
                Assert.Equal(4, client.SendData(Bytes("ping")));
                // Blocks until the server-side data handler adds text, or until Wait runs out.
                Assert.True(serverGot.TryTake(out var atServer, Wait));
                Assert.Equal("ping", atServer);

                Assert.Equal(4, serverSide.SendData(Bytes("pong")));
                Assert.True(clientGot.TryTake(out var atClient, Wait));
                Assert.Equal("pong", atClient);
            }
            finally
            {
                // The client stops first, then the accepted connection (null if no accept ever
                // happened), and the listener last, with a failing stop ignored.
                client.Stop();
                serverSide?.Stop();
                StopQuietly(server);
            }
        }

        [Fact]
        public void UdpServer_MakesOneClientObjectPerSender_AndDeliversItsDatagrams()
        {
            // The client binds clientPort, so the test knows in advance which sender endpoint the
            // server will see.
            int serverPort = FreeUdpPort();
            int clientPort = FreeUdpPort();
            var server = TransportFactory.GetUdpServerTransportObject("127.0.0.1", serverPort, 200);
            var created = new List<Tuple<EndPoint, string>>();
            var perClient = new BlockingCollection<Tuple<string, EndPoint>>();
            // Records each client object the server creates, with its endpoint and the datagram
            // that caused it. The list is locked because the event is raised on a library thread
            // while the test reads the list later.
            server.ClientConnectionObjectCreatedCallBackEvent += (sender, conn, ep, bytes, n) =>
            {
                lock (created) created.Add(Tuple.Create(ep, Text(bytes, n)));
                // The per-client data event also reports the sender, which the test compares with
                // the client's own endpoint.
                conn.UdpProcessDataCallBackEvent += (s, b, count, from) => perClient.Add(Tuple.Create(Text(b, count), from));
            };
            var client = TransportFactory.GetUdpClientTransportObject("127.0.0.1", clientPort, "127.0.0.1", serverPort, true, 200);
            try
            {
                server.Start();
                client.Start();
                client.SendData(Bytes("one"));
                client.SendData(Bytes("two"));

                // "one" is asserted to come through perClient even though it is also the datagram
                // that created the client object. The datagram that creates the object must
                // therefore still reach the data event subscribed inside the creation handler.
                Assert.True(perClient.TryTake(out var first, Wait));
                Assert.True(perClient.TryTake(out var second, Wait));
                Assert.Equal("one", first.Item1);
                Assert.Equal("two", second.Item1);
                Assert.Equal(new IPEndPoint(IPAddress.Loopback, clientPort), second.Item2);
                lock (created)
                {
                    var only = Assert.Single(created);
                    Assert.Equal(new IPEndPoint(IPAddress.Loopback, clientPort), only.Item1);
                    Assert.Equal("one", only.Item2);
                }
            }
            finally
            {
                StopQuietly(client);
                StopQuietly(server);
            }
        }

        [Fact]
        public void UdpConnection_PeersExchangeBothWays_ConnectedOnFirstDatagram_OtherSendersDropped()
        {
            // a and b point at each other. stranger also sends to b, but b's remote endpoint is a,
            // so b has to tell the two senders apart.
            int portA = FreeUdpPort(), portB = FreeUdpPort(), portX = FreeUdpPort();
            var a = TransportFactory.GetUdpClientTransportObject("127.0.0.1", portA, "127.0.0.1", portB, true, 200);
            var b = TransportFactory.GetUdpClientTransportObject("127.0.0.1", portB, "127.0.0.1", portA, true, 200);
            var stranger = TransportFactory.GetUdpClientTransportObject("127.0.0.1", portX, "127.0.0.1", portB, true, 200);
            var atA = new BlockingCollection<string>();
            var atB = new BlockingCollection<string>();
            var bStatus = new List<DeviceStatus>();
            a.ProcessDataCallBackEvent += (s, bytes, n) => atA.Add(Text(bytes, n));
            b.ProcessDataCallBackEvent += (s, bytes, n) => atB.Add(Text(bytes, n));
            b.ConnectionStatusCallBackEvent += (s, status) => { lock (bStatus) bStatus.Add(status); };
            try
            {
                a.Start();
                b.Start();
                stranger.Start();

                // stranger sends before a. If b accepted any sender, "not-for-b" would arrive
                // ahead of "hello" and the Equal below would fail.
                stranger.SendData(Bytes("not-for-b"));
                a.SendData(Bytes("hello"));
                Assert.True(atB.TryTake(out var gotB, Wait));
                Assert.Equal("hello", gotB);

                b.SendData(Bytes("back"));
                Assert.True(atA.TryTake(out var gotA, Wait));
                Assert.Equal("back", gotA);

                a.SendData(Bytes("again"));
                Assert.True(atB.TryTake(out gotB, Wait));
                Assert.Equal("again", gotB);
                // After three exchanges nothing more is waiting at b: the stranger's datagram was
                // dropped, not queued.
                Assert.Empty(atB);
                // b saw two datagrams from a and one from the stranger, yet raised exactly one
                // status, IsConnected.
                lock (bStatus) Assert.Equal(DeviceStatus.IsConnected, Assert.Single(bStatus));
            }
            finally
            {
                StopQuietly(a);
                StopQuietly(b);
                StopQuietly(stranger);
            }
        }

        [Fact]
        public void TcpClient_WithRetryForever_ReconnectsAfterServerDropsIt()
        {
            int port = FreeTcpPort();
            var server = TransportFactory.GetTcpServerTransportObject("127.0.0.1", port);
            var serverSides = new BlockingCollection<TransportLayerClientBase>();
            // Both the first connection and the reconnect land here. The server-side objects are
            // never started and get no data handler.
            server.ClientConnectionObjectCreatedCallBackEvent += (sender, conn, ep, bytes, n) => serverSides.Add(conn);
            server.Start();

            // maxRetry 0 (as 063 uses it): keep reconnecting, connectionTimeOut ms apart.
            var client = TransportFactory.GetTcpClientTransportObject("127.0.0.1", port, 200, 0, 1024, 100, true);
            var statuses = new BlockingCollection<DeviceStatus>();
            client.ConnectionStatusCallBackEvent += (s, status) => statuses.Add(status);
            try
            {
                client.Start();
                // The collection keeps statuses in the order they were raised, so they are read as
                // the sequence IsConnected, IsNotConnected, IsConnected.
                Assert.True(statuses.TryTake(out var s1, Wait));
                Assert.Equal(DeviceStatus.IsConnected, s1);
                Assert.True(serverSides.TryTake(out var firstSide, Wait));

                // The server drops the client: stopping the (not started) server-side object closes its socket.
                firstSide.Stop();

                // Closing the server-side socket must show up at the client as IsNotConnected,
                // followed by a fresh IsConnected from the retry loop, attempts being 100 ms
                // apart.
                Assert.True(statuses.TryTake(out var s2, Wait));
                Assert.Equal(DeviceStatus.IsNotConnected, s2);
                Assert.True(statuses.TryTake(out var s3, Wait));
                Assert.Equal(DeviceStatus.IsConnected, s3);
                Assert.True(serverSides.TryTake(out var secondSide, Wait), "server never saw the reconnect");
                // The second server-side object is stopped too, so its socket does not outlive the
                // test.
                secondSide.Stop();
            }
            finally
            {
                client.Stop();
                StopQuietly(server);
            }
        }

        [Fact]
        public void TcpClient_WithOneSecondReceiveTimeout_StaysConnectedWhileQuiet_ThenReceives()
        {
            // 063 opens its ELI and RCGIF links so: a 1000 ms receive timeout, retrying forever.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            // A plain TcpListener stands in for the peer so that nothing on the far side sends or
            // reads unless the test does it.
            listener.Start();
            var client = TransportFactory.GetTcpClientTransportObject("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, 1000, 0, 1024, 100, true);
            var statuses = new BlockingCollection<DeviceStatus>();
            var got = new BlockingCollection<string>();
            client.ConnectionStatusCallBackEvent += (s, status) => statuses.Add(status);
            client.ProcessDataCallBackEvent += (s, b, n) => got.Add(Text(b, n));
            try
            {
                client.Start();
                // AcceptSocket blocks until the client connects, which is why client.Start has to
                // come first.
                using (var side = listener.AcceptSocket())
                {
                    Assert.True(statuses.TryTake(out var s1, Wait));
                    Assert.Equal(DeviceStatus.IsConnected, s1);
                    // 2500 ms of silence spans at least two 1000 ms receive timeouts. An expired
                    // receive timeout must not be reported as a status change.
                    Assert.False(statuses.TryTake(out var s2, 2500), "link went " + s2 + " while quiet");
                    // Data sent after the quiet spell must still reach the client's data event,
                    // which shows the receive loop kept running through the timeouts.
                    side.Send(Bytes("frame"));
                    Assert.True(got.TryTake(out var frame, Wait));
                    Assert.Equal("frame", frame);
                }
            }
            finally
            {
                client.Stop();
                listener.Stop();
            }
        }

        [Fact]
        public void TcpClient_GivesUpAfterMaxRetriesConsecutiveFailures()
        {
            int port = FreeTcpPort(); // nothing listens there: every connect is refused
            // maxRetry 3 with 50 ms between attempts against a port where every connect is
            // refused.
            var client = TransportFactory.GetTcpClientTransportObject("127.0.0.1", port, 200, 3, 1024, 50, true);
            int errors = 0;
            var statuses = new BlockingCollection<DeviceStatus>();
            // Counts only SocketException errors. Interlocked is used because the event fires on a
            // library thread.
            client.ErrorHandlerCallBackEvent += (s, e) => { if (e is SocketException) Interlocked.Increment(ref errors); };
            client.ConnectionStatusCallBackEvent += (s, status) => statuses.Add(status);
            try
            {
                client.Start();
                // The first and only status raised is MaxRetriesAttempted; no status is reported
                // for each refused attempt.
                Assert.True(statuses.TryTake(out var status, Wait));
                Assert.Equal(DeviceStatus.MaxRetriesAttempted, status);
                // Three refused connects give exactly 3 errors. Volatile.Read makes the other
                // thread's increments visible here.
                Assert.Equal(3, Volatile.Read(ref errors));
                // 300 ms is six retry intervals of 50 ms, and no further status may appear in that
                // time.
                Assert.False(statuses.TryTake(out _, 300), "client kept trying after giving up");
            }
            finally
            {
                client.Stop();
            }
        }

        [Fact]
        public void Servers_ReportPortInUse_TcpThroughErrorEvent_UdpByThrowingFromStart()
        {
            // Listening on the socket keeps the port held while the library tries to bind it.
            using (var busy = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                busy.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                busy.Listen(1);
                int port = ((IPEndPoint)busy.LocalEndPoint).Port;
                var tcp = TransportFactory.GetTcpServerTransportObject("127.0.0.1", port);
                var error = new BlockingCollection<Exception>();
                tcp.ErrorHandlerCallBackEvent += (s, e) => error.Add(e);
                tcp.Start(); // bind happens on the listener thread
                // The TCP server's failure arrives only through ErrorHandlerCallBackEvent, since
                // its bind runs off the calling thread and Start returns normally.
                Assert.True(error.TryTake(out var e1, Wait));
                Assert.Equal(SocketError.AddressAlreadyInUse, Assert.IsType<SocketException>(e1).SocketErrorCode);
                StopQuietly(tcp);
            }

            using (var busy = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                // Mono sets SO_REUSEADDR on every UDP socket; the holder must refuse sharing.
                busy.ExclusiveAddressUse = true;
                busy.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                int port = ((IPEndPoint)busy.LocalEndPoint).Port;
                var udp = TransportFactory.GetUdpServerTransportObject("127.0.0.1", port, 200);
                // The UDP server binds inside Start, so the conflict surfaces as an exception
                // thrown from Start itself.
                var ex = Assert.Throws<TransportLibraryException>(() => udp.Start());
                // The SocketException sits either directly inside the thrown exception or one
                // TransportLibraryException deeper; this unwraps the extra level when it is
                // present.
                var inner = ex.InnerException is TransportLibraryException ? ex.InnerException.InnerException : ex.InnerException;
                Assert.Equal(SocketError.AddressAlreadyInUse, Assert.IsType<SocketException>(inner).SocketErrorCode);
            }
        }

        [Fact]
        public void Servers_AndUdpConnection_StopCleanly_AndGiveTheirPortsBack()
        {
            int tcpPort = FreeTcpPort();
            var tcp = TransportFactory.GetTcpServerTransportObject("127.0.0.1", tcpPort);
            tcp.Start(); // bind happens on the listener thread
            // Deadline for the probe loop below. Connecting successfully proves the listener
            // thread has bound the port.
            var until = DateTime.UtcNow.AddMilliseconds(Wait);
            while (true)
            {
                try { using (var probe = new TcpClient()) probe.Connect(IPAddress.Loopback, tcpPort); break; }
                catch (SocketException) when (DateTime.UtcNow < until) { Thread.Sleep(50); }
            }
            tcp.Stop();
            // Starting a fresh listener on the same port only works if Stop really closed the
            // server's socket; otherwise Start throws.
            var again = new TcpListener(IPAddress.Loopback, tcpPort);
            again.Start();
            again.Stop();

            // Start followed at once by Stop must not throw.
            var udpServer = TransportFactory.GetUdpServerTransportObject("127.0.0.1", FreeUdpPort(), 200);
            udpServer.Start();
            udpServer.Stop();

            var udp = TransportFactory.GetUdpClientTransportObject("127.0.0.1", FreeUdpPort(), "127.0.0.1", FreeUdpPort(), true, 200);
            // Two start/stop cycles on the same ports show that a stopped UdpConnection can be
            // started again.
            udp.Start();
            udp.Stop();
            udp.Start();
            udp.Stop();
        }

        [Fact]
        public void Factory_RejectsWrongConnectionTypeAndMissingAddresses()
        {
            // Every factory rejects a ConnectionType that does not belong to it, and an address
            // that is empty or null, with ArgumentException.
            Assert.Throws<ArgumentException>(() => TransportFactory.GetTcpClientTransportObject("127.0.0.1", 1, type: ConnectionType.UdpClient));
            Assert.Throws<ArgumentException>(() => TransportFactory.GetTcpClientTransportObject("", 1));
            Assert.Throws<ArgumentException>(() => TransportFactory.GetTcpClientTransportObject(null));
            Assert.Throws<ArgumentException>(() => TransportFactory.GetUdpClientTransportObject("127.0.0.1", 1, "127.0.0.1", 2, type: ConnectionType.TcpClient));
            Assert.Throws<ArgumentException>(() => TransportFactory.GetTcpServerTransportObject("127.0.0.1", 1, ConnectionType.UdpServer));
            Assert.Throws<ArgumentException>(() => TransportFactory.GetTcpServerTransportObject(null, 1));
            Assert.Throws<ArgumentException>(() => TransportFactory.GetUdpServerTransportObject("127.0.0.1", 1, type: ConnectionType.TcpServer));
            Assert.Throws<ArgumentException>(() => TransportFactory.GetUdpServerTransportObject("", 1));
            Assert.Throws<ArgumentException>(() => TransportFactory.GetUdpMulticastTransportObject("239.1.2.3", 1, ConnectionType.UdpClient));
            Assert.Throws<ArgumentException>(() => TransportFactory.GetUdpMulticastTransportObject("", 1));
            // The serial factory applies the same checks, with the port name playing the part of
            // the address.
            Assert.Throws<ArgumentException>(() => TransportFactory.GetSerialTransportObject(BaudRateEnum.B9600, Parity.None, StopBits.One, DataBitsEnum.D8, "COM1", FlowControlEnum.None, Handshake.None, type: ConnectionType.TcpClient));
            Assert.Throws<ArgumentException>(() => TransportFactory.GetSerialTransportObject(BaudRateEnum.B9600, Parity.None, StopBits.One, DataBitsEnum.D8, "", FlowControlEnum.None, Handshake.None));

            // The default type of each factory builds its transport.
            Assert.IsType<TcpConnection>(TransportFactory.GetTcpClientTransportObject("127.0.0.1", 1));
            // Only construction is checked here; none of these objects is started or stopped.
            Assert.IsType<UdpConnection>(TransportFactory.GetUdpClientTransportObject("127.0.0.1", 1, "127.0.0.1", 2));
            Assert.IsType<TcpServer>(TransportFactory.GetTcpServerTransportObject("127.0.0.1", 1));
            Assert.IsType<UdpServer>(TransportFactory.GetUdpServerTransportObject("127.0.0.1", 1));
            Assert.IsType<UdpMulticast>(TransportFactory.GetUdpMulticastTransportObject("239.1.2.3", 1));
        }
    }
}
