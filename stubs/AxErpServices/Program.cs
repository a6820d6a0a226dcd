// Stand-in (not a part of the product) for the AX flows and the ERP REST service: starts
// AxErpServer on the given port with the given data file and serves until it is stopped.
using System;

namespace AxErpServices
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = 8090;
            string data = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AxErpServices.data.json");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--data") data = args[i + 1];
            }
            using (var server = new AxErpServer(port, data))
            {
                server.Start();
                Console.WriteLine($"AX/ERP stand-in on http://127.0.0.1:{port}/ax/ and /erp/ (Ctrl+C stops it)");
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }
    }
}
