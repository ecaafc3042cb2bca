// Stand-in for an ITV2 intrusion panel on the network: it connects to the driver's alarm port (the panel
// connects in), sends each frame after its account number in ASCII, opens its session and requests access with the frames 143's own message classes build
// (unencrypted panel), answers every command the driver sends with a success Command Response, and sends
// the notifications a test asks for. Every frame it receives is kept, with its command identifier.
// Handshake as the driver (144) runs it: the panel's Open Session; the driver's Open Session, answered with a
// Command Response; the driver's Request Access, answered with the panel's own Request Access. An Open
// Session restarts the sequence numbers of both ends (143 resets them in the sender's context; the panel
// resets its own when it receives the driver's). An arm or disarm command is answered, after its Command
// Response, with the Arm/Disarm Notification of the partition, as a panel reports the change; partition 0 (a
// global command) arms or disarms each of the panel's partitions (the bits of its partition enable section 200)
// and notifies each, with user 0, as a panel reports a global command. A Section Read is answered with the
// Section Read Response of the subsections asked for (a timer read: the three bytes of its partition), from the
// panel's sections (SectionData: the programming given at start, what a Section Write stored or a test gave, else
// zeros); a Section Write is stored there and answered with a Command Response.
// A simple ack is a frame of the sequence numbers only (143's SimpleAckMessage); a Poll gets one. Entering and leaving
// configuration mode are answered with their Command Response, then a simple ack (144 waits for the one or the
// other: the Command Response in configuration writes and bypass, the ack in synchronization; the one it does not
// wait for is passed over). A Command Request that names no message (no selector bytes) and the late-to-open
// reads (the panel has none) get the simple ack only. The status a synchronization reads is answered from the
// panel's state, with 143's messages: a partition or zone status Command Request with the Partition Status
// (arm modes the arm/disarm commands set) or Zone Status (zones in alarm, bypassed; a single zone bypass write (0x074A)
// bypasses or unbypasses a zone and is reported with its Single Zone Bypass Status), a bypass read with the
// bypassed zones and the partition's zones (its zone-assignment SectionData), the user code, attribute and
// partition-assignment reads with the panel's users (none programmed: empty codes). An event reporting
// configuration write (0x0762) is stored by event type (open/close: one bit a zone) and answered with a Command
// Response; a read (0x0761) with a Command Response, then the Event Reporting Configuration Response of what was written
// (one zero byte, all off, when nothing was).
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
        private volatile bool accessSent;

        /// <summary>The panel's account number, which the panel sends in ASCII before each frame.</summary>
        public string AccountNumber { get; set; } = "1234";

        /// <summary>The panel's sections by number, one byte a subsection from subsection 1 (zone definitions:
        /// a zone's code; partition enable (200) and zone assignments: 8 partitions or zones, one bit each; Width names
        /// the sections that hold more a subsection), which
        /// a Section Read (0x0721) answers and a Section Write (0x0722) sets; bytes not held read as zero.</summary>
        public Dictionary<int, byte[]> SectionData { get; } = new Dictionary<int, byte[]>();

        /// <summary>The event reporting data written (0x0762) by event type (1 open/close: one bit a zone; 2 the
        /// event buffer: bit 0 on); a type not written reads as one zero byte.</summary>
        public Dictionary<int, byte[]> EventReporting { get; } = new Dictionary<int, byte[]>();

        /// <summary>Sets a section's bytes from a subsection on, as a Section Write (0x0722) does (also the panel's
        /// programming given at start).</summary>
        public void WriteSection(int section, int subsection, byte[] data)
        {
            byte[] held;
            int at = (subsection - 1) * Width(section);
            if (!SectionData.TryGetValue(section, out held)) held = new byte[0];
            Array.Resize(ref held, Math.Max(held.Length, at + data.Length));
            Array.Copy(data, 0, held, at, data.Length);
            SectionData[section] = held;
        }

        /// <summary>Bytes a subsection of the section holds: zone attributes (2) and output attributes (10) two, system
        /// timers (5: entry delays 1 and 2, exit delay of a partition) three, every other section one.</summary>
        public static int Width(int section)
        {
            return section == 2 || section == 10 ? 2 : section == 5 ? 3 : 1;
        }

        /// <summary>The panel's partitions: the bits of its partition enable section (200), bit 0 of subsection 1
        /// partition 1.</summary>
        public int[] Partitions()
        {
            byte[] mask;
            if (!SectionData.TryGetValue(200, out mask)) return new int[0];
            return Enumerable.Range(0, mask.Length * 8).Where(bit => (mask[bit / 8] & (1 << (bit % 8))) != 0).Select(bit => bit + 1).ToArray();
        }

        /// <summary>Whether a command from the driver is answered with a success Command Response.</summary>
        public bool AnswerCommands { get; set; } = true;

        /// <summary>Arm mode of each partition armed by a command (absent: disarmed).</summary>
        public Dictionary<int, Itv2ProtocolArmTypes> ArmModes { get; } = new Dictionary<int, Itv2ProtocolArmTypes>();

        /// <summary>Zones in alarm (set by ZoneAlarm, cleared by its restore) and zones bypassed.</summary>
        public HashSet<int> AlarmedZones { get; } = new HashSet<int>();
        public HashSet<int> BypassedZones { get; } = new HashSet<int>();

        /// <summary>Zone alarm (event 0x01zzzz) or its restore (0x02zzzz) of a zone on a partition, as the
        /// panel's event buffer notification reports it.</summary>
        public void ZoneAlarm(int zone, int partition, bool alarm)
        {
            lock (AlarmedZones) { if (alarm) AlarmedZones.Add(zone); else AlarmedZones.Remove(zone); }
            SendEventNotification(partition, ((alarm ? 1 : 2) << 16) | zone);
        }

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
        /// number) until the driver answers with its own Open Session, opens the session. The driver's
        /// Open Session and Request Access are answered as they come (see the top of the file). True once
        /// the panel's Request Access has gone out; false when the handshake did not get that far.</summary>
        public bool OpenSession(TimeSpan timeout)
        {
            if (OpensSession)
            {
                // Sent again unchanged, as above, until the driver acknowledges it.
                byte[] open;
                lock (sync) open = BuildOpenSession(true);
                for (DateTime until = DateTime.UtcNow + timeout; DateTime.UtcNow < until && Received.Length == 0; Thread.Sleep(300)) SendFrame(open);
                if (Received.Length > 0) SendRequestAccess();
                return accessSent;
            }
            SendOpenSession();
            byte[] frame = BuildOpenSession();
            DateTime end = DateTime.UtcNow + timeout;
            while (DateTime.UtcNow < end && !Received.Any(r => r.Key == (int)Itv2ProtocolCommonDefinition.OpenSessionCommand))
            {
                SendFrame(frame);
                DateTime wait = DateTime.UtcNow.AddMilliseconds(300);
                while (DateTime.UtcNow < wait && !Received.Any(r => r.Key == (int)Itv2ProtocolCommonDefinition.OpenSessionCommand))
                {
                    Thread.Sleep(20);
                }
            }
            while (DateTime.UtcNow < end)
            {
                if (accessSent) return true;
                Thread.Sleep(20);
            }
            return accessSent;
        }

        /// <summary>A Neo or Pro panel (ProtocolType Neo/Pro): it opens the session itself. 144 sends such a panel
        /// no handshake of its own (143's Open Session needs the encryption type 144 gives only to ITV2 panels), so
        /// the panel's Open Session goes on with its numbering (143's simulator form, which does not restart it),
        /// which the driver takes as the panel's session (not as a reconnect to answer with its handshake); once the
        /// driver has acknowledged it, the panel's Request Access follows.</summary>
        public bool OpensSession { get; set; }

        private byte[] BuildOpenSession(bool continued = false)
        {
            var parameters = new Dictionary<string, object>
            {
                { "DeviceType", (byte)1 }, { "DeviceID", new byte[2] }, { "SWVersion", new byte[] { 1, 0 } },
                { "ProtocolVersion", new byte[] { 1, 0x81 } }, { "TxBuffer", new byte[] { 0x08, 0x00 } },
                { "RxBuffer", new byte[] { 0x04, 0x00 } }, { "IdentifierLength", 0x10 }, { "Identifier", new byte[16] },
                { "EncryptionType", 1 },
            };
            if (continued) parameters.Add("DeviceSource", "Simulator");
            return Build("HANDSHAKE", parameters);
        }

        /// <summary>Request Access (0x060E).</summary>
        public void SendRequestAccess()
        {
            Send("REQUESTACCESS", null);
            accessSent = true;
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

        /// <summary>Panel Event Buffer Notification (0x0255) of one event: the partition, then the event code
        /// (its first byte the category: 0x01xxxx zone alarm, 0x02xxxx alarm restore, ...), each a length
        /// byte and the number. 143's message of it is parse-only, so the frame is built as its parser
        /// reads it (no application sequence byte).</summary>
        public byte[] SendEventNotification(int partition, int eventCode)
        {
            var data = new byte[] { 1, (byte)partition, 3, (byte)(eventCode >> 16), (byte)(eventCode >> 8), (byte)eventCode };
            lock (sync)
            {
                byte[] frame = BuildFrame(0x0255, data, false);
                SendFrame(frame);
                return frame;
            }
        }

        /// <summary>Section Read Response (0x4721): the section, its subsections (the flags count them), the count (of
        /// subsections, of bytes for a timer read) and the data.
        /// For zone assignments (sections 201-232, one per partition) subsection n holds zones 8n-7..8n, one
        /// bit each.</summary>
        public byte[] SendSectionReadResponse(int section, int[] subsections, byte[] data, int count)
        {
            // Laid out as 143's SectionReadResponseMessage lays it out, whose section bytes stop at 255 (560, the virtual
            // zones, is beyond): flags, section and subsections two bytes each, count, data; no application sequence byte.
            var bytes = new List<byte> { (byte)(subsections.Length << 4 | 2) };
            foreach (int n in new[] { section }.Concat(subsections)) bytes.AddRange(new[] { (byte)(n >> 8), (byte)n });
            bytes.Add((byte)count);
            bytes.AddRange(data);
            lock (sync)
            {
                byte[] frame = BuildFrame(0x4721, bytes.ToArray(), false);
                SendFrame(frame);
                return frame;
            }
        }

        /// <summary>Builds the frame of a command and its data in the panel's sequence with the helper 143's
        /// messages build theirs with (for frames without a 143 message that can build them, and frames a
        /// test alters before sending).</summary>
        public byte[] BuildFrame(int command, byte[] data, bool appSequence)
        {
            lock (sync)
            {
                context = ContextHelper.SetContext(context, false);
                return MessageHelper.CreateMessageData(new[] { (byte)(command >> 8), (byte)command }, data, appSequence, appSequence, (Itv2ProtocolLayerContext)context);
            }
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
            byte[] data = null;
            try
            {
                byte[] decoded = MessageHelper.DecodeBytes(frame);
                byte[] transport = MessageHelper.ExtractTransportData(decoded);
                if (transport != null && transport.Length >= 2) command = MessageHelper.ParseCommandIdentifier(transport, 0);
                // The command's data after its application sequence byte, read into a context of its own.
                object scratch = new Itv2ProtocolLayerContext();
                if (command > 0) data = MessageHelper.ExtractMessageData(decoded, ref scratch, true);
            }
            catch (Exception)
            {
            }
            lock (received) received.Add(new KeyValuePair<int, byte[]>(command, frame));
            if (!AnswerCommands || command <= 0 || command == (int)Itv2ProtocolCommonDefinition.CommandResponseCommand)
            {
                return;
            }
            try
            {
                switch (command)
                {
                    case (int)Itv2ProtocolCommonDefinition.OpenSessionCommand:
                        // A fresh context: host, remote and application sequence numbers back at 0.
                        lock (sync) context = new Itv2ProtocolLayerContext();
                        SendCommandResponse();
                        break;
                    case (int)Itv2ProtocolCommonDefinition.RequestAccessCommand:
                        SendRequestAccess();
                        break;
                    case ArmCommand:
                    case DisarmCommand:
                        SendCommandResponse();
                        // Data: partition (length byte, number), then the arm mode byte (arm only).
                        if (data != null && data.Length >= 2)
                        {
                            int partition = data[1];
                            var armType = command == ArmCommand && data.Length > 2 ? (Itv2ProtocolArmTypes)data[2] : Itv2ProtocolArmTypes.DISARM;
                            Console.WriteLine("received " + (command == ArmCommand ? "ARM (0x0900)" : "DISARM (0x0901)") + " partition " + partition + (command == ArmCommand ? " mode " + armType : ""));
                            foreach (int each in partition == 0 ? Partitions() : new[] { partition })
                            {
                                lock (ArmModes) { if (armType == Itv2ProtocolArmTypes.DISARM) ArmModes.Remove(each); else ArmModes[each] = armType; }
                                SendArmDisarmNotification(each, armType, partition == 0 ? 0 : 1);
                            }
                        }
                        break;
                    case EnterConfigCommand:
                    case ExitConfigCommand:
                        SendCommandResponse();
                        SendSimpleAck();
                        break;
                    case SingleBypassWriteCommand:
                        {
                            // Data: partition and zone (each a length byte and the number), then 1 bypass or 0 unbypass;
                            // the panel reports the zone's new state with a Single Zone Bypass Status (0x0820).
                            int at = 0;
                            ReadNumber(data, ref at);
                            int zone = ReadNumber(data, ref at);
                            bool bypass = data[at] == 1;
                            lock (AlarmedZones) { if (bypass) BypassedZones.Add(zone); else BypassedZones.Remove(zone); }
                            Console.WriteLine("received SINGLE ZONE BYPASS WRITE (0x074A) zone " + zone + (bypass ? " bypass" : " unbypass"));
                            SendCommandResponse();
                            // Built as 143's parser reads it (zone as a length byte and the number, then the state, after
                            // the application sequence byte; its message class builds the driver's request form, without).
                            lock (sync) SendFrame(BuildFrame(0x0820, new byte[] { 1, (byte)zone, (byte)(bypass ? 1 : 0) }, true));
                        }
                        break;
                    case UserCodesWriteCommand:
                        {
                            // Data: first user and user count (each a length byte and the number), the code length, then
                            // each user's code in BCD (all zeros: the user's code removed).
                            int at = 0;
                            int first = ReadNumber(data, ref at), users = ReadNumber(data, ref at), length = data[at++];
                            for (int u = 0; u < users; u++)
                                Console.WriteLine("received USER CODE WRITE (0x0746) user " + (first + u) + " code " + BitConverter.ToString(data, at + u * length, length).Replace("-", ""));
                            SendCommandResponse();
                        }
                        break;
                    case BypassReadCommand:
                        SendBypassRead(data != null && data.Length > 1 ? data[1] : 1);
                        break;
                    case UserCodesReadCommand:
                    case UserAttributesReadCommand:
                    case UserAssignmentsReadCommand:
                        {
                            int at = 0;
                            int start = ReadNumber(data, ref at);
                            SendUserRead(command, start, ReadNumber(data, ref at));
                        }
                        break;
                    case LateToOpenControlReadCommand:
                    case LateToOpenTimeReadCommand:
                    case (int)Itv2ProtocolCommonDefinition.PollCommand:
                        SendSimpleAck();
                        break;
                    case CommandRequestCommand:
                        // Data: the selector (command word of the message asked for) and its extra bytes.
                        if (data == null || data.Length == 0)
                        {
                            SendSimpleAck();
                        }
                        else if (data.Length > 2 && (data[0] << 8 | data[1]) == (int)Itv2ProtocolCommonDefinition.PartitionStatus)
                        {
                            SendPartitionStatus(data.Skip(3).Take(data[2]).ToArray());
                        }
                        else if (data.Length > 2 && (data[0] << 8 | data[1]) == (int)Itv2ProtocolCommonDefinition.ZoneStatusResponseCommand)
                        {
                            int at = 2;
                            int first = ReadNumber(data, ref at);
                            SendZoneStatus(first, ReadNumber(data, ref at));
                        }
                        else
                        {
                            SendCommandResponse();
                        }
                        break;
                    case SectionReadCommand:
                    case SectionWriteCommand:
                        {
                            // Data: flags (bits 4-6 the subsection count, bit 0 an index byte, bit 1 a count
                            // byte), section (2 bytes), subsections (2 bytes each), index, count, then a write's data.
                            int depth = (data[0] >> 4) & 7, at = 3 + 2 * depth;
                            int section = (data[1] << 8) | data[2], subsection = depth > 0 ? (data[3] << 8) | data[4] : 1;
                            if ((data[0] & 1) != 0) at++;
                            int count = (data[0] & 2) != 0 ? data[at++] : 1;
                            if (command == SectionWriteCommand)
                            {
                                byte[] written = data.Skip(at).ToArray();
                                WriteSection(section, subsection, written);
                                Console.WriteLine("received SECTION WRITE (0x0722) section " + section + " subsection " + (depth > 1 ? string.Join(".", Enumerable.Range(0, depth).Select(k => (data[3 + 2 * k] << 8) | data[4 + 2 * k])) : subsection.ToString()) + " data " + BitConverter.ToString(written));
                                SendCommandResponse();
                            }
                            else
                            {
                                // count subsections, but a timer read's count is the three bytes of its one subsection
                                byte[] held;
                                int units = section == 5 ? 1 : count, width = Width(section);
                                if (!SectionData.TryGetValue(section, out held)) held = new byte[0];
                                SendSectionReadResponse(section, new[] { subsection }, held.Skip((subsection - 1) * width).Concat(new byte[units * width]).Take(units * width).ToArray(), units);
                            }
                        }
                        break;
                    case EventReportingWriteCommand:
                        // Data: reporting type, event type, the length of the event data, the event data.
                        lock (EventReporting) EventReporting[data[1]] = data.Skip(3).Take(data[2]).ToArray();
                        Console.WriteLine("received EVENT REPORTING CONFIGURATION WRITE (0x0762) type " + data[1] + " data " + BitConverter.ToString(data, 3, data[2]));
                        SendCommandResponse();
                        break;
                    case EventReportingReadCommand:
                        {
                            // Data: reporting type, event type. The response (0x4761) is built as 143's parser reads it
                            // (its message class sends fixed bytes): no application sequence byte.
                            byte[] written;
                            lock (EventReporting) if (!EventReporting.TryGetValue(data[1], out written)) written = new byte[1];
                            Console.WriteLine("received EVENT REPORTING CONFIGURATION READ (0x0761) type " + data[1] + ", answered data " + BitConverter.ToString(written));
                            SendCommandResponse();
                            lock (sync) SendFrame(BuildFrame(0x4761, new byte[] { data[0], data[1], (byte)written.Length }.Concat(written).ToArray(), false));
                        }
                        break;
                    default:
                        SendCommandResponse();
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        private const int ArmCommand = 0x0900;
        private const int DisarmCommand = 0x0901;
        private const int SectionReadCommand = 0x0721;
        private const int SectionWriteCommand = 0x0722;
        private const int EnterConfigCommand = 0x0704;
        private const int ExitConfigCommand = 0x0701;
        private const int LateToOpenControlReadCommand = 0x0732;
        private const int LateToOpenTimeReadCommand = 0x0733;
        private const int CommandRequestCommand = 0x0800;
        private const int BypassReadCommand = 0x0735;
        private const int SingleBypassWriteCommand = 0x074A;
        private const int UserCodesWriteCommand = 0x0746;
        private const int UserCodesReadCommand = 0x0736;
        private const int UserAttributesReadCommand = 0x0737;
        private const int UserAssignmentsReadCommand = 0x0738;
        private const int EventReportingReadCommand = 0x0761;
        private const int EventReportingWriteCommand = 0x0762;

        /// <summary>A number as ITV2 sends it: a length byte, then that many bytes, high first.</summary>
        private static int ReadNumber(byte[] data, ref int at)
        {
            int length = data[at++], value = 0;
            for (int i = 0; i < length; i++) value = (value << 8) | data[at++];
            return value;
        }

        /// <summary>Partition Status (0x0812) of the partitions in the request's bit mask: status byte 1 has
        /// bit 0 armed with bit 1 stay or bit 2 away, or bit 1 (ready) when disarmed.</summary>
        private void SendPartitionStatus(byte[] mask)
        {
            var status = new List<byte>();
            for (int bit = 0; bit < mask.Length * 8; bit++)
            {
                if ((mask[bit / 8] & (1 << (bit % 8))) == 0) continue;
                Itv2ProtocolArmTypes mode;
                bool armed;
                lock (ArmModes) armed = ArmModes.TryGetValue(bit + 1, out mode);
                status.Add((byte)(!armed ? 0x02 : mode == Itv2ProtocolArmTypes.STAY ? 0x03 : 0x05));
                status.Add(0);
            }
            SendMessage(Itv2ProtocolMessage.PartitionStatus, new Dictionary<string, object>
            {
                { "DeviceSource", "Simulator" }, { "PartitionBitMaskLength", (byte)mask.Length }, { "PartitionBitMask", mask },
                { "BytesOfPartitionStatus", (byte)2 }, { "PartitionStatus", status.ToArray() },
            });
        }

        /// <summary>Zone Status (0x0811) of count zones from first, one byte each: bit 5 alarm, bit 7 bypassed.</summary>
        private void SendZoneStatus(int first, int count)
        {
            var status = new byte[Math.Max(count, 0)];
            lock (AlarmedZones)
                for (int i = 0; i < status.Length; i++)
                    status[i] = (byte)((AlarmedZones.Contains(first + i) ? 0x20 : 0) | (BypassedZones.Contains(first + i) ? 0x80 : 0));
            SendMessage(Itv2ProtocolMessage.ZoneStatusResponseMessage, new Dictionary<string, object>
            {
                { "DeviceSource", "Simulator" }, { "ZoneStartIndex", Helper.VariableBytesFromNumericValue(first) },
                { "Length", Helper.VariableBytesFromNumericValue(count) }, { "ZoneStatusLength", (byte)1 }, { "ByteStreamOfZoneStatus", status },
            });
        }

        /// <summary>Bypass read response (0x4735): the bypassed zones, then the partition's zones (from its
        /// zone-assignment section 200+partition), one bit a zone, 248 zones.</summary>
        private void SendBypassRead(int partition)
        {
            var bypassed = new byte[31];
            var assigned = new byte[31];
            byte[] section;
            if (SectionData.TryGetValue(200 + partition, out section)) Array.Copy(section, assigned, Math.Min(section.Length, assigned.Length));
            lock (AlarmedZones)
                foreach (int zone in BypassedZones.Where(z => z >= 1 && z <= 248)) bypassed[(zone - 1) / 8] |= (byte)(1 << ((zone - 1) % 8));
            SendMessage(Itv2ProtocolMessage.BypassZonesReadResponse, new Dictionary<string, object>
            {
                { "Partition", new[] { (byte)1, (byte)partition } }, { "ByPassInfo", bypassed }, { "PartitionAssignmentInfo", assigned },
            });
        }

        /// <summary>User code (0x4736), attribute (0x4737) or partition-assignment (0x4738) read response for
        /// count users from start: no user is programmed, so every code, attribute and assignment is empty.</summary>
        private void SendUserRead(int command, int start, int count)
        {
            var message = command == UserCodesReadCommand ? Itv2ProtocolMessage.UserReadAccessCodesMessage
                : command == UserAttributesReadCommand ? Itv2ProtocolMessage.UserReadAccessCodesAttributesMessage : Itv2ProtocolMessage.UserReadAccessCodeAssignmentMessage;
            SendMessage(message, new Dictionary<string, object>
            {
                { "DeviceSource", "Simulator" }, { "UserCodeStartIndex", start }, { "UserCodeCount", count }, { "NumberOfUsers", count },
                { "AccessCodeLength", 2 }, { "AccessCodeList", new byte[count] }, { "AttributeLength", 1 }, { "UserAttributes", new byte[count] },
                { "PartitionBitMaskLength", 1 }, { "PartitionBitMask", new byte[count] },
            });
        }

        /// <summary>Simple ack: the panel's sequence numbers only, no command.</summary>
        public void SendSimpleAck()
        {
            lock (sync)
            {
                IProtocolMessage ack = Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.SimpleAckMessage, Itv2ProtocolVersion.V129);
                SendFrame(ack.PrepareData(ref context));
            }
        }

        /// <summary>Command Response (0x0502) with response code 0 (success).</summary>
        private void SendCommandResponse()
        {
            Send("COMMANDRESPONSE", new Dictionary<string, object> { { "ResponseCode", (byte)0 } });
        }

        public void Dispose()
        {
            running = false;
            if (client != null) client.Close();
        }
    }
}
