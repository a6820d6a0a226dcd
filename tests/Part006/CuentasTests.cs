// 006 WebServiceSRCM, the handheld's accounts (ApiL): open an account and read it, print, reopen,
// discount and pay, move it, and the kiosk's quick-service order. The outside point-of-sale program
// turns accounts into checks (tempcheques) and writes their print text; the tests do that in SQL.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>The settings rows the account jobs read (the first row of configuracion, parametros and parametros2,
    /// given one and set for each test, then left as found), form posts and scalars.</summary>
    public abstract class Accounts006 : IDisposable
    {
        /// <summary>
        /// The host used by subclasses to run SQL and to call the service.
        /// </summary>
        protected readonly Srcm006Host site;
        /// <summary>
        /// Names the settings tables whose row this constructor created, so Dispose removes only
        /// those.
        /// </summary>
        readonly List<string> added = new List<string>();

        protected Accounts006(Srcm006Host site)
        {
            this.site = site;
            foreach (var table in new[] { "configuracion", "parametros", "parametros2" })
                if (OutsideServices006.EnsureRow(site, table)) added.Add(table);
            // The tip settings are fixed here (tip included, 10 %). Once an account is printed,
            // its propinaincluida reads 10.
            site.Sql("UPDATE configuracion SET usarcomandas = 0, comanderopuedevermesas = 0, propinaincluida = 1, porcentajepropina = 10, nopermitircerrarturnocuentasabiertas = 1");
            site.Sql("UPDATE parametros2 SET abrircuentamapamesas = 0, tipocuentabierta = 1");
            // ultimoturno and tipocalcularpropina are set to known values so the shift and tip
            // logic always starts from the same state.
            site.Sql("UPDATE parametros SET ultimoturno = 700, tipocalcularpropina = 1");
        }

        public void Dispose()
        {
            foreach (var table in added) site.Sql("DELETE FROM " + table);
        }

        /// <summary>
        /// A single static client is shared by every test and every call. The three-minute timeout
        /// covers slow service calls.
        /// </summary>
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromMinutes(3) };

        /// <summary>
        /// The form arrives as alternating names and values. An odd count makes form[i + 1] go past
        /// the end and throw. The call blocks on Result and returns the body text whatever the HTTP
        /// status is.
        /// </summary>
        public static string Post(Srcm006Host site, string path, params string[] form)
        {
            var fields = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < form.Length; i += 2) fields.Add(new KeyValuePair<string, string>(form[i], form[i + 1]));
            var answer = http.PostAsync($"http://127.0.0.1:{site.Port}{path}", new FormUrlEncodedContent(fields)).Result;
            return answer.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Sends the raw text as a UTF-8 application/json body and returns the reply body
        /// unchanged.
        /// </summary>
        public static string PostJson(Srcm006Host site, string path, string json)
        {
            var answer = http.PostAsync($"http://127.0.0.1:{site.Port}{path}", new StringContent(json, Encoding.UTF8, "application/json")).Result;
            return answer.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Opens a new connection to the catalog on every call. Parameters come as name/value
        /// pairs. No row, or a NULL, returns -1; anything else goes through Convert.ToInt64, so a
        /// decimal column is rounded to a whole number.
        /// </summary>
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
        public static long Check(Srcm006Host site, string account, string waiter, long numcheque, bool paid = false, string station = "T7")
        {
            // The check always has series S7, subtotal 100, total 116, area AR7, company E7 and
            // unique code AF7. pagado and impreso both take the paid flag.
            site.Sql("INSERT INTO tempcheques (seriefolio, numcheque, fecha, mesa, nopersonas, idmesero, pagado, impreso, orden, idarearestaurant, estacion, descuento, subtotal, total, propina, propinaincluida, propinamanual, salerestaurantid, codigo_unico_af, idempresa) " +
                "VALUES ('S7', @n, GETDATE(), @m, 2, @w, @p, @p, 3, 'AR7', @s, 0, 100, 116, 0, 0, 0, '', 'AF7', 'E7')", "@n", numcheque, "@m", account, "@w", waiter, "@p", paid, "@s", station);
            // The folio is read back as the highest folio for that account, which is the check
            // just inserted.
            long folio = Scalar(site, "SELECT MAX(folio) FROM tempcheques WHERE mesa = @m", "@m", account);
            // A paid check also gets a closing time.
            if (paid) site.Sql("UPDATE tempcheques SET cierre = GETDATE() WHERE folio = @f", "@f", folio);
            // When no cuentas row has this key, the update changes nothing and only the check
            // exists.
            site.Sql("UPDATE cuentas SET foliocuenta = @f WHERE clavemesa = @m", "@f", folio, "@m", account);
            return folio;
        }

        /// <summary>
        /// Encodes the text as UTF-8 and then Base64. The line JSON carries product ids,
        /// descriptions and comments in this form, and coded replies are compared with it.
        /// </summary>
        public static string B64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
    }

    [Collection("Srcm006")]
    public class CuentasTests : Accounts006
    {
        public CuentasTests(Srcm006Host site) : base(site) { }

        [Fact]
        public void OpenAccount_InItsThreeForms_ThenReadIt()
        {
            // Waiter M7 has a shift open, station T7 uses series S7 whose last order is 0, and
            // table ME7 starts free (status 0).
            site.Sql("INSERT INTO meseros (idmesero, nombre, contraseña, tipo, visible, turnoabierto) VALUES ('M7', 'Mesero Siete', '7', 1, 1, 1)");
            site.Sql("INSERT INTO estaciones (idestacion, idempresa, seriefolio, usarturnoestacion, estacionpocket) VALUES ('T7', 'E7', 'S7', 0, 0)");
            site.Sql("INSERT INTO folios (serie, ultimaorden) VALUES ('S7', 0)");
            site.Sql("INSERT INTO mesas (idmesa, idarearestaurant, estatus_ocupacion, personas) VALUES ('ME7', 'AR7', 0, 4)");

            // Opening C7A answers "1". Opening the same account again answers "2".
            Assert.Equal("1", site.Get("/Servicio/Cuentas/Cuentass/M7,C7A,null,T7,AR7,2,2"));
            Assert.Equal("2", site.Get("/Servicio/Cuentas/Cuentass/M7,C7A,null,T7,AR7,2,2"));
            // C7B uses the six-part form. The check below expects its sistema_envio to be 2.
            Assert.Equal("1", site.Get("/Servicio/Cuentas/Cuentass/M7,C7B,null,T7,AR7,3"));
            // Opening through the form also takes the table ME7, which afterwards reads as
            // occupied (status 1).
            Assert.Equal("1", Accounts006.Post(site, "/Servicio/Cuentas/AbrirCuenta", "idmesero", "M7", "clavemesa", "C7C", "mesa", "ME7", "estacion", "T7",
                "idarea", "AR7", "numper", "4", "sistema", "3", "iddispositivo", "7", "idpropiedad", "0", "habitacion", "", "apellido", ""));
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT estatus_ocupacion FROM mesas WHERE idmesa = 'ME7'"));
            Assert.Equal(2, Accounts006.Scalar(site, "SELECT sistema_envio FROM cuentas WHERE clavemesa = 'C7B'"));
            // The answers depend on the account and the waiter. The unused C7D answers "5". The
            // existing C7A answers "3" for its own waiter M7 and "2" for another waiter, M9.
            Assert.Equal("5", site.Get("/Servicio/Cuentas/CuentaDisponible/C7D,M7,null,2,AR7,T7,true"));
            Assert.Equal("3", site.Get("/Servicio/Cuentas/CuentaDisponible/C7A,M7,null,2,AR7,T7,false"));
            Assert.Equal("2", site.Get("/Servicio/Cuentas/CuentaDisponible/C7A,M9,null,2,AR7,T7,false"));

            // C7A gets an open check, number 42. C7P gets a paid one, number 41, so the open list
            // and the paid list can be told apart.
            long folio = Accounts006.Check(site, "C7A", "M7", 42);
            Accounts006.Check(site, "C7P", "M7", 41, paid: true);
            site.Sql("INSERT INTO productos (idproducto, descripcion, idgrupo) VALUES ('PR7S', 'Producto siete', 'G7S')");
            site.Sql("INSERT INTO grupos (idgrupo, descripcion, servicecode) VALUES ('G7S', 'Grupo siete', 'SC7')");
            site.Sql("INSERT INTO servicecodes (servicecode) VALUES ('SC7')");
            // Two units at 50 make 100, less 12.5, which gives the 87.5 expected later for service
            // code SC7 (product PR7S, group G7S).
            site.Sql("INSERT INTO tempcheqdet (foliodet, movimiento, cantidad, idproducto, precio, descuento) VALUES (@f, 1, 2, 'PR7S', 50, 12.5)", "@f", folio);

            string lista = site.Get("/Servicio/Cuentas/CuentasObt/M7");              // each account once, with its own check
            Assert.Contains("\"clavemesa\":\"C7A\"", lista);
            // Regex.Matches counts the occurrences, so check 42 must appear exactly once in the
            // list.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(lista, "\"numcheque\":42"));
            // The paid check 41 must not appear among the open accounts.
            Assert.DoesNotContain("\"numcheque\":41", lista);
            string cuenta = site.Get("/Servicio/Cuentas/C7A");
            Assert.Contains("\"clavemesa\":\"C7A\"", cuenta);
            Assert.Contains("\"folio\":" + folio, cuenta);
            // The form POST must return text identical to the GET for the same account.
            Assert.Equal(cuenta, Accounts006.Post(site, "/Servicio/CuentasPost/", "idcuenta", "C7A"));
            Assert.Equal("errorsql", site.Get("/Servicio/Cuentas/C7ZZ"));
            Assert.StartsWith("[{\"servicecode\":\"SC7\",\"importe\":87.5", site.Get("/Servicio/CuentaServicecode/C7A"));
            // The text joins the series S7 and check number 42 with no separator ("S742").
            Assert.Equal("VTA SOFT RESTAURANT FOLIO:  S742", site.Get("/Servicio/CuentaNumcheque/C7A"));
            Assert.Equal(folio.ToString(), site.Get("/Servicio/FolioCuenta/C7A"));
            // The paid list is read decoded and must include the account whose check was paid.
            Assert.Contains("\"clavemesa\":\"C7P\"", site.GetDecoded("/Servicio/Cuentas/CuentasPag/M7"));
        }

        [Fact]
        public void PrintReopenDiscountAndPay_AndTheirPrintData()
        {
            site.Sql("INSERT INTO estaciones (idestacion, idempresa, usarturnoestacion, estacionpocket) VALUES ('T7Q', 'E7Q', 0, 0)");
            site.Sql("INSERT INTO turnos (idturno, apertura, idestacion, idempresa) VALUES (7701, GETDATE(), 'T7Q', 'E7Q')");
            site.Sql("INSERT INTO mesas (idmesa, idarearestaurant, estatus_ocupacion, personas) VALUES ('ME7Q', 'AR7', 1, 2)");
            site.Sql("INSERT INTO cuentas (clavemesa, clavemesero, estacion, clavearea, idmesa, imprimir, numeropersonas) VALUES ('C7Q', 'M7Q', 'T7Q', 'AR7', 'ME7Q', 0, 2)");
            long folio = Accounts006.Check(site, "C7Q", "M7Q", 55);
            // Reads one column of C7Q as a long through Scalar. The procesado values then trace
            // each step: 6 after the print request, 2 after reopening, 4 after the discount and 5
            // after payment.
            Func<string, long> cuenta = column => Accounts006.Scalar(site, "SELECT " + column + " FROM cuentas WHERE clavemesa = 'C7Q'");

            // The request sends imprimir "false", yet afterwards the account's imprimir reads 1
            // and the table's status is 3.
            Assert.Equal("true", Accounts006.Post(site, "/Servicio/Cuentas/Cuentai/", "clavemesa", "C7Q", "clavemesero", "M7Q", "imprimir", "false", "idmesa", "ME7Q", "estacion_imprimir", "T7Q"));
            Assert.Equal(1, cuenta("imprimir"));
            Assert.Equal(3, Accounts006.Scalar(site, "SELECT estatus_ocupacion FROM mesas WHERE idmesa = 'ME7Q'"));
            Assert.Contains("\"propinaincluida\":10", site.Get("/Servicio/Cuentas/C7Q"));              // printed: the configured 10 % tip
            // Before any print text exists, the answer is only ["1"].
            Assert.Equal("[\"1\"]", site.Get("/Servicio/Imprimir/Bluetooth/C7Q,ME7Q"));
            Assert.Equal(6, cuenta("procesado"));
            site.Sql("UPDATE cuentas SET datosimpresion = 'TICKET C7Q' WHERE clavemesa = 'C7Q'");   // the point of sale prints
            Assert.Equal("TICKET C7Q", site.Get("/Servicio/Recuperar/Bluetooth/C7Q"));
            // Once datosimpresion is filled, the same request returns the text followed by "3".
            Assert.Equal("[\"TICKET C7Q\",\"3\"]", site.Get("/Servicio/Imprimir/Bluetooth/C7Q,ME7Q"));
            Assert.Equal("[\"3\"]", site.Get("/Servicio/Imprimir/SmartPos/C7Q,ME7Q"));
            // Asking for the consumption note answers ["1"] and sets imprimenotabluetooth on the
            // account's check.
            Assert.Equal("[\"1\"]", site.Get("/Servicio/Imprimir/NotaConsumo/C7Q"));
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT imprimenotabluetooth FROM tempcheques WHERE folio = @f", "@f", folio));
            site.Sql("UPDATE tempcheques SET impreso = 1, datosimpresionnotaconsumo = 'NOTA C7Q' WHERE folio = @f", "@f", folio);
            Assert.Equal("NOTA C7Q", site.Get("/Servicio/Recuperar/NotaConsumo/C7Q"));

            // The invoice link shown below is built from these values: WSUrl, then
            // "Facturacion/MenuCliente/" with system id 77, then Folio=55 (the check number, not
            // the folio) and CodigoUnico=AF7 from Check.
            site.Sql("INSERT INTO ws_cloud (WSUrl, WSIDSistema) VALUES ('http://nube.local/', 77)");
            // Existing configuracion_ws rows get a validity of 30. A row is inserted only when the
            // table is empty.
            site.Sql("UPDATE configuracion_ws SET configuracion_vigencia = 30");
            if (Accounts006.Scalar(site, "SELECT COUNT(*) FROM configuracion_ws") == 0)
                site.Sql("INSERT INTO configuracion_ws (configuracion_url_personalizada, autofactura_enabled, configuracion_vigencia) VALUES ('http://factura.local/7', 0, 30)");
            // A station whose id is this machine's name points at format F7Q. That format's
            // AF_imprimirQR of 1 comes back as imprimirQR true.
            site.Sql("INSERT INTO estaciones (idestacion, idformatomovil, estacionpocket) VALUES (@e, 'F7Q', 0)", "@e", Environment.MachineName);
            site.Sql("INSERT INTO formatos (idformato, AF_imprimirQR) VALUES ('F7Q', 1)");
            string qr = site.GetDecoded("/Servicio/Recuperar/Autofacturaqr/C7Q");
            Assert.Contains("\"folio\":\"55\"", qr);
            Assert.Contains("\"urlFacturacion\":\"http://nube.local/Facturacion/MenuCliente/77?Folio=55&CodigoUnico=AF7\",\"imprimirQR\":true", qr);

            // Reopening answers "1", and the table goes back from status 3 to 1.
            Assert.Equal("1", Accounts006.Post(site, "/Servicio/Cuentas/Cuentar/", "clavemesa", "C7Q", "idmesa", "ME7Q", "clavemesero", "M7Q", "usuariopago", "M7Q"));
            Assert.Equal(2, cuenta("procesado"));
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT estatus_ocupacion FROM mesas WHERE idmesa = 'ME7Q'"));
            // The discount values travel in the fields named clavearea and estacion. The 20 sent
            // in estacion is stored as descuentoimporte.
            Assert.Equal("true", Accounts006.Post(site, "/Servicio/Cuentas/Cuentades/", "clavemesa", "C7Q", "clavearea", "12.5", "estacion", "20", "usuariodescuento", "M7Q"));
            Assert.Equal(4, cuenta("procesado"));
            Assert.Equal(20, cuenta("descuentoimporte"));
            // 120 cash against the 116 total leaves the change of 4. The cash amount is stored as
            // efectivo.
            Assert.Equal("true", Accounts006.Post(site, "/Servicio/Cuentas/Cuentapag/", "clavemesa", "C7Q", "cantidadsr", "116", "cambio", "4", "propina", "10",
                "efectivo", "120", "tarjeta", "0", "vales", "0", "otros", "0", "propinatarjeta", "0", "formadepago", "01", "usuariopago", "M7Q"));
            Assert.Equal(5, cuenta("procesado"));
            Assert.Equal(120, cuenta("efectivo"));
            // The payment list travels as JSON in the field named clavemesa. The stored payment is
            // keyed by the account's check folio, with importe 116.
            Assert.Equal("1", Accounts006.Post(site, "/Servicio/Cuentas/Cuentacp/", "referencia", "C7Q",
                "clavemesa", "[{\"clavemesa\":\"C7Q\",\"idformapago\":\"01\",\"importe\":116,\"propina\":10,\"tipodecambio\":1,\"referencia\":\"\"}]"));
            Assert.Equal(116, Accounts006.Scalar(site, "SELECT importe FROM cuentaspagos WHERE folio = @f", "@f", folio));

            site.Sql("INSERT INTO cuentas (clavemesa, clavemesero, imprimir) VALUES ('C7QN', 'M7Q', 0)");   // open, no check yet
            // An unknown account answers "2" and leaves the other open account C7QN in place.
            Assert.Equal("2", site.Get("/Servicio/Imprimir/NotaConsumoFinaliza/C7ZZ"));
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT COUNT(*) FROM cuentas WHERE clavemesa = 'C7QN'"));
            // Finishing the note for C7Q answers "1" and deletes both the account and the payments
            // on its folio.
            Assert.Equal("1", site.Get("/Servicio/Imprimir/NotaConsumoFinaliza/C7Q"));
            Assert.Equal(0, Accounts006.Scalar(site, "SELECT COUNT(*) FROM cuentas WHERE clavemesa = 'C7Q'"));
            Assert.Equal(0, Accounts006.Scalar(site, "SELECT COUNT(*) FROM cuentaspagos WHERE folio = @f", "@f", folio));
        }

        [Fact]
        public void MoveAccountToAnotherTable_AndChangeItsWaiter()
        {
            site.Sql("INSERT INTO meseros (idmesero, nombre, tipo) VALUES ('M7M', 'Mesero origen', 1), ('M7N', 'Mesero nuevo', 1)");
            // The origin ME7M is occupied in area AR7. The destination ME7N is free and in another
            // area, AR7N.
            site.Sql("INSERT INTO mesas (idmesa, idarearestaurant, estatus_ocupacion, personas) VALUES ('ME7M', 'AR7', 1, 2), ('ME7N', 'AR7N', 0, 2)");
            site.Sql("INSERT INTO cuentas (clavemesa, clavemesero, estacion, clavearea, idmesa, imprimir) VALUES ('C7M', 'M7M', 'T7', 'AR7', 'ME7M', 0)");
            long folio = Accounts006.Check(site, "C7M", "M7M", 60);
            // An active table assignment on the check, which the move must carry to the new table.
            site.Sql("INSERT INTO mesasasignadas (idmesa, folio, activo) VALUES ('ME7M', @f, 1)", "@f", folio);

            // The account key stays C7M after the move, even though C7N is passed. Its table and
            // area follow ME7N, the old table is freed, the new one is taken, and both the
            // assignment and the check's area move with it.
            Assert.Equal("OK", site.Get("/Servicio/Cuentas/CambioMesa/M7M,C7M,C7N,7,ME7N"));
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT COUNT(*) FROM cuentas WHERE clavemesa = 'C7M' AND idmesa = 'ME7N' AND clavearea = 'AR7N'"));
            Assert.Equal(0, Accounts006.Scalar(site, "SELECT estatus_ocupacion FROM mesas WHERE idmesa = 'ME7M'"));
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT estatus_ocupacion FROM mesas WHERE idmesa = 'ME7N'"));
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT COUNT(*) FROM mesasasignadas WHERE idmesa = 'ME7N' AND folio = @f", "@f", folio));
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT COUNT(*) FROM tempcheques WHERE folio = @f AND idarearestaurant = 'AR7N'", "@f", folio));
            // An account that does not exist is refused with "EC002".
            Assert.Equal("EC002", site.Get("/Servicio/Cuentas/CambioMesa/M7M,C7ZZ,C7N,7,cuentaSinMesa"));

            Assert.Equal("OK", site.Get("/Servicio/Cuentas/CambioMesero/C7M,M7N"));
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT COUNT(*) FROM cuentas WHERE clavemesa = 'C7M' AND clavemesero = 'M7N'"));
            // Moving to a waiter that does not exist is refused with "EC004".
            Assert.Equal("EC004", site.Get("/Servicio/Cuentas/CambioMesero/C7M,M7ZZ"));
        }

        [Fact]
        public void QuickServiceKioskOrder_AndItsWaitingFolio()
        {
            site.Sql("INSERT INTO productos (idproducto, descripcion) VALUES ('PR7K', 'Kiosco'), ('PR7KB', 'Kiosco bloqueado')");
            // PR7KB is blocked, so an order for it must be refused.
            site.Sql("INSERT INTO productosdetalle (idproducto, precio, bloqueado) VALUES ('PR7K', 58, 0), ('PR7KB', 20, 1)");
            site.Sql("INSERT INTO formasdepago (idformadepago, descripcion, tipo) VALUES ('07', 'Efectivo', 1)");
            // Builds a kiosk order for one unit of the given product at 58, paid with 58 through
            // method 07.
            Func<string, string> order = product => "{\"IdEstacion\":\"T7K\",\"IdEmpresa\":\"E7\",\"ClaveMesa\":\"K7\",\"Fecha\":\"2026-01-02 12:00:00\",\"TipoVentaRapido\":1,\"IdDispositivo\":7,"
                + "\"Sistema\":2,\"Personas\":1,\"Imprimir\":1,\"Total\":58,\"IdArea\":\"AR7\",\"Detalles\":[{\"idproducto\":\"" + product + "\",\"desc\":\"Kiosco\",\"precio\":58,\"cantidad\":1,"
                + "\"hora\":\"2026-01-02 12:00:00\",\"tiempo\":\"1\"}],\"Pago\":{\"idformapago\":\"07\",\"importe\":58,\"propina\":0,\"tipodecambio\":1,\"referencia\":\"\"}}";

            // Unknown and blocked products are refused with Correcto false, and the rejected id is
            // returned in Objeto.
            Assert.Contains("\"Objeto\":[\"PR7ZZ\"],\"Correcto\":false", Accounts006.PostJson(site, "/Servicio/Cuentas/CreaCuentaServicioRapido/", order("PR7ZZ")));
            Assert.Contains("\"Objeto\":[\"PR7KB\"],\"Correcto\":false", Accounts006.PostJson(site, "/Servicio/Cuentas/CreaCuentaServicioRapido/", order("PR7KB")));
            string answer = Accounts006.PostJson(site, "/Servicio/Cuentas/CreaCuentaServicioRapido/", order("PR7K"));
            // A valid order returns its kiosk folio as a 36-character GUID. An empty match means
            // the pattern was not found.
            string folio = System.Text.RegularExpressions.Regex.Match(answer, "\"Objeto\":\"([0-9a-f-]{36})\",\"Correcto\":true").Groups[1].Value;
            Assert.NotEqual("", folio);
            // The payment amount ends up as the account's efectivo, the ordered product as a line,
            // and the payment as a cuentaspagos row, all keyed by the kiosk folio.
            Assert.Equal(58, Accounts006.Scalar(site, "SELECT efectivo FROM cuentas WHERE foliokiosco = @f", "@f", Guid.Parse(folio)));
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT COUNT(*) FROM detallescuentas WHERE foliokiosco = @f AND clave = 'PR7K'", "@f", Guid.Parse(folio)));
            Assert.Equal(58, Accounts006.Scalar(site, "SELECT importe FROM cuentaspagos WHERE foliokiosco = @f", "@f", Guid.Parse(folio)));

            site.Sql("UPDATE cuentas SET datosimpresion = 'ORDEN 7', pieimpresion = 'GRACIAS' WHERE foliokiosco = @f", "@f", Guid.Parse(folio));   // the point of sale
            string espera = site.GetDecoded("/Servicio/Cuentas/FolioCuentaEspera/" + folio);
            // Objeto holds Base64 text. Decoded, it is the JSON with the print text and the footer
            // written just above.
            string impresion = System.Text.RegularExpressions.Regex.Match(espera, "\"Objeto\":\"([^\"]+)\"").Groups[1].Value;
            Assert.Equal("{\"DatosImpresion\":\"ORDEN 7\",\"PieImpresion\":\"GRACIAS\"}", Encoding.UTF8.GetString(Convert.FromBase64String(impresion)));
        }

        [Fact]
        public void QuickSaleCheck_TakesOrderShiftAndFolio()
        {
            var type = typeof(WebServiceSRCM.Areas.ApiL.Models.CuentaRapidaManager);
            // GetUninitializedObject creates the manager without running any constructor, so all
            // its fields start at their default values.
            object manager = FormatterServices.GetUninitializedObject(type);
            // Looks up a non-public instance method by name, invokes it on the manager and casts
            // the result to int. A name with no match gives a null method, and the Invoke call
            // then throws.
            Func<string, object[], int> call = (name, args) => (int)type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, args);
            // The last order of series S7R is 41, so the next order is expected to be 42.
            site.Sql("INSERT INTO folios (serie, ultimaorden) VALUES ('S7R', 41)");
            site.Sql("INSERT INTO estaciones (idestacion, idempresa, usarturnoestacion) VALUES ('T7R', 'E7R', 0)");
            site.Sql("INSERT INTO turnos (idturno, apertura, idestacion, idempresa) VALUES (7702, GETDATE(), 'T7R', 'E7R')");
            using (var con = new SqlConnection(site.Db.ConnectionString(Srcm006Host.Catalog)))
            {
                con.Open();
                // All three calls share one connection and one transaction. The commit comes
                // before the check is read, because Scalar opens a connection of its own.
                var tx = con.BeginTransaction();
                int orden = call("ObtenerUltimaOrden", new object[] { con, tx, "S7R" });
                int turno = call("ObtenerIdTurno", new object[] { con, tx, "T7R", "E7R" });
                // Creates the check from the order and shift just obtained, with total 0, area AR7
                // and station T7R.
                int folio = call("InsertaTempCheque", new object[] { con, tx, "S7R", 0m, DateTime.Now, orden, "E7R", turno, "AR7", 1, "T7R" });
                tx.Commit();
                Assert.Equal(42, orden);
                Assert.Equal(7702, turno);
                // The returned folio must be the one stored on the row with series S7R, order 42
                // and shift 7702.
                Assert.Equal(folio, Accounts006.Scalar(site, "SELECT folio FROM tempcheques WHERE seriefolio = 'S7R' AND orden = 42 AND idturno = 7702"));
            }
        }
    }
}
