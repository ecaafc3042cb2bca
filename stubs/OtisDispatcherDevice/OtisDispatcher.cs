// Stand-in for an OTIS destination-dispatch system (a device): the dispatcher (DES) and its DECs, on
// 127.0.0.1, speaking UDP with the OTIS message library (lib/OTISElevatorProtocolMessages):
//  - sends the DES heartbeat (ICD 2) every interval to the driver's unicast heartbeat port, while Beating;
//  - receives the driver's heartbeats on its own heartbeat port;
//  - receives the packets the driver sends to a DEC (allowed floors, authorized floors = the call a card
//    may make) on the DEC port, and acknowledges each (packet id + DecIsOnlineReply) to the driver's DEC port;
//  - sends a card read at a DEC (security credential data) or the list of DECs online to the driver's DES port,
//    and records the driver's acknowledgements on its DES port;
//  - on connection (the first driver heartbeat heard since it started or since its own heartbeats fell silent)
//    reports its DEC online: the DEC it plays, at its DEC socket's address (127.0.0.1: subnet 0, DEC 1).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using OTISElevatorProtocolMessages.Messages;

namespace OtisDispatcherDevice
{
    /// <summary>The driver's ports this stand-in talks to, and its own (the driver's OtisAppconfigReader names).</summary>
    public class DispatcherPorts
    {
        /// <summary>Driver: SSReceiveUnicastHeartbeatPortNumber4mDES, SsReceiveUnicastPortNumber4MDes, SsReceiveUnicastPortNumber4mDEC.</summary>
        public int DriverHeartbeat = 48804, DriverDes = 48806, DriverDec = 48807;
        /// <summary>Stand-in: DESUnicastHeartbeatPortNumber, SsSendUnicastPortNumber2Des, SsSendUnicastPortNumber2DEC.</summary>
        public int Heartbeat = 48805, Des = 48808, Dec = 48809;
    }

    /// <summary>One packet received.</summary>
    public class ReceivedPacket
    {
        public string Port { get; set; }
        public byte[] Data { get; set; }
        /// <summary>Packet type after the packet id (DEC / DES ports) or at the start (heartbeats).</summary>
        public PacketType Type { get; set; }
        public int PacketId { get; set; }
        public override string ToString() { return Port + " " + Type + " id " + PacketId + " (" + Data.Length + " bytes)"; }
    }

    public class OtisDispatcher : IDisposable
    {
        private readonly IPAddress host = IPAddress.Loopback;
        private readonly UdpClient heartbeatSocket, desSocket, decSocket;
        private readonly List<ReceivedPacket> received = new List<ReceivedPacket>();
        private readonly Timer beat;
        private int packetId = 1000;
        private volatile bool stopped, connected;

        public OtisDispatcher(DispatcherPorts ports, int heartbeatIntervalMs)
        {
            Ports = ports;
            heartbeatSocket = Bind(ports.Heartbeat);
            desSocket = Bind(ports.Des);
            decSocket = Bind(ports.Dec);
            Listen(heartbeatSocket, "heartbeat", 0);
            Listen(desSocket, "DES", 4);
            Listen(decSocket, "DEC", 4);
            beat = new Timer(_ => { if (Beating) SendHeartbeat(); else connected = false; }, null, 0, heartbeatIntervalMs);
        }

        public DispatcherPorts Ports { get; private set; }

        /// <summary>While true, the DES heartbeat goes out every interval (false: the DES falls silent).</summary>
        public volatile bool Beating = true;

        public ReceivedPacket[] Received { get { lock (received) return received.ToArray(); } }

        /// <summary>Raised with a line for each report of DECs online the stand-in sends on connection.</summary>
        public event Action<string> DecsReported;

        public ReceivedPacket WaitFor(Func<ReceivedPacket, bool> match, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            do
            {
                var p = Received.FirstOrDefault(match);
                if (p != null) return p;
                Thread.Sleep(20);
            } while (DateTime.UtcNow < end);
            return null;
        }

        public void SendHeartbeat()
        {
            Send(heartbeatSocket, HeartBeatV2.CreateV2Heartbeat(0), Ports.DriverHeartbeat);
        }

