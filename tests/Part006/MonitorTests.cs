// 006 WebServiceSRCM job 46: the tablet monitor pages Monitor.aspx (last order per device) and MonitorDetalles.aspx
// (one device's order lines by day, open or closed checks) over ApiMonitor's TabletsManager.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests
{
    [Collection("Srcm006")]
    public class MonitorTests
    {
        readonly Srcm006Host site;

        public MonitorTests(Srcm006Host site)
        {
            this.site = site;
        }

        [Fact]
        public void Monitor_ListsEachTabletsLastOrder_AndDetailsFilterByDayAndCheckState()
        {
            site.RegisterDevice("DEV9-MON");
            int tablet = Convert.ToInt32(OutsideServices006.Scalar(site, "SELECT MAX(folio) FROM registro_dispositivos"));
            site.Sql("INSERT INTO meseros (idmesero, nombre) VALUES ('M9MON', 'Mesero monitor')");
            site.Sql("INSERT INTO tempcheques (numcheque, mesa, pagado) VALUES (9501, 'MESA9ABIERTA', 0)");
            site.Sql("INSERT INTO cheques (folio, mesa) VALUES (9502, 'MESA9CERRADA')");
            site.Sql("INSERT INTO tempcheqdet (foliodet, idproducto, hora, iddispositivo, idmeseroproducto) SELECT folio, 'PR9', DATEADD(MINUTE, -5, GETDATE()), @t, 'M9MON' FROM tempcheques WHERE mesa = 'MESA9ABIERTA'", "@t", tablet);
            site.Sql("INSERT INTO cheqdet (foliodet, idproducto, hora, iddispositivo, idmeseroproducto) SELECT folio, 'PR9', GETDATE(), @t, 'M9MON' FROM cheques WHERE mesa = 'MESA9CERRADA'", "@t", tablet);
            bool added = OutsideServices006.EnsureRow(site, "parametros3");
            try
            {
                Assert.DoesNotContain("Mesero monitor", site.Get("/Monitor.aspx"));
                site.Sql("UPDATE parametros3 SET dev_monitor_tabletas = 1, dev_monitor_tabletas_tiempo = 30");

                string monitor = site.Get("/Monitor.aspx");
                Assert.Matches($"<td>{tablet}</td><td>M9MON-Mesero monitor</td><td>[^<]+</td><td>5 minutos</td>", monitor);

                string detalles = site.Get("/MonitorDetalles.aspx?iddispositivo=" + tablet);
                Assert.Contains("MESA9ABIERTA", detalles);
                Assert.DoesNotContain("MESA9CERRADA", detalles);

                var form = new Dictionary<string, string> { ["DropDownList1"] = tablet.ToString(), ["TextBox1"] = DateTime.Today.ToString("yyyy-MM-dd"), ["RadioButtonList1"] = "3", ["btnFiltrar"] = "Filtrar" };
                foreach (Match m in Regex.Matches(detalles, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                    form[m.Groups[1].Value] = System.Net.WebUtility.HtmlDecode(m.Groups[2].Value);
                using (var http = new HttpClient())
                {
                    string ambas = http.PostAsync($"http://127.0.0.1:{site.Port}/MonitorDetalles.aspx?iddispositivo={tablet}", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
                    Assert.Contains("MESA9ABIERTA", ambas);
                    Assert.Contains("MESA9CERRADA", ambas);
                    form["RadioButtonList1"] = "2";
                    form["TextBox1"] = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
                    Assert.DoesNotContain("MESA9CERRADA", http.PostAsync($"http://127.0.0.1:{site.Port}/MonitorDetalles.aspx?iddispositivo={tablet}", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result);
                }
            }
            finally
            {
                site.Sql("UPDATE parametros3 SET dev_monitor_tabletas = 0, dev_monitor_tabletas_tiempo = 0");
                if (added) site.Sql("DELETE FROM parametros3");
            }
        }
    }
}
