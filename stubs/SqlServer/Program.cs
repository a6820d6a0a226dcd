// SQL Server stand-in (not a part of the product): starts the TDS server on 127.0.0.1 with the SQLite-backed engine.
// Usage: SqlServerStandIn --port N --data DIR --script FILE
using System;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 1433;
            string data = "data", script = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--script": script = args[i + 1]; break;
                    default: Console.Error.WriteLine("usage: SqlServerStandIn --port N --data DIR --script FILE"); return 2;
                }
            }
            var server = new TdsServer(new SqliteEngine(data, script), port);
            port = server.Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            Console.Out.Flush();
            server.Run();
            return 0;
        }
    }
}
