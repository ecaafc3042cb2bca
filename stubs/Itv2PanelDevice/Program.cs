// Stand-in for an ITV2 intrusion panel, run on its own: connects to the driver's alarm port, opens its
// session, requests access (as the driver's handshake asks) and then answers the driver's commands until stopped.
// Standard-input lines "alarm <zone> [<partition>]" and "restore <zone> [<partition>]" (partition 1 by default)
// report a zone alarm or its restore; it stops on an empty line or end of input, or after --seconds. It prints each
// arm, disarm, section write, single zone bypass write and user code write it receives and, at its end, the frames
// received by command identifier.
// --program <file>: the panel's programming, one line a run of subsections "<section> <subsection> <byte> ..."
// (section and subsection decimal, each byte two hex digits, from that subsection on; '#' starts a comment), e.g.
// "1 9 05" zone 9's definition code, "200 1 03" partitions 1 and 2 enabled, "201 1 07" zones 1-3 in partition 1;
// every section not programmed reads as zeros.
// --protocol Neo|Pro: the panel's protocol type as 144 stores it; such a panel opens the session itself (Itv2Panel).
using System;
using System.Globalization;
using System.IO;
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
                Console.WriteLine("usage: mono Itv2PanelDevice.exe <driver host> <alarm port> [<account number>] [--program <file>] [--protocol ITV2|Neo|Pro] [--seconds <n>]");
                return 1;
            }
            int i = Array.IndexOf(args, "--seconds");
            string seconds = i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
            int p = Array.IndexOf(args, "--program");
            using (var panel = new Itv2Panel())
            {
                if (args.Length > 2 && !args[2].StartsWith("--")) panel.AccountNumber = args[2];
                int t = Array.IndexOf(args, "--protocol");
                panel.OpensSession = t >= 0 && t + 1 < args.Length && (args[t + 1] == "Neo" || args[t + 1] == "Pro");
                if (p >= 0 && p + 1 < args.Length)
                {
                    foreach (string line in File.ReadAllLines(args[p + 1]))
                    {
                        string[] w = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        if (w.Length > 2) panel.WriteSection(int.Parse(w[0]), int.Parse(w[1]), w.Skip(2).Select(b => byte.Parse(b, NumberStyles.HexNumber)).ToArray());
                    }
                }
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
