// 006 WebServiceSRCM job 46: the tablet monitor pages Monitor.aspx (last order per device) and MonitorDetalles.aspx
// (one device's order lines by day, open or closed checks) over ApiMonitor's TabletsManager.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Shares the one Srcm006Host of the "Srcm006" collection; the pages are reached over HTTP on
    /// its port.
    /// </summary>
    [Collection("Srcm006")]
    public class MonitorTests
    {
        readonly Srcm006Host site;

        public MonitorTests(Srcm006Host site)
        {
            this.site = site;
        }

        /// <summary>The page's hidden fields (view state, event validation), to post it back.</summary>
        static Dictionary<string, string> Hidden(string page) =>
            Regex.Matches(page, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => System.Net.WebUtility.HtmlDecode(m.Groups[2].Value));

        /// <summary>
        /// Sends the form URL-encoded and returns the body; HttpClient follows redirects by
        /// default, so posting the grid's button returns the details page itself.
        /// </summary>
        string Post(string path, Dictionary<string, string> form)
        {
            using (var http = new HttpClient())
                return http.PostAsync($"http://127.0.0.1:{site.Port}{path}", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void Monitor_ListsEachTabletsLastOrder_AndDetailsFilterByDayAndCheckState()
        {
            site.RegisterDevice("DEV9-MON");
            // The tablet is the folio of the device just registered.
            int tablet = Convert.ToInt32(OutsideServices006.Scalar(site, "SELECT MAX(folio) FROM registro_dispositivos"));
            site.Sql("INSERT INTO meseros (idmesero, nombre) VALUES ('M9MON', 'Mesero monitor')");
            site.Sql("INSERT INTO productos (idproducto, descripcion) VALUES ('PR9MON', 'Producto monitor')");
            site.Sql("INSERT INTO tempcheques (numcheque, mesa, pagado) VALUES (9501, 'MESA9ABIERTA', 0)");
            site.Sql("INSERT INTO cheques (folio, mesa) VALUES (9502, 'MESA9CERRADA')");
            site.Sql("INSERT INTO tempcheqdet (foliodet, idproducto, hora, iddispositivo, idmeseroproducto) SELECT folio, 'PR9MON', DATEADD(MINUTE, -5, GETDATE()), @t, 'M9MON' FROM tempcheques WHERE mesa = 'MESA9ABIERTA'", "@t", tablet);
            // An open check's line from 5 minutes ago and a closed check's line from now, both by
            // the same tablet and waiter.
            site.Sql("INSERT INTO cheqdet (foliodet, idproducto, hora, iddispositivo, idmeseroproducto) SELECT folio, 'PR9MON', GETDATE(), @t, 'M9MON' FROM cheques WHERE mesa = 'MESA9CERRADA'", "@t", tablet);
            // A line of a product missing from productos, and a second tablet whose last order is a day and a half hour old.
            site.Sql("INSERT INTO tempcheques (numcheque, mesa, pagado) VALUES (9503, 'MESA9SINPRODUCTO', 0)");
            site.Sql("INSERT INTO tempcheqdet (foliodet, idproducto, hora, iddispositivo, idmeseroproducto) SELECT folio, 'PR9BORRADO', DATEADD(MINUTE, -10, GETDATE()), @t, 'M9MON' FROM tempcheques WHERE mesa = 'MESA9SINPRODUCTO'", "@t", tablet);
            // 1470 minutes is 24.5 hours; this line's tablet id is tablet + 900000.
            site.Sql("INSERT INTO tempcheqdet (foliodet, idproducto, hora, iddispositivo, idmeseroproducto) SELECT folio, 'PR9MON', DATEADD(MINUTE, -1470, GETDATE()), @t, 'M9MON' FROM tempcheques WHERE mesa = 'MESA9SINPRODUCTO'", "@t", tablet + 900000);
            // The try/finally that follows turns the monitor flags off again and removes the row
            // if this test added it.
            bool added = OutsideServices006.EnsureRow(site, "parametros3");
            try
            {
                // Before the flag is set, the monitor shows no rows for this waiter.
                Assert.DoesNotContain("Mesero monitor", site.Get("/Monitor.aspx"));
                site.Sql("UPDATE parametros3 SET dev_monitor_tabletas = 1, dev_monitor_tabletas_tiempo = 30");

                string monitor = site.Get("/Monitor.aspx");
                // One row per tablet: id, waiter as id-name, any time text, then the time since
                // that order, here "5 minutos".
                Assert.Matches($"<td>{tablet}</td><td>M9MON-Mesero monitor</td><td>[^<]+</td><td>5 minutos</td>", monitor);
                // 24.5 hours shows as "1 día", with the í HTML-encoded.
                Assert.Matches($"<td>{tablet + 900000}</td><td>M9MON-Mesero monitor</td><td>[^<]+</td><td>1 d&#237;a</td>", monitor);

                // The row's Detalles button opens that tablet's details (a redirect to MonitorDetalles.aspx).
                var boton = Hidden(monitor);
                boton["__EVENTTARGET"] = "C1GridView1";
                // The argument is "Detalles$" plus the tablet's position among the rows whose
                // first cell is a number.
                boton["__EVENTARGUMENT"] = "Detalles$" + Regex.Matches(monitor, "<tr>\\s*<td>(\\d+)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToList().IndexOf(tablet.ToString());
                string detalles = Post("/Monitor.aspx", boton);
                // The details page opens with the tablet selected in the dropdown.
                Assert.Contains($"<option selected=\"selected\" value=\"{tablet}\">", detalles);
                Assert.Contains("MESA9ABIERTA", detalles);
                Assert.Contains("MESA9SINPRODUCTO", detalles);
                // The page's first view shows open checks, including the line whose product has no
                // row in productos, and leaves the closed check out.
                Assert.DoesNotContain("MESA9CERRADA", detalles);

                var form = Hidden(detalles);
                form["DropDownList1"] = tablet.ToString();
                form["TextBox1"] = DateTime.Today.ToString("yyyy-MM-dd");
                // With option "3" and today's date both checks show; option "2" with yesterday's
                // date leaves the closed check out.
                form["RadioButtonList1"] = "3";
                form["btnFiltrar"] = "Filtrar";
                string ambas = Post("/MonitorDetalles.aspx?iddispositivo=" + tablet, form);
                Assert.Contains("MESA9ABIERTA", ambas);
                Assert.Contains("MESA9CERRADA", ambas);
                form["RadioButtonList1"] = "2";
                form["TextBox1"] = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
                Assert.DoesNotContain("MESA9CERRADA", Post("/MonitorDetalles.aspx?iddispositivo=" + tablet, form));
                form["TextBox1"] = "ayer";                                                   // not a date: today's lines
                Assert.Contains("MESA9CERRADA", Post("/MonitorDetalles.aspx?iddispositivo=" + tablet, form));
            }
            finally
            {
                // Puts the flags back to 0, then deletes parametros3 only if EnsureRow inserted
                // it.
                site.Sql("UPDATE parametros3 SET dev_monitor_tabletas = 0, dev_monitor_tabletas_tiempo = 0");
                if (added) site.Sql("DELETE FROM parametros3");
            }
        }
    }
}
