// Stand-in for the Jalvaro elevator controller, run on its own beside the stand-in host:
//   mono JalvaroControllerDevice.exe <data-exchange port> [<call-type port>[,<port>...]] [<live-reporting port>[,<port>...]] [--seconds <n>]
// It listens on 127.0.0.1, answers as JalvaroController does, prints each frame it receives, and on each
// line typed sends that line to the live-reporting connections (a live report); it stops on end of input or after n seconds.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace JalvaroControllerDevice
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: mono JalvaroControllerDevice.exe <data-port> [<call-type-ports,>] [<live-reporting-ports,>] [--seconds <n>]");
                return 1;
            }
            int seconds = Array.IndexOf(args, "--seconds") is int i && i >= 0 && i + 1 < args.Length ? int.Parse(args[i + 1], CultureInfo.InvariantCulture) : -1;
            var plain = args.TakeWhile(a => a != "--seconds").ToArray();
            Func<int, int[]> ports = n => plain.Length > n ? plain[n].Split(',').Select(p => int.Parse(p, CultureInfo.InvariantCulture)).ToArray() : new int[0];
            using (var c = new JalvaroController(int.Parse(plain[0], CultureInfo.InvariantCulture), ports(1), ports(2)))
            {
                Console.WriteLine("Jalvaro controller on 127.0.0.1: data " + c.DataExchangePort + ", call type " + string.Join(",", c.CallTypePorts) + ", live reporting " + string.Join(",", c.LiveReportingPorts));
                int shown = 0;
                var printer = new Thread(() =>
                {
                    while (true)
                    {
                        var frames = c.Received;
                        for (; shown < frames.Length; shown++) Console.WriteLine("received " + frames[shown]);
                        Thread.Sleep(100);
                    }
                }) { IsBackground = true };
                printer.Start();
                if (seconds >= 0) Thread.Sleep(TimeSpan.FromSeconds(seconds));
                else
                {
                    string line;
                    while ((line = Console.ReadLine()) != null) Console.WriteLine("live report sent to " + c.SendLiveReport(line) + " connection(s)");
                }
                Thread.Sleep(200);
            }
            return 0;
        }
    }
}
