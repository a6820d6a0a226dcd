// 006 WebServiceSRCM job "verification and versions" (ApiM): connection check, server date, versions,
// station revision, kiosk self-registration, catalog refresh flags, hotels, and printing on "generica".
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Tests in the Srcm006 collection share one Srcm006Host and run one at a time. Rows a test
    /// inserts stay in the database for later tests, so device counts are taken before a call and
    /// compared relative to that.
    /// </summary>
    [Collection("Srcm006")]
    public class VerificaTests
    {
        readonly Srcm006Host site;

        public VerificaTests(Srcm006Host site)
        {
            this.site = site;
        }

        /// <summary>
        /// Runs one scalar query through OutsideServices006 and turns the value into an int.
        /// Convert.ToInt32 accepts any boxed integral type, and a null result gives 0.
        /// </summary>
        int Count(string sql) => Convert.ToInt32(OutsideServices006.Scalar(site, sql));

        [Fact]
        public void Verifica_AnswersConnectionVersionsAndRevision()
        {
            // The station row has rev '3'. The final assertions expect "1" for this station and
            // "3" for T8NONE, which has no row.
            site.Sql("INSERT INTO estaciones (idestacion, rev) VALUES ('T8REV', '3')");
            // The count is read before the call because disp_srm in the answer must equal the
            // number of sistema_registro = 1 rows at that moment.
            int devices = Count("SELECT COUNT(*) FROM registro_dispositivos WHERE sistema_registro = 1");
            string verifica = site.GetDecoded("/Servicio/Verifica");
            Assert.Contains("\"verificaconexion\":1", verifica);
            Assert.Contains("\"version\":9.5", verifica);
            Assert.Contains("\"disp_srm\":" + devices, verifica);
            Assert.Equal(verifica, site.GetDecoded("/Servicio/Verifica/veri/1"));
            // Only the shape yyyy-MM-dd HH:mm:ss is checked, so the test does not depend on the
            // exact time.
            Assert.Matches(new Regex(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$"), site.Get("/Servicio/fecha"));
            Assert.Equal("9.0", site.Get("/Servicio/Version"));
            Assert.Equal("9.5.0", site.Get("/Servicio/Version2"));
            Assert.Equal("[\"9.5.0\"]", site.Get("/Servicio/VersionApp"));
            Assert.Equal("1", site.Get("/Servicio/Revision/T8REV"));
            Assert.Equal("3", site.Get("/Servicio/Revision/T8NONE"));
            Assert.Equal("OK", site.Get("/Servicio/VideosHelp"));
        }

        [Fact]
        public void Kiosk_RegistersItselfOnce_AndFollowsItsCatalogFlag()
        {
            int before = Count("SELECT COUNT(*) FROM registro_dispositivos WHERE sistema_registro = 2");
            // The segment carries the kiosk's id and name, split by a comma. The call is made
            // twice, but the kiosk count may grow by one only, so a repeat Verifica from a known
            // kiosk adds no row.
            Assert.Contains("\"verificaconexion\":1", site.GetDecoded("/Servicio/Verifica/KIOSK8,Kiosco ocho"));
            site.GetDecoded("/Servicio/Verifica/KIOSK8,Kiosco ocho");
            Assert.Equal(before + 1, Count("SELECT COUNT(*) FROM registro_dispositivos WHERE sistema_registro = 2"));

            Assert.Equal("0", site.GetDecoded("/Servicio/ActualizarCatalogos/KIOSK8"));
            // The flag is raised with plain SQL on every kiosk row. ActualizarCatalogos then
            // reports 1 until CatalogosActualizados answers OK, after which it reports 0 again.
            site.Sql("UPDATE registro_dispositivos SET actualizarcatalogos = 1 WHERE sistema_registro = 2");
            Assert.Equal("1", site.GetDecoded("/Servicio/ActualizarCatalogos/KIOSK8"));
            Assert.Equal("OK", site.GetDecoded("/Servicio/CatalogosActualizados/KIOSK8"));
            Assert.Equal("0", site.GetDecoded("/Servicio/ActualizarCatalogos/KIOSK8"));
        }

        [Fact]
        public void Hoteles_ListsTheActiveProperties()
        {
            // Rows are inserted by column position. The second row has 0 in both flags and must be
            // left out, while the first comes back with both flags as JSON true.
            site.Sql("INSERT INTO mp_propiedades VALUES (81, 'Hotel ocho', 1, 1)");
            site.Sql("INSERT INTO mp_propiedades VALUES (82, 'Hotel cerrado', 0, 0)");
            string hoteles = site.GetDecoded("/Servicio/ObtenerHotelesElrerix");
            Assert.Contains("{\"idpropiedad\":81,\"descripcion\":\"Hotel ocho\",\"status\":true,\"predeterminado\":true}", hoteles);
            Assert.DoesNotContain("Hotel cerrado", hoteles);
        }

        [Fact]
        public void Imprimir_PrintsTheRouteTextOnTheGenericaPrinter()
        {
            var root = SqlServerFixture.RepoRoot;
            Process.Start("bash", Path.Combine(root, "006_WebServiceSRCM", "printer.sh")).WaitForExit();
            // cups-pdf writes each job as a PDF into ~/PDF of the user the site runs as (this one).
            var pdfs = new DirectoryInfo(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF"));
            // The bound sits one second back so a PDF written within the same second still counts,
            // while PDFs from earlier jobs are skipped.
            var since = DateTime.Now.AddSeconds(-1);

            Assert.Equal("OK", site.Get("/Servicio/Imprimir/Mesa%208%20lista"));
            // Polls every 500 ms for up to 60 s. Refresh drops DirectoryInfo's cached state, the
            // Exists check covers a folder that appears only with the first job, and the assertion
            // ends the test at the deadline.
            for (var until = DateTime.Now.AddSeconds(60); ; System.Threading.Thread.Sleep(500))
            {
                pdfs.Refresh();
                if (pdfs.Exists && pdfs.GetFiles("*.pdf").Any(f => f.LastWriteTime >= since && PdfText(f.FullName).Contains("Mesa 8 lista"))) break;
                Assert.True(DateTime.Now < until, "no PDF with the text came out of the generica queue");
            }
        }

        static string PdfText(string file)
        {
            // pdftotext writes to standard output when its output name is -. The path is quoted so
            // spaces survive, and the output is read before WaitForExit so a full pipe cannot
            // stall the tool.
            var p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }
    }
}
