// Stand-in for the Veldadex group controller (the device the Veldadex driver 063 talks to): a TCP server on
// 127.0.0.1 with an ELI port (destination dispatch: DOP/COP masks and opens) and an RCGIF port (direct
// access: destination calls). It answers every heartbeat with a heartbeat and every application frame
// with a status response (OK) carrying the frame's message id, built and parsed with 062's classes, and
// records what it received. Setting Answer to false stops all replies (the driver then times out).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;

namespace VeldadexControllerDevice
{
    public enum ControllerChannel { ELI, RCGIF }

    /// <summary>One frame the controller received: its channel, raw bytes and the parsed parts.</summary>
    public class ReceivedFrame
    {
        public ControllerChannel Channel { get; set; }
        public byte[] Bytes { get; set; }
        /// <summary>Whether it was a heartbeat (17 bytes, no sub-header 1).</summary>
        public bool IsHeartbeat { get; set; }
        /// <summary>The application message type (sub-header 1 first field; 0 for heartbeats).</summary>
        public ushort MessageType { get; set; }
        /// <summary>The sender's message id (acknowledged in the reply).</summary>
        public uint MessageID { get; set; }
        /// <summary>For DOP-open frames: the DOP, its floor and the floor mask sent (one uint a floor); for global
        /// default masks the mask alone.</summary>
        public byte DopId { get; set; }
        public ushort DopFloorId { get; set; }
        public decimal UserId { get; set; }
        public uint[] Mask { get; set; }
        /// <summary>For DOP default masks with call types: the system state and each call type's mask, in frame order.</summary>
        public byte SystemState { get; set; }
        public List<KeyValuePair<byte, uint[]>> CallTypeMasks { get; set; }
        public override string ToString()
        {
            return Channel + " " + (IsHeartbeat ? "heartbeat" : (CommonUtilClass.ApplicationMsgType)MessageType + " id " + MessageID)
                + (CallTypeMasks == null ? "" : " state " + SystemState + " DOP " + DopId + " floor " + DopFloorId
                    + string.Concat(CallTypeMasks.Select(c => " call type " + c.Key + " mask " + string.Join(",", c.Value.Select(m => "0x" + m.ToString("X8"))))))
                + (Mask == null ? "" : (MessageType == (ushort)CommonUtilClass.ApplicationMsgType.OPEN_DOP ? " DOP " + DopId + " floor " + DopFloorId + " user " + UserId
                    : MessageType == (ushort)CommonUtilClass.ApplicationMsgType.OPEN_COP ? " car " + DopId + " group " + DopFloorId + " user " + UserId : "")
                + " mask " + string.Join(",", Mask.Select(m => "0x" + m.ToString("X8"))));
        }
    }

    public class VeldadexController : IDisposable
    {
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private readonly List<ReceivedFrame> received = new List<ReceivedFrame>();
        private volatile bool stopped;
        private uint nextId = 1;

        /// <summary>Listens on 127.0.0.1 on the two ports (0: any free port; the same port twice: one listener
        /// whose connections count as ELI).</summary>
        public VeldadexController(int eliPort, int rcgifPort)
        {
            EliPort = Listen(eliPort, ControllerChannel.ELI);
            RcgifPort = rcgifPort != 0 && rcgifPort == eliPort ? EliPort : Listen(rcgifPort, ControllerChannel.RCGIF);
        }

        public int EliPort { get; private set; }
        public int RcgifPort { get; private set; }

        /// <summary>Whether heartbeats and frames are answered.</summary>
        public bool Answer { get; set; } = true;

        public ReceivedFrame[] Received { get { lock (received) return received.ToArray(); } }

        /// <summary>Connections accepted so far on a channel.</summary>
        public int Connections(ControllerChannel channel) { lock (clients) return connectionCount[(int)channel]; }
        private readonly int[] connectionCount = new int[2];

        /// <summary>Waits for a received frame matching; null after the timeout.</summary>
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

        public void Clear() { lock (received) received.Clear(); }

