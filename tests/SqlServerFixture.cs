// Test helper: starts the SQL Server stand-in (stubs/SqlServer) once for the test run, loaded with database/schema.sql.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Test classes marked with the "SqlServer" collection share one fixture, so the server starts
    /// once for all of them and stops after them.
    /// </summary>
    [CollectionDefinition("SqlServer")]
    public class SqlServerCollection : ICollectionFixture<SqlServerFixture> { }

    public class SqlServerFixture : IDisposable
    {
        readonly Process server;
        /// <summary>
        /// The GUID in "N" format gives each fixture its own empty data folder.
        /// </summary>
        readonly string dataDir = Path.Combine(Path.GetTempPath(), "sqlstandin-" + Guid.NewGuid().ToString("N"));

        public int Port { get; }

        /// <summary>The repository's root: the folder above the test assembly that holds Enterprise.sln.</summary>
        public static readonly string RepoRoot = FindRepoRoot();

        /// <summary>
        /// The search walks up through parent folders from the test binaries until one holds
        /// Enterprise.sln.
        /// </summary>
        static string FindRepoRoot()
        {
            var root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Enterprise.sln"))) root = Path.GetDirectoryName(root);
            return root;
        }

        /// <summary>A loopback port that is free now.</summary>
        public static int FreePort()
        {
            // Port 0 makes the OS pick a free port, and the listener is stopped so the server can
            // bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The default loads schema.sql, and the protected constructor lets derived fixtures load
        /// another script from the database folder.
        /// </summary>
        public SqlServerFixture() : this("schema.sql") { }

        protected SqlServerFixture(string scriptName)
        {
            var root = RepoRoot;
            Port = FreePort();
            Directory.CreateDirectory(dataDir);
            var dll = Path.Combine(root, "stubs", "SqlServer", "bin", "Debug", "SqlServerStandIn.dll");
            var script = Path.Combine(root, "database", scriptName);
            server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --port {Port} --data \"{dataDir}\" --script \"{script}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Standard output is read on a background task until a line starts with "listening".
            // The task returns false if the output ends before that line.
            var ready = Task.Run(() =>
            {
                string line;
                while ((line = server.StandardOutput.ReadLine()) != null)
                    if (line.StartsWith("listening")) return true;
                return false;
            });
            // Start-up fails if no ready line comes within 60 seconds or if the output ends
            // without one.
            if (!ready.Wait(TimeSpan.FromSeconds(60)) || !ready.Result)
                throw new InvalidOperationException("the SQL Server stand-in did not start: " + dll);
        }

        /// <summary>
        /// SqlClient takes the port after a comma in Data Source.
        /// </summary>
        public string ConnectionString(string database) =>
            $"Data Source=127.0.0.1,{Port};Initial Catalog={database};User ID=sa;Password=sa";

        public void Dispose()
        {
            // Kill throws InvalidOperationException when the process has already exited, and that
            // error is ignored.
            try { server.Kill(); server.WaitForExit(5000); } catch (InvalidOperationException) { }
            try { Directory.Delete(dataDir, true); } catch (IOException) { }
        }
    }
}
