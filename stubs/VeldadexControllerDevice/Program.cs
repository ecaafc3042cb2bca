// Stand-in program for the Veldadex group controller: VeldadexControllerDevice.exe [eliPort] [rcgifPort] [--seconds n]
// (defaults 2005 and 2005: the driver's ServerPortNo and RCGIFServerPortNo as its app.config ships them; one port serves both links).
using System;
using System.Threading;

namespace VeldadexControllerDevice
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int eli = args.Length > 0 && !args[0].StartsWith("--") ? int.Parse(args[0]) : 2005;
            int rcgif = args.Length > 1 && !args[1].StartsWith("--") ? int.Parse(args[1]) : 2005;
            int i = Array.IndexOf(args, "--seconds");
            using (var controller = new VeldadexController(eli, rcgif))
            {
                Console.WriteLine("Veldadex controller stand-in on 127.0.0.1: ELI " + controller.EliPort + ", RCGIF " + controller.RcgifPort);
                if (i >= 0 && i + 1 < args.Length) Thread.Sleep(TimeSpan.FromSeconds(double.Parse(args[i + 1], System.Globalization.CultureInfo.InvariantCulture)));
                else Console.ReadLine();
                foreach (var f in controller.Received) Console.WriteLine(f);
            }
            return 0;
        }
    }
}
