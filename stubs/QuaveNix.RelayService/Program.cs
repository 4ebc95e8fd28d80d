// Stands in for the vendor's relay service, run as a program:
//     mono QuaveNix.RelayService.exe [port] [folder]
// listens on http://127.0.0.1:<port>/ (a free port when none is given) and stores what it
// receives under <folder>; Settings.RelayServiceAddress pointed at that address sends the
// program's services here.
using System;
using System.IO;
using System.Threading;

namespace QuaveNix.RelayService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 0;
            string folder = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "QuaveNix.RelayService");
            using (var relay = new Relay(folder))
            {
                relay.Start(port);
                Console.WriteLine($"Relay service at {relay.Address}, storing in {relay.Folder}");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
