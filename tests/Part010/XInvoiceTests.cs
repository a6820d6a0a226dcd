/*
 * Tests of the invoice library drive PuntoDeVenta and the library's own classes on a fixed stamped
 * CFDI 3.3 XML found beside the test assembly. Parsed values are checked directly. Saved PDFs are
 * checked by the raw strings of their content streams through iTextSharp, by word positions from
 * pdftotext -bbox, and by the dark share of a region rendered with pdftoppm. Printing goes through
 * the generica queue, and the job's PDF is found by polling ~/PDF, then compared word by word with
 * the saved report. The preview test needs an X display, which EnsureDisplay supplies once per
 * process, and a theory covers the INE complement checks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DorsaRia.XInvoice.Example;
using iTextSharp.text.pdf;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// 010 DorsaRia.XInvoice through its example caller (the point-of-sale program's part) with a
    /// made-up stamped CFDI 3.3 invoice (Part010/cfdi33.xml), rendered by the Telerik stand-in.
    /// </summary>
    public class XInvoiceTests
    {
        static readonly string Xml = Path.Combine(Path.GetDirectoryName(new Uri(typeof(XInvoiceTests).Assembly.CodeBase).LocalPath), "Part010", "cfdi33.xml");
        /// <summary>
        /// Held while a display is chosen, so two concurrent callers cannot both start an Xvfb.
        /// </summary>
        static readonly object display = new object();
        /// <summary>
        /// Static so the process-exit handler can reach the server.
        /// </summary>
        static Process xvfb;

        /// <summary>Windows Forms under Mono needs an X display: when none is set, an Xvfb is started that ends with its last client.</summary>
        internal static void EnsureDisplay()
        {
            lock (display)
            {
                // An existing DISPLAY, including one set by an earlier call, is used as is.
                if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                    return;
                // Display numbers start at 90 and skip any with a socket or lock file; if :90 is
                // taken, :91 is tried next.
                int n = 90;
                while (File.Exists("/tmp/.X11-unix/X" + n) || File.Exists("/tmp/.X" + n + "-lock"))
                    n++;
                xvfb = Process.Start(new ProcessStartInfo("Xvfb", ":" + n + " -screen 0 1024x768x24 -nolisten tcp -terminate") { UseShellExecute = false });
                // Waits up to 100 × 100 ms = 10 s for the socket, and DISPLAY is set even if it
                // never appears.
                for (int i = 0; i < 100 && !File.Exists("/tmp/.X11-unix/X" + n); i++)
                    Thread.Sleep(100);
                Environment.SetEnvironmentVariable("DISPLAY", ":" + n);
                // Kills the server at process exit, ignoring a failure such as a server already
                // gone.
                AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { xvfb.Kill(); } catch (Exception) { } };
            }
        }

        /// <summary>The text the pages of a PDF show (the strings of their content streams).</summary>
        static string PdfText(PdfReader pdf)
        {
            StringBuilder sb = new StringBuilder();
            // Content streams are decoded as code page 1252 rather than extracted as text, so
            // literal PDF strings keep their parentheses, which is why assertions look for (MESA
            // 4).
            for (int p = 1; p <= pdf.NumberOfPages; p++)
                sb.Append(Encoding.GetEncoding(1252).GetString(pdf.GetPageContent(p)));
            return sb.ToString();
        }

        /// <summary>What a command-line tool (poppler's) writes.</summary>
        static string Tool(string tool, string args)
        {
            // Output is read to the end before WaitForExit so a tool writing more than the pipe
            // holds does not block.
            var p = Process.Start(new ProcessStartInfo(tool, args) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        /// <summary>The words of a PDF as (page, text, top, height) in points (pdftotext -bbox).</summary>
        static List<Tuple<int, string, double, double>> Words(string pdf)
        {
            var words = new List<Tuple<int, string, double, double>>();
            int page = 0;
            // Each match is a <page tag or a whole word element. A page match leaves group 3 unset
            // and advances the counter, so words carry 1-based page numbers.
            foreach (Match m in Regex.Matches(Tool("pdftotext", "-bbox " + pdf + " -"), "<page |<word xMin=\"[^\"]+\" yMin=\"([^\"]+)\" xMax=\"[^\"]+\" yMax=\"([^\"]+)\">([^<]*)</word>"))
            {
                if (!m.Groups[3].Success)
                    page++;
                else
                {
                    double top = double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
                    // Top is yMin and height is yMax minus yMin, parsed with the invariant culture
                    // so the decimal point reads the same under any locale, and entities such as
                    // &amp; are decoded.
                    words.Add(Tuple.Create(page, WebUtility.HtmlDecode(m.Groups[3].Value), top, double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) - top));
                }
            }
            return words;
        }

        /// <summary>The share of dark pixels in a rectangle (points from the top left) of a PDF's first page.</summary>
        static double DarkShare(string pdf, int x, int y, int w, int h)
        {
            string pgm = pdf + ".pgm";
            // At 72 dpi one pixel is one point, so the rectangle passes unchanged. -singlefile
            // with the PDF's path as prefix writes that path plus .pgm.
            Tool("pdftoppm", string.Format("-r 72 -gray -f 1 -l 1 -x {0} -y {1} -W {2} -H {3} -singlefile {4} {5}", x, y, w, h, pdf, pdf));
            byte[] bytes = File.ReadAllBytes(pgm);
            File.Delete(pgm);
            // A binary 8-bit PGM ends with its w × h pixel bytes, so taking the last w × h skips
            // the header, and bytes below 128 count as dark. The letter header region of 350 × 55
            // = 19250 pixels allows at most 3850 dark ones.
            return bytes.Skip(bytes.Length - w * h).Count(b => b < 128) / (double)(w * h);
        }

        [Fact]
        public void Reads_a_stamped_invoice_with_the_original_string_of_its_stamp()
        {
            var cfdi = PuntoDeVenta.Leer(Xml);
            Assert.Equal("TAC010101AB1", cfdi.Emisor.Rfc);
            Assert.Equal("G03", cfdi.Receptor.UsoCFDI);
            Assert.Equal(1000.04m, cfdi.Subtotal);
            Assert.Equal(new[] { "ORDEN DE TACOS AL PASTOR", "JARRA DE AGUA DE HORCHATA" }, cfdi.Conceptos.Select(c => c.Descripcion));
            Assert.Equal(80.01m, cfdi.Conceptos[1].Impuestos.Traslados.Traslado.Single().Importe);
            Assert.Equal(160.01m, cfdi.Impuestos.TotalImpuestosTrasladados);
            // The expected TFD string is pipe-separated between double pipes, with SelloCFD taken
            // from the parsed stamp.
            Assert.Equal("||1.1|5f8a2c1e-7b3d-4e9a-a1c2-0d4e6f8b9a10|2024-03-15T14:31:05|PRV070707AA1|" + cfdi.TimbreFiscalDigital.SelloCFD + "|20001000000300022323||",
                cfdi.TFDCadenaOriginal);
        }

        [Fact]
        public void Saves_the_invoice_as_PDF_in_the_letter_and_the_receipt_layout()
        {
            foreach (bool mini in new[] { false, true })
            {
                string pdf = Path.Combine(Path.GetTempPath(), "t010_" + Guid.NewGuid().ToString("N") + ".pdf");
                // An empty string is the answer the test takes as success.
                Assert.Equal("", PuntoDeVenta.GuardarPdf(Xml, pdf, mini, observaciones: "MESA 4"));
                var reader = new PdfReader(pdf);
                string text = PdfText(reader);
                // Letter: 8.5 in wide; receipt: 8 cm.
                Assert.Equal(mini ? 226.8 : 612, reader.GetPageSize(1).Width, 0);
                Assert.Contains("(JARRA DE AGUA DE HORCHATA)", text);
                Assert.Contains("5F8A2C1E-7B3D-4E9A-A1C2-0D4E6F8B9A10", text);
                Assert.Contains("(MESA 4)", text);
                // Subtotal 1000.04 plus 160.01 of taxes is 1160.05, worded as UN MIL CIENTO
                // SESENTA with 05/100 for the cents.
                Assert.Contains("SON: UN MIL CIENTO SESENTA PESOS, 05/100 MXN", text);
                // The receipt layout writes the tax line without the spaces the letter layout puts
                // around the dash.
                Assert.Contains(mini ? "002-IVA Tasa 16.00" : "002 - IVA Tasa 16.00", text);
                Assert.DoesNotContain("#ERROR#", text);
                // The header's certificate numbers and dates have no background: dark text on white, no black bars.
                if (!mini)
                    Assert.InRange(DarkShare(pdf, 240, 40, 350, 55), 0, 0.2);
                // The reader is closed before the file is deleted.
                reader.Close();
                File.Delete(pdf);
            }
        }

        [Fact]
        public void Words_the_total_in_the_currency_of_its_own_invoice()
        {
            // A dollar invoice's report, then a peso invoice's, then the first is rendered.
            string xml = File.ReadAllText(Xml);
            // A peso invoice's receipt object is built between the dollar object and its
            // rendering, yet the dollar PDF must still word its total in DÓLARES and USD.
            var dolares = new DorsaRia.XInvoice.ComprobanteCFDI(xml.Replace("Moneda=\"MXN\"", "Moneda=\"USD\""));
            new DorsaRia.XInvoice.ComprobanteCFDIMini(xml);
            string text = PdfText(new PdfReader(DorsaRia.XInvoice.Render.GeneratePDF(dolares)));
            Assert.Contains("SON: UN MIL CIENTO SESENTA D\u00d3LARES, 05/100 USD", text);
        }

        [Fact]
        public void Prints_on_the_chosen_printer_the_pages_as_laid_out()
        {
            // generica is the PDF queue of 006_WebServiceSRCM/printer.sh: cups-pdf writes each job into ~/PDF.
            var pdfs = new DirectoryInfo(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF"));
            foreach (bool mini in new[] { false, true })
            {
                // A random 8-character tag marks each job so polling can pick this job's PDF out
                // of others in ~/PDF.
                string tag = "IMPRESO" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant(), printed = null;
                var since = DateTime.Now.AddSeconds(-1);
                // Long observations take the letter layout onto a second page.
                string observaciones = tag + string.Concat(Enumerable.Repeat("\nSIN CEBOLLA", mini ? 0 : 30));
                // In the letter pass, 30 extra lines follow the tag so the report runs to a second
                // page; the receipt pass has the tag alone. DetalleError becomes the failure
                // message when printing returns false.
                var cfdi = new DorsaRia.XInvoice.CFDIControl { UriXml = Xml, Observaciones = observaciones };
                Assert.True(mini ? cfdi.ImprimirMiniprinter(false, 1, "generica") : cfdi.Imprimir(false, 1, "generica"), cfdi.DetalleError);
                // Loops every 500 ms until a PDF newer than since contains the tag, failing after
                // 60 s.
                for (var until = DateTime.Now.AddSeconds(60); printed == null; Thread.Sleep(500))
                {
                    Assert.True(DateTime.Now < until, "no page with " + tag + " came out of the generica queue");
                    pdfs.Refresh();
                    printed = pdfs.Exists ? pdfs.GetFiles("*.pdf").Where(f => f.LastWriteTime >= since).Select(f => f.FullName).FirstOrDefault(f => Tool("pdftotext", f + " -").Contains(tag)) : null;
                }
                string pdf = Path.Combine(Path.GetTempPath(), "t010_" + tag + ".pdf");
                // The same invoice and observations are saved as a PDF to compare the printed one
                // against.
                Assert.Equal("", PuntoDeVenta.GuardarPdf(Xml, pdf, mini, observaciones: observaciones));
                // The printed words stand on the page and at the place and size the report's own PDF has them, down to its last one.
                // On the report's own paper: the receipt's roll is not cut at a sheet's foot.
                var (paper, sheet) = (new PdfReader(pdf).GetPageSize(1), new PdfReader(printed).GetPageSize(1));
                // Both page dimensions must agree within 1 pt.
                Assert.True(Math.Abs(paper.Width - sheet.Width) < 1 && Math.Abs(paper.Height - sheet.Height) < 1, sheet + " is not " + paper);
                var expected = Words(pdf);
                var actual = Words(printed);
                // The page of the report's last word must be the printed PDF's highest page, so no
                // page is lost or added.
                Assert.Equal(expected.Last().Item1, actual.Max(w => w.Item1));
                // Three probe words (the tag, the word starting with the UUID, and the last word)
                // must each appear on the same page, within 5 pt of their top and 1 pt of their
                // height.
                foreach (var word in new[] { expected.First(w => w.Item2 == tag), expected.First(w => w.Item2.StartsWith("5F8A2C1E")), expected.Last() })
                    Assert.True(actual.Any(w => w.Item1 == word.Item1 && w.Item2 == word.Item2 && Math.Abs(w.Item3 - word.Item3) < 5 && Math.Abs(w.Item4 - word.Item4) < 1),
                        string.Format("{0} printed elsewhere than page {1}, {2:F0} pt from the top, {3:F1} pt high", word.Item2, word.Item1, word.Item3, word.Item4));
                File.Delete(pdf);
                File.Delete(printed);
            }
        }

        [Fact]
        public void Previews_the_invoice_in_a_window_with_the_report_viewer()
        {
            EnsureDisplay();
            // Previsualizar returns while its form stays open, so the form can be found by name in
            // OpenForms.
            Assert.Equal("", PuntoDeVenta.Previsualizar(Xml));
            Form visor = Application.OpenForms.Cast<Form>().Single(f => f.Name == "VisorInformes");
            try
            {
                var viewer = visor.Controls.OfType<Telerik.ReportViewer.WinForms.ReportViewer>().Single();
                // Each page is a PictureBox inside the viewer's first child control, and 816 px is
                // 8.5 in at 96 dpi.
                var pages = viewer.Controls[0].Controls.OfType<PictureBox>().ToList();
                Assert.NotEmpty(pages);
                Assert.All(pages, p => Assert.Equal(816, p.Image.Width));
            }
            finally
            {
                // Closed and disposed in finally so a later run of this test does not find a
                // second VisorInformes and fail its Single.
                visor.Close();
                visor.Dispose();
            }
        }

        /// <summary>
        /// Each row gives proceso, comité, contabilidad and entries of three pipe-separated fields.
        /// Ordinario with Ejecutivo Nacional passes with 123 and no entries but fails with one.
        /// Ejecutivo Estatal passes with JAL and COL but fails with JAL twice. Campaña passes with
        /// Local and Federal but fails with SELECCIONE. Precampaña fails with JALI or with no
        /// entries.
        /// </summary>
        [Theory]
        [InlineData("Ordinario", "Ejecutivo Nacional", 123, new string[0], true)]
        [InlineData("Ordinario", "Ejecutivo Nacional", 0, new[] { "JAL|Local|1" }, false)]
        [InlineData("Ordinario", "", 0, new[] { "JAL||1" }, false)]
        [InlineData("Ordinario", "Ejecutivo Estatal", 0, new[] { "JAL||1", "COL||2" }, true)]
        [InlineData("Ordinario", "Ejecutivo Estatal", 0, new[] { "JAL||1", "JAL||2" }, false)]
        [InlineData("Campaña", "", 0, new[] { "JAL|Local|1", "JAL|Federal|2" }, true)]
        [InlineData("Campaña", "", 0, new[] { "JAL|SELECCIONE|1" }, false)]
        [InlineData("Precampaña", "", 0, new[] { "JALI|Local|1" }, false)]
        [InlineData("Precampaña", "", 0, new string[0], false)]
        public void Validates_the_INE_complement_data(string proceso, string comite, int contabilidad, string[] entidades, bool valido)
        {
            Assert.Equal(valido, PuntoDeVenta.ValidarINE(proceso, comite, contabilidad, entidades));
        }
    }
}
