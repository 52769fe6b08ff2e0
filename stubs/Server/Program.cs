// Stand-in for the TorveRix backend (stubs/Server): starts StubServer on 127.0.0.1.
// Usage: TorveRix.StubServer.exe [port] [expires_in seconds]   (defaults from App.config: Port, ExpiresIn)
using System;
using System.Configuration;
using System.Globalization;
using System.Threading;

namespace TorveRix.StubServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"], CultureInfo.InvariantCulture);
            var expiresIn = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["ExpiresIn"];

            var server = new StubServer(Store.Load(Store.DefaultDataFile), port);
            if (expiresIn != null)
                server.ExpiresInSeconds = int.Parse(expiresIn, CultureInfo.InvariantCulture);
            server.Start();

            Console.WriteLine("TorveRix stand-in backend on " + server.BaseUrl + " (tokens expire in " + server.ExpiresInSeconds + " s)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
