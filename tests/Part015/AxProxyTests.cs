using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>IAxProxy jobs (Dynamics AX flows) for the hotel system and the POS.</summary>
    [Collection("SqlServer")]
    public class AxProxyTests : AxHost, IClassFixture<HotelServerFixture>
    {
        /// <summary>
        /// The hotel server fixture is handed to the base together with the database fixture.
        /// </summary>
        public AxProxyTests(SqlServerFixture db, HotelServerFixture hotel) : base(db, hotel) { }

        [Fact]
        public void ValidateConnection_is_true_while_AX_answers_and_false_with_an_error_logged_when_it_does_not()
        {
            Database(NSHoteles, "t015_ax_connection", HotelData);
            var proxy = Ax();
            Assert.True(proxy.ValidateConnection());

            Services.Dispose();
            Assert.False(proxy.ValidateConnection());
            // The failed check leaves exactly one AxLog row with Servicio 1 and TipoEvento 3.
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM AxLog WHERE Servicio=1 AND TipoEvento=3")));
        }

        [Fact]
        public void GetClients_saves_the_customers_changed_in_the_range_as_hotel_clients_and_guests()
        {
            Database(NSHoteles, "t015_ax_clients", HotelData);
            // The date range is passed as ISO 8601 text, not as DateTime.
            Assert.True(Ax().GetClients("2024-03-01T00:00:00", "2024-03-02T00:00:00"));

            Assert.Equal("ANA", Scalar("SELECT nombre FROM clientes WHERE idcliente='C1'"));
            Assert.Equal("RUIZ", Scalar("SELECT apellidopaterno FROM huespedes WHERE idhuesped='C1'"));
            // Clients are keyed in AxClaves with Tipo 1; products in the next test use Tipo 2.
            Assert.Equal("C1", Scalar("SELECT AxId FROM AxClaves WHERE NsId='C1' AND Tipo=1"));
            // The photo is stored as hex text; 89504E47 is the start of the PNG signature.
            Assert.StartsWith("89504E47", Convert.ToString(Scalar("SELECT foto FROM fotos WHERE idfoto='C1'")));
            // Customer C2 is expected to be left unsaved by this range.
            Assert.Null(Scalar("SELECT idcliente FROM clientes WHERE idcliente='C2'"));
        }

        [Fact]
        public void GetProducts_saves_products_once_with_their_AxClaves_key_for_the_sales()
        {
            Database(SoftRestaurant, "t015_ax_products", RestaurantData);
            var proxy = Ax();
            Assert.True(proxy.GetProducts("2024-03-01T00:00:00", "2024-03-02T00:00:00"));
            // The second identical run must not add rows, as the COUNT below checks.
            Assert.True(proxy.GetProducts("2024-03-01T00:00:00", "2024-03-02T00:00:00"));

            Assert.Equal("TE VERDE", Scalar("SELECT descripcion FROM productos WHERE idproducto='P9'"));
            Assert.Equal("PZA", Scalar("SELECT idunidad FROM productosdetalle WHERE idproducto='P9'"));
            // Exactly one AxClaves row after two runs, carrying the product's tax group.
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM AxClaves WHERE NsId='P9' AND Tipo=2 AND GrupoImpuestos='IVA16'")));
        }

        [Fact]
        public void CreateSaleOrder_sends_the_folio_then_its_tip_and_marks_both_sent()
        {
            Database(NSHoteles, "t015_ax_sale", HotelData + @"
INSERT INTO movtoshotel(idfoliohuespedes, precio, tipocuentacontable, idcuentacontable, idservicio, estatus, abonoreservacion, Enviado) VALUES (100, 220, 2, 'EF', 'PAG', 1, 0, 0);");
            var proxy = Ax();

            // 100 is the guest folio (idfoliohuespedes) of the movement inserted above.
            var response = proxy.CreateSaleOrder(100);

            Assert.True(response.Completed, response.Message);
            // No movement is left unsent after the order and the tip went out.
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM movtoshotel WHERE Enviado=0")));
            var sent = Received().Select(x => (string)x["path"]).ToArray();
            // The sale order is sent before the tip, each to its own path.
            Assert.Equal(new[] { "/ax/OrdenVenta/tk3", "/ax/Anticipo/tk4" }, sent);
            var order = JObject.Parse((string)Received()[0]["body"]);
            // 1520 is the folio listed for guest folio 100 in the next test; the order number is
            // built on it.
            Assert.Equal("NSH-1520-1", (string)order["numeroOrden"]);
            Assert.Equal("AYB", (string)order["sitio"]);
            Assert.Equal("entregadopagado", (string)order["estadoVenta"]);
            // 2 x 100 sold, 220 paid, 20 of it passed on as tip: nothing owed.
            Assert.Equal(0m, proxy.GetCustomerBalance("C1").Balance);
        }

        [Fact]
        public void A_queued_folio_is_listed_and_sent_by_the_batch_run()
        {
            Database(NSHoteles, "t015_ax_pending", HotelData);
            var proxy = Ax();

            // Queues guest folio 100; the listing reports it as folio 1520.
            proxy.SetSaleOrderPending(100);
            var pending = proxy.GetAllPendingSaleOrders(new DateTime(2024, 3, 1), new DateTime(2024, 3, 2)).Single();
            Assert.Equal(1520, pending.Folio);
            // The client code is compared after trimming.
            Assert.Equal("C1", pending.Cliente.Trim());

            // A folio of 0 runs the queued batch, which empties the queue.
            Assert.True(proxy.CreateSaleOrder(0).Completed);
            Assert.Empty(proxy.GetAllPendingSaleOrders(new DateTime(2024, 3, 1), new DateTime(2024, 3, 2)));
            Assert.Equal("/ax/OrdenVenta/tk3", (string)Received()[0]["path"]);
        }

        [Fact]
        public void A_POS_check_queued_by_number_is_listed_and_sent_with_its_folio()
        {
            Database(SoftRestaurant, "t015_ax_pos", RestaurantData);
            var proxy = Ax();

            // The POS queues by check number, here 77.
            proxy.SetSaleOrderPendingWithFolio(77);
            Assert.Equal(77, proxy.GetAllPendingSaleOrders(new DateTime(2024, 3, 1), new DateTime(2024, 3, 2)).Single().Folio);

            // Sending folio 500 for check 77 also clears its queue entry, as the empty listing
            // below shows.
            var response = proxy.CreateSaleOrderWithFolio(500, 77);

            Assert.True(response.Completed, response.Message);
            Assert.Empty(proxy.GetAllPendingSaleOrders(new DateTime(2024, 3, 1), new DateTime(2024, 3, 2)));
            var order = JObject.Parse(response.RequestBody);
            // The POS order number is built from the check number, not the folio.
            Assert.Equal("SR-77", (string)order["numeroOrden"]);
            Assert.Equal("Bermuda", (string)order["sitio"]);
            Assert.Equal("AX-P1", (string)order["lineas"][0]["articulo"]);
            Assert.Equal(242m, (decimal)order["pagos"][0]["monto"]);
        }

        [Fact]
        public void A_POS_check_number_used_again_in_a_later_shift_is_queued_with_the_shift_of_its_newest_check()
        {
            // Check 88 appears twice, in shift 4 with folio 400 and in shift 9 with folio 501.
            Database(SoftRestaurant, "t015_ax_pos_reused", RestaurantData + @"
INSERT INTO cheques(numcheque, pagado, cancelado, idturno, foliotempcheques) VALUES (88, 1, 0, 4, 400);
INSERT INTO cheques(numcheque, pagado, cancelado, idturno, foliotempcheques) VALUES (88, 1, 0, 9, 501);");

            Ax().SetSaleOrderPendingWithFolio(88);

            // The queue row is keyed by folio 501 and keeps that check's shift, 9.
            Assert.Equal(9, Convert.ToInt32(Scalar("SELECT idturno FROM AxPendientes WHERE NsId='501'")));
        }

        [Fact]
        public void A_tip_for_a_folio_that_does_not_exist_sends_nothing_and_logs_no_error()
        {
            Database(NSHoteles, "t015_ax_tip_none", HotelData);

            // Guest folio 999 is in none of the fixture rows.
            var response = Ax().CreateTipPayment(999);

            Assert.False(response.Completed);
            Assert.Empty(Received());
            // A missing folio writes nothing at all to AxLog.
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM AxLog")));
        }

        [Fact]
        public void InsertCustomCharge_writes_one_charge_net_of_tax_and_overwrites_it_on_the_next_call()
        {
            var today = DateTime.Now;
            Database(NSHoteles, "t015_ax_charge", HotelData + @"
INSERT INTO habitacionesasignadas(idhabitacion, idfoliohuespedes, status, checkin) VALUES ('101', 100, 1, '2024-03-01T12:00:00');
INSERT INTO servicios(idservicio, descripcion) VALUES ('CRGAX', 'CARGO AX');
INSERT INTO tarifas(idservicio, idtemporada, idcuentacontable) VALUES ('CRGAX', 'T1', 'CRG');
INSERT INTO cuentascontables(idcuentacontable, descripcion, tipoforma, impuesto1, impuesto2, impuesto3) VALUES ('CRG', 'CARGO', 1, 0.16, 0, 0);
INSERT INTO turnos(idturno, usuario, idestacion, apertura, cierre) VALUES (7, 'U1', 'E1', '2024-03-01T08:00:00', '2024-03-01T08:00:00');");
            // The station row carries this machine's name with series E1, the station of shift 7
            // inserted above.
            Sql("INSERT INTO estaciones(serie, estacion) VALUES ('E1', @p0)", Environment.MachineName);
            // Today's month and day are registered under season T1, whose tariff maps service
            // CRGAX to account CRG.
            Sql("INSERT INTO diastemporada(idtemporada, mes, dia) VALUES ('T1', @p0, @p1)", today.Month, today.Day.ToString());
            var proxy = Ax();

            Assert.True(proxy.InsertCustomCharge(100, 116m));
            // The second call replaces the first charge rather than adding one.
            Assert.True(proxy.InsertCustomCharge(100, 232m));

            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM movtoshotel WHERE idservicio='CRGAX'")));
            // 232 with account CRG's 16% tax gives 232 / 1.16 = 200; the first call's 116 would
            // have left 100.
            Assert.Equal(200m, Convert.ToDecimal(Scalar("SELECT precio FROM movtoshotel WHERE idservicio='CRGAX' AND idhabitacion='101' AND Enviado=1")));
        }

        [Fact]
        public void GetCustomerTransactions_asks_to_invoice_a_sale_delivered_on_credit()
        {
            // The movement is booked to account CXC rather than EF, so the order is not paid on
            // delivery.
            Database(NSHoteles, "t015_ax_transactions", HotelData + @"
INSERT INTO movtoshotel(idfoliohuespedes, precio, tipocuentacontable, idcuentacontable, idservicio, estatus, abonoreservacion, Enviado) VALUES (100, 200, 2, 'CXC', 'PAG', 1, 0, 0);");
            var proxy = Ax();
            Assert.True(proxy.CreateSaleOrder(100).Completed);

            var transactions = proxy.GetCustomerTransactions("C1");

            Assert.False(transactions.Successful);
            // The refusal message names the sale order OV-000001.
            Assert.Contains("OV-000001", transactions.Message);
            Assert.Equal(220m, proxy.GetCustomerBalance("C1").Balance);
        }

        [Fact]
        public void Advance_and_terminal_payments_are_sent_as_journals_and_credit_the_customer()
        {
            Database(NSHoteles, "t015_ax_payments", HotelData + @"
INSERT INTO AxAnticipos(Id, Descripcion, Documento) VALUES (30, 'Anticipo reservacion 50', 'ANT-30');
INSERT INTO reservacionesabonos(IdAxAnticipos, idusuario, idreservacion, referenciaabono, importe, idcuentacontable) VALUES (30, 'U1', 50, 'DEPOSITO', 500, 'EF');
INSERT INTO AxAnticipos(Id, Descripcion, Documento) VALUES (31, 'Cobro terminal', 'COB-31');
INSERT INTO movtoshotel(idfoliohuespedes, precio, tipocuentacontable, idcuentacontable, estatus, abonoreservacion, Enviado, IdAxAnticipos, referenciapago, idusuario) VALUES (100, 300, 2, 'EF', 1, 0, 0, 31, 'TPV 1', 'U1');");
            var proxy = Ax();

            // Advance 30 carries 500 through its reservation deposit.
            Assert.True(proxy.CreateAdvancePayment(30).Completed);
            // Payment 31 sends the terminal charge of 300 recorded in movtoshotel.
            Assert.True(proxy.CreatePOSPayment(31).Completed);

            // Scalar hands back a bool for this column, so it is compared with true.
            Assert.Equal(true, Scalar("SELECT Enviado FROM movtoshotel WHERE IdAxAnticipos=31"));
            var balance = proxy.GetCustomerBalance("C1");
            // Both payments credit the customer: -(500 + 300) = -800.
            Assert.Equal(-800m, balance.Balance);
            Assert.Equal(5800m, balance.AvailableBalance);
        }
    }
}
