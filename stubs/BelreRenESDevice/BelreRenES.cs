// Stand-in for a BelreRen/TK elevator system (ES) of one group, talking UDP on 127.0.0.1 with the ElleTia driver
// (064) through the BelreRen message library. It listens where the driver sends (server heartbeats; data frames and
// acks) and sends where the driver listens (ES heartbeats; data frames and acks):
//   heartbeats: a HeartBeat naming its group every HeartbeatInterval while HeartbeatsOn;
//   SendStatus: an ES status frame for a kiosk (header ObjectID) at a landing; SendPin: a PIN entry at a kiosk;
//   every data frame received is recorded and answered with an AckNak carrying Answer (NO_ERROR: ack), unless Silent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BRAVEBEX.Elevator.BelreRen.ProtocolMessages;
using BRAVEBEX.Elevator.BelreRen.ProtocolMessages.TKMessages;

namespace BelreRenESDevice
{
    /// <summary>A datagram the ES received: on which port kind, its bytes, command and packet id (data frames).</summary>
    public class ReceivedFrame
    {
        public bool HeartBeat { get; set; }
        public byte[] Bytes { get; set; }
        public TKCommands Command { get; set; }
        public uint PacketID { get; set; }
        public DateTime At { get; set; }

        public override string ToString()
        {
            string matrix = "";
            if (!HeartBeat && Command == TKCommands.ESConfiguration)
            {
                var config = new ESConfiguration();
                config.DeSerialize(Bytes);
                matrix = " (landing matrix " + BitConverter.ToString(config.LandingMatrix) + ")";
            }
            return (HeartBeat ? "heartbeat " : Command + " #" + PacketID + " ") + BitConverter.ToString(Bytes) + matrix;
        }
    }

    public class BelreRenES : IDisposable
    {
        private readonly UdpClient heartBeatListener;
        private readonly UdpClient dataListener;
        private readonly UdpClient sender = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        private readonly List<ReceivedFrame> received = new List<ReceivedFrame>();
        private readonly Timer heartBeatTimer;
        private int packetId;
        private volatile bool disposed;

        /// <param name="groupNumber">the ES group (1-15)</param>
        /// <param name="driverHeartBeatPort">where the driver takes ES heartbeats (its ESHeartBeatUnicastUDPPort)</param>
        /// <param name="driverIncomingPort">where the driver takes frames and acks (its IncomingMessagesUDPPort)</param>
        /// <param name="serverHeartBeatPort">where this ES takes the driver's heartbeats (SSHeartBeatBroadcastUDPPort; 0: any free)</param>
        /// <param name="outgoingPort">where this ES takes the driver's frames and acks (OutgoingMessagesUDPPort; 0: any free)</param>
        public BelreRenES(byte groupNumber, int driverHeartBeatPort, int driverIncomingPort, int serverHeartBeatPort, int outgoingPort)
        {
            GroupNumber = groupNumber;
            DriverHeartBeatPort = driverHeartBeatPort;
            DriverIncomingPort = driverIncomingPort;
            HeartbeatInterval = TimeSpan.FromMilliseconds(200);
            HeartbeatsOn = true;
            Answer = TKErrorCodes.NO_ERROR;
            heartBeatListener = new UdpClient(new IPEndPoint(IPAddress.Loopback, serverHeartBeatPort));
            dataListener = new UdpClient(new IPEndPoint(IPAddress.Loopback, outgoingPort));
            new Thread(() => Receive(heartBeatListener, true)) { IsBackground = true, Name = "ES heartbeats" }.Start();
            new Thread(() => Receive(dataListener, false)) { IsBackground = true, Name = "ES frames" }.Start();
            heartBeatTimer = new Timer(_ => { if (HeartbeatsOn) Send(DriverHeartBeatPort, new HeartBeat { GroupNumber = GroupNumber }.Serialize()); }, null, TimeSpan.Zero, HeartbeatInterval);
        }

