// 006 WebServiceSRCM job 1: the start page and the setup page with its connection QR code.
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The class shares the collection's one site, so the parametros and idiomas rows it inserts
    /// stay for later tests.
    /// </summary>
    [Collection("Srcm006")]
    public class StartPageTests
    {
        readonly Srcm006Host site;
        public StartPageTests(Srcm006Host site) { this.site = site; }

        [Fact]
        public void StartPage_AndSetupPage_ShowVersionsLanguageAndConnectionQr()
        {
            Assert.Contains("Inicio.aspx", site.Get("/Inicio/Index"));
            Assert.Contains("Inicio", site.Get("/"));

            // Enables multiple languages and makes English the default; the page then uses English
            // labels and the English setup image.
            site.Sql("INSERT INTO parametros (multiidiomahabilitado) VALUES (1)");
            site.Sql("INSERT INTO idiomas (ididioma, descripcion, idiomadefault) VALUES (2, 'English', 1)");
            string page = site.Get("/Inicio.aspx");

            Assert.Contains("System version:9.5.0", page);               // Web.config VersionServicios, English labels
            Assert.Contains(">Home<", page);
            Assert.Contains(">9.5.xx<", page);                           // softrestaurant SOFTRESTAURANT9.5PRO
            Assert.Contains("images/econfig2.png", page);                // idiomas: English is the default
            // The page shows the port the site was started on.
            Assert.Contains("<span id=\"txtpuerto\">" + site.Port + "</span>", page);
            // Takes the PNG that is embedded as a data URI in the QR image tag.
            string png = Regex.Match(page, "id=\"imgQRrapido\" src=\"data:image/png;base64,([^\"]+)\"").Groups[1].Value;
            using (var bitmap = new Bitmap(new MemoryStream(Convert.FromBase64String(png))))
            {
                // ZXing reads the QR code. Its text is itself Base64, and decodes to JSON that
                // holds the port and the server.
                string qr = new ZXing.BarcodeReader().Decode(bitmap).Text;
                string json = Encoding.UTF8.GetString(Convert.FromBase64String(qr));
                Assert.Contains("\"puerto\":\"" + site.Port + "\"", json);
                Assert.Contains("\"servidor\":\"", json);
            }
        }
    }
}
