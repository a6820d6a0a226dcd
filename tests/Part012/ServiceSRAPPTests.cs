// 012 ServiceSRAPP jobs against the SQL Server stand-in and the ordering-platform stand-in: the
// download cycle as the start program runs it (orders, cancellations, payment methods, marketplace
// app), the QR-menu upload, and 001's licence check and account settings.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using CadConexion;
using Newtonsoft.Json.Linq;
using OrderingPlatform;
using ServiceSRAPP.Procesos;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// xUnit runs every class in the "SqlServer" collection one after another and hands each the
    /// same SqlServerFixture, so these tests never touch the shared database at the same time.
    /// </summary>
    [Collection("SqlServer")]
    public class ServiceSRAPPTests : IDisposable
    {
        /// <summary>
        /// Every test in the class uses this one database and nothing here deletes rows, so rows
        /// pile up across tests; each test therefore uses its own sale, diner and table ids
        /// (S-12xx, D-12xx, M12x) to keep its assertions apart.
        /// </summary>
        const string Database = "t012_sync";
        /// <summary>
        /// The account id written to parametros3 and used as the key into platform.Orders, so
        /// orders added under it are the ones the cycle downloads.
        /// </summary>
        const string Account = "0a1b2c3d-0000-4000-8000-000000000012";
        const string Company = "0a1b2c3d-0000-4000-8000-000000000001";
        /// <summary>
        /// The app id stored as AuthorizedApp in parametros3; the licence test checks that even
        /// this id is refused without a licence row.
        /// </summary>
        const string LicensedApp = "F0CE8312-C466-4AA6-A1A4-B058EBD8A60E";
        const string PassPhrase = "frase-de-prueba";
        /// <summary>
        /// Static because xUnit builds a new instance for every test; it makes Seed run once per
        /// process, not once per test.
        /// </summary>
        static bool seeded;

        readonly string connection;
        readonly Cadena cadena;
        readonly PlatformServer platform;

        public ServiceSRAPPTests(SqlServerFixture db)
        {
            // Points at the class's own database on the fixture's server; Sql and Scalar open
            // connections with it.
            connection = db.ConnectionString(Database);
            // The folder name includes the fixture's port, so runs against different servers do
            // not share an INI file.
            string dir = Path.Combine(Path.GetTempPath(), "t012-" + db.Port);
            Directory.CreateDirectory(dir);
            string ini = Path.Combine(dir, "sr.ini");
            // The section name must match the first argument given to Cadena on the next line,
            // which reads its connection settings from that section; the Pwd value is written as
            // given.
            File.WriteAllText(ini, "[DBSOFTRESTAURANT]\nDataSource=127.0.0.1," + db.Port + "\nCatalog=" + Database + "\nUser=sa\nPwd=c2E=\nautenticacion=0\n");
            cadena = new Cadena("DBSOFTRESTAURANT", ini);

            // The platform listens on a free port, and the pass phrase given here is the same one
            // base64-encoded into the PrivateKey setting below, so both sides use one key.
            int port = SqlServerFixture.FreePort();
            platform = new PlatformServer(port, PassPhrase);
            platform.Start();

            // The settings beside ServiceSRAPP.dll point at this machine: the INI, the stand-in's port.
            string config = typeof(PDescarga).Assembly.Location + ".config";
            // The .config beside the ServiceSRAPP assembly is rewritten in every constructor
            // because the platform port changes from test to test.
            var xml = XDocument.Load(config);
            var values = new Dictionary<string, string>
            {
                ["rutaini"] = ini,
                ["UrlValidaConexion"] = "http://127.0.0.1:" + port + "/",
                ["HostApiSale"] = "http://127.0.0.1:" + port + "/api/sale/",
                ["ApiRestaurantHost"] = "http://127.0.0.1:" + port + "/api/restaurant/",
                ["urlMarketPlace"] = "http://127.0.0.1:" + port + "/api/marketplace/",
                ["PrivateKey"] = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(PassPhrase)),
            };
            // Only add elements whose key is already in the file get a new value; a key missing
            // from the file is not added.
            foreach (var add in xml.Root.Element("appSettings").Elements("add"))
                if (values.ContainsKey((string)add.Attribute("key"))) add.SetAttributeValue("value", values[(string)add.Attribute("key")]);
            xml.Save(config);

            // Seed must run only after the config is saved, since it works on the database alone,
            // and only once, because the rows it inserts would be duplicated on a second run.
            if (!seeded)
            {
                Seed();
                seeded = true;
            }
        }

        /// <summary>
        /// Only the platform is stopped per test; the database and the rewritten config stay for
        /// the next test.
        /// </summary>
        public void Dispose() { platform.Dispose(); }

        void Seed()
        {
            // One row ties station CAJA12, the licensed app, the company and the account together;
            // the empty payment-form ids are passed as written.
            Sql("INSERT INTO parametros3 (AuthorizedApp, estacionsrx, ventasOnline, idformadepagosrx, idpagoefectivosrx, CompanyId, AccountId) VALUES (@p0, 'CAJA12', 1, '', '', @p1, @p2)", LicensedApp, Company, Account);
            Sql("INSERT INTO Parametros2 (modificaent, foliocxc) VALUES (0, 0)");
            Sql("INSERT INTO estaciones (idestacion, idarearestaurant, seriefolio) VALUES ('CAJA12', 'AR1', 'A')");
            Sql("INSERT INTO Folios (serie, ultimofolio, ultimaorden, ultimofolioproduccion) VALUES ('A', 0, 0, 0)");
            // An open shift (1201) for CAJA12 so downloaded orders have a shift for that station.
            Sql("INSERT INTO turnos (idturno, apertura, idestacion) VALUES (1201, GETDATE(), 'CAJA12')");
            Sql("INSERT INTO empresas (idempresa, nombre) VALUES ('E12', 'Restaurante doce')");
            Sql("INSERT INTO parametros (impuesto1, impuesto2, impuesto3) VALUES (16, 0, 0)");
            // CXC (tipo 4) is the only seeded credit form; the download test expects platform
            // method 31 to be mapped to it.
            Sql("INSERT INTO formasdepago (idformadepago, descripcion, tipo, subtipo, tipodecambio) VALUES ('CXC', 'CREDITO', 4, 1, 1)");
            Sql("INSERT INTO formasdepago (idformadepago, descripcion, tipo, subtipo, tipodecambio) VALUES ('EF', 'EFECTIVO', 1, 0, 1)");
            // Each entry is "area,service type", split on the comma: "AR7,2" inserts area AR7 with
            // idtiposervicio 2.
            foreach (var area in new[] { "AR1,1", "AR2,2", "AR3,3", "AR7,2" })
                Sql("INSERT INTO areasrestaurant (idarearestaurant, descripcion, idtiposervicio) VALUES (@p0, @p0, @p1)", area.Split(',')[0], int.Parse(area.Split(',')[1]));
            // Links app 7 to area AR7; the marketplace test expects orders of the app with code
            // "7" to land in AR7.
            Sql("INSERT INTO workspace_settings (id, idapp, idarearestaurant, descripcion) VALUES (1, 7, 'AR7', 'App siete')");
            Sql("INSERT INTO grupos (idgrupo, descripcion, clasificacion) VALUES ('G12A', 'COMIDA', 1)");
            Sql("INSERT INTO grupos (idgrupo, descripcion, clasificacion) VALUES ('G12B', 'BEBIDAS', 2)");
            Sql("INSERT INTO productos (idproducto, descripcion, idgrupo) VALUES ('P12', 'TACOS', 'G12A')");
            Sql("INSERT INTO productos (idproducto, descripcion, idgrupo) VALUES ('P12B', 'REFRESCO', 'G12B')");
            Sql("INSERT INTO productosdetalle (idproducto, heredarmonitormodificadores) VALUES ('P12', 0)");
            // The MON1 monitor row is what the first download test expects to find in
            // productosenproduccion for P12.
            Sql("INSERT INTO productosmonitores (idproducto, idmonitor, minutosalerta, minutospreparacion) VALUES ('P12', 'MON1', 5, 10)");
            // Table M12 starts free (0); the first download test expects it occupied (1) after its
            // table order is stored.
            Sql("INSERT INTO mesas (idmesa, estatus_ocupacion, idarearestaurant) VALUES ('M12', 0, 'AR1')");
            // 006 and 019 give app_settings different shapes (019's has an id key); either serves 012.
            try { Sql("INSERT INTO app_settings (id, app_id, field, field_value) VALUES (1201, 12, 'UsaMapaDeMesas', '1')"); }
            catch (SqlException) { Sql("INSERT INTO app_settings (app_id, field, field_value) VALUES (12, 'UsaMapaDeMesas', '1')"); }
        }

        int Sql(string sql, params object[] values)
        {
            using (var con = new SqlConnection(connection))
            using (var cmd = new SqlCommand(sql, con))
            {
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                con.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Same binding as Sql, but returns the first column of the first row: null when the query
        /// gives no rows, DBNull.Value when that column is NULL.
        /// </summary>
        object Scalar(string sql, params object[] values)
        {
            using (var con = new SqlConnection(connection))
            using (var cmd = new SqlCommand(sql, con))
            {
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                con.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Builds one platform order. IsPaid is true whenever a payment array is passed, even an
        /// empty one. The totals are fixed at Subtotal 100 + Tax 16 = Total 116, with one line of 2
        /// × P12 at 50. The address id comes from the diner id, so "D-1201" gives
        /// "ADDR-D-1201-0000000000". Each call draws a new SaleDetailsId.
        /// </summary>
        static JObject Order(string id, int status, string dinerId, string table = null, JArray payment = null, string appKey = null)
        {
            return new JObject
            {
                ["SaleRestaurantId"] = id, ["CompanyId"] = Company, ["ESaleStatus"] = status, ["Date"] = "2026-12-18T10:00:00",
                ["IsPaid"] = payment != null, ["Subtotal"] = 100, ["Tax"] = 16, ["Total"] = 116, ["Disccount"] = 0,
                ["Application"] = "APP", ["ApplicationKey"] = appKey, ["TableCode"] = table, ["PaymentMethod"] = payment,
                ["Diner"] = new JObject
                {
                    ["DinerId"] = dinerId, ["FirstName"] = "ANA", ["LastName"] = "LOPEZ", ["Mobile"] = "(222) 555-1234",
                    ["Address"] = new JObject { ["DinerAddressId"] = "ADDR-" + dinerId + "-0000000000", ["Street"] = "JUAREZ", ["Number"] = "10", ["District"] = "CENTRO", ["ZipCode"] = "72000" }
                },
                ["SaleDetail"] = new JArray(new JObject { ["ProductSyncIdSr"] = "P12", ["Quantity"] = 2, ["Price"] = 50, ["Subtotal"] = 100, ["Total"] = 116, ["TaxValue1"] = 16, ["Order"] = 1, ["SaleDetailsId"] = Guid.NewGuid() })
            };
        }

        [Fact]
        public void DownloadCycle_StoresOrdersWithCustomerPaymentsTablesAndReceivable_AndAnswersThePlatform()
        {
            platform.PaymentMethods[Company] = JArray.Parse("[{\"id\":1,\"PaymentMethodId\":31,\"Name\":\"CREDITO APP\",\"IsSelected\":true}]");
            // PaymentReferenceID "31" links this order payment to the method above.
            var credit = JArray.Parse("[{\"PaymentReferenceID\":\"31\",\"PaymentReference\":\"CREDITO APP\",\"Reference\":\"R-1\"}]");
            // S-1201 is a paid credit order, S-1202 an unpaid table order at M12, and S-1203 has
            // status 5, which is expected to go to api/sale/cancelled rather than into
            // tempcheques.
            platform.AddOrder(Account, Order("S-1201", 1, "D-1201", payment: credit));
            platform.AddOrder(Account, Order("S-1202", 1, "D-1202", table: "M12"));
            platform.AddOrder(Account, Order("S-1203", 5, "D-1203"));

            // One full download cycle, run with the connection read from the INI through cadena.
            ServiceSRAPP.Start.Program.RunCycle(cadena);

            // The folio of the stored check keys the later lookups of lines, production, payments
            // and totals.
            var folio = Convert.ToInt64(Scalar("SELECT folio FROM tempcheques WHERE salerestaurantid = 'S-1201'"));
            Assert.Equal("MEX", Scalar("SELECT idpais_SAT FROM clientes WHERE dinerid = 'D-1201'"));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM direccionesdomicilio WHERE dineraddressid = 'ADDR-D-1201-0000000000'")));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM tempcheqdet WHERE foliodet = @p0 AND idproducto = 'P12'", folio)));
            Assert.Equal("MON1", Scalar("SELECT idmonitor FROM productosenproduccion WHERE folio = @p0 AND idproducto = 'P12'", folio));
            Assert.Equal("CXC", Scalar("SELECT idformadepago FROM tempchequespagos WHERE folio = @p0", folio));
            // The receivable is stored as the negative of the order total: 116 becomes -116.
            Assert.Equal(-116m, Convert.ToDecimal(Scalar("SELECT importe FROM cuentasporcobrar WHERE foliocuenta IS NOT NULL")));
            // A traditional-credit order is booked under other, not as cash or card.
            Assert.Equal("0 0 116", Scalar("SELECT CAST(CAST(efectivo AS int) AS varchar) + ' ' + CAST(CAST(tarjeta AS int) AS varchar) + ' ' + CAST(CAST(otros AS int) AS varchar) FROM tempcheques WHERE folio = @p0", folio));
            // The cycle has stored the platform-method-to-payment-form mapping (31 to CXC).
            Assert.Equal("CXC", Scalar("SELECT idformadepago FROM PaymentMethodSRAPP WHERE PaymentMethodId = 31"));
            // The table order assigned M12 and marked it occupied.
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM mesasasignadas WHERE idmesa = 'M12'")));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT estatus_ocupacion FROM mesas WHERE idmesa = 'M12'")));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM tempcheques WHERE salerestaurantid = 'S-1203'")));
            // The platform was answered: accepted orders in process, the cancelled one acknowledged.
            Assert.All(platform.Orders[Account], o => Assert.Equal(1, (int)o["Answered"]));
            // After the cycle the platform holds S-1201 with status 2 instead of the 1 it was
            // added with.
            Assert.Equal(2, (int)platform.Orders[Account].Single(o => (string)o["SaleRestaurantId"] == "S-1201")["ESaleStatus"]);
            Assert.Contains(platform.Received, r => r.Item1 == "api/sale/cancelled" && r.Item2["salesIds"].Any(x => (string)x == "S-1203"));
        }

        [Fact]
        public void DownloadCycle_KeepsEachOrdersCustomerAndPaymentToItself()
        {
            // A customer already on file for diner D-1221, stored with the same name and a phone
            // written differently from the order's mobile number.
            Sql("INSERT INTO clientes (idcliente, dinerid, nombre, contacto, telefono1) VALUES ('C1221', 'D-1221', 'ANA LOPEZ', 'ANA LOPEZ', '222 5551234')");
            platform.PaymentMethods[Company] = JArray.Parse("[{\"id\":1,\"PaymentMethodId\":31,\"Name\":\"CREDITO APP\",\"IsSelected\":true}]");
            var credit = JArray.Parse("[{\"PaymentReferenceID\":\"31\",\"PaymentReference\":\"CREDITO APP\",\"Reference\":\"R-2\"}]");
            // The paid order comes before the unpaid one, so a payment carried over from S-1222
            // would show up on S-1223's check.
            platform.AddOrder(Account, Order("S-1222", 1, "D-1222", payment: credit));
            // S-1223 has no payment and belongs to the existing diner, so it should reuse C1221.
            platform.AddOrder(Account, Order("S-1223", 1, "D-1221"));

            ServiceSRAPP.Start.Program.RunCycle(cadena);

            // The unpaid order of a returning, unchanged customer is stored without the paid order's
            // payment, and the customer stays as it was.
            var folio = Convert.ToInt64(Scalar("SELECT folio FROM tempcheques WHERE salerestaurantid = 'S-1223'"));
            Assert.Equal("C1221", Scalar("SELECT idcliente FROM tempcheques WHERE folio = @p0", folio));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM tempchequespagos WHERE folio = @p0", folio)));
            Assert.Equal("ANA LOPEZ", Scalar("SELECT nombre FROM clientes WHERE idcliente = 'C1221'"));
            // The new diner of the paid order gets exactly one customer row.
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM clientes WHERE dinerid = 'D-1222'")));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM tempchequespagos t INNER JOIN tempcheques c ON c.folio = t.folio WHERE c.salerestaurantid = 'S-1222'")));
        }

        [Fact]
        public void DownloadCycle_LinksThePaymentOfAnOrderWithoutLinesToItsCheck()
        {
            platform.PaymentMethods[Company] = JArray.Parse("[{\"id\":1,\"PaymentMethodId\":31,\"Name\":\"CREDITO APP\",\"IsSelected\":true}]");
            var order = Order("S-1231", 1, "D-1231", payment: JArray.Parse("[{\"PaymentReferenceID\":\"31\",\"PaymentReference\":\"CREDITO APP\",\"Reference\":\"R-3\"}]"));
            // An order with a payment but no lines.
            order["SaleDetail"] = new JArray();
            platform.AddOrder(Account, order);

            ServiceSRAPP.Start.Program.RunCycle(cadena);

            var folio = Convert.ToInt64(Scalar("SELECT folio FROM tempcheques WHERE salerestaurantid = 'S-1231'"));
            // Matching folio 0 as well makes a payment row left at folio 0 come back and fail the
            // equality, instead of the query returning nothing.
            Assert.Equal(folio, Convert.ToInt64(Scalar("SELECT folio FROM tempchequespagos WHERE idformadepago = 'CXC' AND folio IN (0, @p0)", folio)));
        }

        [Fact]
        public void DownloadCycle_StoresOrdersWithoutDiscountAddressKeyPaymentNameOrMatchingPaymentForm()
        {
            platform.PaymentMethods[Company] = JArray.Parse("[{\"id\":1,\"PaymentMethodId\":31,\"Name\":\"CREDITO APP\",\"IsSelected\":true}]");
            // Discount sent as null.
            var noDiscount = Order("S-1251", 1, "D-1251");
            noDiscount["Disccount"] = null;
            var noAddressKey = Order("S-1252", 1, "D-1252");
            noAddressKey["Diner"]["Address"]["DinerAddressId"] = null;
            noAddressKey["Diner"]["Address"]["Identifier"] = "CASA";
            platform.AddOrder(Account, noDiscount);
            platform.AddOrder(Account, noAddressKey);
            // The payment carries the method id but no PaymentReference name, and still maps to
            // CXC through method 31.
            platform.AddOrder(Account, Order("S-1253", 1, "D-1253", payment: JArray.Parse("[{\"PaymentReferenceID\":\"31\",\"Reference\":\"R-5\"}]")));
            // Method 99 is not among the company's platform methods; its card number 4111 is
            // expected in tempnumerostarjetas, linked through foliocuenta.
            platform.AddOrder(Account, Order("S-1254", 1, "D-1254", payment: JArray.Parse("[{\"PaymentReferenceID\":\"99\",\"PaymentReference\":\"MONEDERO\",\"CardNumber\":\"4111\",\"PreviusBalance\":50}]")));
            // An empty payment array: IsPaid is true but there is no payment entry.
            platform.AddOrder(Account, Order("S-1255", 1, "D-1255", payment: new JArray()));

            ServiceSRAPP.Start.Program.RunCycle(cadena);

            // Each order is stored and the cycle goes on to the next one.
            Assert.Equal(100m, Convert.ToDecimal(Scalar("SELECT subtotal FROM tempcheques WHERE salerestaurantid = 'S-1251'")));
            Assert.Equal("", Scalar("SELECT iddireccion FROM tempcheques WHERE salerestaurantid = 'S-1252'"));
            Assert.Equal("CXC", Scalar("SELECT p.idformadepago FROM tempchequespagos p INNER JOIN tempcheques c ON c.folio = p.folio WHERE c.salerestaurantid = 'S-1253'"));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM tempnumerostarjetas t INNER JOIN tempcheques c ON c.folio = t.foliocuenta WHERE c.salerestaurantid = 'S-1254' AND t.numerotarjeta = '4111'")));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM tempcheques WHERE salerestaurantid = 'S-1255'")));
        }

        [Fact]
        public void DownloadCycle_ReleasesTheTableCheckItMarkedInUse_WhenTheCycleFails()
        {
            // M124 is already occupied, and a check for S-1241 already exists with cuentaenuso 0.
            Sql("INSERT INTO mesas (idmesa, estatus_ocupacion, idarearestaurant) VALUES ('M124', 1, 'AR1')");
            Sql("INSERT INTO tempcheques (salerestaurantid, mesa, pagado, cancelado, descuento, cuentaenuso) VALUES ('S-1241', 'M124', 0, 0, 0, 0)");
            // The loaded table order is marked in use; its payment id, not a number, then ends the cycle in the catch.
            platform.AddOrder(Account, Order("S-1241", 1, "D-1241", table: "M124", payment: JArray.Parse("[{\"PaymentReferenceID\":\"X\"}]")));

            ServiceSRAPP.Start.Program.RunCycle(cadena);

            // cuentaenuso is a bit column, so Scalar returns a bool; false means the flag set
            // during the cycle was cleared.
            Assert.Equal(false, Scalar("SELECT cuentaenuso FROM tempcheques WHERE salerestaurantid = 'S-1241'"));
        }

        [Fact]
        public void DownloadCycle_ResolvesTheOrdersMarketplaceAppAndItsArea()
        {
            var key = Guid.NewGuid();
            // The platform knows one app, code "7", under key; its key is what the orders carry,
            // encrypted.
            platform.Applications.Add(new JObject { ["ApplicationId"] = Guid.NewGuid(), ["ApplicationKey"] = key, ["Name"] = "App siete", ["Code"] = "7" });
            platform.AddOrder(Account, Order("S-1211", 1, "D-1211", appKey: Workspace_AppsKey(key)));
            // A key the platform does not know: the order keeps the default app, the next one goes on.
            platform.AddOrder(Account, Order("S-1212", 1, "D-1212", appKey: Workspace_AppsKey(Guid.NewGuid())));
            // A known-app order placed after the unknown one shows that the unknown key did not
            // stop the cycle.
            platform.AddOrder(Account, Order("S-1213", 1, "D-1213", appKey: Workspace_AppsKey(key)));

            ServiceSRAPP.Start.Program.RunCycle(cadena);

            // The app is saved under idapp 7, taken from its code "7".
            Assert.Equal("App siete", Scalar("SELECT nombreapp FROM workspace_apps WHERE idapp = 7"));
            Assert.Equal("AR7", Scalar("SELECT idarearestaurant FROM tempcheques WHERE salerestaurantid = 'S-1211'"));
            Assert.Equal("AR7", Scalar("SELECT idarearestaurant FROM tempcheques WHERE salerestaurantid = 'S-1213'"));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM tempcheques WHERE salerestaurantid = 'S-1212'")));
            // The int? cast makes a missing Answered value fail the equality instead of throwing.
            Assert.All(platform.Orders[Account], o => Assert.Equal(1, (int?)o["Answered"]));
        }

        static string Workspace_AppsKey(Guid key)
        {
            // Orders carry the app key in the form Workspace_Apps.Encrypt gives, so the cycle can
            // look it up.
            return ServiceSRAPP.Model.Workspace_Apps.Encrypt(key.ToString());
        }

        [Fact]
        public void QrMenuUpload_SendsCapturedProductsCancellationsAndPaidAccountsOnce()
        {
            string open = Guid.NewGuid().ToString(), paid = Guid.NewGuid().ToString(), cancelledLine = Guid.NewGuid().ToString();
            // The open order already exists on the platform and is answered, so the upload has an
            // order to attach lines to.
            platform.AddOrder(Account, new JObject { ["SaleRestaurantId"] = open, ["Answered"] = 1 });
            Sql("INSERT INTO tempcheques (salerestaurantid, mesa, pagado, cancelado, descuento) VALUES (@p0, 'M20', 0, 0, 0)", open);
            Sql("INSERT INTO tempcheques (salerestaurantid, mesa, pagado, cancelado, descuento, statusSR) VALUES (@p0, 'M21', 1, 0, 0, 0)", paid);
            long openFolio = Convert.ToInt64(Scalar("SELECT folio FROM tempcheques WHERE salerestaurantid = @p0", open));
            long paidFolio = Convert.ToInt64(Scalar("SELECT folio FROM tempcheques WHERE salerestaurantid = @p0", paid));
            // An unsent line (procesadosrx 0) on the open check, with no platform id yet.
            Sql("INSERT INTO tempcheqdet (foliodet, movimiento, cantidad, precio, idproducto, modificador, comentario, procesadosrx) VALUES (@p0, 1, 1, 20, 'P12B', 0, '', 0)", openFolio);
            // A line already marked sent, with its own saledetailid, on the paid check.
            Sql("INSERT INTO tempcheqdet (foliodet, movimiento, cantidad, precio, preciocatalogo, idproducto, modificador, comentario, procesadosrx, saledetailid) VALUES (@p0, 1, 1, 20, 20, 'P12B', 0, '', 1, @p1)", paidFolio, Guid.NewGuid().ToString());
            // P12B is registered as a workspace product, needed for its line to be uploaded.
            Sql("INSERT INTO WorkspaceControl (WorkspaceId, idsoftrestaurant, type) VALUES (@p0, 'P12B', 'Productos')", Guid.NewGuid());
            // An unsent cancellation of a line on the open check.
            Sql("INSERT INTO tempcancela (foliocheque, cantidad, razon, usuario, fecha, saledetailid, procesadosrx) VALUES (@p0, 1, 'ERROR', 'CAJERO', GETDATE(), @p1, 0)", openFolio, cancelledLine);

            ServiceSRAPP.Start.Program.RunCycle(cadena);

            // The captured line reached the platform's order and took the id the platform gave it.
            var line = platform.Orders[Account].Single(o => (string)o["SaleRestaurantId"] == open)["SaleDetail"].Single();
            Assert.Equal(20m, (decimal)line["Price"]);
            // The line is now marked sent (procesadosrx 1), and its saledetailid equals the id the
            // platform gave the line.
            Assert.Equal((string)line["SaleDetailsId"], Scalar("SELECT saledetailid FROM tempcheqdet WHERE foliodet = @p0 AND procesadosrx = 1", openFolio));
            Assert.Contains(platform.Received, r => r.Item1 == "api/sale/cancelleddetails" && r.Item2.Any(c => (string)c["CancelledDetails"][0]["SaleDetailId"] == cancelledLine));
            Assert.Equal(true, Scalar("SELECT procesadosrx FROM tempcancela WHERE saledetailid = @p0", cancelledLine));
            Assert.Contains(platform.Received, r => r.Item1 == "api/sale/paid/" + Account && r.Item2.Any(s => (string)s["SaleRestaurantId"] == paid));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT statusSR FROM tempcheques WHERE salerestaurantid = @p0", paid)));

            // A second cycle posts nothing new: every line, cancellation and paid check was marked
            // as sent by the first.
            int posts = platform.Received.Count;
            ServiceSRAPP.Start.Program.RunCycle(cadena);
            Assert.Equal(posts, platform.Received.Count);
        }

        [Fact]
        public void QrMenuUpload_StoresThePlatformIdOfACapturedLineWithoutComment()
        {
            string open = Guid.NewGuid().ToString();
            platform.AddOrder(Account, new JObject { ["SaleRestaurantId"] = open, ["Answered"] = 1 });
            // A product of its own, so this test does not touch P12B's rows.
            Sql("INSERT INTO productos (idproducto, descripcion, idgrupo) VALUES ('P12C', 'AGUA', 'G12B')");
            Sql("INSERT INTO WorkspaceControl (WorkspaceId, idsoftrestaurant, type) VALUES (@p0, 'P12C', 'Productos')", Guid.NewGuid());
            Sql("INSERT INTO tempcheques (salerestaurantid, mesa, pagado, cancelado, descuento) VALUES (@p0, 'M22', 0, 0, 0)", open);
            long folio = Convert.ToInt64(Scalar("SELECT folio FROM tempcheques WHERE salerestaurantid = @p0", open));
            // comentario is NULL rather than empty; the test checks that the platform id is still
            // stored back.
            Sql("INSERT INTO tempcheqdet (foliodet, movimiento, cantidad, precio, idproducto, modificador, comentario, procesadosrx) VALUES (@p0, 1, 1, 15, 'P12C', 0, NULL, 0)", folio);

            ServiceSRAPP.Start.Program.RunCycle(cadena);

            var line = platform.Orders[Account].Single(o => (string)o["SaleRestaurantId"] == open)["SaleDetail"].Single();
            Assert.Equal((string)line["SaleDetailsId"], Scalar("SELECT saledetailid FROM tempcheqdet WHERE foliodet = @p0 AND procesadosrx = 1", folio));
        }

        [Fact]
        public void Licence_IsRefusedForAnotherAppAMissingAndAnExpiredLicence_AndTheStartStopsThere()
        {
            // The connection string built from the INI section is what the licence check reads.
            string cs = cadena.getConnectionString();
            // An unknown app id gets no authorization.
            Assert.Null(SRLicense.Authorization.Validate(cs, Guid.NewGuid()));
            // The authorized app is refused too, while there is no licence row yet.
            Assert.Null(SRLicense.Authorization.Validate(cs, Guid.Parse(LicensedApp)));
            // Main is expected to return 1 when the licence check fails.
            Assert.Equal(1, ServiceSRAPP.Start.Program.Main(new string[0]));

            // A DELIVERYHUB licence whose end date (2020-01-01) has passed.
            Sql("UPDATE empresas SET a86ed5f9d02ec5b3 = 'M7VEEBzkTPqRfMGI/UPAh6WRP7r9dod8a4fmnbUuB1s='");
            Sql("INSERT INTO registro_licencias (nombre, tipolicencia, numerocontrol, licencia, fecha_vencimiento) VALUES ('DELIVERYHUB', 3, "
                + "'yNt4UIvIzD3V0A6QSb9vR+XSZQFuNUrSaJvU6QKqclU=', 'WKz7cnC64pstPS8zEkIfqChZgULhAw1qCWzqkZpX1eoQaBAO1HQNor7nVKXgyti2', 'yEqH4pRTscA3i0Ed/AEvsA==')");
            // Even with a licence row present, Validate still returns null.
            Assert.Null(SRLicense.Authorization.Validate(cs, Guid.Parse(LicensedApp)));
        }

        [Fact]
        public void AccountSetting_IsReadFromParametros3AndTheSyncControl()
        {
            // No sync-control row yet: the account comes back without an e-mail.
            var bare = SRLicense.DeliverySetting.GetAccountSetting(cadena.getConnectionString());
            // The account id comes from parametros3 alone.
            Assert.Equal(Guid.Parse(Account), bare.AccountId);
            Assert.Null(bare.Email);

            // The sync-control row for this account and company supplies the e-mail.
            Sql("INSERT INTO SyncronizationControl (SyncronizationControlId, AccountId, CompanyId, Email) VALUES ('SC12', @p0, @p1, 'cuenta@restaurante.mx')", Account, Company);

            var setting = SRLicense.DeliverySetting.GetAccountSetting(cadena.getConnectionString());

            // With the row present, the account and company ids are read back along with the
            // e-mail.
            Assert.Equal(Guid.Parse(Account), setting.AccountId);
            Assert.Equal(Guid.Parse(Company), setting.CompanyId);
            Assert.Equal("cuenta@restaurante.mx", setting.Email);
        }
    }
}