        private int Listen(int port, ControllerChannel channel)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            listeners.Add(listener);
            new Thread(() => AcceptLoop(listener, channel)) { IsBackground = true, Name = "veldadex-" + channel }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        private void AcceptLoop(TcpListener listener, ControllerChannel channel)
        {
            while (!stopped)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (clients) { clients.Add(client); connectionCount[(int)channel]++; }
                new Thread(() => Serve(client, channel)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client, ControllerChannel channel)
        {
            var buffer = new List<byte>();
            var chunk = new byte[4096];
            try
            {
                NetworkStream stream = client.GetStream();
                while (!stopped)
                {
                    int n = stream.Read(chunk, 0, chunk.Length);
                    if (n <= 0) break;
                    buffer.AddRange(chunk.Take(n));
                    // Frames start with 0x81 and carry their length in the header's size field.
                    while (buffer.Count >= 9)
                    {
                        if (buffer[0] != 0x81) { buffer.RemoveAt(0); continue; }
                        int length = (int)BitConverter.ToUInt32(buffer.ToArray(), 1);
                        if (length < 9) { buffer.RemoveAt(0); continue; }
                        if (buffer.Count < length) break;
                        byte[] frame = buffer.Take(length).ToArray();
                        buffer.RemoveRange(0, length);
                        byte[] reply = Handle(frame, channel);
                        if (reply != null && Answer && !stopped)
                            lock (client) stream.Write(reply, 0, reply.Length);
                    }
                }
            }
            catch (Exception) { }
            finally { try { client.Close(); } catch (Exception) { } }
        }

        private byte[] Handle(byte[] frame, ControllerChannel channel)
        {
            var f = new ReceivedFrame { Channel = channel, Bytes = frame };
            byte[] reply;
            if (frame.Length == 17)
            {
                f.IsHeartbeat = true;
                var header = (HeaderEntity)ProtocolLib.Instance().ParseHeartBEATCommand(new BinaryReader(new MemoryStream(frame)))[0];
                // The reply is the heartbeat of the link the driver's one came on (ELI 0x8002, RCGIF 0x8000).
                reply = header.ApplicationID == 0x8000 ? ProtocolLib.Instance().CreateRCGIFHeartBEATCommand() : ProtocolLib.Instance().CreateHeartBEATCommand();
            }
            else
            {
                f.MessageType = BitConverter.ToUInt16(frame, 9);
                if (channel == ControllerChannel.RCGIF || BitConverter.ToUInt16(frame, 5) == 0x8000)
                {
                    // RCGIF sub-header: type(2) protocol version(2) message id(4) response id(4).
                    f.MessageID = BitConverter.ToUInt32(frame, 13);
                    reply = RcgifStatus(f.MessageID);
                }
                else
                {
                    f.MessageID = BitConverter.ToUInt32(frame, 13);
                    if (f.MessageType == (ushort)CommonUtilClass.ApplicationMsgType.OPEN_DOP || f.MessageType == (ushort)CommonUtilClass.ApplicationMsgType.OPEN_COP)
                        ReadDopOpen(frame, f);
                    else if (f.MessageType == (ushort)CommonUtilClass.ApplicationMsgType.DOP_DEFAULT_MASK_With_CallType)
                        ReadCallTypeMasks(frame, f);
                    else if (f.MessageType == (ushort)CommonUtilClass.ApplicationMsgType.DOP_GLOBAL_DEFAULT_MASK || f.MessageType == (ushort)CommonUtilClass.ApplicationMsgType.COP_GLOBAL_DEFAULT_MASK)
                        ReadGlobalMask(frame, f);
                    reply = EliStatus(f.MessageID);
                }
            }
            lock (received) received.Add(f);
            return reply;
        }

        /// <summary>DOP-open body as 062's DOPOpenEntity writes it (its DeSerialize is not supported): after the
        /// header (9) and sub-header 1 (20): DOP id (1), floor id (2), timeout (2), user id (decimal, 16),
        /// number of opens (2), then the mask, one uint a floor. A COP-open body (COPOpen) is the same with the
        /// car (elevator id, 1) and its group (1) in place of the DOP and floor.</summary>
        private static void ReadDopOpen(byte[] frame, ReceivedFrame f)
        {
            var reader = new BinaryReader(new MemoryStream(frame));
            new HeaderEntity().DeSerialize(reader);
            new VeldadexSubHeader1Entity().DeSerialize(reader);
            f.DopId = reader.ReadByte();
            f.DopFloorId = f.MessageType == (ushort)CommonUtilClass.ApplicationMsgType.OPEN_COP ? reader.ReadByte() : reader.ReadUInt16();
            reader.ReadUInt16();
            f.UserId = reader.ReadDecimal();
            reader.ReadUInt16();
            var mask = new List<uint>();
            while (reader.BaseStream.Position + 4 <= frame.Length) mask.Add(reader.ReadUInt32());
            f.Mask = mask.ToArray();
        }

        /// <summary>DOP default mask with call types as 062's CreateDopDefaultMaskWithCallTypeCommand writes it: after the header
        /// and sub-header 1, system state (1), DOP id (1), floor id (2), number of call types (1), then for each call type its
        /// id (1), number of floors (2) and one uint a floor.</summary>
        private static void ReadCallTypeMasks(byte[] frame, ReceivedFrame f)
        {
            var reader = new BinaryReader(new MemoryStream(frame, 29, frame.Length - 29));
            f.SystemState = reader.ReadByte();
            f.DopId = reader.ReadByte();
            f.DopFloorId = reader.ReadUInt16();
            f.CallTypeMasks = Enumerable.Range(0, reader.ReadByte()).Select(i => new KeyValuePair<byte, uint[]>(reader.ReadByte(),
                Enumerable.Range(0, reader.ReadUInt16()).Select(j => reader.ReadUInt32()).ToArray())).ToList();
        }

        /// <summary>DOP or COP global default mask body as 062's DOPOrCOPGlobalDefaultMaskEntity writes it (its
        /// DeSerialize reads no uint array): system state (1), reserved (1), number of floors (2), one uint a floor.</summary>
        private static void ReadGlobalMask(byte[] frame, ReceivedFrame f)
        {
            var reader = new BinaryReader(new MemoryStream(frame));
            new HeaderEntity().DeSerialize(reader);
            new VeldadexSubHeader1Entity().DeSerialize(reader);
            reader.ReadUInt16();
            f.Mask = Enumerable.Range(0, reader.ReadUInt16()).Select(i => reader.ReadUInt32()).ToArray();
        }

        /// <summary>Status response (type 150, code OK) whose response id is the acknowledged message id.</summary>
        private byte[] EliStatus(uint messageId)
        {
            byte[] sub = new VeldadexSubHeader1Entity(150, 1, 1, nextId++, messageId, CommonUtilClass.NowTimeStamp()).Serialize();
            byte[] body = new StatusResponseEntity { ResponseCode = 0 }.Serialize();
            byte[] header = new HeaderEntity(0x81, (uint)(9 + sub.Length + body.Length), 0x8003, 0x8002).Serialize();
            return CommonUtilClass.Combine(header, sub, body);
        }

        private byte[] RcgifStatus(uint messageId)
        {
            return EliStatus(messageId);
        }

        public void Stop()
        {
            stopped = true;
            foreach (var l in listeners) { try { l.Stop(); } catch (Exception) { } }
            lock (clients) foreach (var c in clients) { try { c.Close(); } catch (Exception) { } }
        }

        public void Dispose() { Stop(); }
    }
}
