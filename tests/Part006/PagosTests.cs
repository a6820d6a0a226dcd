// 006 WebServiceSRCM jobs 35-39 (ApiV): payment methods, the card-terminal log and its print data, the
// wristband and NetPay logs, and split payments on a table's open check, through the routes.
using System;
using System.Text;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The class joins the "Srcm006" collection, so it shares one Srcm006Host, with one running
    /// site and one t006 database, with the other classes of that collection. Rows inserted here
    /// stay for the rest of the run, so each test uses its own keys (FP9T, folios 9101 and 9201,
    /// table M9S).
    /// </summary>
    [Collection("Srcm006")]
    public class PagosTests
    {
        readonly Srcm006Host site;

        public PagosTests(Srcm006Host site)
        {
            this.site = site;
        }

        /// <summary>
        /// Route arguments that hold spaces, colons or free text, such as the date and the split
        /// references, are sent as the Base64 of their UTF-8 bytes.
        /// </summary>
        static string B64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        /// <summary>
        /// A shortcut without parameters: the ids are written straight into the SQL text.
        /// </summary>
        object Scalar(string sql) => OutsideServices006.Scalar(site, sql);

        [Fact]
        public void PaymentMethods_LeaveOutTheReservedSubtypes()
        {
            site.Sql("INSERT INTO formasdepago (idformadepago, descripcion, tipo, tipodecambio, subtipo, aceptapropina, solicitareferencia, servicecode, visible, prioridadboton) VALUES ('FP9T', 'Tarjeta nueve', 2, 1, 3, 1, 0, 'SC9', 1, 1), ('FP9W', 'Monedero nueve', 4, 1, 4, 0, 0, NULL, 1, 2)");
            site.Sql("INSERT INTO formasdepago_app_area (id, FKidformadepago, FKidarearestaurant, FKapp_id) VALUES (9, 'FP9T', 'A9S', 11)");
            string tipos = site.GetDecoded("/Servicio/Tipospago");
            // The exchange rate comes back with four decimals (1.0000) and the bit columns as
            // booleans. leerbrazalete and cargohabitacion_eg are not inserted, yet they appear as
            // false.
            Assert.Contains("{\"idformadepago\":\"FP9T\",\"descripcion\":\"Tarjeta nueve\",\"tipo\":2,\"tipocambio\":1.0000,\"subtipo\":3,\"aceptapropina\":true,\"solicitareferencia\":false,\"leerbrazalete\":false,\"cargohabitacion_eg\":false,\"servicecode\":\"SC9\"}", tipos);
            Assert.DoesNotContain("FP9W", tipos);
            Assert.Contains("{\"id\":9,\"FKidformadepago\":\"FP9T\",\"FKidarearestaurant\":\"A9S\",\"FKapp_id\":11}", site.GetDecoded("/Servicio/Consultarformasdepago_app_area"));
        }

        [Fact]
        public void CardLog_IsWritten_AndItsPrintDataAndSmartPaymentsAreRead()
        {
            string fecha = B64("2026-03-04 10:20:30");
            // The route takes 17 comma-separated values. The sixteen asterisks and the last four
            // digits 1234 end up in cuenta, vencimiento is stored empty, and bank, brand and
            // "Crédito" are joined with slashes into informaciontarjeta.
            Assert.Equal("OK", site.Get($"/Servicio/RegistrarPagoTarjetaBitacora/9101,AUT1,1234,SV,150.5,AF9,1,TX1,ARQC_SN,APP_EMPTY,1,{fecha},BANCO9,VISA,1,10,TERM9"));
            Assert.Equal("****************1234", Scalar("SELECT cuenta FROM tempbitacoratarjetacredito WHERE folio = 9101"));
            Assert.Equal("", Scalar("SELECT vencimiento FROM tempbitacoratarjetacredito WHERE folio = 9101"));
            Assert.Equal("BANCO9/VISA/Crédito", Scalar("SELECT informaciontarjeta FROM tempbitacoratarjetacredito WHERE folio = 9101"));
            Assert.Equal(150.5m, Convert.ToDecimal(Scalar("SELECT importe FROM tempbitacoratarjetacredito WHERE folio = 9101")));
            // The same values with a date that does not parse are answered with "ERROR".
            Assert.Equal("ERROR", site.Get("/Servicio/RegistrarPagoTarjetaBitacora/9101,AUT1,1234,SV,150.5,AF9,1,TX1,ARQC_SN,APP_EMPTY,1,no-es-fecha,BANCO9,VISA,1,10,TERM9"));

            site.Sql("INSERT INTO tempcheques (numcheque, mesa, pagado) VALUES (9201, 'M9P', 0)");
            // folio is generated by the database, so it is read back by numcheque and then used as
            // the key of the card log.
            long folio = Convert.ToInt64(Scalar("SELECT folio FROM tempcheques WHERE numcheque = 9201"));
            string[] tarjeta = { "folio", folio.ToString(), "afiliacion", "AF92", "terminal", "TERM92", "fecha", fecha, "cuenta", "4321", "tipotarjeta", "0",
                "marcatarjeta", "MC", "nombretarjeta", "DEBITO", "importe", "80", "autorizacion", "AUT92", "referencia", "REF92", "referenciacomercio", "77", "formatomovil", "" };
            Assert.Equal("OK", OutsideServices006.Post(site, "/Servicio/RegistrarBitacoraTarjeta/", tarjeta));
            tarjeta[17] = "95";
            Assert.Equal("OK", OutsideServices006.Post(site, "/Servicio/RegistrarBitacoraTarjeta/", tarjeta));
            // A second post for the same folio leaves one log row whose importe is now 95, not a
            // second row.
            Assert.Equal(1, Convert.ToInt32(Scalar($"SELECT COUNT(*) FROM tempbitacoratarjetacredito WHERE folio = {folio}")));
            Assert.Equal(95m, Convert.ToDecimal(Scalar($"SELECT importe FROM tempbitacoratarjetacredito WHERE folio = {folio}")));

            string pagare = $"/Servicio/ObtenerImpresionPagare/{folio},AF92,TERM92,AUT92,REF92";
            // Until print data is stored, both slips come back as empty strings.
            Assert.Equal("{\"Pagare\":\"\",\"PagareCopia\":\"\"}", site.Get(pagare));
            // The link writes the slip's print data.
            site.Sql($"UPDATE tempbitacoratarjetacredito SET datosimpresion = 'PAGARE', datosimpresioncopia = 'COPIA' WHERE folio = {folio}");
            Assert.Equal("{\"Pagare\":\"PAGARE\",\"PagareCopia\":\"COPIA\"}", site.Get(pagare));

            // A payment on check 9201's folio whose reference carries the merchant reference 77.
            // ConsultarPagares, which takes the check number, answers with the card log's
            // reference and authorization and with banco null.
            site.Sql("INSERT INTO tempchequespagos (folio, idformadepago, importe, referencia) VALUES (@f, 'FP9T', 95, 'Referencia Smart: 77 ')", "@f", folio);
            string pagares = site.Get("/Servicio/ConsultarPagares/9201");
            Assert.StartsWith($"[{{\"folio\":\"{folio}\"", pagares);
            Assert.Contains("\"importe\":95.0", pagares);
            Assert.Contains("\"referencia\":\"REF92\",\"banco\":null,\"autorizacion\":\"AUT92\"", pagares);
            Assert.Contains("\"referenciacomercio\":\"77\"", pagares);
        }

        [Fact]
        public void WristbandAndNetPayLogs_AreWritten()
        {
            // The literal NO_SERVICE_CODE is stored as an empty servicecode, and TRX9 as
            // transactionid.
            Assert.Equal("OK", site.Get("/Servicio/RegistraPagoBitacora/9301,FP9T,NO_SERVICE_CODE,45.5,CHARGE,ACC9,TRX9,GUEST_ID_EMPTY,1,SN,TRANSACTION_CANCELED_EMPTY"));
            Assert.Equal("", Scalar("SELECT servicecode FROM tempbitacoraeasygoband WHERE folio = 9301"));
            Assert.Equal("TRX9", Scalar("SELECT transactionid FROM tempbitacoraeasygoband WHERE folio = 9301"));
            // The NetPay route answers "1" and writes a system-log row keyed by station and user,
            // whose valores joins the transaction id and the reference.
            Assert.Equal("1", site.Get("/Servicio/RegistrarPaymentNs/TRX9N,REF9N,CAJA9,USR9"));
            Assert.Equal("TransactionID Payments:TRX9N - REF9N", Scalar("SELECT valores FROM bitacorasistema WHERE evento = 'Pago con NetPay Mini' AND estacion = 'CAJA9' AND usuario = 'USR9'"));
        }

        [Fact]
        public void Split_AddsPaymentsToTheTablesOpenCheck()
        {
            site.Sql("INSERT INTO tempcheques (numcheque, mesa, pagado) VALUES (9401, 'M9S', 0)");
            // Before any split, the table's open check answers "SINABONO".
            Assert.Equal("SINABONO", site.Get("/Servicio/ConsultarSplit/M9S"));
            // Arguments: table, payment form, amount, tip, a flag, the Base64 reference and the
            // brand.
            Assert.Equal("OK", site.Get("/Servicio/Split/M9S,FP9T,100.5,10,1," + B64("Referencia 9") + ",VISA"));
            Assert.Equal("OK", site.Get("/Servicio/Split/M9S,FP9T,50,0,1," + B64("Referencia 9b") + ",MC"));
            // After the two splits the total is 100.5 + 50 = 150.5.
            Assert.StartsWith("150.5", site.Get("/Servicio/ConsultarSplit/M9S"));
            string abonos = site.GetDecoded("/Servicio/ObtenerDetallesAbonos/M9S");
            Assert.Contains("\"idformadepago\":\"FP9T\",\"importe\":100.5", abonos);
            Assert.Contains("\"referencia\":\"Referencia 9b\",\"brand\":\"MC\"", abonos);
            Assert.Equal("ERROR", site.Get("/Servicio/Split/M9SX,FP9T,20,0,1," + B64("Sin cuenta") + ",VISA"));   // no open check on that table
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM tempchequespagos WHERE folio = 0")));
        }
    }
}
