// 006 WebServiceSRCM job 2: the catalogs the handhelds download, behind the device gate
// (ValidacionesBD.Registro) and the tablaaux switch (ValidacionesBD.Disparador).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Shares the Srcm006Host with the other collection classes. Rows inserted here go into its one
    /// database, so the ids carry a 6 prefix to keep them apart.
    /// </summary>
    [Collection("Srcm006")]
    public class CatalogTests
    {
        readonly Srcm006Host site;

        public CatalogTests(Srcm006Host site)
        {
            this.site = site;
        }

        /// <summary>
        /// Encodes a 4×4 PNG as uppercase hex with the dashes removed. A leading byte 0x89 followed
        /// by 0x50 becomes "8950", the form bound to the logo columns below.
        /// </summary>
        static string PngHex()
        {
            using (var bmp = new Bitmap(4, 4))
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Png);
                return BitConverter.ToString(ms.ToArray()).Replace("-", "");
            }
        }

        [Fact]
        public void Catalogs_AreServedToARegisteredDevice()
        {
            // Registering DEV6-A lets the gate string below pass ValidacionesBD.Registro. Each
            // catalog needs its own rows inserted.
            site.RegisterDevice("DEV6-A");
            site.Sql("INSERT INTO estaciones (idestacion, bloqueararearestaurant, idarearestaurant, estacionpocket, usarturnoestacion, idempresa, idformatomovil) VALUES ('T6CAJA', 1, 'AR6', 1, 0, 'E6', 'F6')");
            site.Sql("INSERT INTO turnos (idturno, apertura, idestacion, idempresa) VALUES (6001, GETDATE(), 'T6CAJA', 'E6')");
            site.Sql("INSERT INTO cuentas (clavemesa, estacion) VALUES ('C6', 'T6CAJA')");
            site.Sql("INSERT INTO meseros (idmesero, nombre, contraseña, tipo, perfil, visible, turnoabierto) VALUES ('M6', 'Mesero Seis', '1234', 1, 'P6', 1, 1)");
            // The password is stored encrypted, and the Meseros catalog is expected to return the
            // plain "secreto".
            site.Sql("INSERT INTO usuarios (usuario, nombre, contraseña, administrador, perfil) VALUES ('U6', 'Usuario Seis', @pwd, 1, 'P6')", "@pwd", CryptoWx.Cifrado.Encripta("secreto", "CLAVE_DE_CIFRADO"));
            site.Sql("INSERT INTO usuariosperfiles VALUES ('P6', 'Perfil seis', 1, 1, 1, 0, 1, 15.5, 1, 1, 1, 0, 1, 1)");
            site.Sql("INSERT INTO parametros3 (turnoxmesero) VALUES (1)");
            foreach (var p in new[] { "PR6", "PR6B" })
            {
                site.Sql("INSERT INTO productos (idproducto, descripcion, idgrupo, nombrecorto, usarcomedor, extmenu, visible_menu, calorias, descripcion_detalle) VALUES (@p, @d, 'G6', 'Corto', 1, NULL, 1, 120.5, '')", "@p", p, "@d", "Producto " + p);
                // @b is true only for PR6B. That blocked product must be missing from Productos
                // and listed by the blocked-product routes.
                site.Sql("INSERT INTO productosdetalle (idproducto, precio, favorito, impuesto1, impuesto2, impuesto3, bloqueado, precioabierto, secuenciacompuesto, finalizarsecuenciacompuesto, permitirprodcompenmodif) VALUES (@p, 25.5, 0, 16, 0, 0, @b, 0, 0, 0, 0)", "@p", p, "@b", p == "PR6B");
            }
            site.Sql("INSERT INTO productosdelivery VALUES ('PR6', 'Producto seis a domicilio', 1)");
            site.Sql("INSERT INTO ConfiguracionKiosco (UsarDescripcionDelivery) VALUES (1)");
            // The colour 197121 is 0x030201, that is 3·65536 + 2·256 + 1. It is expected back as
            // "1.2.3", reading the bytes from lowest to highest.
            site.Sql("INSERT INTO grupos (idgrupo, descripcion, clasificacion, extmenu, solicitaautorizacion, color, colorletra, prioridad, servicecode) VALUES ('G6', 'Grupo seis', 1, NULL, 0, 197121, 0, 3, 'SC6')");
            site.Sql("INSERT INTO subgrupos VALUES ('S6', 'Subgrupo seis')");
            site.Sql("INSERT INTO grupossubgrupos VALUES ('G6', 'S6')");
            site.Sql("INSERT INTO subgruposproductos VALUES ('S6', 'PR6')");
            site.Sql("INSERT INTO gruposiclasificacion VALUES ('GC6', 'Clasificacion seis')");
            site.Sql("INSERT INTO empresas (idempresa, nombre_menu, claveunicaempresa, eslogan, logoempresa, logoempresaext, a86ed5f9d02ec5b3) VALUES ('E6', 'Restaurante Seis', 'CU6', 'El seis', @logo, 'png', '')", "@logo", PngHex());
            site.Sql("INSERT INTO configuracion_ws (configuracion_url_personalizada, autofactura_enabled) VALUES ('http://factura.local/6', 1)");
            site.Sql("INSERT INTO formatos VALUES ('F6', @logo, 'C:\\logos\\logo.png', 'logo.png', '', '', '', 2, 1, 0, 1)", "@logo", PngHex());
            site.Sql("INSERT INTO idiomas_menu VALUES (6, 'Ingles', 'English', 1, 0, 1, 'en.png')");
            site.Sql("INSERT INTO idiomas_etiquetas VALUES (61, 'lblMenu', 6, 1, 'Menu')");
            // The device id followed by two flags, the argument form the gated routes take.
            const string gate = "DEV6-A,true,false";

            // Routes checked with Get are compared as returned. Those checked with GetDecoded are
            // first decoded by the host.
            Assert.Contains("{\"Idestacion\":\"T6CAJA\",\"bloqueararearestaurant\":true,\"idarearestaurant\":\"AR6\",\"idarearestaurantrapido\":\"\"}", site.GetDecoded("/Servicio/Estaciones/" + gate));
            // The table key C6 leads to station T6CAJA through cuentas, and from there to its open
            // turn 6001.
            Assert.Equal("6001", site.Get("/Servicio/Estaciones/Turno/C6"));
            Assert.Equal("6001", site.GetDecoded("/Servicio/Estaciones/Turnoskiosko/T6CAJA"));
            string meseros = site.GetDecoded("/Servicio/Meseros/" + gate);
            Assert.Contains("\"Idmesero\":\"M6\",\"nombre\":\"Mesero Seis\",\"contrasena\":\"1234\"", meseros);
            // Users are listed in the Meseros catalog next to the waiters, with the password
            // decrypted.
            Assert.Contains("\"Idmesero\":\"U6\",\"nombre\":\"Usuario Seis\",\"contrasena\":\"secreto\"", meseros);
            Assert.Contains("\"idusuariosperfiles\":\"P6\"", site.GetDecoded("/Servicio/Usuarios/Perfiles/"));
            Assert.Equal("[{\"turnoxmesero\":true,\"turnoabierto\":true}]", site.GetDecoded("/Servicio/TurnoxMesero/M6"));

            string productos = site.GetDecoded("/Servicio/Productos/" + gate);
            Assert.Contains("\"Idproducto\":\"PR6\",\"Descripcion\":\"Producto PR6\"", productos);
            Assert.DoesNotContain("PR6B", productos);
            Assert.Contains("\"calorias\":120.5", site.GetDecoded("/Servicio/ProductosMenu/" + gate));
            // With UsarDescripcionDelivery set to 1, the kiosk catalog takes the description from
            // productosdelivery.
            Assert.Contains("\"descripcion_detalle\":\"Producto seis a domicilio\"", site.GetDecoded("/Servicio/ProductosKiosko/" + gate + ",true,0"));
            Assert.Equal("[{\"Idproducto\":\"PR6B\"}]", site.GetDecoded("/Servicio/ProductoBloqueado/PR6B,false,false"));
            Assert.Contains("PR6B", site.GetDecoded("/Servicio/ProductosBloqueados/false,false"));

            // A NULL extmenu is expected as "no".
            Assert.Contains("\"Idgrupo\":\"G6\",\"Descripcion\":\"Grupo seis\",\"Clasificacion\":1,\"extension\":\"no\",\"solicitaautorizacion\":false,\"color\":\"1.2.3\"", site.GetDecoded("/Servicio/Grupos/" + gate));
            Assert.Contains("\"Idgrupo\":\"G6\"", site.GetDecoded("/Servicio/GruposMenu/" + gate));
            Assert.Contains("\"Idsubgrupo\":\"S6\",\"Descripcion\":\"Subgrupo seis\",\"idGrupo\":\"G6\"", site.GetDecoded("/Servicio/Subgrupos/" + gate));
            Assert.Contains("\"idgclas\":\"GC6\"", site.GetDecoded("/Servicio/Gclas/" + gate));
            Assert.Contains("{\"idgrupo\":\"G6\",\"idsubgrupo\":\"S6\"}", site.GetDecoded("/Servicio/Grupossubgrupos/" + gate));
            Assert.Contains("{\"idsubgrupo\":\"S6\",\"idproducto\":\"PR6\"}", site.GetDecoded("/Servicio/Subgruposproductos/" + gate));

            string empresa = site.GetDecoded("/Servicio/Empresas/" + gate);
            // The company name is returned in Base64 rather than as plain text.
            Assert.Contains("\"idempresa\":\"E6\",\"nombre\":\"UmVzdGF1cmFudGUgU2Vpcw==\"", empresa);
            Assert.Contains("\"configuracion_url_personalizada\":\"http://factura.local/6\"", empresa);
            Assert.EndsWith(",\"png\"]", site.Get("/Servicio/Empresas/Logo"));
            // The logo name joins the station id and the format's file name: "T6CAJA" +
            // "logo.png".
            Assert.Contains("\"idestacion\":\"T6CAJA\",\"nombrelogo\":\"T6CAJAlogo.png\"", site.Get("/Servicio/Empresas/Logo9"));
            Assert.Contains("\"nombre\":\"Ingles\"", site.GetDecoded("/Servicio/Idiomas"));
            Assert.Contains("\"id_etiqueta\":\"lblMenu\"", site.GetDecoded("/Servicio/IdiomasEtiqueta"));
        }

        [Fact]
        public void Catalogs_KeepAUserWithoutProfile_AndAGroupWithoutAuthorizationFlag()
        {
            // The rows leave perfil and solicitaautorizacion NULL. Both catalogs must still
            // include them instead of dropping or failing on those rows.
            site.RegisterDevice("DEV6-C");
            site.Sql("INSERT INTO usuarios (usuario, nombre, contraseña, administrador) VALUES ('U6N', 'Usuario sin perfil', @pwd, 0)", "@pwd", CryptoWx.Cifrado.Encripta("clave", "CLAVE_DE_CIFRADO"));
            site.Sql("INSERT INTO productos (idproducto, descripcion, idgrupo, visible_menu) VALUES ('PR6N', 'Producto sin bandera', 'G6N', 1)");
            site.Sql("INSERT INTO productosdetalle (idproducto, precio, bloqueado) VALUES ('PR6N', 10, 0)");
            site.Sql("INSERT INTO grupos (idgrupo, descripcion, clasificacion, color, colorletra) VALUES ('G6N', 'Grupo sin bandera', 1, 0, 0)");

            Assert.Contains("\"Idmesero\":\"U6N\",\"nombre\":\"Usuario sin perfil\"", site.GetDecoded("/Servicio/Meseros/DEV6-C,true,false"));
            Assert.Contains("\"Idgrupo\":\"G6N\"", site.GetDecoded("/Servicio/GruposMenu/DEV6-C,true,false"));
        }

        [Fact]
        public void Gate_RefusesAnUnknownDevice_AndTheSwitchEmptiesTheCatalogs()
        {
            site.RegisterDevice("DEV6-B");
            site.Sql("INSERT INTO estaciones (idestacion, bloqueararearestaurant, estacionpocket) VALUES ('T6GATE', 0, 1)");
            // An unregistered device gets the plain text "errorsql" instead of a catalog.
            Assert.Equal("errorsql", site.Get("/Servicio/Estaciones/DEV6-UNKNOWN,true,false"));
            Assert.Contains("T6GATE", site.GetDecoded("/Servicio/Estaciones/DEV6-B,true,false"));

            // A tablaaux row with this application name makes the catalogs come back empty. The
            // finally block deletes it so other tests on the shared database see full catalogs.
            site.Sql("INSERT INTO tablaaux (aplicacion) VALUES ('Soft Restaurant Movil')");
            try
            {
                Assert.Equal("[]", site.GetDecoded("/Servicio/Estaciones/DEV6-B,true,false"));
            }
            finally
            {
                site.Sql("DELETE FROM tablaaux");
            }
        }
    }
}
