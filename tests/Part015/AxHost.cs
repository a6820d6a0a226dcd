// Around the calling program's part for 015 AxInterface, which the example does (015_AxInterface/example:
// the INI file with its [DBSERVIDOR] / [DBSOFTRESTAURANT] section, SetInitConfiguration(application, iniPath)),
// each test gets its own database, loaded with the AxConfig / ERPConfig / ERP_settings rows that point at
// the AX/ERP stand-in (stubs/AxErpServices, in-process on a free port): the restaurant's on the SQL Server
// stand-in of the test run (database/schema.sql), the hotel system's on a second one (database/hotel.sql).
using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using AxErpServices;
using AxInterface;
using AxInterfaceExample;
using Newtonsoft.Json.Linq;

namespace Enterprise.Tests
{
    /// <summary>
    /// A fixture of the same kind as the restaurant one, built from hotel.sql instead.
    /// </summary>
    public class HotelServerFixture : SqlServerFixture
    {
        public HotelServerFixture() : base("hotel.sql") { }
    }

    public abstract class AxHost : IDisposable
    {
        /// <summary>
        /// Application codes: Database picks the hotel server for NSHoteles and the restaurant
        /// server for any other value.
        /// </summary>
        public const int NSHoteles = 1, SoftRestaurant = 2;

        /// <summary>
        /// Guest H1's folio 100 has two unsent movements: service S1, 2 × 100, and 1 × 20 on PROP,
        /// the account configuracion names for tips.
        /// </summary>
        protected const string HotelData = @"
INSERT INTO usuarios(idusuario, login) VALUES ('U1', 'recepcion');
INSERT INTO huespedes(idhuesped, nombres, apellidopaterno, idcliente) VALUES ('H1', 'ANA', 'RUIZ', 'C1');
INSERT INTO reservaciones(idreservacion, idhuesped) VALUES (50, 'H1');
INSERT INTO foliohuespedes(idfoliohuespedes, folio, idhuesped, usuario, checkin, idturno, idreservacion) VALUES (100, 1520, 'H1', 'U1', '2024-03-01T12:00:00', 7, 50);
INSERT INTO configuracion(ctapropina) VALUES ('PROP');
INSERT INTO servicios(idservicio, descripcion, unidad, clavearticulo) VALUES ('S1', 'DESAYUNO', 'PZA', 'ART1');
INSERT INTO AxClaves(AxId, NsId, Tipo, GrupoImpuestos) VALUES ('AX-S1', 'S1', 2, 'IVA16');
INSERT INTO unidadesmedida(clave, descripcion) VALUES ('PZA', 'Pieza');
INSERT INTO stockinsumos(idarticulo, idalmacen) VALUES ('ART1', 'SYV');
INSERT INTO nacionalidades(idnacionalidad, descripcion) VALUES ('MX', 'MEXICANA');
INSERT INTO cuentascontables(idcuentacontable, descripcion, tipoforma, impuesto1, impuesto2, impuesto3) VALUES ('EF', 'EFECTIVO', 1, 0, 0, 0);
INSERT INTO cuentascontables(idcuentacontable, descripcion, tipoforma, impuesto1, impuesto2, impuesto3) VALUES ('CXC', 'CREDITO', 4, 0, 0, 0);
INSERT INTO movtoshotel(idfoliohuespedes, cantidad, precio, tipocuentacontable, idservicio, estatus, abonoreservacion, Enviado) VALUES (100, 2, 100, 1, 'S1', 1, 0, 0);
INSERT INTO movtoshotel(idfoliohuespedes, cantidad, precio, tipocuentacontable, idservicio, estatus, abonoreservacion, Enviado) VALUES (100, 1, 20, 1, 'PROP', 1, 0, 0);";

        /// <summary>
        /// Check 500 is paid in cash, 232 with a tip of 10; its line is 2 × P1 at 116 each (100
        /// before tax plus 16), so 2 × 116 = 232 matches the total.
        /// </summary>
        protected const string RestaurantData = @"
INSERT INTO turnos(idturno, apertura, cierre) VALUES (9, '2024-03-01T08:00:00', '2024-03-01T16:00:00');
INSERT INTO tempcheques(folio, numcheque, idcliente, usuariopago, estacion, pagado, cancelado, idturno, cierre, total, idarearestaurant, descuento) VALUES (500, 77, 'C1', 'CAJ', 'CAJA1', 1, 0, 9, '2024-03-01T14:00:00', 232, '1', 0);
INSERT INTO tempchequespagos(folio, idformadepago, importe, propina) VALUES (500, 'EF', 232, 10);
INSERT INTO tempcheqdet(foliodet, movimiento, idproducto, cantidad, precio, preciosinimpuestos, impuesto1, impuesto2, impuesto3, descuento) VALUES (500, 1, 'P1', 2, 116, 100, 16, 0, 0, 0);
INSERT INTO formasdepago(idformadepago, descripcion, equivalencia, tipo, subtipo) VALUES ('EF', 'EFECTIVO', '01', 1, 0);
INSERT INTO productos(idproducto, descripcion) VALUES ('P1', 'CAFE');
INSERT INTO productosdetalle(idproducto, idunidad) VALUES ('P1', 'PZA');
INSERT INTO AxClaves(AxId, NsId, Tipo, GrupoImpuestos) VALUES ('AX-P1', 'P1', 2, 'IVA16');
INSERT INTO estacionesalmacen(idestacion, idalmacen) VALUES ('CAJA1', 'BERMV');
INSERT INTO estaciones(idestacion, idalmacen) VALUES ('CAJA1', 'ALM1');
INSERT INTO areasrestaurant(idarearestaurant, descripcion) VALUES ('1', 'TERRAZA');
INSERT INTO parametros(nombreimpuesto1, impuesto1, nombreimpuesto2, impuesto2, nombreimpuesto3, impuesto3) VALUES ('IVA:', 16, 'IEPS:', 0, 'OTRO:', 0);";

