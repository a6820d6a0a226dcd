// 006 WebServiceSRCM, the handheld's accounts (ApiL): open an account and read it, print, reopen,
// discount and pay, move it, and the kiosk's quick-service order. The outside point-of-sale program
// turns accounts into checks (tempcheques) and writes their print text; the tests do that in SQL.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Text;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>Rows the account jobs share (one configuration row for the whole site), form posts and scalars.</summary>
    static class Accounts006
    {
        static bool ready;
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromMinutes(3) };

        public static void Settings(Srcm006Host site)
        {
            lock (http)
            {
                if (ready) return;
                ready = true;
                site.Sql("INSERT INTO configuracion (usarcomandas, comanderopuedevermesas, propinaincluida, porcentajepropina, nopermitircerrarturnocuentasabiertas) VALUES (0, 0, 1, 10, 1)");
                site.Sql("INSERT INTO parametros2 (abrircuentamapamesas, tipocuentabierta) VALUES (0, 1)");
                if (Scalar(site, "SELECT COUNT(*) FROM parametros") == 0)
                    site.Sql("INSERT INTO parametros (multiidiomahabilitado) VALUES (1)");
                site.Sql("UPDATE parametros SET ultimoturno = 700, tipocalcularpropina = 1");
            }
        }

        public static string Post(Srcm006Host site, string path, params string[] form)
        {
            var fields = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < form.Length; i += 2) fields.Add(new KeyValuePair<string, string>(form[i], form[i + 1]));
            var answer = http.PostAsync($"http://127.0.0.1:{site.Port}{path}", new FormUrlEncodedContent(fields)).Result;
            return answer.Content.ReadAsStringAsync().Result;
        }

        public static string PostJson(Srcm006Host site, string path, string json)
        {
            var answer = http.PostAsync($"http://127.0.0.1:{site.Port}{path}", new StringContent(json, Encoding.UTF8, "application/json")).Result;
            return answer.Content.ReadAsStringAsync().Result;
        }

        public static long Scalar(Srcm006Host site, string sql, params object[] nameValues)
        {
            using (var con = new SqlConnection(site.Db.ConnectionString(Srcm006Host.Catalog)))
            using (var cmd = new SqlCommand(sql, con))
            {
                for (int i = 0; i < nameValues.Length; i += 2) cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
                con.Open();
                var value = cmd.ExecuteScalar();
                return value == null || value is DBNull ? -1 : Convert.ToInt64(value);
            }
        }

        /// <summary>The point-of-sale program makes the account's check and links it to the account; returns its folio.</summary>
        public static long Check(Srcm006Host site, string account, string waiter, long numcheque, bool paid = false)
        {
            site.Sql("INSERT INTO tempcheques (seriefolio, numcheque, fecha, mesa, nopersonas, idmesero, pagado, impreso, orden, idarearestaurant, estacion, descuento, subtotal, total, propina, propinaincluida, propinamanual, salerestaurantid, codigo_unico_af, idempresa) " +
                "VALUES ('S7', @n, GETDATE(), @m, 2, @w, @p, @p, 3, 'AR7', 'T7', 0, 100, 116, 0, 0, 0, '', 'AF7', 'E7')", "@n", numcheque, "@m", account, "@w", waiter, "@p", paid);
            long folio = Scalar(site, "SELECT MAX(folio) FROM tempcheques WHERE mesa = @m", "@m", account);
            if (paid) site.Sql("UPDATE tempcheques SET cierre = GETDATE() WHERE folio = @f", "@f", folio);
            site.Sql("UPDATE cuentas SET foliocuenta = @f WHERE clavemesa = @m", "@f", folio, "@m", account);
            return folio;
        }

        public static string B64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
    }

    [Collection("Srcm006")]
    public class CuentasTests
    {
        readonly Srcm006Host site;

        public CuentasTests(Srcm006Host site)
        {
            this.site = site;
            Accounts006.Settings(site);
        }

        [Fact]
        public void OpenAccount_InItsThreeForms_ThenReadIt()
        {
            site.Sql("INSERT INTO meseros (idmesero, nombre, tipo, visible, turnoabierto) VALUES ('M7', 'Mesero Siete', 1, 1, 1)");
            site.Sql("INSERT INTO estaciones (idestacion, idempresa, seriefolio, usarturnoestacion, estacionpocket) VALUES ('T7', 'E7', 'S7', 0, 0)");
            site.Sql("INSERT INTO folios (serie, ultimaorden) VALUES ('S7', 0)");
            site.Sql("INSERT INTO mesas (idmesa, idarearestaurant, estatus_ocupacion, personas) VALUES ('ME7', 'AR7', 0, 4)");

            Assert.Equal("1", site.Get("/Servicio/Cuentas/Cuentass/M7,C7A,null,T7,AR7,2,2"));
            Assert.Equal("2", site.Get("/Servicio/Cuentas/Cuentass/M7,C7A,null,T7,AR7,2,2"));
            Assert.Equal("1", site.Get("/Servicio/Cuentas/Cuentass/M7,C7B,null,T7,AR7,3"));
            Assert.Equal("1", Accounts006.Post(site, "/Servicio/Cuentas/AbrirCuenta", "idmesero", "M7", "clavemesa", "C7C", "mesa", "ME7", "estacion", "T7",
                "idarea", "AR7", "numper", "4", "sistema", "3", "iddispositivo", "7", "idpropiedad", "0", "habitacion", "", "apellido", ""));
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT estatus_ocupacion FROM mesas WHERE idmesa = 'ME7'"));
            Assert.Equal(2, Accounts006.Scalar(site, "SELECT sistema_envio FROM cuentas WHERE clavemesa = 'C7B'"));
            Assert.Equal("5", site.Get("/Servicio/Cuentas/CuentaDisponible/C7D,M7,null,2,AR7,T7,true"));
            Assert.Equal("3", site.Get("/Servicio/Cuentas/CuentaDisponible/C7A,M7,null,2,AR7,T7,false"));
            Assert.Equal("2", site.Get("/Servicio/Cuentas/CuentaDisponible/C7A,M9,null,2,AR7,T7,false"));

            long folio = Accounts006.Check(site, "C7A", "M7", 42);
            Accounts006.Check(site, "C7P", "M7", 41, paid: true);
            site.Sql("INSERT INTO productos (idproducto, descripcion, idgrupo) VALUES ('PR7S', 'Producto siete', 'G7S')");
            site.Sql("INSERT INTO grupos (idgrupo, descripcion, servicecode) VALUES ('G7S', 'Grupo siete', 'SC7')");
            site.Sql("INSERT INTO servicecodes (servicecode) VALUES ('SC7')");
            site.Sql("INSERT INTO tempcheqdet (foliodet, movimiento, cantidad, idproducto, precio, descuento) VALUES (@f, 1, 2, 'PR7S', 50, 12.5)", "@f", folio);

            Assert.Contains("\"clavemesa\":\"C7A\"", site.Get("/Servicio/Cuentas/CuentasObt/M7"));
            string cuenta = site.Get("/Servicio/Cuentas/C7A");
            Assert.Contains("\"clavemesa\":\"C7A\"", cuenta);
            Assert.Contains("\"folio\":" + folio, cuenta);
            Assert.Equal(cuenta, Accounts006.Post(site, "/Servicio/CuentasPost/", "idcuenta", "C7A"));
            Assert.Equal("errorsql", site.Get("/Servicio/Cuentas/C7ZZ"));
            Assert.StartsWith("[{\"servicecode\":\"SC7\",\"importe\":87.5", site.Get("/Servicio/CuentaServicecode/C7A"));
            Assert.Equal("VTA SOFT RESTAURANT FOLIO:  S742", site.Get("/Servicio/CuentaNumcheque/C7A"));
            Assert.Equal(folio.ToString(), site.Get("/Servicio/FolioCuenta/C7A"));
            Assert.Contains("\"clavemesa\":\"C7P\"", site.GetDecoded("/Servicio/Cuentas/CuentasPag/M7"));
        }
    }
}
