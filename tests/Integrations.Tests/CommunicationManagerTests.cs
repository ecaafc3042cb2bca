/*
 * Drives the communication manager singleton over a real loopback TCP connection. Each test's
 * Channel listens on a free port and has the manager open a one-channel TCP client to it, with
 * FrameProtocol as the protocol layer. The accepted socket is kept as the device's side. Tests
 * write raw frame bytes on that socket, read back the acknowledgements the manager sends, and wait
 * on a semaphore released once per message handed to the data callback. A last test builds a
 * serial channel on a port that cannot open and expects the failure through the error callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CommunicationManager;
using ProtocolInterface;
using TransportLibrary.v2;
using Xunit;
using CommManager = CommunicationManager.CommunicationManager;

namespace Integrations.Tests
{
    public class CommunicationManagerTests
    {
        /// <summary>
        /// A small protocol for the tests: a frame is 0x7E, a length byte, that many payload bytes,
        /// 0x7F; each whole frame is acknowledged with 0x06 and its first payload byte.
        /// </summary>
        private sealed class FrameProtocol : IProtocolLayer, IProtocolMessage
        {
            /// <summary>
            /// The command factory is null and the sending members below return fixed empty values;
            /// these tests only use the receive path.
            /// </summary>
            public IProtocolCommandFactory GetCommandFactory() { return null; }
            public bool IsTransportLayerNeeded { get { return true; } }

            /// <summary>
            /// Frame size is the length byte plus 3. Example: 7E 02 11 22 7F has receivedData[1] =
            /// 2, so five bytes are needed; with five present it returns 5 and queues ack 06 11.
            /// With only 7E 02 33 (three bytes) it returns 0 and sets no ack, and the split-frame
            /// test expects those bytes to be held until the rest arrives. The marker bytes
            /// themselves are not examined.
            /// </summary>
            public int CheckHealthOfPacketAndSendAck(byte[] receivedData, int numberOfBytes, out byte[] ackToSend, out bool sendAckIsNeeded, ref object protocolLayerContext)
            {
                ackToSend = null;
                sendAckIsNeeded = false;
                // Testing numberOfBytes < 2 first keeps receivedData[1] from being read before the
                // length byte exists.
                if (numberOfBytes < 2 || numberOfBytes < receivedData[1] + 3)
                    return 0;
                int frameLength = receivedData[1] + 3;
                // The ack echoes the first payload byte so each test can tell which frame was
                // acknowledged.
                ackToSend = new byte[] { 0x06, receivedData[2] };
                sendAckIsNeeded = true;
                return frameLength;
            }

            /// <summary>
            /// Returns this same instance as the single parsed message and reports it as a
            /// response.
            /// </summary>
            public ProtocolMessageType ParseData(byte[] data, ref object context, out IList<IProtocolMessage> messages, out byte[] nextMessage)
            {
                messages = new List<IProtocolMessage> { this };
                nextMessage = null;
                return ProtocolMessageType.Response;
            }

            /// <summary>
            /// Cuts the payload out by the length byte: for 7E 02 11 22 7F it skips two bytes and
            /// takes two, giving 11 22. The first test also expects a "Type" entry holding this
            /// class's full name, which this method does not add.
            /// </summary>
            public Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
            {
                return new Dictionary<string, object> { { "Payload", data.Skip(2).Take(data[1]).ToArray() } };
            }

            public byte[] PrepareData(ref object context) { return null; }
            public bool IsAckNeeded { get { return false; } }
            public object Parameter { get; set; }
            public int TimeOut { get { return 0; } }
            public int RetryCount { get { return 0; } }
        }

        /// <summary>
        /// Owns one device id, one listener and one manager channel per test; disposing it drops
        /// the panel from the shared singleton.
        /// </summary>
        private sealed class Channel : IDisposable
        {
            /// <summary>
            /// Port 0 lets the OS pick a free port, which the constructor reads back from
            /// LocalEndpoint for the channel settings.
            /// </summary>
            public readonly TcpListener Device = new TcpListener(IPAddress.Loopback, 0);
            public readonly Guid DeviceId = Guid.NewGuid();
            public readonly FrameProtocol Protocol = new FrameProtocol();
            /// <summary>
            /// Filled on the manager's callback thread, so readers lock it.
            /// </summary>
            public readonly List<Dictionary<string, object>> Received = new List<Dictionary<string, object>>();
            /// <summary>
            /// Released once per message handed to the data callback; tests call Wait once for each
            /// message they expect.
            /// </summary>
            public readonly SemaphoreSlim ReceivedSignal = new SemaphoreSlim(0);
            public readonly ManualResetEventSlim Connected = new ManualResetEventSlim();
            public Socket DeviceSide;

            public Channel()
            {
                // The listener must be running before CreateChannel, since the TCP client connects
                // to it.
                Device.Start();
                CommManager.Instance.InitializePanel(new DeviceSettings { DeviceId = DeviceId, NumberOfChannels = 1 });
                CommManager.Instance.CreateChannel(DeviceId, new CommunicationChannelSettings
                {
                    ConnectionType = ConnectionType.TcpClient,
                    TransportParameters = new Dictionary<string, object>
                    {
                        { TransportLayerConstants.IPADDRESS, "127.0.0.1" },
                        { TransportLayerConstants.IPPORT, ((IPEndPoint)Device.LocalEndpoint).Port }
                    },
                    DataReceivedCallback = (s, e) => { lock (Received) Received.Add(e.Values); ReceivedSignal.Release(); },
                    ChannelConnectionChangedCallback = (s, e) => { if (e.IsConnected) Connected.Set(); }
                }, Protocol);
                // Blocks until the manager's client connects. The 2-second receive timeout makes
                // ReadAck throw instead of hanging when no ack comes.
                DeviceSide = Device.AcceptSocket();
                DeviceSide.ReceiveTimeout = 2000;
                // The connection callback can come after the accept, so the constructor waits for
                // it before any test sends data.
                Assert.True(Connected.Wait(10000));
            }

            public byte[] ReadAck()
            {
                var ack = new byte[2];
                int read = 0;
                // Receive may return fewer bytes than asked, so the loop keeps filling the rest of
                // the buffer until both ack bytes are in.
                while (read < 2)
                    read += DeviceSide.Receive(ack, read, 2 - read, SocketFlags.None);
                return ack;
            }

            public void Dispose()
            {
                // The panel is dropped while the device socket and listener are still open.
                CommManager.Instance.DropPanel(new Dictionary<string, object> { { "DeviceId", DeviceId } });
                DeviceSide.Close();
                Device.Stop();
            }
        }

        [Fact]
        public void ChannelOpensTcpConnectionAndHandsReceivedFramesToTheProtocolLayer()
        {
            using (var channel = new Channel())
            {
                channel.DeviceSide.Send(new byte[] { 0x7E, 0x02, 0x11, 0x22, 0x7F });

                Assert.Equal(new byte[] { 0x06, 0x11 }, channel.ReadAck());
                Assert.True(channel.ReceivedSignal.Wait(10000));
                // Single also proves the frame produced exactly one message.
                var values = channel.Received.Single();
                Assert.Equal(new byte[] { 0x11, 0x22 }, (byte[])values["Payload"]);
                Assert.Equal(typeof(FrameProtocol).FullName, values["Type"]);
            }
        }

        [Fact]
        public void FrameSplitAcrossReadsIsJoinedAndFollowingBytesWaitForTheirFrame()
        {
            using (var channel = new Channel())
            {
                channel.DeviceSide.Send(new byte[] { 0x7E, 0x02, 0x33 });
                // Three bytes are fewer than the five this frame needs, so nothing may be handed
                // on yet; the pause gives the manager time to deliver something if it were going
                // to.
                Thread.Sleep(200);
                Assert.Empty(channel.Received);

                // The rest of the frame and the start of the next one arrive together.
                channel.DeviceSide.Send(new byte[] { 0x44, 0x7F, 0x7E, 0x01 });
                // Only the first frame is whole, because 7E 01 still waits for its rest, so Single
                // still finds one message.
                Assert.Equal(new byte[] { 0x06, 0x33 }, channel.ReadAck());
                Assert.True(channel.ReceivedSignal.Wait(10000));
                Assert.Equal(new byte[] { 0x33, 0x44 }, (byte[])channel.Received.Single()["Payload"]);

                // Completes the pending frame 7E 01 55 7F: length 1, so four bytes, payload 55.
                channel.DeviceSide.Send(new byte[] { 0x55, 0x7F });
                Assert.Equal(new byte[] { 0x06, 0x55 }, channel.ReadAck());
                Assert.True(channel.ReceivedSignal.Wait(10000));
                Assert.Equal(new byte[] { 0x55 }, (byte[])channel.Received.Last()["Payload"]);
            }
        }

        [Fact]
        public void TwoFramesInOneReadAreBothAcknowledgedAndHandled()
        {
            using (var channel = new Channel())
            {
                channel.DeviceSide.Send(new byte[] { 0x7E, 0x01, 0x66, 0x7F, 0x7E, 0x01, 0x77, 0x7F });

                Assert.Equal(new byte[] { 0x06, 0x66 }, channel.ReadAck());
                Assert.Equal(new byte[] { 0x06, 0x77 }, channel.ReadAck());
                Assert.True(channel.ReceivedSignal.Wait(10000));
                Assert.True(channel.ReceivedSignal.Wait(10000));
                // Payloads are sorted before comparing, so the check does not depend on the order
                // the two callbacks ran in.
                lock (channel.Received)
                    Assert.Equal(new byte[] { 0x66, 0x77 }, channel.Received.Select(v => ((byte[])v["Payload"])[0]).OrderBy(b => b).ToArray());
            }
        }

        [Fact]
        public void SerialChannelBuildsFromThePortNameAloneAndReportsAPortThatWillNotOpen()
        {
            var deviceId = Guid.NewGuid();
            var errors = new List<CommunicationManagerException>();
            var failed = new ManualResetEventSlim();
            CommManager.Instance.InitializePanel(new DeviceSettings { DeviceId = deviceId });
            try
            {
                Guid channelId = CommManager.Instance.CreateChannel(deviceId, new CommunicationChannelSettings
                {
                    ConnectionType = ConnectionType.SerialPort,
                    TransportParameters = new Dictionary<string, object> { { TransportLayerConstants.SERIALPORT, "/dev/ttyNoSuchPort" } },
                    ErrorCallback = (s, e) => { lock (errors) errors.Add(e.Exception); failed.Set(); }
                }, new FrameProtocol());

                // CreateChannel still returns an id. The open failure comes later through
                // ErrorCallback, with the transport's exception as the inner one.
                Assert.NotEqual(Guid.Empty, channelId);
                Assert.True(failed.Wait(3000));
                Assert.IsType<TransportLibraryException>(errors[0].InnerException);
            }
            finally
            {
                // Runs even when an assert fails, so the singleton does not keep this panel.
                CommManager.Instance.DropPanel(new Dictionary<string, object> { { "DeviceId", deviceId } });
            }
        }
    }
}
