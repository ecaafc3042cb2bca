// Stand-in for a Galaxy intrusion panel on 127.0.0.1 (or another loopback address): it accepts the driver's command channel (TCP, the
// panel's CommandPort), connects in to the driver's alarm channel (TCP, the host's AlarmPort), records the
// frames it receives on each, and answers them as a panel would, with replies built by the Galaxy protocol
// library's (049) own response classes: the handshake (panel identity, keypad session), status polls,
// arm/disarm/bypass/output commands (the area/zone/output state changes and is reported), the
// synchronization downloads (area, zone and output programming), and on the alarm channel the
// Dummy (81) / OEM identifier (90) / new events (90 + one event line, 81 when none came in 2 s) exchange. Zone and area events
// (alarm, restore, set, unset) are reported as its standard input asks; a zone bypass/reset is logged
// as a bypass/unbypass event.
// Every reply is two header bytes (11, response code), the data, and one checksum byte.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GalaxyProtocolLibrary;
using GalaxyProtocolLibrary.RemoteProgrammingCommands;

namespace GalaxyPanelDevice
{
    public class GalaxyPanelStandIn : IDisposable
    {
        private readonly TcpListener commandListener;
        private readonly List<TcpClient> commandClients = new List<TcpClient>();
        private readonly List<byte[]> commandFrames = new List<byte[]>();
        private readonly List<byte[]> alarmFrames = new List<byte[]>();
        private readonly List<string> commands = new List<string>();
        private readonly Queue<string> eventLines = new Queue<string>();
        private readonly Dictionary<int, byte> areaStates = new Dictionary<int, byte>();
        private readonly Dictionary<int, byte> pendingAreaStates = new Dictionary<int, byte>();
        private readonly Dictionary<int, byte> pendingOutputStates = new Dictionary<int, byte>();
        private int pendingNewEvents;
        private readonly Timer heldPolls;
        private TcpClient alarmClient;
        private volatile bool stopped;

