// Stand-in for an OTIS dispatcher (DES) and its DECs, run on its own beside the stand-in host:
//   mono OtisDispatcherDevice.exe [--interval <ms>] [--seconds <n>] [--ports <driverHeartbeat>,<driverDes>,<driverDec>,<heartbeat>,<des>,<dec>]
// It uses the driver's default ports (OtisAppconfigReader; 060's shipped config) or those given, sends the DES heartbeat
// every interval, prints each packet it receives (driver heartbeats, DEC calls) and its report of DECs online when the
// driver's heartbeats first reach it, and on each line typed
// "card <subnet> <id> <bits> <hex>" sends a card read at that DEC; it stops after n seconds or, without --seconds,
// on end of input.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace OtisDispatcherDevice
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Func<string, int, int> option = (name, fallback) =>
            {
                int i = Array.IndexOf(args, name);
                return i >= 0 && i + 1 < args.Length ? int.Parse(args[i + 1], CultureInfo.InvariantCulture) : fallback;
            };
            int seconds = option("--seconds", -1);
            var ports = new DispatcherPorts();
            int at = Array.IndexOf(args, "--ports");
            if (at >= 0)
            {
                int[] p = args[at + 1].Split(',').Select(x => int.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                ports = new DispatcherPorts { DriverHeartbeat = p[0], DriverDes = p[1], DriverDec = p[2], Heartbeat = p[3], Des = p[4], Dec = p[5] };
            }
            using (var d = new OtisDispatcher(ports, option("--interval", 1000)))
            {
                Console.WriteLine("OTIS dispatcher stand-in on 127.0.0.1: heartbeats to " + d.Ports.DriverHeartbeat + ", card reads to " + d.Ports.DriverDes +
                                  "; listening: heartbeat " + d.Ports.Heartbeat + ", DES " + d.Ports.Des + ", DEC " + d.Ports.Dec);
                d.DecsReported += Console.WriteLine;
                int shown = 0;
                var printer = new Thread(() =>
                {
                    while (true)
                    {
                        var packets = d.Received;
                        for (; shown < packets.Length; shown++)
                        {
                            var call = OtisDispatcher.Call(packets[shown]);
                            Console.WriteLine("received " + packets[shown] + (call == null ? "" : " call: valid " + call["CredentialValid"] + ", credential " + call["CredentialNumber"] +
                                ", front " + BitConverter.ToString((byte[])call["AuthorizedFrontDoor"]) + ", rear " + BitConverter.ToString((byte[])call["AuthorizedRearDoor"])));
                        }
                        Thread.Sleep(100);
                    }
                }) { IsBackground = true };
                printer.Start();
                var reader = new Thread(() =>
                {
                    string line;
                    while ((line = Console.ReadLine()) != null)
                    {
                        var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (w.Length == 5 && w[0] == "card")
                        {
                            var hex = w[4];
                            var data = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
                            Console.WriteLine("card read sent, packet id " + d.SendCardRead(byte.Parse(w[1]), byte.Parse(w[2]), int.Parse(w[3]), data));
                        }
                    }
                }) { IsBackground = true };
                reader.Start();
                if (seconds >= 0) Thread.Sleep(TimeSpan.FromSeconds(seconds));
                else reader.Join();
                Thread.Sleep(200);
            }
            return 0;
        }
    }
}
