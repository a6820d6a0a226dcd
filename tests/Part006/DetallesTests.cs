// 006 WebServiceSRCM, order lines (ApiG): add lines to an account with the codes for unknown,
// blocked and closed cases, read them by waiter and by account, discount and cancel them, the
// slips (comandas) a waiter may use and the forced modifiers still to capture.
using System;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Shares the Srcm006 collection and the settings setup of Accounts006 with the account tests.
    /// </summary>
    [Collection("Srcm006")]
    public class DetallesTests : Accounts006
    {
        public DetallesTests(Srcm006Host site) : base(site) { }

        /// <summary>
        /// Builds a one-element JSON array for a line. The account id is sent as is; the product,
        /// description and comment are sent in Base64. idunico is "U-" plus the product, so two
        /// lines for the same product carry the same idunico.
        /// </summary>
        static string Line(string account, string product, int units) =>
            "[{\"idcuenta\":\"" + account + "\",\"idproducto\":\"" + Accounts006.B64(product) + "\",\"desc\":\"" + Accounts006.B64("Producto " + product) + "\",\"precio\":30,\"cantidad\":" + units
            + ",\"comentario\":\"" + Accounts006.B64("sin sal") + "\",\"comentariodescuento\":\"\",\"idtipodescuento\":\"\",\"tiempo\":\"1\",\"hora\":\"2026-01-02 12:00:00\",\"estacion\":\"T7\",\"comanda\":\"\",\"idunico\":\"U-" + product + "\"}]";

        /// <summary>
        /// Posts the line as waiter M7G with slip 0. Units default to 2.
        /// </summary>
        string Insert(string account, string product, int units = 2) =>
            Accounts006.Post(site, "/Servicio/Detalles/DetalleIns", "idcuenta", Line(account, product, units), "idmesero", "M7G", "sistema", "3", "iddispositivo", "7", "idcomanda", "0");

        [Fact]
        public void OrderLines_AreAddedReadUpdated_WithSlipsAndPendingModifiers()
        {
            // Registers DEV7G so the read gates pass. The unregistered DEV7-UNKNOWN gets
            // "errorsql".
            site.RegisterDevice("DEV7G");
            site.Sql("INSERT INTO meseros (idmesero, nombre, tipo) VALUES ('M7G', 'Mesero lineas', 1)");
            // C7G is not yet printed and has no sale id. C7H is printed (imprimir 1) and has sale
            // id SR-1.
            site.Sql("INSERT INTO cuentas (clavemesa, clavemesero, estacion, clavearea, imprimir, salerestaurantid) VALUES ('C7G', 'M7G', 'T7', 'AR7', 0, ''), ('C7H', 'M7G', 'T7', 'AR7', 1, 'SR-1')");
            // PR7G is flagged for pending capture, which makes it appear in the pending-modifiers
            // list at the end.
            site.Sql("INSERT INTO productos (idproducto, descripcion, idgrupo, CAPTURAR_PENDIENTES) VALUES ('PR7G', 'Producto G', 'G7', 1), ('PR7GB', 'Producto bloqueado', 'G7', 0)");
            site.Sql("INSERT INTO productosdetalle (idproducto, precio, bloqueado) VALUES ('PR7G', 30, 0), ('PR7GB', 30, 1)");

            Assert.Equal("[\"1\"]", Insert("C7G", "PR7G"));
            Assert.Equal("[\"1\"]", Insert("C7G", "PR7G"));                          // the same line again is not stored twice
            // The comment is stored decoded, as "sin sal".
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT COUNT(*) FROM detallescuentas WHERE clavemesa = 'C7G' AND clave = 'PR7G' AND comentario = 'sin sal'"));
            // One queue row and one waiter notification result from the accepted lines.
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT COUNT(*) FROM cuentas_procesar WHERE idcuenta = 'C7G'"));
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT COUNT(*) FROM tempnotificaciones WHERE idcuenta = 'C7G' AND idmesero = 'M7G'"));
            // The refusals seen here come back with these codes: an unknown product returns its
            // Base64 id and "9", a blocked product "8", a printed account "4" and an unknown
            // account "3".
            Assert.Equal("[\"" + Accounts006.B64("PR7ZZ") + "\",\"9\"]", Insert("C7G", "PR7ZZ"));
            Assert.Equal("[\"" + Accounts006.B64("PR7GB") + "\",\"8\"]", Insert("C7G", "PR7GB"));
            Assert.Equal("[\"4\"]", Insert("C7H", "PR7G"));
            Assert.Equal("[\"3\"]", Insert("C7ZZ", "PR7G"));

            Assert.Contains("\"clavemesa\":\"C7G\"", site.GetDecoded("/Servicio/Detalles/Detalle/M7G,DEV7G,true,false"));
            Assert.Contains("\"idcuenta\":\"C7G\",\"idproducto\":\"PR7G\"", site.Get("/Servicio/Detalles/DetallesObt/M7G,DEV7G,true,false"));
            string lineas = site.Get("/Servicio/Detalles/DetallesCuenta/C7G,DEV7G,true,false");
            Assert.Contains("\"idcuenta\":\"C7G\",\"idproducto\":\"PR7G\"", lineas);
            // Stored lines come back marked enviado 1.
            Assert.Contains("\"enviado\":1", lineas);
            Assert.Equal(lineas, Accounts006.Post(site, "/Servicio/Detalles/DetallesCuentaPost/", "idcuenta", "C7G"));
            Assert.Equal("errorsql", site.Get("/Servicio/Detalles/DetallesCuenta/C7G,DEV7-UNKNOWN,true,false"));

            // Sends a change for movement 1 with discount 10. A user in usuariodescuento applies
            // and logs the discount; a user in usuariocancelar records the cancellation.
            Func<string, string, string, string> update = (account, user, canceller) => Accounts006.Post(site, "/Servicio/Detalles/Actualizar", "detalles",
                "[{\"clavemesa\":\"" + account + "\",\"clave\":\"" + Accounts006.B64("PR7G") + "\",\"movimiento\":1,\"cantidad\":2,\"descuento\":10,\"procesado\":1,\"usuariodescuento\":\"" + user + "\",\"usuariocancelar\":\"" + canceller + "\"}]");
            Assert.Equal("1", update("C7G", "M7G", ""));
            Assert.Equal(10, Accounts006.Scalar(site, "SELECT descuento FROM detallescuentas WHERE clavemesa = 'C7G' AND movimiento = 1"));
            // The discount writes a log entry naming the account.
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT COUNT(*) FROM bitacorasistema WHERE evento = 'Tablet - Descuento de productos' AND valores = 'Cuenta: C7G'"));
            Assert.Equal("1", update("C7G", "", "M7G"));
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT COUNT(*) FROM detallescuentas WHERE clavemesa = 'C7G' AND usuariocancelar = 'M7G'"));
            Assert.Equal(2, Accounts006.Scalar(site, "SELECT COUNT(*) FROM cuentas_procesar WHERE idcuenta = 'C7G' AND idcomanda = -2"));   // both updates queued for the point of sale
            Assert.Equal("4", update("C7H", "", "M7G"));                                  // sent to the point of sale, the line has no sale id

            site.Sql("INSERT INTO comandas (folio, usado, idmesero) VALUES ('F72', 1, 'M7G'), ('F71', 0, 'M7G')");
            // Only the unused slip F71 is offered. F72 is already used.
            Assert.Equal("[\"F71\"]", site.Get("/Servicio/Comandas/ComandasDisp/M7G"));
            Assert.Contains("F71", site.GetDecoded("/Servicio/Comandas/ComandasMesero/M7G"));

            long folio = Accounts006.Check(site, "C7G", "M7G", 70);
            // The check line is at level 0 with no compound product, so it takes part in the
            // pending-modifier lookup.
            site.Sql("INSERT INTO tempcheqdet (foliodet, movimiento, cantidad, idproducto, idproductocompuesto, nivel) VALUES (@f, 1, 2, 'PR7G', '', 0)", "@f", folio);
            // The modifier group GM7 forces capture, and none has been captured yet.
            site.Sql("INSERT INTO gruposmodificadoresproductos (idproducto, idgruposmodificadores, forzarcaptura, maximomodificadores) VALUES ('PR7G', 'GM7', 1, 0)");
            // The quantity comes back with four decimals. Removing ".0000" turns 2.0000 into 2 for
            // the comparison.
            Assert.Equal("[{\"cantidad\":2,\"idproducto\":\"PR7G\",\"idproductocompuesto\":\"\",\"idgruposmodificadores\":\"GM7\",\"capturados\":0}]",
                site.Get("/Servicio/Detalles/Pendientes/C7G").Replace(".0000", ""));
        }

        [Fact]
        public void Batches_QueueNewLinesBesideRepeats_KeepTheSlipOfALostLine_AndDiscountBesideACancellation()
        {
            site.Sql("INSERT INTO meseros (idmesero, nombre, tipo) VALUES ('M7N', 'Mesero lotes', 1)");
            // C7N is open and not printed. C7NT is printed and has sale id SR-7, for the
            // cancellation case at the end.
            site.Sql("INSERT INTO cuentas (clavemesa, clavemesero, estacion, clavearea, imprimir, salerestaurantid) VALUES ('C7N', 'M7N', 'T7', 'AR7', 0, ''), ('C7NT', 'M7N', 'T7', 'AR7', 1, 'SR-7')");
            site.Sql("INSERT INTO productos (idproducto, descripcion, idgrupo) VALUES ('PR7N', 'Producto N', 'G7'), ('PR7N2', 'Producto N2', 'G7')");
            site.Sql("INSERT INTO productosdetalle (idproducto, precio, bloqueado) VALUES ('PR7N', 30, 0), ('PR7N2', 30, 0)");
            // Joins two one-element arrays into one two-element array by dropping the first
            // closing bracket and the second opening bracket.
            Func<string, string, string> batch = (first, second) => first.TrimEnd(']') + "," + second.TrimStart('[');
            Func<string, string, string> post = (lines, slip) => Accounts006.Post(site, "/Servicio/Detalles/DetalleIns", "idcuenta", lines, "idmesero", "M7N", "sistema", "3", "iddispositivo", "7", "idcomanda", slip);

            Assert.Equal("[\"1\"]", post(Line("C7N", "PR7N", 1), "0"));
            Assert.Equal("[\"1\"]", post(batch(Line("C7N", "PR7N2", 1), Line("C7N", "PR7N", 1)), "0"));   // a new line, then the one already sent
            // The two posts leave two queue rows and two notifications in total.
            Assert.Equal(2, Accounts006.Scalar(site, "SELECT COUNT(*) FROM cuentas_procesar WHERE idcuenta = 'C7N'"));
            Assert.Equal(2, Accounts006.Scalar(site, "SELECT COUNT(*) FROM tempnotificaciones WHERE idcuenta = 'C7N'"));

            // Turning slips on makes the service check the comanda given on each line.
            site.Sql("UPDATE configuracion SET usarcomandas = 1");
            site.Sql("INSERT INTO comandas (folio, usado, idmesero) VALUES ('F7N', 0, 'M7N')");
            // Puts slip F7N on every line of the batch.
            Func<string, string> onSlip = lines => lines.Replace("\"comanda\":\"\"", "\"comanda\":\"F7N\"");
            // The second line's hora is replaced by text in another format. The answer is ["0"].
            Assert.Equal("[\"0\"]", post(onSlip(batch(Line("C7N", "PR7N", 3), Line("C7N", "PR7N2", 3).Replace("2026-01-02 12:00:00", "12:00 p. m."))), "1"));
            Assert.Equal(0, Accounts006.Scalar(site, "SELECT COUNT(*) FROM comandas WHERE folio = 'F7N' AND usado = 1"));   // the second line was not stored

            // The lines are written straight into detallescuentas, on movements 1 and 2 of the
            // printed account.
            site.Sql("INSERT INTO detallescuentas (clavemesa, clave, movimiento, cantidad) VALUES ('C7NT', 'PR7N', 1, 1), ('C7NT', 'PR7N2', 2, 1)");
            // Cancels one unit of movement 1, which carries sale detail id SD-7, and discounts
            // movement 2 in the same batch. On the printed account this answers "1", where the
            // earlier cancellation on C7H without such an id answered "4".
            Assert.Equal("1", Accounts006.Post(site, "/Servicio/Detalles/Actualizar", "detalles",
                "[{\"clavemesa\":\"C7NT\",\"clave\":\"" + Accounts006.B64("PR7N") + "\",\"movimiento\":1,\"cantidad\":0,\"cantidadcancelado\":1,\"procesado\":1,\"usuariocancelar\":\"M7N\",\"saledetailid\":\"SD-7\"},"
                + "{\"clavemesa\":\"C7NT\",\"clave\":\"" + Accounts006.B64("PR7N2") + "\",\"movimiento\":2,\"cantidad\":1,\"descuento\":10,\"procesado\":1,\"usuariodescuento\":\"M7N\"}]"));
            Assert.Equal(10, Accounts006.Scalar(site, "SELECT descuento FROM detallescuentas WHERE clavemesa = 'C7NT' AND movimiento = 2"));
        }
    }
}
