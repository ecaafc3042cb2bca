using System;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace ConnectedPro.Common.DSC
{
    /// <summary>
    /// Talks to a DSC panel directly from the client (the panel editor's save check): whether the
    /// panel's address answers on the network, and one command sent over the panel's own link
    /// (TCP for Ethernet panels, the COM port otherwise) with its one-line reply.
    /// </summary>
    public class dscHelper
    {
        /// <summary>How long a probe or a reply is waited for.</summary>
        public int TimeoutMilliseconds { get; set; } = 2000;

        /// <summary>True when the address answers a ping within the timeout.</summary>
        public bool PanelOnNetwork(string ipAddress)
        {
            using (var ping = new Ping())
            {
                PingReply reply = ping.Send(ipAddress, TimeoutMilliseconds);
                return reply != null && reply.Status == IPStatus.Success;
            }
        }

        /// <summary>
        /// Sends one command frame and returns the panel's reply line (null when none came).
        /// The frame is ASCII: the command as three digits, the two parameters as two digits each,
        /// the installer code, the data, a two-hex-digit checksum (sum of the bytes before it,
        /// modulo 256) and CR LF. portType is a DSCPortType name; result is 0 when a reply was read,
        /// -1 otherwise. withLogin asks the panel to keep the session open (a trailing '1').
        /// </summary>
        public string SendCommand(byte[] password, string portType, string ipAddress, int tcpPort, int comPort, string baudRate,
            int command, int parameter1, int parameter2, string data, bool withLogin, out int result)
        {
            string code = password == null ? string.Empty : Encoding.Unicode.GetString(password);
            string body = command.ToString("000", CultureInfo.InvariantCulture)
                + parameter1.ToString("00", CultureInfo.InvariantCulture)
                + parameter2.ToString("00", CultureInfo.InvariantCulture)
                + code + (data ?? string.Empty) + (withLogin ? "1" : string.Empty);
            int sum = 0;
            foreach (byte b in Encoding.ASCII.GetBytes(body)) { sum += b; }
            byte[] frame = Encoding.ASCII.GetBytes(body + (sum & 0xFF).ToString("X2", CultureInfo.InvariantCulture) + "\r\n");

            string reply = string.Equals(portType, "Ethernet", StringComparison.OrdinalIgnoreCase)
                ? SendOverTcp(ipAddress, tcpPort, frame)
                : SendOverSerial(comPort, baudRate, frame);
            result = reply == null ? -1 : 0;
            return reply;
        }

        private string SendOverTcp(string ipAddress, int tcpPort, byte[] frame)
        {
            using (var client = new TcpClient())
            {
                IAsyncResult connect = client.BeginConnect(ipAddress, tcpPort, null, null);
                if (!connect.AsyncWaitHandle.WaitOne(TimeoutMilliseconds) || !client.Connected) { return null; }
                client.EndConnect(connect);
                NetworkStream stream = client.GetStream();
                stream.ReadTimeout = TimeoutMilliseconds;
                stream.Write(frame, 0, frame.Length);
                return ReadLine(stream);
            }
        }

        private string SendOverSerial(int comPort, string baudRate, byte[] frame)
        {
            using (var port = new SerialPort("COM" + comPort.ToString(CultureInfo.InvariantCulture), int.Parse(baudRate, CultureInfo.InvariantCulture)))
            {
                port.ReadTimeout = TimeoutMilliseconds;
                port.WriteTimeout = TimeoutMilliseconds;
                port.Open();
                port.Write(frame, 0, frame.Length);
                return ReadLine(port.BaseStream);
            }
        }

        /// <summary>The bytes up to LF (CR dropped); null when the link closed or timed out first.</summary>
        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            try
            {
                int b;
                while ((b = stream.ReadByte()) >= 0)
                {
                    if (b == '\n') { return line.ToString(); }
                    if (b != '\r') { line.Append((char)b); }
                }
            }
            catch (IOException) { }
            catch (TimeoutException) { }
            return line.Length == 0 ? null : line.ToString();
        }
    }

    /// <summary>Texts of the error codes a DSC panel answers a rejected command with.</summary>
    public static class DSCErrorCodes
    {
        public static string ErrorCodeDescription(int errorCode)
        {
            switch (errorCode)
            {
                case 17: return "The keypad bus is busy.";
                case 21: return "The requested partition is out of range.";
                case 23: return "The partition is not armed.";
                case 24: return "The partition is not ready to arm.";
                case 26: return "A user code is not required.";
                case 28: return "The virtual keypad is disabled.";
                case 29: return "A parameter is not valid.";
                case 30: return "The keypad did not come out of blank mode.";
                default: return "Panel error " + errorCode.ToString(CultureInfo.InvariantCulture) + ".";
            }
        }
    }
}
