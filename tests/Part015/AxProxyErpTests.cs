using System;
using System.Linq;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>IAxProxyERP jobs (generic REST ERP) for the POS.</summary>
    [Collection("SqlServer")]
    public class AxProxyErpTests : AxHost
    {
        /// <summary>
        /// One-day window handed to GetAllPendingSaleOrders; the closing times of the checks
        /// inserted in the third test fall inside it.
        /// </summary>
        private static readonly DateTime From = new DateTime(2024, 3, 1), To = new DateTime(2024, 3, 2);

        public AxProxyErpTests(SqlServerFixture db) : base(db) { }

        [Fact]
        public void A_sale_is_sent_to_the_ERP_and_then_cancelled_there()
        {
            // Each test passes its own database name along with the shared restaurant fixture SQL.
            Database(SoftRestaurant, "t015_erp_sale", RestaurantData);
            var proxy = Erp();

            // Arguments are folio 500, check number 77 and shift 9, as the third test's comment
            // pairs them.
            var sale = proxy.CreateSaleOrderWithFolio(500, 77, 9);
            // CancelSaleOrder takes the shift before the check number, the reverse of
            // CreateSaleOrderWithFolio.
            var cancel = proxy.CancelSaleOrder(500, 9, 77);

            Assert.True(sale.Completed, sale.Message);
            Assert.True(cancel.Completed, cancel.Message);
            var venta = (JObject)JObject.Parse(sale.RequestBody)["Ventas"][0];
            Assert.Equal(200m, (decimal)venta["Conceptos"][0]["ImporteSinImpuestos"]);
            Assert.Equal("IVA", (string)venta["Conceptos"][0]["Impuestos"][0]["Impuesto"]);
            var requests = Received();
            Assert.Equal("/erp/cancelaciones", (string)requests[1]["path"]);
            // The cancellation names the check number in the query string, not the folio.
            Assert.Equal("?NumeroOrden=77", (string)requests[1]["query"]);
            Assert.StartsWith("text/json", (string)requests[1]["contentType"]);
            // Exactly one AxLog row, for the sale, is flagged as sent for folio 500.
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM AxLog WHERE foliointerno=500 AND enviado=1 AND Servicio=3")));
        }

        [Fact]
        public void Queued_sales_and_cancellations_are_listed_and_a_sale_sent_by_the_batch_run_is_not_queued_again()
        {
            Database(SoftRestaurant, "t015_erp_pending", RestaurantData);
            var proxy = Erp();

            proxy.SetSaleOrderPendingWithFolio(77, 9);
            proxy.SetcancelSaleOrderPendingWithFolio(77, 9);
            // Ordering the Servicio values makes the check independent of the order the queue is
            // listed in.
            Assert.Equal(new[] { 3, 9 }, proxy.GetAllPendingSaleOrders(From, To).Select(x => x.Servicio).OrderBy(x => x).ToArray());

            // A first argument of 0 runs the queued batch instead of a single order; it clears the
            // queued sale.
            Assert.True(proxy.CreateSaleOrder(0, 9).Completed);
            // The sale for check 77 is queued again after it was sent, and the next listing must
            // ignore it.
            proxy.SetSaleOrderPendingWithFolio(77, 9);

            var left = proxy.GetAllPendingSaleOrders(From, To).Single();
            Assert.Equal(9, left.Servicio);
            // The remaining cancellation carries the folio in Id, while Folio holds the check
            // number, as the refused-cancellation test shows.
            Assert.Equal(500, left.Id);
        }

        [Fact]
        public void Closed_checks_moved_to_cheques_are_sent_by_folio_and_from_the_queued_batch()
        {
            // The shift closed: checks 77 (folio 500) and 78 (folio 501) left tempcheques for cheques.
            Database(SoftRestaurant, "t015_erp_closed", RestaurantData + @"
DELETE FROM tempcheques;
INSERT INTO cheques(numcheque, idcliente, usuariopago, estacion, pagado, cancelado, idturno, cierre, total, idarearestaurant, descuento, foliotempcheques) VALUES (77, 'C1', 'CAJ', 'CAJA1', 1, 0, 9, '2024-03-01T14:00:00', 232, '1', 0, 500);
INSERT INTO cheques(numcheque, idcliente, usuariopago, estacion, pagado, cancelado, idturno, cierre, total, idarearestaurant, descuento, foliotempcheques) VALUES (78, 'C1', 'CAJ', 'CAJA1', 1, 0, 9, '2024-03-01T15:00:00', 116, '1', 0, 501);
INSERT INTO chequespagos(folio, idformadepago, importe, propina) VALUES (1, 'EF', 232, 10);
INSERT INTO chequespagos(folio, idformadepago, importe, propina) VALUES (2, 'EF', 116, 0);
INSERT INTO cheqdet(foliodet, movimiento, idproducto, cantidad, precio, preciosinimpuestos, impuesto1, impuesto2, impuesto3, descuento) VALUES (1, 1, 'P1', 2, 116, 100, 16, 0, 0, 0);
INSERT INTO cheqdet(foliodet, movimiento, idproducto, cantidad, precio, preciosinimpuestos, impuesto1, impuesto2, impuesto3, descuento) VALUES (2, 1, 'P1', 1, 116, 100, 16, 0, 0, 0);");
            // tempcheques was emptied, so both sales have to be built from the cheques rows.
            var proxy = Erp();
            proxy.SetSaleOrderPendingWithFolio(77, 9);
            proxy.SetSaleOrderPendingWithFolio(78, 9);

            var sale = proxy.CreateSaleOrderWithFolio(500, 77, 9);
            // The batch run is left with check 78 only, because sending folio 500 already cleared
            // check 77 from the queue.
            var batch = proxy.CreateSaleOrder(0, 9);

            Assert.True(sale.Completed, sale.Message);
            Assert.True(batch.Completed);
            Assert.Empty(proxy.GetAllPendingSaleOrders(From, To));
            // Each received body is parsed and its first Ventas entry kept, in the order the
            // requests arrived.
            var sent = Received().Select(x => JObject.Parse((string)x["body"])["Ventas"][0]).ToArray();
            Assert.Equal(new[] { "77", "78" }, sent.Select(x => (string)x["NumeroOrden"]).ToArray());
            Assert.Equal("ALM1", (string)sent[1]["Almacen"]);
            // Check 78 sold 1 unit at 100 before tax, so its concept is 1 x 100 = 100; check 77's
            // 2 units would give 200.
            Assert.Equal(100m, (decimal)sent[1]["Conceptos"][0]["ImporteSinImpuestos"]);
        }

        [Fact]
        public void A_sale_the_ERP_already_holds_is_answered_as_completed()
        {
            Database(SoftRestaurant, "t015_erp_again", RestaurantData);
            var proxy = Erp();

            Assert.True(proxy.CreateSaleOrderWithFolio(500, 77, 9).Completed);
            // The same folio is sent a second time.
            var again = proxy.CreateSaleOrderWithFolio(500, 77, 9);

            Assert.True(again.Completed, again.Message);
            // A request body still comes back, so the repeated order was really sent and the ERP's
            // answer counted as success.
            Assert.NotNull(again.RequestBody);
        }

        [Fact]
        public void A_cancellation_the_ERP_refuses_is_queued_as_a_cancellation()
        {
            Database(SoftRestaurant, "t015_erp_refused", RestaurantData);
            var proxy = Erp();

            // No sale was sent first, so the ERP refuses the cancellation.
            var response = proxy.CancelSaleOrder(500, 9, 77);

            Assert.False(response.Completed);
            Assert.Contains("No existe una venta", response.Message);
            var queued = proxy.GetAllPendingSaleOrders(From, To).Single();
            Assert.Equal(9, queued.Servicio);
            Assert.Equal(77, queued.Folio);
        }

        [Fact]
        public void iniciarconwindows_writes_and_removes_the_Run_entry()
        {
            const string run = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";
            // Creating the key first keeps OpenSubKey below from returning null on a profile
            // without it.
            Registry.CurrentUser.CreateSubKey(run).Dispose(); // present on every Windows profile
            var proxy = new AxInterface.AxProxyERP();

            // A flag of 1 writes the path under the value name "Enlace ERP".
            proxy.iniciarconwindows("/opt/enlace/EnlaceERP.exe", 1);
            using (var key = Registry.CurrentUser.OpenSubKey(run))
                Assert.Equal("/opt/enlace/EnlaceERP.exe", key.GetValue("Enlace ERP"));

            // A flag of 0 removes the value, which also undoes the change the test made to the
            // profile.
            proxy.iniciarconwindows("/opt/enlace/EnlaceERP.exe", 0);
            using (var key = Registry.CurrentUser.OpenSubKey(run))
                Assert.Null(key.GetValue("Enlace ERP"));
        }
    }
}