        /// <summary>
        /// _hotel is null unless a subclass passes it, so only subclasses that pass it can call
        /// Database with NSHoteles.
        /// </summary>
        private readonly SqlServerFixture _db, _hotel;
        /// <summary>
        /// A new folder per instance for the INI files, removed in Dispose.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "t015-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Set by Database; Sql, Scalar, Ini, Ax and Erp all depend on these, so Database must be
        /// called first.
        /// </summary>
        private SqlServerFixture _server;
        private string _database;
        private int _application;
        protected readonly AxErpServer Services;
        protected readonly int ServicesPort;

        protected AxHost(SqlServerFixture db, SqlServerFixture hotel = null)
        {
            _db = db;
            _hotel = hotel;
            Directory.CreateDirectory(_dir);
            // The AX/ERP server takes a free port; every configured URI is built from it.
            ServicesPort = SqlServerFixture.FreePort();
            // What the AX side knows: company ACME, ERP key k1, customers C1 (changed 2024-03-01, credit
            // limit 5000) and C2 (changed 2024-03-05), product P9 (changed 2024-03-01).
            Services = new AxErpServer(ServicesPort, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AxErpServices.data.json"));
            // Started in the constructor so it is listening before any test builds a proxy.
            Services.Start();
        }

        /// <summary>Opens a fresh database of the application for one test, loads the settings rows and the given data.</summary>
        protected void Database(int application, string name, string data)
        {
            // Remembered for Ini, which writes the INI for this application and server.
            _application = application;
            _server = application == NSHoteles ? _hotel : _db;
            _database = name;
            // Both services are served by the one local server, under the ax/ and erp/ paths.
            string ax = $"http://127.0.0.1:{ServicesPort}/ax/", erp = $"http://127.0.0.1:{ServicesPort}/erp/";
            // Ids 1 to 6 all get the same URI and company, with tokens tk1 to tk6.
            for (int id = 1; id <= 6; id++)
                Sql("INSERT INTO AxConfig(Id, BaseUri, Token, ApiVersion, Compannia, IntervaloDescarga, Activo) VALUES (@p0, @p1, @p2, '2016-06-01', 'ACME', 60, 1)", id, ax, "tk" + id);
            // ERP service 3 ("ventas") is sent as application/json; service 9 ("cancelaciones") as
            // text/json.
            Sql("INSERT INTO ERPConfig(id, Baseuri, Compania, Tiposervicio, _resource, Content_Type) VALUES (3, @p0, 'ACME', 3, 'ventas', 'application/json')", erp);
            Sql("INSERT INTO ERPConfig(id, Baseuri, Compania, Tiposervicio, _resource, Content_Type) VALUES (9, @p0, 'ACME', 9, 'cancelaciones', 'text/json')", erp);
            // Service 3 gets ApiKey k1; service 9 gets the same key plus NumeroOrden 0. The test's
            // data is appended to the same batch, and the data strings begin with a newline, so
            // their statements stay separate.
            Sql(@"INSERT INTO ERP_settings(Idcatalogo, descripcion, keyconfig, valueconfig, tipoconfiguracion) VALUES (3, 'Acceso', 'ApiKey', 'k1', 2);
INSERT INTO ERP_settings(Idcatalogo, descripcion, keyconfig, valueconfig, tipoconfiguracion) VALUES (9, 'Acceso', 'ApiKey', 'k1', 2);
INSERT INTO ERP_settings(Idcatalogo, descripcion, keyconfig, valueconfig, tipoconfiguracion) VALUES (9, 'Orden', 'NumeroOrden', '0', 1);" + data);
        }

        private string Ini()
        {
            // Rewritten on every Ax() or Erp() call with the current database, server port and
            // application.
            string path = Path.Combine(_dir, _database + ".ini");
            Enlace.EscribirIni(path, _application, "127.0.0.1," + _server.Port, _database, "sa", "sa");
            return path;
        }

        protected AxProxy Ax() => Enlace.Ax(_application, Ini());

        protected AxProxyERP Erp() => Enlace.Erp(_application, Ini());

        protected int Sql(string sql, params object[] values)
        {
            using (var connection = new SqlConnection(_server.ConnectionString(_database)))
            using (var command = Command(connection, sql, values))
                return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the first column of the first row, or null when there are no rows.
        /// </summary>
        protected object Scalar(string sql, params object[] values)
        {
            using (var connection = new SqlConnection(_server.ConnectionString(_database)))
            using (var command = Command(connection, sql, values))
                return command.ExecuteScalar();
        }

        private static SqlCommand Command(SqlConnection connection, string sql, object[] values)
        {
            // The connection is opened before the command is built, so callers can execute it at
            // once; disposing the connection closes it.
            connection.Open();
            var command = new SqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i]);
            return command;
        }

        /// <summary>What the AX/ERP stand-in received, oldest first.</summary>
        protected JArray Received()
        {
            // Reads the server's _requests list; each call returns everything received so far, not
            // only the new requests.
            using (var web = new WebClient())
                return JArray.Parse(web.DownloadString($"http://127.0.0.1:{ServicesPort}/_requests"));
        }

        /// <summary>
        /// The server is stopped first, then the INI folder is removed with its files; the test
        /// databases are left in place.
        /// </summary>
        public void Dispose()
        {
            Services.Dispose();
            Directory.Delete(_dir, true);
        }
    }
}
