// Test helper: serves 006 WebServiceSRCM once for the test run through its own start script
// (006_WebServiceSRCM/serve.sh: fastcgi-mono-server4 behind nginx) against a SQL Server stand-in
// with database t006, and registers devices the way the program stores them.
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Enterprise.Tests
{
    [CollectionDefinition("Srcm006")]
    public class Srcm006Collection : ICollectionFixture<Srcm006Host> { }

    public class Srcm006Host : IDisposable
    {
        public const string Catalog = "t006";
        // Web.config's "softrestaurant": the licence row RowKey reads is the one with this name.
        public const string Version = "SOFTRESTAURANT9.5PRO";
        public readonly SqlServerFixture Db = new SqlServerFixture();
        public readonly int Port;
        readonly Process server;
        readonly string siteConfig;
        string rowKey;
        readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromMinutes(3) };

        public Srcm006Host()
        {
            var root = SqlServerFixture.RepoRoot;
            Port = SqlServerFixture.FreePort();
            Sql("INSERT INTO registro_licencias (nombre, numerocontrol, contraseniacontrol, tipomodulo) VALUES (@n, 'NC-006', 'CC-006', 1)", "@n", Version);

            server = Process.Start(new ProcessStartInfo("bash", $"006_WebServiceSRCM/serve.sh {Port} {Db.Port} {Catalog}")
            {
                WorkingDirectory = root, UseShellExecute = false, RedirectStandardOutput = true
            });
            var started = Task.Run(() => server.StandardOutput.ReadLine());
            if (!started.Wait(TimeSpan.FromSeconds(60)) || started.Result == null)
                throw new InvalidOperationException("006_WebServiceSRCM/serve.sh did not start");
            // The FastCGI server takes a moment to listen, and the first request compiles the site.
            for (var until = DateTime.Now.AddMinutes(2); ; System.Threading.Thread.Sleep(500))
            {
                try { Get("/Inicio/Index"); break; }
                catch (AggregateException) when (DateTime.Now < until) { }
            }

            siteConfig = Path.Combine(root, "006_WebServiceSRCM", "src", "Web.config");
        }

        public string Get(string path) => http.GetStringAsync($"http://127.0.0.1:{Port}{path}").Result;

        /// <summary>The Base64 answer of a catalog route, decoded.</summary>
        public string GetDecoded(string path) => Encoding.UTF8.GetString(Convert.FromBase64String(Get(path)));

        public void Sql(string sql, params object[] nameValues)
        {
            using (var con = new SqlConnection(Db.ConnectionString(Catalog)))
            using (var cmd = new SqlCommand(sql, con))
            {
                for (int i = 0; i < nameValues.Length; i += 2) cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Registers a device as the licence jobs store it: its id encrypted with
        /// SeguridadNS under the key RowKey builds from the licence row.</summary>
        public void RegisterDevice(string id)
        {
            if (rowKey == null)
            {
                // RowKey reads the site's settings ("ruta", "softrestaurant"): it runs in a domain configured by Web.config.
                var domain = AppDomain.CreateDomain("srcm006-rowkey", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = siteConfig });
                try { domain.DoCallBack(KeyInDomain); rowKey = (string)domain.GetData("key"); }
                finally { AppDomain.Unload(domain); }
            }
            Sql("INSERT INTO registro_dispositivos (fecha, id_dispositivo, sistema_registro, habilitado) VALUES (GETDATE(), @id, 1, 1)",
                "@id", new EncriptadoNS.SeguridadNS().Encriptar(id, rowKey));
        }

        static void KeyInDomain() => AppDomain.CurrentDomain.SetData("key", new WebServiceSRCM.Security.RowKey().key());

        public void Dispose()
        {
            try
            {
                Process.Start("kill", "-TERM " + server.Id).WaitForExit();
                server.WaitForExit(10000);
            }
            catch (InvalidOperationException) { }
            Db.Dispose();
        }
    }
}
