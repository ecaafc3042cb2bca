// Stand-in for an ITV2 intrusion panel on the network: it connects to the driver's alarm port (the panel
// connects in), sends each frame after its account number in ASCII, opens its session and requests access with the frames 143's own message classes build
// (unencrypted panel), answers every command the driver sends with a success Command Response, and sends
// the notifications a test asks for. Every frame it receives is kept, with its command identifier.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using ITV2ProtocolLibrary;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;

namespace Itv2PanelDevice
{
    public class Itv2Panel : IDisposable
    {
        private readonly object sync = new object();
        private readonly List<KeyValuePair<int, byte[]>> received = new List<KeyValuePair<int, byte[]>>();
        private readonly Itv2ProtocolLayer layer = new Itv2ProtocolLayer(Itv2ProtocolVersion.ITv2VersionOne);
        private object context = new Itv2ProtocolLayerContext();
        private TcpClient client;
        private NetworkStream stream;
        private Thread reader;
        private volatile bool running;

        /// <summary>The panel's account number, which the panel sends in ASCII before each frame.</summary>
        public string AccountNumber { get; set; } = "1234";

        /// <summary>Whether a command from the driver is answered with a success Command Response.</summary>
        public bool AnswerCommands { get; set; } = true;

        /// <summary>Connects to the driver's listening port.</summary>
        public void Connect(string host, int port)
        {
            client = new TcpClient();
            client.Connect(host, port);
            client.NoDelay = true;
            stream = client.GetStream();
            running = true;
            reader = new Thread(Read) { IsBackground = true, Name = "Itv2PanelDevice" };
            reader.Start();
        }

        /// <summary>Open Session (0x060A) as a panel sends it when it connects.</summary>
        public void SendOpenSession()
        {
            lock (sync) SendFrame(BuildOpenSession());
        }

        /// <summary>Connects the session as a panel does: its first Open Session is only looked at by the
        /// driver (which then accepts the connection); the next one, sent again unchanged (same sequence
        /// number) until the driver acknowledges it, opens the session. False when no answer came.</summary>
        public bool OpenSession(TimeSpan timeout)
        {
            SendOpenSession();
            byte[] frame = BuildOpenSession();
            DateTime end = DateTime.UtcNow + timeout;
            while (DateTime.UtcNow < end)
            {
                SendFrame(frame);
                DateTime wait = DateTime.UtcNow.AddMilliseconds(300);
                while (DateTime.UtcNow < wait)
                {
                    if (Received.Length > 0) return true;
                    Thread.Sleep(20);
                }
            }
            return false;
        }

        private byte[] BuildOpenSession()
        {
            return Build("HANDSHAKE", new Dictionary<string, object>
            {
                { "DeviceType", (byte)1 }, { "DeviceID", new byte[2] }, { "SWVersion", new byte[] { 1, 0 } },
                { "ProtocolVersion", new byte[] { 1, 0x81 } }, { "TxBuffer", new byte[] { 0x08, 0x00 } },
                { "RxBuffer", new byte[] { 0x04, 0x00 } }, { "IdentifierLength", 0x10 }, { "Identifier", new byte[16] },
                { "EncryptionType", 1 },
            });
        }

        /// <summary>Request Access (0x060E).</summary>
        public void SendRequestAccess()
        {
            Send("REQUESTACCESS", null);
        }

        /// <summary>Builds the first message of the named 143 command with the parameters and sends it.</summary>
        public byte[] Send(string commandName, Dictionary<string, object> parameters)
        {
            // Built and sent under one lock, so frames leave in the order of their sequence numbers.
            lock (sync)
            {
                byte[] frame = Build(commandName, parameters);
                SendFrame(frame);
                return frame;
            }
        }

