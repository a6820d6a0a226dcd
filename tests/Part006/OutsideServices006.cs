// Test helper: the stand-ins for 006's outside services (stubs/Srcm006Services) on the ports that the
// site's Web.config names (licencia_url, store_api_url, PaymentApiUri), and a scalar query on the site's database.
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Xml.Linq;
using Srcm006Services;

namespace Enterprise.Tests
{
    public class OutsideServices006 : IDisposable
    {
        public readonly LicenceServer Licence;
        public readonly LicenceStore Store;
        public readonly PaymentBroker Broker;

        public OutsideServices006()
        {
            var root = SqlServerFixture.RepoRoot;
            var settings = XDocument.Load(Path.Combine(root, "006_WebServiceSRCM", "src", "Web.config")).Descendants("appSettings").Elements("add")
                .ToDictionary(e => (string)e.Attribute("key"), e => (string)e.Attribute("value"));
            int Port(string key) => new Uri(settings[key].Replace("{0}", "x").Replace("{1}", "x")).Port;
            Licence = new LicenceServer(Port("licencia_url"));
            Store = new LicenceStore(Port("store_api_url"));
            Broker = new PaymentBroker(Port("PaymentApiUri"));
        }

        public static object Scalar(Srcm006Host site, string sql, params object[] nameValues)
        {
            using (var con = new SqlConnection(site.Db.ConnectionString(Srcm006Host.Catalog)))
            using (var cmd = new SqlCommand(sql, con))
            {
                for (int i = 0; i < nameValues.Length; i += 2) cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
                con.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>Gives an empty table one row of defaults, so that an UPDATE can set the columns a job reads;
        /// true when it did (the caller deletes it again, since other tests read the first row of these tables).</summary>
        public static bool EnsureRow(Srcm006Host site, string table)
        {
            if (Convert.ToInt32(Scalar(site, "SELECT COUNT(*) FROM " + table)) > 0) return false;
            site.Sql("INSERT INTO " + table + " DEFAULT VALUES");
            return true;
        }

        public static string Post(Srcm006Host site, string path, params string[] nameValues)
        {
            var form = Enumerable.Range(0, nameValues.Length / 2).ToDictionary(i => nameValues[2 * i], i => nameValues[2 * i + 1]);
            using (var http = new HttpClient { Timeout = TimeSpan.FromMinutes(3) })
                return http.PostAsync($"http://127.0.0.1:{site.Port}{path}", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        public void Dispose()
        {
            Licence.Dispose();
            Store.Dispose();
            Broker.Dispose();
        }
    }
}
