// Stand-in for the app's web service: a console program serving ParkWebService over SOAP
// (WCF BasicHttpBinding) at http://127.0.0.1:PORT/ParkWebService.asmx, data in memory from seed.json.
//
//   mono ParkServer.exe [PORT]          port defaults to 8090; SMS codes are printed to the console.
//
// Tests host it in-process:
//   using (var host = ParkServer.Host.Start(port, seedPath)) { ... host.Url ... }
// Start loads the seed, opens the service on 127.0.0.1:port and returns the running host;
// Dispose closes it. host.Url is what the app's proxy takes from PARK_SERVICE_URL.
using System;
using System.IO;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml;
using Newtonsoft.Json;

namespace ParkServer
{
    public sealed class Host : IDisposable
    {
        private readonly ServiceHost host;

        public string Url { get; }

        private Host(int port, Seed seed)
        {
            Url = "http://127.0.0.1:" + port + "/ParkWebService.asmx";
            host = new ServiceHost(new ParkWebService(seed));
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = 64 * 1024 * 1024, MaxBufferSize = 64 * 1024 * 1024, ReaderQuotas = XmlDictionaryReaderQuotas.Max, HostNameComparisonMode = HostNameComparisonMode.Exact };
            host.AddServiceEndpoint(typeof(ParkWebService), binding, new Uri(Url));
            host.Open();
        }

        public static Host Start(int port, string seedPath)
        {
            return new Host(port, JsonConvert.DeserializeObject<Seed>(File.ReadAllText(seedPath)));
        }

        public void Dispose()
        {
            host.Close();
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            var seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json");
            using (var host = Host.Start(port, seed))
            {
                Console.WriteLine("ParkServer listening on " + host.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