        /// <summary>Builds the named 143 message with the parameters, in the panel's sequence, and sends it
        /// (for notifications a panel sends, which have no command of their own).</summary>
        public byte[] SendMessage(Itv2ProtocolMessage messageName, Dictionary<string, object> parameters)
        {
            byte[] frame;
            lock (sync)
            {
                IProtocolMessage message = Itv2ProtocolMessageFactory.GetMessage(messageName, Itv2ProtocolVersion.ITv2VersionOne);
                message.Parameter = parameters;
                frame = message.PrepareData(ref context);
                SendFrame(frame);
            }
            return frame;
        }

        /// <summary>Arm/Disarm Notification (0x0232): the partition was armed or disarmed in the given way.</summary>
        public void SendArmDisarmNotification(int partition, Itv2ProtocolArmTypes armType, int userNumber)
        {
            SendMessage(Itv2ProtocolMessage.ArmDisarmNotification, new Dictionary<string, object>
            {
                { "Partition", new[] { (byte)1, (byte)partition } }, { "ArmMode", (byte)armType }, { "Method", (byte)0 },
                { "UserNumber", new[] { (byte)1, (byte)userNumber } },
            });
        }

        /// <summary>Builds the frame of the first message of the named 143 command, in the panel's
        /// sequence, without sending it.</summary>
        public byte[] Build(string commandName, Dictionary<string, object> parameters)
        {
            lock (sync)
            {
                IProtocolMessage message = layer.GetCommandFactory().GetCommand(commandName).GetMessageSequence()[0];
                message.Parameter = parameters;
                return message.PrepareData(ref context);
            }
        }

        /// <summary>Sends a frame as the panel does: its account number in ASCII, then the frame.</summary>
        public void SendFrame(byte[] frame)
        {
            SendRaw(System.Text.Encoding.ASCII.GetBytes(AccountNumber ?? string.Empty).Concat(frame).ToArray());
        }

        /// <summary>Sends bytes as they are.</summary>
        public void SendRaw(byte[] bytes)
        {
            lock (stream) stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Frames received so far (command identifier, frame), oldest first.</summary>
        public KeyValuePair<int, byte[]>[] Received
        {
            get { lock (received) return received.ToArray(); }
        }

        /// <summary>Waits until a frame with the command identifier arrives; returns it or null.</summary>
        public byte[] WaitFor(int commandIdentifier, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            while (DateTime.UtcNow < end)
            {
                var hit = Received.FirstOrDefault(r => r.Key == commandIdentifier);
                if (hit.Value != null) return hit.Value;
                Thread.Sleep(20);
            }
            return null;
        }

        private void Read()
        {
            var pending = new List<byte>();
            var buffer = new byte[4096];
            try
            {
                while (running)
                {
                    int n = stream.Read(buffer, 0, buffer.Length);
                    if (n <= 0) break;
                    pending.AddRange(buffer.Take(n));
                    int end;
                    while ((end = pending.IndexOf(0x7F)) >= 0)
                    {
                        int start = pending.IndexOf(0x7E);
                        byte[] frame = start >= 0 && start < end ? pending.Skip(start).Take(end - start + 1).ToArray() : null;
                        pending.RemoveRange(0, end + 1);
                        if (frame != null) OnFrame(frame);
                    }
                }
            }
            catch (Exception)
            {
                // Connection closed.
            }
        }

        private void OnFrame(byte[] frame)
        {
            int command = -1;
            try
            {
                byte[] transport = MessageHelper.ExtractTransportData(MessageHelper.DecodeBytes(frame));
                if (transport != null && transport.Length >= 2) command = MessageHelper.ParseCommandIdentifier(transport, 0);
            }
            catch (Exception)
            {
            }
            lock (received) received.Add(new KeyValuePair<int, byte[]>(command, frame));
            if (AnswerCommands && command > 0 && command != (int)Itv2ProtocolCommonDefinition.CommandResponseCommand)
            {
                try
                {
                    Send("COMMANDRESPONSE", new Dictionary<string, object> { { "ResponseCode", (byte)0 } });
                }
                catch (Exception)
                {
                }
            }
        }

        public void Dispose()
        {
            running = false;
            if (client != null) client.Close();
        }
    }
}