        public byte GroupNumber { get; private set; }
        public int DriverHeartBeatPort { get; private set; }
        public int DriverIncomingPort { get; private set; }
        public int ServerHeartBeatPort { get { return ((IPEndPoint)heartBeatListener.Client.LocalEndPoint).Port; } }
        public int OutgoingPort { get { return ((IPEndPoint)dataListener.Client.LocalEndPoint).Port; } }
        public TimeSpan HeartbeatInterval { get; private set; }

        /// <summary>Whether heartbeats go out (off: the ES falls silent).</summary>
        public bool HeartbeatsOn { get; set; }
        /// <summary>The response every data frame received is answered with.</summary>
        public TKErrorCodes Answer { get; set; }
        /// <summary>When set, data frames received are not answered at all.</summary>
        public bool Silent { get; set; }

        public ReceivedFrame[] Received { get { lock (received) return received.ToArray(); } }

        /// <summary>Sends an ES status frame for the kiosk (objectId) at the landing; returns its packet id.</summary>
        public uint SendStatus(byte landing, byte objectNumber, byte frontRear, uint objectId, byte status)
        {
            var frame = new ESStatus { Status = status };
            Fill(frame.TkMessageHeader, landing, objectNumber, frontRear, objectId);
            Send(DriverIncomingPort, frame.Serialize());
            return frame.TkMessageHeader.PacketID;
        }

        /// <summary>Sends a PIN entered at the kiosk (objectId): its digits two to a byte, padded with F.</summary>
        public uint SendPin(byte landing, byte objectNumber, byte frontRear, uint objectId, string pin)
        {
            string digits = pin.Length % 2 == 0 ? pin : pin + "F";
            var bytes = Enumerable.Range(0, digits.Length / 2).Select(i => Convert.ToByte(digits.Substring(i * 2, 2), 16)).ToArray();
            var frame = new PinEntry { pincode = bytes };
            Fill(frame.TkMessageHeader, landing, objectNumber, frontRear, objectId);
            Send(DriverIncomingPort, frame.Serialize());
            return frame.TkMessageHeader.PacketID;
        }

        /// <summary>Waits for a frame matching the predicate (null when none came in time).</summary>
        public ReceivedFrame WaitFor(Func<ReceivedFrame, bool> match, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            do
            {
                var f = Received.FirstOrDefault(match);
                if (f != null) return f;
                Thread.Sleep(20);
            } while (DateTime.UtcNow < end);
            return null;
        }

        private void Fill(TKMessageHeader header, byte landing, byte objectNumber, byte frontRear, uint objectId)
        {
            header.PacketID = (uint)Interlocked.Increment(ref packetId);
            header.GroupNumber = GroupNumber;
            header.LandingNumber = landing;
            header.ObjectNumber = objectNumber;
            header.FrontRearFlag = frontRear;
            header.ObjectID = objectId;
        }

        private void Send(int port, byte[] frame)
        {
            if (disposed) return;
            try { sender.Send(frame, frame.Length, new IPEndPoint(IPAddress.Loopback, port)); }
            catch (ObjectDisposedException) { }
            catch (SocketException) { }
        }

        private void Receive(UdpClient client, bool heartBeat)
        {
            while (!disposed)
            {
                IPEndPoint from = null;
                byte[] data;
                try { data = client.Receive(ref from); }
                catch (ObjectDisposedException) { return; }
                catch (SocketException) { if (disposed) return; continue; }
                var frame = new ReceivedFrame { HeartBeat = heartBeat, Bytes = data, At = DateTime.UtcNow };
                if (!heartBeat && data.Length >= 6)
                {
                    frame.PacketID = BitConverter.ToUInt32(data, 0);
                    frame.Command = (TKCommands)BitConverter.ToUInt16(data, 4);
                }
                lock (received) received.Add(frame);
                // Data frames are answered; an AckNak (7 bytes) is not.
                if (!heartBeat && data.Length > AckNak.Size && !Silent)
                    Send(DriverIncomingPort, new AckNak { PacketID = frame.PacketID, Response = Answer }.Serialize());
            }
        }

        public void Dispose()
        {
            disposed = true;
            heartBeatTimer.Dispose();
            heartBeatListener.Close();
            dataListener.Close();
            sender.Close();
        }
    }
}