        /// <summary>Listens for the command channel on 127.0.0.1 or the address given (port 0: a free port).</summary>
        public GalaxyPanelStandIn(int commandPort = 0, string address = "127.0.0.1")
        {
            AreaCount = 8;
            ZoneCount = 48;
            AreaNames = new Dictionary<int, string>();
            ZoneNames = new Dictionary<int, string>();
            KeypadText = "GALAXY READY";
            heldPolls = new Timer(AnswerHeldPolls);
            commandListener = new TcpListener(IPAddress.Parse(address), commandPort);
            commandListener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        /// <summary>The port the command channel listens on.</summary>
        public int CommandPort { get { return ((IPEndPoint)commandListener.LocalEndpoint).Port; } }

        /// <summary>How many times the driver connected the command channel.</summary>
        public int CommandConnections { get { lock (commandClients) return commandClients.Count; } }

        /// <summary>Frames received on the command channel / the alarm channel, oldest first.</summary>
        public byte[][] CommandFrames { get { lock (commandFrames) return commandFrames.ToArray(); } }
        public byte[][] AlarmFrames { get { lock (alarmFrames) return alarmFrames.ToArray(); } }

        /// <summary>The control commands received, decoded, oldest first: "Arm area 1", "Disarm area 2",
        /// "Bypass zone 21", "Reset zone 21", "Activate output 7", "Deactivate output 7".</summary>
        public string[] Commands { get { lock (commands) return commands.ToArray(); } }

        /// <summary>Whether the alarm channel is connected.</summary>
        public bool AlarmConnected { get { var c = alarmClient; return c != null && c.Connected; } }

        /// <summary>Whether the alarm channel exchange reached the event polls (a new events request came in).</summary>
        public bool PollingEvents { get; private set; }

        /// <summary>The programming the synchronization downloads read: areas 1..AreaCount, zones 0..ZoneCount-1
        /// (by zone index), every one in area 1; names default to "Area n" / "Zone n" (n = index + 1).</summary>
        public int AreaCount { get; set; }
        public int ZoneCount { get; set; }
        public Dictionary<int, string> AreaNames { get; private set; }
        public Dictionary<int, string> ZoneNames { get; private set; }

        /// <summary>The keypad display sent in answer to the keypad session request.</summary>
        public string KeypadText { get; set; }

        /// <summary>Connects in to the driver's alarm channel on 127.0.0.1.</summary>
        public void ConnectAlarm(int alarmPort)
        {
            var c = new TcpClient();
            c.Connect(IPAddress.Loopback, alarmPort);
            alarmClient = c;
            new Thread(() => ReadLoop(c, alarmFrames, AnswerAlarm)) { IsBackground = true }.Start();
        }

        /// <summary>Closes the alarm channel.</summary>
        public void DisconnectAlarm()
        {
            var c = alarmClient; alarmClient = null;
            if (c != null) Close(c);
        }

        /// <summary>Shuts the connection down first, so a read waiting on it ends with the stream's end.</summary>
        private static void Close(TcpClient c)
        {
            try { c.Client.Shutdown(SocketShutdown.Both); } catch (Exception) { }
            c.Close();
        }

        /// <summary>Sends a frame on the alarm channel.</summary>
        public void SendAlarm(byte[] frame) { alarmClient.GetStream().Write(frame, 0, frame.Length); }

        /// <summary>Sends a frame on the newest command connection.</summary>
        public void SendCommandReply(byte[] frame)
        {
            TcpClient c; lock (commandClients) c = commandClients.LastOrDefault();
            c.GetStream().Write(frame, 0, frame.Length);
        }

        /// <summary>Reports an event: its lines (e.g. "#001234", "NBA1026/ri01/id005", "A1INTRUDER  1026")
        /// go out one per new events request on the alarm channel.</summary>
        public void ReportEvent(params string[] lines)
        {
            lock (eventLines)
            {
                foreach (var line in lines) eventLines.Enqueue(line);
                if (pendingNewEvents > 0) { pendingNewEvents--; SendNextEventLine(); }
            }
        }

        /// <summary>Stops answering: closes every connection and stops listening.</summary>
        public void Stop()
        {
            stopped = true;
            lock (commandListener) commandListener.Stop();
            lock (commandClients) foreach (var c in commandClients) Close(c);
            DisconnectAlarm();
        }

        public void Dispose() { Stop(); }

        private void AcceptLoop()
        {
            while (!stopped)
            {
                // Polled, so stopping never closes the listener under a waiting accept.
                TcpClient c;
                try
                {
                    lock (commandListener)
                    {
                        if (stopped) return;
                        c = commandListener.Pending() ? commandListener.AcceptTcpClient() : null;
                    }
                }
                catch (Exception) { return; }
                if (c == null) { Thread.Sleep(10); continue; }
                lock (commandClients) commandClients.Add(c);
                new Thread(() => ReadLoop(c, commandFrames, frame => AnswerCommand(c, frame))) { IsBackground = true }.Start();
            }
        }

        private void ReadLoop(TcpClient c, List<byte[]> frames, Action<byte[]> answer)
        {
            var buffer = new byte[4096];
            try
            {
                var s = c.GetStream();
                int n;
                while ((n = s.Read(buffer, 0, buffer.Length)) > 0)
                {
                    var frame = buffer.Take(n).ToArray();
                    lock (frames) frames.Add(frame);
                    if (!stopped) answer(frame);
                }
            }
            catch (Exception) { }
        }

        /// <summary>Two header bytes and the data, then the checksum byte (049's checksum).</summary>
        private static byte[] WithChecksum(byte[] reply)
        {
            string hex = Helper.Bytes2HexString(reply, reply.Length);
            return reply.Concat(Helper.HexString2Bytes(Helper.GenerateChecksum(hex))).ToArray();
        }

        private static byte[] Reply(byte code, params byte[] data)
        {
            return WithChecksum(new byte[] { 0x11, code }.Concat(data).ToArray());
        }

        private static byte[] Prepare(ProtocolMessageBase response, string key, object value)
        {
            response.Parameter = new Dictionary<string, object> { { key, value } };
            object context = new ProtocolLayerContext();
            return WithChecksum(response.PrepareData(ref context));
        }

        private static byte[] NameBytes(string name)
        {
            // A length byte that counts itself, then the name.
            var text = Encoding.ASCII.GetBytes(name);
            return new[] { (byte)(text.Length + 1) }.Concat(text).ToArray();
        }

        private void AnswerCommand(TcpClient c, byte[] frame)
        {
            byte[] reply = CommandReply(frame);
            try { c.GetStream().Write(reply, 0, reply.Length); }
            catch (Exception) { }
        }

        private byte[] CommandReply(byte[] frame)
        {
            string hex = Helper.Bytes2HexString(frame, frame.Length).ToUpperInvariant();
            if (hex.StartsWith("0005AD37", StringComparison.Ordinal))
            {
                // Panel identity (system information, system status): model code 42 (GD48).
                return Prepare(new RequestForPanelIdResponse(), "PanelModelnumber", 0x42);
            }
            if (hex.StartsWith("0002", StringComparison.Ordinal))
            {
                // Keypad session / keys: the display text.
                return Reply(0x85, Encoding.ASCII.GetBytes(KeypadText));
            }
            if (hex.StartsWith("0005FA03E8", StringComparison.Ordinal) && frame.Length >= 7)
            {
                byte sync = frame[5];
                if (frame[6] > 0x00 && frame.Length >= 11)
                    return Control(sync, frame);
                // A status poll: the output and area states changed since the last poll, if any (each output
                // with its address, 04 and its index, first).
                byte[] entries;
                lock (pendingAreaStates)
                {
                    entries = pendingOutputStates.OrderBy(o => o.Key).SelectMany(o => new byte[] { 0x04, (byte)o.Key, o.Value }).Concat(AreaEntries(pendingAreaStates)).ToArray();
                    pendingOutputStates.Clear();
                    pendingAreaStates.Clear();
                }
                return Reply(0x85, new byte[] { sync, 0x00 }.Concat(entries).ToArray());
            }
            if (hex.StartsWith("0005", StringComparison.Ordinal) && frame.Length >= 6)
            {
                int index = frame[3] * 256 + frame[4];
                switch (frame[2])
                {
                    case 0x29: // area programming (areas from 1)
                        string areaName;
                        if (!AreaNames.TryGetValue(index, out areaName)) areaName = "Area " + index;
                        return Prepare(new AreaInformationProgrammingResponse(), "AreaInfo", NameBytes(areaName));
                    case 0x06: // zone programming (zone index from 0): type 02 (intruder), area byte 00 (area 1)
                        string zoneName;
                        if (!ZoneNames.TryGetValue(index, out zoneName)) zoneName = "Zone " + (index + 1);
                        var zone = new byte[] { 0x02, 0x00, 0x00, 0x00, 0x00 }.Concat(NameBytes(zoneName)).Concat(new byte[] { 0x01 }).ToArray();
                        return Prepare(new ZoneInformationProgrammingResponse(), "ZoneInfo", zone);
                    case 0x08: // output programming: function 01, the name length at byte 19
                        var output = new byte[19]; output[0] = 0x01;
                        var outputName = Encoding.ASCII.GetBytes("Output " + (index + 1));
                        var outputInfo = output.Concat(new[] { (byte)(outputName.Length + 1) }).Concat(outputName).Concat(new byte[] { 0x00 }).ToArray();
                        return Prepare(new OutputInformationProgrammingResponse(), "OutputInfo", outputInfo);
                }
            }
            return Reply(0x85, 0x10, 0x00);
        }

        /// <summary>Area status entries in area order, as 049's status reply parse reads them: the first with its
        /// address (08, area index), each later one as 0x80 + its distance from the area before; then the state.</summary>
        private static byte[] AreaEntries(Dictionary<int, byte> states)
        {
            var entries = new List<byte>();
            int previous = 0;
            foreach (var a in states.OrderBy(a => a.Key))
            {
                entries.AddRange(previous == 0 ? new byte[] { 0x08, (byte)(a.Key - 1) } : new[] { (byte)(0x80 + a.Key - previous) });
                entries.Add(a.Value);
                previous = a.Key;
            }
            return entries.ToArray();
        }

        /// <summary>Sets an area's state (00 unset, 04 full set), reported on the next status poll.</summary>
        public void SetArea(int area, byte state)
        {
            lock (pendingAreaStates) { areaStates[area] = state; pendingAreaStates[area] = state; }
        }

        /// <summary>The zone address the panel reports a zone index under (line * 1000 + module * 10 + input).</summary>
        private static int ZoneAddress(int index)
        {
            return 1000 * (index / 128 + 1) + 10 * (index / 8 % 16) + index % 8 + 1;
        }

        /// <summary>A control command: the count of entries at byte 6, then the kind (08 areas: each entry an area and
        /// the action, the first area by index, each later one as 0x80 + its distance from the one before; a zone:
        /// its index in two bytes and the action; an output: its number and the action).</summary>
        private byte[] Control(byte sync, byte[] frame)
        {
            var texts = new List<string>();
            byte[] entry;
            byte action = frame[9];
            if (frame[7] == 0x08)
            {
                var changed = new Dictionary<int, byte>();
                for (int k = 0, area = 0; k < frame[6] && 10 + 2 * k < frame.Length; k++)
                {
                    area = k == 0 ? frame[8] + 1 : area + frame[8 + 2 * k] - 0x80;
                    action = frame[9 + 2 * k];
                    texts.Add((action == 0x00 ? "Disarm" : "Arm") + " area " + area);
                    changed[area] = action == 0x00 ? (byte)0x00 : (byte)0x04; // unset / full set
                    SetArea(area, changed[area]);
                }
                entry = AreaEntries(changed);
            }
            else if (frame[7] == 0x00)
            {
                // Bypass (01) or reset (02) of a zone: the zone's entry, and the panel logs the bypass or
                // unbypass as an event on the alarm channel (the unbypass with the text 049 reads as a zone's).
                int zone = frame[7] * 256 + frame[8];
                texts.Add((action == 0x02 ? "Reset" : "Bypass") + " zone " + zone);
                entry = new byte[] { frame[7], frame[8], 0x00 };
                int address = ZoneAddress(zone);
                var code = action == 0x02 ? GalaxyProtocolLibrary.Common.EventResponse.BU : GalaxyProtocolLibrary.Common.EventResponse.BB;
                ReportEvent("#001234", "N" + code + address + "/ri01/id001", "A1" + (action == 0x02 ? "FORCE OMT" : "OMIT  " + address));
            }
            else
            {
                // An output: its entry (04, output index) with its new state (bit 0 set when on), also
                // reported on the next status poll.
                texts.Add((action == 0x02 ? "Deactivate" : "Activate") + " output " + frame[8]);
                entry = new byte[] { 0x04, frame[8], (byte)(action == 0x02 ? 0x00 : 0x01) };
                lock (pendingAreaStates) pendingOutputStates[frame[8]] = entry[2];
            }
            lock (commands) commands.AddRange(texts);
            // Accepted: the sync byte, 00, and the changed states.
            return Reply(0x85, new byte[] { sync, 0x00 }.Concat(entry).ToArray());
        }

        private void AnswerAlarm(byte[] frame)
        {
            if (frame.Length < 3) return;
            switch (frame[2])
            {
                case 0xD0: // Dummy: ready
                    SendAlarmSafe(Reply(0x81));
                    break;
                case 0xD1: // OEM identifier
                    SendAlarmSafe(Reply(0x90));
                    break;
                case 0xD2: // new events: the next event line, or held until one is reported, for 2 s at most
                    PollingEvents = true;
                    lock (eventLines)
                    {
                        if (eventLines.Count > 0) SendNextEventLine();
                        else { pendingNewEvents++; heldPolls.Change(2000, Timeout.Infinite); }
                    }
                    break;
            }
        }

        /// <summary>Answers the polls still held as having no event (81), as a panel answers every poll: the driver sends
        /// a poll again when it is not answered in its retry time (10 s), and with two polls out two event lines can reach
        /// it in one read, which it takes as one line.</summary>
        private void AnswerHeldPolls(object state)
        {
            lock (eventLines)
                for (; pendingNewEvents > 0; pendingNewEvents--) SendAlarmSafe(Reply(0x81));
        }

        private void SendNextEventLine()
        {
            SendAlarmSafe(Reply(0x90, Encoding.ASCII.GetBytes(eventLines.Dequeue())));
        }

        private void SendAlarmSafe(byte[] frame)
        {
            try { SendAlarm(frame); }
            catch (Exception) { }
        }

        /// <summary>Reports what a standard input line asks for: "alarm &lt;zone&gt;" / "restore &lt;zone&gt;" (a zone address, e.g.
        /// 1001) as a burglary alarm / restoral event, "set &lt;area&gt;" / "unset &lt;area&gt;" (1-based) as the area's state
        /// change, reported on the next status poll, and its closing / opening event. False for any other line.</summary>
        public bool Input(string line)
        {
            var words = (line ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int number;
            if (words.Length != 2 || !int.TryParse(words[1], out number)) return false;
            switch (words[0])
            {
                case "alarm": ReportEvent("#001234", "NBA" + number + "/ri01/id001", "A1INTRUDER  " + number); return true;
                case "restore": ReportEvent("#001234", "NBR" + number + "/ri01/id001", "A1RESTORE   " + number); return true;
                case "set": SetArea(number, 0x04); ReportEvent("#001234", "NCL/ri" + number.ToString("00") + "/id001", "A1FULL SET  " + number); return true;
                case "unset": SetArea(number, 0x00); ReportEvent("#001234", "NOP/ri" + number.ToString("00") + "/id001", "A1UNSET     " + number); return true;
            }
            return false;
        }

        /// <summary>Runs the stand-in panel: GalaxyPanelDevice.exe &lt;commandPort&gt; &lt;alarmPort&gt; [seconds].
        /// Listens on the command port, connects in to the alarm port (retrying until the driver listens),
        /// answers what it receives, reports the events its standard input asks for (see Input), and stops
        /// after the seconds given (default: on an empty line or the input's end).</summary>
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: mono GalaxyPanelDevice.exe <commandPort> <alarmPort> [seconds]");
                Console.WriteLine("  stdin: alarm <zone> | restore <zone> | set <area> | unset <area>");
                return 1;
            }
            using (var panel = new GalaxyPanelStandIn(int.Parse(args[0])))
            {
                Console.WriteLine("command channel listening on 127.0.0.1:" + panel.CommandPort);
                int alarmPort = int.Parse(args[1]);
                var until = DateTime.UtcNow.AddSeconds(args.Length > 2 ? double.Parse(args[2], CultureInfo.InvariantCulture) : 3600);
                var done = new ManualResetEvent(false);
                new Thread(() =>
                {
                    string line;
                    while ((line = Console.ReadLine()) != null && (line.Length > 0 || args.Length > 2))
                        if (line.Length > 0) Console.WriteLine(panel.Input(line) ? "reporting: " + line : "not understood: " + line);
                    if (args.Length == 2) done.Set();
                }) { IsBackground = true }.Start();
                while (!panel.AlarmConnected && DateTime.UtcNow < until && !done.WaitOne(0))
                {
                    try { panel.ConnectAlarm(alarmPort); Console.WriteLine("alarm channel connected to 127.0.0.1:" + alarmPort); }
                    catch (SocketException) { Thread.Sleep(500); }
                }
                while (DateTime.UtcNow < until && !done.WaitOne(200)) { }
                Console.WriteLine("command connections: " + panel.CommandConnections + ", command frames: " + panel.CommandFrames.Length
                    + ", alarm frames: " + panel.AlarmFrames.Length + ", commands: " + string.Join("; ", panel.Commands));
            }
            return 0;
        }
    }
}
