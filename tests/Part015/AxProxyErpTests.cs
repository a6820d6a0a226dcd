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
        private static readonly DateTime From = new DateTime(2024, 3, 1), To = new DateTime(2024, 3, 2);

        public AxProxyErpTests(SqlServerFixture db) : base(db) { }

        [Fact]
        public void A_sale_is_sent_to_the_ERP_and_then_cancelled_there()
        {
            Database("t015_erp_sale", RestaurantData);
            var proxy = Erp();

            var sale = proxy.CreateSaleOrderWithFolio(500, 77, 9);
            var cancel = proxy.CancelSaleOrder(500, 9, 77);

            Assert.True(sale.Completed, sale.Message);
            Assert.True(cancel.Completed, cancel.Message);
            var venta = (JObject)JObject.Parse(sale.RequestBody)["Ventas"][0];
            Assert.Equal(200m, (decimal)venta["Conceptos"][0]["ImporteSinImpuestos"]);
            Assert.Equal("IVA", (string)venta["Conceptos"][0]["Impuestos"][0]["Impuesto"]);
            var requests = Received();
            Assert.Equal("/erp/cancelaciones", (string)requests[1]["path"]);
            Assert.Equal("?NumeroOrden=77", (string)requests[1]["query"]);
            Assert.StartsWith("text/json", (string)requests[1]["contentType"]);
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM AxLog WHERE foliointerno=500 AND enviado=1 AND Servicio=3")));
        }

        [Fact]
        public void Queued_sales_and_cancellations_are_listed_and_a_sale_sent_by_the_batch_run_is_not_queued_again()
        {
            Database("t015_erp_pending", RestaurantData);
            var proxy = Erp();

            proxy.SetSaleOrderPendingWithFolio(77, 9);
            proxy.SetcancelSaleOrderPendingWithFolio(77, 9);
            Assert.Equal(new[] { 3, 9 }, proxy.GetAllPendingSaleOrders(From, To).Select(x => x.Servicio).OrderBy(x => x).ToArray());

            Assert.True(proxy.CreateSaleOrder(0, 9).Completed);
            proxy.SetSaleOrderPendingWithFolio(77, 9);

            var left = proxy.GetAllPendingSaleOrders(From, To).Single();
            Assert.Equal(9, left.Servicio);
            Assert.Equal(500, left.Id);
        }

        [Fact]
        public void A_cancellation_the_ERP_refuses_is_queued_as_a_cancellation()
        {
            Database("t015_erp_refused", RestaurantData);
            var proxy = Erp();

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
            Registry.CurrentUser.CreateSubKey(run).Dispose(); // present on every Windows profile
            var proxy = new AxInterface.AxProxyERP();

            proxy.iniciarconwindows("/opt/enlace/EnlaceERP.exe", 1);
            using (var key = Registry.CurrentUser.OpenSubKey(run))
                Assert.Equal("/opt/enlace/EnlaceERP.exe", key.GetValue("Enlace ERP"));

            proxy.iniciarconwindows("/opt/enlace/EnlaceERP.exe", 0);
            using (var key = Registry.CurrentUser.OpenSubKey(run))
                Assert.Null(key.GetValue("Enlace ERP"));
        }
    }
}
