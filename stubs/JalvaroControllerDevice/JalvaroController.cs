// Stand-in for the Jalvaro elevator controller (the device 102's driver talks to). It listens on 127.0.0.1:
// - the data-exchange port: answers a heartbeat with a heartbeat, a personnel record (InsertChangePerson) with
//   its acknowledgement (InsertChangePersonEcho), a personnel delete with DeletePersonnelEcho and a zone-access
//   matrix with RestrictedLandingMatrixEcho, echoing the packet id;
// - each call-type port: answers a heartbeat with a heartbeat and a call (by id, by profile, direct) with its Ack,
//   a zone allocation matrix write with the Ack of the call type it is for (…WRITE: by profile, …WRITELT: by id);
// - each live-reporting port: sends what the test or operator hands to SendLiveReport.
// Every frame received is kept (Received) so a caller can see what the driver sent. Stop closes every socket,
// which is how the controller "stops answering".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages;

namespace JalvaroControllerDevice
{
    /// <summary>Which port a frame came in on.</summary>
    public enum ControllerPort { DataExchange, CallType, LiveReporting }

    /// <summary>One frame the controller received.</summary>
    public class ReceivedFrame
    {
        public ControllerPort Port { get; set; }
        public int PortNumber { get; set; }
        public string Text { get; set; }
        /// <summary>The two-digit function (or call) code after the 3-digit packet id.</summary>
        public int Code { get { return int.Parse(Text.Substring(3, 2), CultureInfo.InvariantCulture); } }
        public override string ToString() { return Port + ":" + PortNumber + " " + Text; }
    }

    public class JalvaroController : IDisposable
    {
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private readonly List<KeyValuePair<int, NetworkStream>> liveStreams = new List<KeyValuePair<int, NetworkStream>>();
        private readonly List<ReceivedFrame> received = new List<ReceivedFrame>();
        private volatile bool running = true;

        /// <summary>Starts listening; a port of 0 takes a free one (see the *Port properties).</summary>
        public JalvaroController(int dataExchangePort, int[] callTypePorts, int[] liveReportingPorts)
        {
            DataExchangePort = Listen(dataExchangePort, ControllerPort.DataExchange);
            CallTypePorts = (callTypePorts ?? new int[0]).Select(p => Listen(p, ControllerPort.CallType)).ToArray();
            LiveReportingPorts = (liveReportingPorts ?? new int[0]).Select(p => Listen(p, ControllerPort.LiveReporting)).ToArray();
        }

        public int DataExchangePort { get; private set; }
        public int[] CallTypePorts { get; private set; }
        public int[] LiveReportingPorts { get; private set; }

        /// <summary>Whether the heartbeat and acknowledgements are answered (false: received and kept only).</summary>
        public bool Answer { get; set; } = true;

        public ReceivedFrame[] Received { get { lock (received) return received.ToArray(); } }

        /// <summary>Number of live-reporting connections the driver holds.</summary>
        public int LiveConnections { get { lock (liveStreams) return liveStreams.Count; } }

        /// <summary>Waits until a received frame matches, or the timeout passes (null).</summary>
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

        /// <summary>Sends a live report (e.g. the controller's XML) on every live-reporting connection.</summary>
        public int SendLiveReport(string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            int n = 0;
            lock (liveStreams)
                foreach (var s in liveStreams)
                {
                    try { s.Value.Write(bytes, 0, bytes.Length); n++; } catch (Exception) { }
                }
            return n;
        }

        private int Listen(int port, ControllerPort kind)
        {
            var l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            lock (listeners) listeners.Add(l);
            int actual = ((IPEndPoint)l.LocalEndpoint).Port;
            new Thread(() => Accept(l, kind, actual)) { IsBackground = true, Name = "Jalvaro controller " + kind + " " + actual }.Start();
            return actual;
        }

        private void Accept(TcpListener l, ControllerPort kind, int port)
        {
            while (running)
            {
                TcpClient c;
                try { c = l.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (clients) clients.Add(c);
                if (kind == ControllerPort.LiveReporting) lock (liveStreams) liveStreams.Add(new KeyValuePair<int, NetworkStream>(port, c.GetStream()));
                new Thread(() => Serve(c, kind, port)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient c, ControllerPort kind, int port)
        {
            var buffer = new byte[8192];
            try
            {
                NetworkStream s = c.GetStream();
                while (running)
                {
                    int n = s.Read(buffer, 0, buffer.Length);
                    if (n <= 0) break;
                    string text = Encoding.ASCII.GetString(buffer, 0, n).Replace("\0", string.Empty);
                    if (text.Length < MessageHeader.HeaderLength) continue;
                    var frame = new ReceivedFrame { Port = kind, PortNumber = port, Text = text };
                    lock (received) received.Add(frame);
                    string reply = Answer ? Reply(kind, frame) : null;
                    if (reply != null)
                    {
                        byte[] r = Encoding.ASCII.GetBytes(reply);
                        s.Write(r, 0, r.Length);
                    }
                }
            }
            catch (Exception) { }
            finally
            {
                lock (liveStreams) liveStreams.RemoveAll(x => x.Value == null || !c.Connected);
                c.Close();
            }
        }

        /// <summary>The controller's answer: the packet id echoed with the reply code (no error text).</summary>
        private static string Reply(ControllerPort kind, ReceivedFrame frame)
        {
            string packetId = frame.Text.Substring(0, 3);
            int code = frame.Code;
            if (kind == ControllerPort.DataExchange)
            {
                switch ((FunctionTypes)code)
                {
                    case FunctionTypes.HeartBeat: return Header(packetId, (int)FunctionTypes.HeartBeat);
                    case FunctionTypes.InsertChangePersonNack: return Header(packetId, (int)FunctionTypes.InsertChangePersonEcho);
                    case FunctionTypes.DeletePersonWithNack: return Header(packetId, (int)FunctionTypes.DeletePersonnelEcho);
                    case FunctionTypes.SetZoneAccess: return Header(packetId, (int)FunctionTypes.RestrictedLandingMatrixEcho);
                    default: return null;
                }
            }
            if (kind == ControllerPort.CallType)
            {
                switch ((CallByTypes)code)
                {
                    case CallByTypes.HeartBeat: return Header(packetId, (int)CallByTypes.HeartBeat);
                    case CallByTypes.CallbyIDWithNack: return Header(packetId, (int)CallByTypes.CallbyIDAck);
                    case CallByTypes.CallByProfileWithNack: return Header(packetId, (int)CallByTypes.CallByProfileAck);
                    case CallByTypes.DirectCallWithNack: return Header(packetId, (int)CallByTypes.DirectCallAck);
                    case CallByTypes.ZONEALLOCATIONMATRIXWRITE: return Header(packetId, (int)CallByTypes.CallByProfileAck);
                    case CallByTypes.ZONEALLOCATIONMATRIXWRITELT: return Header(packetId, (int)CallByTypes.CallbyIDAck);
                    default: return null;
                }
            }
            return null;
        }

        private static string Header(string packetId, int code)
        {
            return packetId + code.ToString("00", CultureInfo.InvariantCulture);
        }

        /// <summary>Closes every listener and connection: the controller stops answering.</summary>
        public void Stop()
        {
            running = false;
            lock (listeners) { foreach (var l in listeners) l.Stop(); listeners.Clear(); }
            lock (clients) { foreach (var c in clients) { try { c.Close(); } catch (Exception) { } } clients.Clear(); }
            lock (liveStreams) liveStreams.Clear();
        }

        public void Dispose() { Stop(); }
    }
}
