using System;
using System.ServiceModel;
using System.Threading;

namespace LocalSaferServer
{
    /// <summary>
    /// Hosts the service as IIS did: at http://ADDRESS/Services/LocalSaferServer.svc, where ADDRESS
    /// (host:port) is given on the command line.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: LocalSaferServer.exe HOST:PORT");
                // Exit ends the process, so args[0] below is never read without exactly one
                // argument.
                Environment.Exit(1);
            }
            ServiceHost host = Start(args[0]);
            Console.WriteLine("Listening at " + host.BaseAddresses[0]);
            // The host serves requests on its own threads; the main thread only keeps the process
            // alive.
            Thread.Sleep(Timeout.Infinite);
        }

        public static ServiceHost Start(string address)
        {
            // Settings load first. Touching Data.conn then opens, and if needed creates, the
            // database before any request can arrive.
            Globals.LoadSettings();
            Logger.Log("Database: " + Data.conn.FileName);
            ServiceHost host = new ServiceHost(typeof(LocalSaferServer), new Uri("http://" + address + "/Services/LocalSaferServer.svc"));
            BasicHttpBinding binding = new BasicHttpBinding();
            // Lifts BasicHttpBinding's default 65536-byte limit on incoming messages.
            binding.MaxReceivedMessageSize = int.MaxValue;
            host.AddServiceEndpoint(typeof(ILocalSaferServer), binding, "");
            host.Open();
            return host;
        }
    }
}
