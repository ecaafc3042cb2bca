// Stand-in for a Galaxy intrusion panel on 127.0.0.1: it accepts the driver's command channel (TCP, the
// panel's CommandPort), connects in to the driver's alarm channel (TCP, the host's AlarmPort), records the
// frames it receives on each, and sends the frames it is told to. It answers nothing by itself: the
// driver (109) with the protocol library in the tree (049) sends no handshake it could answer (see README).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GalaxyPanelDevice
{
    public class GalaxyPanelStandIn : IDisposable
    {
        private readonly TcpListener commandListener;
        private readonly List<TcpClient> commandClients = new List<TcpClient>();
        private readonly List<byte[]> commandFrames = new List<byte[]>();
        private readonly List<byte[]> alarmFrames = new List<byte[]>();
        private TcpClient alarmClient;
        private volatile bool stopped;

        /// <summary>Listens for the command channel on 127.0.0.1 (port 0: a free port).</summary>
        public GalaxyPanelStandIn(int commandPort = 0)
        {
            commandListener = new TcpListener(IPAddress.Loopback, commandPort);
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

        /// <summary>Whether the alarm channel is connected.</summary>
        public bool AlarmConnected { get { var c = alarmClient; return c != null && c.Connected; } }

        /// <summary>Connects in to the driver's alarm channel on 127.0.0.1.</summary>
        public void ConnectAlarm(int alarmPort)
        {
            var c = new TcpClient();
            c.Connect(IPAddress.Loopback, alarmPort);
            alarmClient = c;
            new Thread(() => ReadLoop(c, alarmFrames)) { IsBackground = true }.Start();
        }

        /// <summary>Closes the alarm channel.</summary>
        public void DisconnectAlarm()
        {
            var c = alarmClient; alarmClient = null;
            if (c != null) c.Close();
        }

        /// <summary>Sends a frame on the alarm channel.</summary>
        public void SendAlarm(byte[] frame) { alarmClient.GetStream().Write(frame, 0, frame.Length); }

        /// <summary>Sends a frame on the newest command connection.</summary>
        public void SendCommandReply(byte[] frame)
        {
            TcpClient c; lock (commandClients) c = commandClients.LastOrDefault();
            c.GetStream().Write(frame, 0, frame.Length);
        }

        /// <summary>Stops answering: closes every connection and stops listening.</summary>
        public void Stop()
        {
            stopped = true;
            commandListener.Stop();
            lock (commandClients) foreach (var c in commandClients) c.Close();
            DisconnectAlarm();
        }

        public void Dispose() { Stop(); }

        private void AcceptLoop()
        {
            while (!stopped)
            {
                TcpClient c;
                try { c = commandListener.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (commandClients) commandClients.Add(c);
                new Thread(() => ReadLoop(c, commandFrames)) { IsBackground = true }.Start();
            }
        }

        private static void ReadLoop(TcpClient c, List<byte[]> frames)
        {
            var buffer = new byte[4096];
            try
            {
                var s = c.GetStream();
                int n;
                while ((n = s.Read(buffer, 0, buffer.Length)) > 0)
                    lock (frames) frames.Add(buffer.Take(n).ToArray());
            }
            catch (Exception) { }
        }

        /// <summary>Runs the stand-in panel: GalaxyPanelDevice.exe &lt;commandPort&gt; &lt;alarmPort&gt; [seconds].
        /// Listens on the command port, connects in to the alarm port (retrying until the driver listens),
        /// prints what it receives, and stops after the seconds given (default: on Enter).</summary>
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: mono GalaxyPanelDevice.exe <commandPort> <alarmPort> [seconds]");
                return 1;
            }
            using (var panel = new GalaxyPanelStandIn(int.Parse(args[0])))
            {
                Console.WriteLine("command channel listening on 127.0.0.1:" + panel.CommandPort);
                int alarmPort = int.Parse(args[1]);
                var until = DateTime.UtcNow.AddSeconds(args.Length > 2 ? double.Parse(args[2], System.Globalization.CultureInfo.InvariantCulture) : 3600);
                while (!panel.AlarmConnected && DateTime.UtcNow < until)
                {
                    try { panel.ConnectAlarm(alarmPort); Console.WriteLine("alarm channel connected to 127.0.0.1:" + alarmPort); }
                    catch (SocketException) { Thread.Sleep(500); }
                }
                if (args.Length > 2) { while (DateTime.UtcNow < until) Thread.Sleep(200); }
                else Console.ReadLine();
                Console.WriteLine("command connections: " + panel.CommandConnections + ", command frames: " + panel.CommandFrames.Length + ", alarm frames: " + panel.AlarmFrames.Length);
            }
            return 0;
        }
    }
}