        /// <summary>A card read at the DEC subnet.id (its address is the DES's first two octets, subnet, id): bits of card data.</summary>
        public int SendCardRead(byte decSubnet, byte decId, int bits, byte[] cardData)
        {
            object arg = null;
            var message = new DecSecurityCredentialData { DecSubnet = decSubnet, DecId = decId, CardDataLength = bits, CardData = cardData }.PrepareData(ref arg);
            return SendWithId(desSocket, message, Ports.DriverDes);
        }

        /// <summary>The DECs of subnet thirdOctet that are online (DEC online / emergency request).</summary>
        public int SendDecOnline(byte thirdOctet, params byte[] decIds)
        {
            int id = Interlocked.Increment(ref packetId);
            object arg = null;
            var data = new DECOnline { PacketId = id, ThirdOctet = thirdOctet, OnlineDecIds = decIds }.PrepareData(ref arg);
            Send(desSocket, data, Ports.DriverDes);
            return id;
        }

        private int SendWithId(UdpClient socket, byte[] message, int port)
        {
            int id = Interlocked.Increment(ref packetId);
            var data = new byte[4 + message.Length];
            Array.Copy(BitConverter.GetBytes(id), data, 4);
            Array.Copy(message, 0, data, 4, message.Length);
            Send(socket, data, port);
            return id;
        }

        private void Send(UdpClient socket, byte[] data, int port)
        {
            try { socket.Send(data, data.Length, new IPEndPoint(host, port)); }
            catch (ObjectDisposedException) { }
            catch (SocketException) { }
        }

        private UdpClient Bind(int port)
        {
            return new UdpClient(new IPEndPoint(host, port));
        }

        private void Listen(UdpClient socket, string name, int typeOffset)
        {
            var t = new Thread(() =>
            {
                while (!stopped)
                {
                    try
                    {
                        var from = new IPEndPoint(IPAddress.Any, 0);
                        byte[] data = socket.Receive(ref from);
                        var p = new ReceivedPacket
                        {
                            Port = name, Data = data,
                            Type = data.Length >= typeOffset + 2 ? (PacketType)BitConverter.ToInt16(data, typeOffset) : PacketType.None,
                            PacketId = typeOffset == 4 && data.Length >= 4 ? BitConverter.ToInt32(data, 0) : 0,
                        };
                        lock (received) received.Add(p);
                        // Connected: the DES reports the DECs it has online (the driver brings their kiosks online from it).
                        if (name == "heartbeat" && Beating && !connected)
                        {
                            connected = true;
                            byte[] dec = ((IPEndPoint)decSocket.Client.LocalEndPoint).Address.GetAddressBytes();
                            int id = SendDecOnline(dec[2], dec[3]);
                            DecsReported?.Invoke("DECs online reported: subnet " + dec[2] + ", DEC " + dec[3] + ", packet id " + id);
                        }
                        // A DEC acknowledges what the driver sends it.
                        if (name == "DEC" && (p.Type == PacketType.DecAuthorizedFloors || p.Type == PacketType.DecAllowedFloors))
                        {
                            var ack = new byte[6];
                            Array.Copy(BitConverter.GetBytes(p.PacketId), ack, 4);
                            Array.Copy(BitConverter.GetBytes((short)PacketType.DecIsOnlineReply), 0, ack, 4, 2);
                            Send(decSocket, ack, Ports.DriverDec);
                        }
                    }
                    catch (SocketException) { if (stopped) return; }
                    catch (ObjectDisposedException) { return; }
                }
            }) { IsBackground = true, Name = "OTIS stand-in " + name };
            t.Start();
        }

        /// <summary>The call (authorized floors) a packet received on the DEC port carries, or null.</summary>
        public static Dictionary<string, object> Call(ReceivedPacket p)
        {
            if (p == null || p.Type != PacketType.DecAuthorizedFloors) return null;
            object arg = null;
            return new DECAuthorizedFloorMessage().ParseData(p.Data.Skip(4).ToArray(), ref arg);
        }

        public void Stop()
        {
            stopped = true;
            beat.Dispose();
            heartbeatSocket.Close();
            desSocket.Close();
            decSocket.Close();
        }

        public void Dispose() { Stop(); }
    }
}
