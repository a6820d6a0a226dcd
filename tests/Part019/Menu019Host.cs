// Test helper: serves 019 MenuElectronico once for the test run through its own start script
// (019_MenuElectronico/serve.sh: fastcgi-mono-server4 behind nginx) against a SQL Server stand-in
// with database t019, and posts forms to it the way its pages do.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Enterprise.Tests
{
    public class Menu019Host : IDisposable
    {
        public const string Catalog = "t019";
        public readonly SqlServerFixture Db = new SqlServerFixture();
        public readonly int Port;
        readonly Process server;
        readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromMinutes(3) };

        public Menu019Host()
        {
            var root = SqlServerFixture.RepoRoot;
            Port = SqlServerFixture.FreePort();
            server = Process.Start(new ProcessStartInfo("bash", $"019_MenuElectronico/serve.sh --port {Port} --sql 127.0.0.1,{Db.Port} --catalog {Catalog}")
            {
                WorkingDirectory = root, UseShellExecute = false, RedirectStandardOutput = true
            });
            var started = Task.Run(() => server.StandardOutput.ReadLine());
            if (!started.Wait(TimeSpan.FromSeconds(60)) || started.Result == null)
                throw new InvalidOperationException("019_MenuElectronico/serve.sh did not start");
            for (int i = 0; ; i++)
            {
                try { Get("/Error/Index"); break; }
                catch (AggregateException) when (i < 30) { Thread.Sleep(1000); }
            }
            // The rows the pages need before they work: a company, a group with an unblocked product.
            Sql("INSERT INTO empresas (idempresa, nombre_menu, eslogan, reportes_grafica_kpi) VALUES ('E19', 'Menu diecinueve', 'Rico', 'kpi-19')");
            Sql("INSERT INTO grupos (idgrupo, descripcion) VALUES ('G19', 'Bebidas')");
            Sql("INSERT INTO productos (idproducto, descripcion, idgrupo, visible_menu, calorias, capturar_pendientes) VALUES ('P19', 'Limonada', 'G19', 0, 10, 1)");
            Sql("INSERT INTO productosdetalle (idproducto, bloqueado) VALUES ('P19', 0)");
            // P19N has no menu data (visible_menu, calorias, capturar_pendientes), as 015 inserts products.
            Sql("INSERT INTO productos (idproducto, descripcion, idgrupo) VALUES ('P19N', 'Agua', 'G19')");
            Sql("INSERT INTO productosdetalle (idproducto, bloqueado) VALUES ('P19N', 0)");
        }

        /// <summary>The page or JSON answer of a route, with HTML character references decoded.</summary>
        public string Get(string path) => WebUtility.HtmlDecode(http.GetStringAsync($"http://127.0.0.1:{Port}{path}").Result);

        /// <summary>Posts a multipart form (as the pages' forms and FormData do); files are (field, file name, bytes).</summary>
        public string Post(string path, IDictionary<string, string> fields, params (string field, string name, byte[] data)[] files)
        {
            var form = new MultipartFormDataContent();
            foreach (var f in fields) form.Add(new StringContent(f.Value ?? ""), f.Key);
            foreach (var f in files)
            {
                // A file input left empty is posted with an empty file name, as browsers do.
                var content = new ByteArrayContent(f.data);
                content.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + f.field + "\"", FileName = "\"" + f.name + "\"" };
                form.Add(content);
            }
            var answer = http.PostAsync($"http://127.0.0.1:{Port}{path}", form).Result;
            return WebUtility.HtmlDecode(answer.Content.ReadAsStringAsync().Result);
        }

        public static byte[] Png(Color color)
        {
            using (var bmp = new Bitmap(3, 3))
            using (var ms = new MemoryStream())
            {
                bmp.SetPixel(1, 1, color);
                bmp.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        public void Sql(string sql, params object[] nameValues) => Scalar(sql, nameValues);

        public object Scalar(string sql, params object[] nameValues)
        {
            using (var con = new SqlConnection(Db.ConnectionString(Catalog)))
            using (var cmd = new SqlCommand(sql, con))
            {
                for (int i = 0; i < nameValues.Length; i += 2) cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
                con.Open();
                return cmd.ExecuteScalar();
            }
        }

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
