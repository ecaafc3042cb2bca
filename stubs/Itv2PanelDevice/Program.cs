// Stand-in for an ITV2 intrusion panel, run on its own: connects to the driver's alarm port, opens its
// session, requests access (as the driver's handshake asks) and then answers the driver's commands until stopped.
// Standard-input lines "alarm <zone> [<partition>]" and "restore <zone> [<partition>]" (partition 1 by default)
// report a zone alarm or its restore; it stops on an empty line or end of input, or after --seconds. It prints each
// arm, disarm or section write it receives and, at its end, the frames received by command identifier.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace Itv2PanelDevice
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: mono Itv2PanelDevice.exe <driver host> <alarm port> [<account number>] [--seconds <n>]");
                return 1;
            }
            int i = Array.IndexOf(args, "--seconds");
            string seconds = i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
            using (var panel = new Itv2Panel())
            {
                if (args.Length > 2 && args[2] != "--seconds") panel.AccountNumber = args[2];
                panel.Connect(args[0], int.Parse(args[1], CultureInfo.InvariantCulture));
                if (!panel.OpenSession(TimeSpan.FromSeconds(15))) Console.WriteLine("no answer from the driver");
                Console.WriteLine("panel " + panel.AccountNumber + " connected to " + args[0] + ":" + args[1]);
                var input = new Thread(() =>
                {
                    string line;
                    while (!string.IsNullOrEmpty(line = Console.ReadLine()))
                    {
                        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (w.Length >= 2 && (w[0] == "alarm" || w[0] == "restore"))
                        {
                            panel.ZoneAlarm(int.Parse(w[1]), w.Length > 2 ? int.Parse(w[2]) : 1, w[0] == "alarm");
                            Console.WriteLine("zone " + w[1] + " " + w[0] + " sent");
                        }
                    }
                }) { IsBackground = true };
                input.Start();
                if (seconds != null) Thread.Sleep(TimeSpan.FromSeconds(double.Parse(seconds, CultureInfo.InvariantCulture)));
                else input.Join();
                Console.WriteLine("frames received from the driver: " + panel.Received.Length + " (" + string.Join(", ", panel.Received.GroupBy(r => r.Key).Select(g => "0x" + g.Key.ToString("X4") + " x" + g.Count())) + ")");
            }
            return 0;
        }
    }
}
