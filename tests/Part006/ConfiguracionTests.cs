// 006 WebServiceSRCM job "device configuration" (ApiW): handheld and kiosk settings, the kiosk image
// sets, cash payment methods, food court, and shifts; a MercadoPago point of sale is registered at the
// payment broker's stand-in.
using System;
using System.Collections.Generic;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The Srcm006 collection keeps these tests from running in parallel with others that share the
    /// same host and database. The class fixture supplies the outside services, whose broker
    /// records the points of sale that the first test checks.
    /// </summary>
    [Collection("Srcm006")]
    public class ConfiguracionTests : IClassFixture<OutsideServices006>, IDisposable
    {
        readonly Srcm006Host site;
        readonly OutsideServices006 outside;
        /// <summary>
        /// Lists the settings tables whose row this instance had to create, so Dispose empties only
        /// those tables and leaves rows that already existed.
        /// </summary>
        readonly List<string> added = new List<string>();

        /// <summary>
        /// xUnit builds a new instance for each test, so this setup runs before every test.
        /// Registering DEV8-C1 lets the "DEV8-C1,true,false" gate pass; the unregistered
        /// DEV8-UNKNOWN is answered with "errorsql".
        /// </summary>
        public ConfiguracionTests(Srcm006Host site, OutsideServices006 outside)
        {
            this.site = site;
            this.outside = outside;
            site.RegisterDevice("DEV8-C1");
            // A table is recorded only when EnsureRow returns true, and Dispose later deletes from
            // exactly those tables.
            foreach (var table in new[] { "configuracion", "parametros", "parametros2", "parametros3", "MercadoPagoSettings", "ConfiguracionKiosco" })
                if (OutsideServices006.EnsureRow(site, table)) added.Add(table);
            // The store id ST8 and the default method MP8 show up again in the answers: as
            // store_id of the registered point of sale and as idformapagomp. Both QR flags are on,
            // so both the handheld test and the kiosk test see the feature enabled.
            site.Sql("UPDATE MercadoPagoSettings SET idempresa = 'E8', UseMercadoPagoQRComandero = 1, UseMercadoPagoQRKiosco = 1, MercadoPagoStoreId = 'ST8', DefaultSRPaymentMethod = 'MP8'");
        }

        /// <summary>
        /// Deletes every row of each recorded table, which is the single row the constructor
        /// ensured.
        /// </summary>
        public void Dispose()
        {
            foreach (var table in added) site.Sql("DELETE FROM " + table);
        }

        [Fact]
        public void Configuracion_SendsTheSettings_AndRegistersTheDeviceAtMercadoPago()
        {
            // Of these columns only nombrepropina is asserted. The others give the settings query
            // a defined value to read.
            site.Sql("UPDATE configuracion SET reabrir = 1, descuentos = 1, incluirpropina = 0, reimprimir = 1, comanderoimprimir = 1, comanderopagar = 1, pagarsinimprimir = 0, porcentajepropina = 10, comanderoverventa = 0, cambiovales = 0, forzarmotivocancela = 1, simbolomoneda = '$', usarcomandas = 0, solicitarcomanda = 0, seguridadprecioabierto = 0, juntarmesas = 1, seguridaddividircuentas = 0, cambiodemesa = 1, autorizacioncambiarmesero = 0, mitadesusarpreciomasalto = 0, nombrepropina = 'Propina', vercambiomonex = 0, solicitarnotadeconsumo = 0, autocapturarformadepago = 0, comanderopuedevermesas = 1, nocantidaddecimalventa = 0");
            // The first three limits get distinct values (2, 3 and 4) so each JSON field can be
            // traced to its column. The keys differ in spelling from the columns:
            // reimpresionemaximas comes back as reimpresionesmax, and cencelacionprodmax as
            // cancelacionprodmax.
            site.Sql("UPDATE parametros SET reimpresionemaximas = 2, cencelacionprodmax = 3, reaperturactamax = 4, descuentomax = 50, descuentoprodmax = 25, juntarmesasmismomesero = 0");
            site.Sql("UPDATE parametros2 SET autorizacioncancelarproductos = 1, abrircuentamapamesas = 1, tipomanejoturno = 1");

            // After the gate come a device id and a name. The broker receives them as the point of
            // sale's external_id "DEV8-C1" and name "Caja ocho".
            string config = site.GetDecoded("/Servicio/Configuracion/DEV8-C1,true,false,DEV8-C1,Caja ocho");
            Assert.Contains("\"reimpresionesmax\":2", config);
            Assert.Contains("\"cancelacionprodmax\":3", config);
            Assert.Contains("\"reaperturactamax\":4", config);
            Assert.Contains("\"nombrepropina\":\"Propina\"", config);
            Assert.Contains("\"mercadopago\":true", config);
            Assert.Contains("\"idformapagomp\":\"MP8\"", config);
            // The registered point of sale carries the store id from MercadoPagoSettings, so the
            // broker call must read the row set in the constructor.
            Assert.Contains(outside.Broker.PointsOfSale, p => (string)p.Pos["external_id"] == "DEV8-C1" && (string)p.Pos["name"] == "Caja ocho" && (string)p.Pos["store_id"] == "ST8");
            // The short form without device id and name must return exactly the same settings
            // text.
            Assert.Equal(config, site.GetDecoded("/Servicio/Configuracion/DEV8-C1,true,false"));
            // A device that was never registered gets the bare text "errorsql" instead of JSON.
            Assert.Equal("errorsql", site.Get("/Servicio/Configuracion/DEV8-UNKNOWN,true,false"));
        }

        [Fact]
        public void Kiosk_GetsItsSettingsWithTheMercadoPagoQr_ImagesPaymentMethodsAndFoodCourt()
        {
            site.Sql("UPDATE configuracion SET MonedaNacional = 'MXN'");
            // The kiosk colour #112233 and the food court colour #445566 differ, so each answer
            // shows which column it read. UsarFoodCourt returns the food court colour under the
            // key ColorFondo.
            site.Sql("UPDATE ConfiguracionKiosco SET idempresa = 'E8', UsarComerAqui = 1, UsarParaLlevar = 1, ColorFondo = '#112233', UsarFoodCourt = 1, FoodCourtColorFondo = '#445566'");
            // Inserts one image per TipoImagen 1 to 4, and each id ends in its type. Reading the
            // filters off the assertions below: promotions include type 2 and not 1, kiosk images
            // include 1 but not 3 or 4, and the food court includes 4 but not 2.
            foreach (var tipo in new[] { 1, 2, 3, 4 })
                site.Sql("INSERT INTO ImagenesKiosco (AccionImagen, PriorityOrder, AccionIdRelacionado, TipoImagen, AplicaLunes, LunesInicio) VALUES (1, @t, @id, @t, 1, '08:00')", "@t", tipo, "@id", "IMG8-" + tipo);
            // FP8 is visible in the kiosk. FP9 is visible only at the till (visible_kiosco 0), so
            // FormasPagoCaja must leave it out.
            site.Sql("INSERT INTO formasdepago (idformadepago, descripcion, prioridadboton, visible, visible_kiosco) VALUES ('FP8', 'Efectivo ocho', 1, 1, 1)");
            site.Sql("INSERT INTO formasdepago (idformadepago, descripcion, prioridadboton, visible, visible_kiosco) VALUES ('FP9', 'Solo caja', 2, 1, 0)");
            // Puerto is stored as text, and the connection list returns it as the string "8006".
            site.Sql("INSERT INTO ConexionKiosko (IdConexion, PriorityOrder, Nombre, Servidor, Puerto) VALUES (@g, 1, 'Barra ocho', '127.0.0.1', '8006')", "@g", Guid.NewGuid());
            const string gate = "DEV8-C1,true,false";

            // The kiosk name and "KIOSK8-MP" are added after the gate. The second comes back as
            // MercadoPagoIdCaja, and the QR image is compared only by the leading characters of
            // its encoded text.
            string kiosco = site.GetDecoded("/Servicio/ConfiguracionKiosco/" + gate + ",Kiosco ocho,KIOSK8-MP");
            Assert.Contains("\"ColorFondo\":\"#112233\"", kiosco);
            Assert.Contains("\"MonedaNacional\":\"MXN\"", kiosco);
            Assert.Contains("\"MercadoPagoIdCaja\":\"KIOSK8-MP\"", kiosco);
            Assert.Contains("\"MercadoPagoQr\":\"iVBORw0KGgo", kiosco);

            string promocionales = site.GetDecoded("/Servicio/ConfiguracionPromocionales/" + gate);
            Assert.Contains("IMG8-2", promocionales);
            Assert.DoesNotContain("IMG8-1", promocionales);
            string imagenes = site.GetDecoded("/Servicio/ConfiguracionImagenes/" + gate);
            Assert.Contains("\"AccionIdRelacionado\":\"IMG8-1\"", imagenes);
            Assert.Contains("\"LunesInicio\":\"08:00\"", imagenes);
            Assert.DoesNotContain("IMG8-3", imagenes);
            Assert.DoesNotContain("IMG8-4", imagenes);
            string foodCourt = site.GetDecoded("/Servicio/ConfiguracionImagenesFoodCourt");
            Assert.Contains("IMG8-4", foodCourt);
            Assert.DoesNotContain("IMG8-2", foodCourt);

            string formas = site.GetDecoded("/Servicio/FormasPagoCaja/" + gate);
            // LabelDescripcion is "fp" followed by the method id ("fpFP8"), and Prioridad comes
            // from prioridadboton.
            Assert.Contains("{\"IdFormaPago\":\"FP8\",\"Descripcion\":\"Efectivo ocho\",\"LabelDescripcion\":\"fpFP8\",\"Prioridad\":1}", formas);
            Assert.DoesNotContain("FP9", formas);
            Assert.Contains("\"UsarFoodCourt\":true", site.GetDecoded("/Servicio/UsarFoodCourt"));
            Assert.Contains("\"ColorFondo\":\"#445566\"", site.GetDecoded("/Servicio/UsarFoodCourt"));
            Assert.Contains("\"Nombre\":\"Barra ocho\",\"Servidor\":\"127.0.0.1\",\"Puerto\":\"8006\"", site.GetDecoded("/Servicio/ConexionesFoodCourt"));
        }

        [Fact]
        public void Turnos_ListsOpenShiftsWithTheirCashier_AndAssignsAShiftToAnAccount()
        {
            // The password column holds the encrypted form of "ocho", made with the same Cifrado
            // helper.
            site.Sql("INSERT INTO usuarios (usuario, nombre, contraseña, administrador, perfil) VALUES ('U8', 'Cajero ocho', @pwd, 0, 'P8')", "@pwd", CryptoWx.Cifrado.Encripta("ocho", "CLAVE_DE_CIFRADO"));
            // Shift 8001 has an opening time and no closing, with cashier U8 and a float of 500.
            // Its station T8 matches the account inserted next.
            site.Sql("INSERT INTO turnos (idturno, apertura, idestacion, cajero, fondo, idempresa) VALUES (8001, GETDATE(), 'T8', 'U8', 500, 'E8')");
            site.Sql("INSERT INTO cuentas (clavemesa, estacion) VALUES ('C8', 'T8')");
            // The active-shift list joins the cashier, so "descripcion" carries the user's nombre
            // "Cajero ocho".
            string turnos = site.GetDecoded("/Servicio/ConfigTurnoActivoUsuario/");
            Assert.Contains("\"idturno\":8001,\"fondo\":500", turnos);
            Assert.Contains("\"descripcion\":\"Cajero ocho\"", turnos);

            // With tipomanejoturno 1 the shift assignment answers "0". After switching to 2 it
            // answers "1", and the account's idturno then reads 8001.
            site.Sql("UPDATE parametros2 SET tipomanejoturno = 1");
            Assert.Equal("0", site.Get("/Servicio/ProcesarIdturno/C8,8001"));
            site.Sql("UPDATE parametros2 SET tipomanejoturno = 2");
            Assert.Equal("1", site.Get("/Servicio/ProcesarIdturno/C8,8001"));
            Assert.Equal(8001L, Convert.ToInt64(OutsideServices006.Scalar(site, "SELECT idturno FROM cuentas WHERE clavemesa = 'C8'")));
        }
    }
}
