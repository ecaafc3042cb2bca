// Stand-in for the panel maker's firmware update service, run on its own: listens at the addresses the driver's
// settings file (ITV2Configuration.xml, as installed beside the host) names, and prints each request and its answer.
// Its users and catalog come from the command line or a file of the same words, one a line ('#' a comment):
//   --user <name> <password>                                  a user who may sign in
//   --image <type> <market> <version> <file name> <update order>  a firmware image of the catalog
//   --fail <status>       the status every request ends with instead of Success (5), e.g. 6 (Failure)
//   --file <file>         more of the above from a file ("user installer secret", "image HS2064 01 1.30 HS2064_130.bin 2")
// It stops on an empty line or end of input, or after --seconds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace Itv2FirmwareService
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: mono Itv2FirmwareService.exe <ITV2Configuration.xml> [--user <name> <password>] [--image <type> <market> <version> <file> <order>] [--fail <status>] [--file <file>] [--seconds <n>]");
                return 1;
            }
            var words = new List<string>();
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--file" && i + 1 < args.Length)
                    foreach (string line in File.ReadAllLines(args[++i]))
                        words.AddRange(line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Select((w, n) => n == 0 ? "--" + w : w));
                else words.Add(args[i]);
            }
            string seconds = null;
            using (var service = new FirmwareService(args[0]))
            {
                for (int i = 0; i < words.Count; i++)
                {
                    if (words[i] == "--user") service.Users[words[++i]] = words[++i];
                    else if (words[i] == "--image")
                        service.Catalog.Add(new CatalogImage { Type = words[++i], Market = words[++i], Version = words[++i], FileName = words[++i], UpdateOrder = int.Parse(words[++i], CultureInfo.InvariantCulture) });
                    else if (words[i] == "--fail") service.FailWith = int.Parse(words[++i], CultureInfo.InvariantCulture);
                    else if (words[i] == "--seconds") seconds = words[++i];
                }
                service.Start();
                Console.WriteLine("firmware service on " + string.Join(", ", service.Prefixes) + ": " + service.Users.Count + " users, " + service.Catalog.Count + " images");
                var input = new Thread(() => { while (!string.IsNullOrEmpty(Console.ReadLine())) { } }) { IsBackground = true };
                input.Start();
                if (seconds != null) Thread.Sleep(TimeSpan.FromSeconds(double.Parse(seconds, CultureInfo.InvariantCulture)));
                else input.Join();
            }
            return 0;
        }
    }
}
