// 019 MenuElectronico: one test a job, through the routes of the site served by serve.sh against
// the SQL Server stand-in (Menu019Host seeds company E19, group G19 and products P19, P19N). The class
// joins 006's collection: the food-court connection test talks to that running 006.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The collection attribute makes xUnit supply the collection's Srcm006Host to the constructor
    /// and keeps these tests from running in parallel with the other classes in that collection.
    /// IClassFixture builds one Menu019Host for the whole class, so every test here talks to the
    /// same served site and the same t019 database, in an order xUnit does not fix.
    /// </summary>
    [Collection("Srcm006")]
    public class MenuElectronicoTests : IClassFixture<Menu019Host>
    {
        /// <summary>
        /// The class fixture, shared by all tests in the class; rows one test writes, such as the
        /// saves of G19 and P19, are still there for the next test.
        /// </summary>
        readonly Menu019Host site;
        /// <summary>
        /// The running 006 from the collection. Only the food-court test uses it, for its port.
        /// </summary>
        readonly Srcm006Host srcm;
        /// <summary>
        /// xUnit builds a new instance for each test and passes in the same two fixtures every
        /// time.
        /// </summary>
        public MenuElectronicoTests(Menu019Host site, Srcm006Host srcm) { this.site = site; this.srcm = srcm; }

        /// <summary>
        /// The Empresa index prints the port the site was started on and this machine's host name.
        /// The test checks both in their table cells.
        /// </summary>
        [Fact]
        public void ServerInfo_ShowsThisMachineAndThePort()
        {
            string page = site.Get("/Empresa/Index");
            Assert.Contains("<td id=\"port\">" + site.Port + "</td>", page);
            // The expected name is the DNS host name of the test machine in upper case, so the
            // check holds only while serve.sh runs on the same machine as the tests.
            Assert.Contains("<td id=\"name\">" + System.Net.Dns.GetHostName().ToUpper() + "</td>", page);
            // 009: a URL without a port is on the scheme's default port.
            Assert.Equal("80", new ManagerPC.Information().puerto("http://menu.local/Empresa/Index"));
        }

        /// <summary>
        /// Reads the company form seeded for E19, then posts it the way the page does and checks
        /// what reached the database.
        /// </summary>
        [Fact]
        public void Company_ShowsAndSavesMenuDataWithLogo()
        {
            string page = site.Get("/Empresa/Configuracion");
            Assert.Contains("value=\"Menu diecinueve\"", page);
            // The page has two file inputs that share the name files. Because of that, the post
            // below sends two parts under that name.
            Assert.Equal(2, Regex.Matches(page, "type=\"file\" name=\"files\"").Count);

            // The second files part has an empty name and no bytes, which stands for the second
            // input left empty. The imagen_* text fields are sent empty, as the form sends them.
            string answer = site.Post("/Empresa/ActualizarEmpresa", new Dictionary<string, string> {
                { "idempresa", "E19" }, { "nombre", "" }, { "reportes_grafica_kpi", "kpi-19" }, { "imagen_logo_menu", "" },
                { "imagen_portada_menu", "" }, { "nombre_menu", "Menu nuevo" }, { "eslogan", "Siempre fresco" } },
                ("files", "logo.png", Menu019Host.Png(Color.Red)), ("files", "", new byte[0]));

            Assert.Contains("Los cambios de la empresa se han guardado con éxito.", answer);
            // eslogan is stored from the post, and reportes_grafica_kpi still holds the seeded
            // value after the save.
            Assert.Equal("Siempre fresco", site.Scalar("SELECT eslogan FROM empresas WHERE idempresa = 'E19'"));
            Assert.Equal("kpi-19", site.Scalar("SELECT reportes_grafica_kpi FROM empresas WHERE idempresa = 'E19'"));
            // The uploaded logo is kept as text; iVBOR is how Base64 of any PNG begins.
            Assert.StartsWith("iVBOR", (string)site.Scalar("SELECT imagen_logo_menu FROM empresas WHERE idempresa = 'E19'"));
        }

        /// <summary>
        /// Adds a second group G19B whose image is stored as text, then checks the list, the detail
        /// form and a save of G19 that also touches G19's products.
        /// </summary>
        [Fact]
        public void Groups_ListDetailAndSaveImageShowingAllProducts()
        {
            // A group whose image is stored as Base64 text of a PNG in imagenmenuelectronico is shown as is.
            site.Sql("INSERT INTO grupos (idgrupo, descripcion, imagenmenuelectronico) VALUES ('G19B', 'Postres', @img)",
                "@img", System.Text.Encoding.ASCII.GetBytes(Convert.ToBase64String(Menu019Host.Png(Color.Blue))));
            // P19B goes into G19B with visible_menu 0 and an unblocked detail row, the same shape
            // as the seeded P19.
            site.Sql("INSERT INTO productos (idproducto, descripcion, idgrupo, visible_menu) VALUES ('P19B', 'Flan', 'G19B', 0)");
            site.Sql("INSERT INTO productosdetalle (idproducto, bloqueado) VALUES ('P19B', 0)");
            string list = site.Get("/Grupo/Index");
            Assert.Contains("G19 - Bebidas", list);
            // The closing quote in the expected text makes the whole stored Base64 end the
            // attribute. The page must print the stored text exactly, not a shortened or
            // re-encoded form.
            Assert.Contains("data:image;base64," + Convert.ToBase64String(Menu019Host.Png(Color.Blue)) + "\"", list);
            Assert.Contains("name=\"visible_menu\"", site.Get("/Grupo/ConsultaGrupo?idgrupo=G19"));

            // Only one file part, named file, is sent here, unlike the company form's two.
            string answer = site.Post("/Grupo/ActualizarGrupo", new Dictionary<string, string> {
                { "idgrupo", "G19" }, { "descripcion", "Bebidas" }, { "imagen_menu", "" }, { "imagenmenuelectronico", "" }, { "visible_menu", "true" } },
                ("file", "g19.png", Menu019Host.Png(Color.Green)));

            // The message shows the group's description in upper case.
            Assert.Contains("Los cambios del grupo BEBIDAS se han guardado con éxito.", answer);
            Assert.StartsWith("iVBOR", (string)site.Scalar("SELECT imagen_menu FROM grupos WHERE idgrupo = 'G19'"));
            // P19 was seeded with visible_menu 0. After the group save with visible_menu true it
            // reads back as true, which is how the test sees the group save reach its products.
            Assert.Equal(true, site.Scalar("SELECT visible_menu FROM productos WHERE idproducto = 'P19'"));
            // The save must also leave require_sync set to the text TRUE in app_settings for app
            // 19.
            Assert.Equal("TRUE", site.Scalar("SELECT field_value FROM app_settings WHERE app_id = 19 AND field = 'require_sync'"));
        }

        /// <summary>
        /// Covers the product list, the list by group, the detail of a product with and without
        /// menu data, and a save.
        /// </summary>
        [Fact]
        public void Products_ListByGroupDetailAndSave()
        {
            Assert.Contains("Limonada", site.Get("/Producto/Index"));
            Assert.Contains("P19", site.Get("/Producto/ConsultarProductosPorGrupo?idgrupo=G19"));
            string detail = site.Get("/Producto/ConsultaProducto?idproducto=P19");
            // The hidden field prints the boolean as True, the way .NET formats a bool; P19 was
            // seeded with capturar_pendientes 1.
            Assert.Contains("name=\"capturar_pendientes\" type=\"hidden\" value=\"True\"", detail);
            // P19N was seeded without visible_menu, calorias or capturar_pendientes, and its
            // detail must still render.
            Assert.Contains("P19N - Agua", site.Get("/Producto/ConsultaProducto?idproducto=P19N"));

            // calorias is sent as the text 95.5 with a dot. Assertion 197 expects exactly 95.5
            // back.
            string answer = site.Post("/Producto/ActualizarProducto", new Dictionary<string, string> {
                { "idproducto", "P19" }, { "descripcion", "Limonada" }, { "idgrupo", "G19" }, { "imagen_menu", "" }, { "imagenmenuelectronico", "" },
                { "capturar_pendientes", "True" }, { "descripcion_detalle", "Con hierbabuena" }, { "calorias", "95.5" }, { "visible_menu", "true" } },
                ("file", "p19.png", Menu019Host.Png(Color.Yellow)));

            Assert.Contains("Los cambios del producto LIMONADA se han guardado con éxito.", answer);
            Assert.Equal("Con hierbabuena", site.Scalar("SELECT descripcion_detalle FROM productos WHERE idproducto = 'P19'"));
            // Convert.ToDecimal makes the comparison independent of the CLR type the column is
            // read back as.
            Assert.Equal(95.5m, Convert.ToDecimal(site.Scalar("SELECT calorias FROM productos WHERE idproducto = 'P19'")));
            Assert.Equal(true, site.Scalar("SELECT capturar_pendientes FROM productos WHERE idproducto = 'P19'"));
            Assert.StartsWith("iVBOR", (string)site.Scalar("SELECT imagen_menu FROM productos WHERE idproducto = 'P19'"));
        }

        /// <summary>
        /// Each of the three upload forms is posted with a picture whose name lacks a dot, and each
        /// answer must carry the same refusal paragraph.
        /// </summary>
        [Fact]
        public void ImageUploads_WithoutExtension_AreRefusedForTheirExtension()
        {
            // A picture file whose name has no dot gets the extension message on each page that uploads one.
            const string refused = "<p id=\"mensaje\" data-estatus=\"False\">La extensión de la imagen no es válida.</p>";
            Assert.Contains(refused, site.Post("/Grupo/ActualizarGrupo", new Dictionary<string, string> {
                { "idgrupo", "G19" }, { "descripcion", "Bebidas" }, { "imagen_menu", "" }, { "imagenmenuelectronico", "" }, { "visible_menu", "true" } },
                ("file", "g19", Menu019Host.Png(Color.Green))));
            // This product post sends fewer fields than the full save above, and the refusal is
            // still expected.
            Assert.Contains(refused, site.Post("/Producto/ActualizarProducto", new Dictionary<string, string> {
                { "idproducto", "P19" }, { "descripcion", "Limonada" }, { "idgrupo", "G19" }, { "imagen_menu", "" }, { "imagenmenuelectronico", "" } },
                ("file", "p19", Menu019Host.Png(Color.Yellow))));
            // Here too the second files part has an empty name, while the first is named logo with
            // no extension.
            Assert.Contains(refused, site.Post("/Empresa/ActualizarEmpresa", new Dictionary<string, string> {
                { "idempresa", "E19" }, { "nombre", "" }, { "nombre_menu", "Menu diecinueve" } },
                ("files", "logo", Menu019Host.Png(Color.Red)), ("files", "", new byte[0])));
        }

        static Dictionary<string, string> KioskOptions(string tipoFondo, string foodCourtTipoFondo) => new Dictionary<string, string> {
            { "UsarComerAqui", "true" }, { "UsarParaLlevar", "false" }, { "UsarNumeroMesa", "true" }, { "UsarNumeroOrden", "false" },
            { "UsarPagarEnCaja", "true" }, { "UsarPagarAqui", "false" }, { "UsarFoodCourt", "true" }, { "DesglosarProductosTicketPagarCaja", "false" },
            { "ImprimirComandaPagarCaja", "false" }, { "UsarDescripcionDelivery", "false" }, { "IdEmpresa", "" },
            { "FormasPago", "[{\"idformadepago\":\"EF\",\"descripcion\":\"Efectivo\",\"tipo\":1,\"visible_kiosco\":true}]" },
            { "SegundosTransicionInicio", "7" }, { "SegundosTransicionPromocional", "9" }, { "TipoFondo", tipoFondo }, { "ColorFondo", "#102030" },
            { "ColorTexto", "#ffffff" }, { "FoodCourtTipoFondo", foodCourtTipoFondo }, { "FoodCourtColorFondo", "#000000" },
            { "FoodCourtColorTexto", "#ffffff" }, { "TipoNumeroMesa", "2" }, { "TipoNumeroOrden", "1" } };

        /// <summary>
        /// Shows the options page, then makes one refused save and three accepted saves that differ
        /// in their background kinds and files.
        /// </summary>
        [Fact]
        public void KioskOptions_ShowAndSaveWithPaymentMethodsAndBackground()
        {
            // EF starts with visible_kiosco 0, so after the save a true value can only come from
            // the posted FormasPago.
            site.Sql("INSERT INTO formasdepago (idformadepago, descripcion, tipo, visible_kiosco) VALUES ('EF', 'Efectivo', 1, 0)");
            // The activate_food_court setting is inserted before the page is read, and the page
            // must then show the UsarFoodCourt checkbox.
            site.Sql("INSERT INTO app_settings (id, app_id, field, field_value) VALUES (1901, 19, 'activate_food_court', 'true')");
            string page = site.Get("/Kiosko/Configuracion");
            Assert.Contains("Efectivo", page);
            Assert.Contains("name=\"UsarFoodCourt\" type=\"checkbox\"", page);

            // An image background needs an image: refused for the food court, which has none.
            string refused = site.Post("/Kiosko/GuardarConfiguracion", KioskOptions("1", "2"));
            // The answer is JSON. The call with food-court kind 2 and no file is the one that must
            // fail, naming Food Court.
            Assert.Contains("\"Status\":false", refused);
            Assert.Contains("Food Court", refused);

            // A kiosk background file goes in the backgroundFile0 part; 243 to 246 check the saved
            // configuration, payment method and image row.
            string answer = site.Post("/Kiosko/GuardarConfiguracion", KioskOptions("2", "1"), ("backgroundFile0", "fondo.png", Menu019Host.Png(Color.Black)));
            Assert.Contains("\"Status\":true", answer);
            Assert.Equal(2, site.Scalar("SELECT TipoTecladoNumeroMesa FROM ConfiguracionKiosco WHERE IdEmpresa = 'E19'"));
            Assert.Equal("#102030", site.Scalar("SELECT ColorFondo FROM ConfiguracionKiosco WHERE IdEmpresa = 'E19'"));
            Assert.Equal(true, site.Scalar("SELECT visible_kiosco FROM formasdepago WHERE idformadepago = 'EF'"));
            Assert.Equal("E19", site.Scalar("SELECT IdEmpresa FROM ImagenesKiosco WHERE TipoImagen = 3"));

            // With both backgrounds images, a new kiosk background replaces only the kiosk's.
            site.Post("/Kiosko/GuardarConfiguracion", KioskOptions("2", "2"), ("backgroundFoodCourtFile0", "patio.png", Menu019Host.Png(Color.Blue)));
            // A food-court image was saved just before, so both kinds now have a stored image.
            Assert.Contains("\"Status\":true", site.Post("/Kiosko/GuardarConfiguracion", KioskOptions("2", "2"), ("backgroundFile0", "nuevo.png", Menu019Host.Png(Color.Red))));
            // A second kiosk background leaves exactly one row of its type, 3, not two, and the
            // food-court row of type 5 stays single too.
            Assert.Equal(1, site.Scalar("SELECT COUNT(*) FROM ImagenesKiosco WHERE TipoImagen = 3"));
            Assert.Equal(1, site.Scalar("SELECT COUNT(*) FROM ImagenesKiosco WHERE TipoImagen = 5"));
        }

        /// <summary>
        /// Both saves run with no ConfiguracionKiosco row, so each save must create one and store
        /// its seconds in it.
        /// </summary>
        [Fact]
        public void KioskImages_StartAndPromotionalWithScheduleActionAndPickers()
        {
            // Both saves start without a kiosk configuration (the README's setup).
            site.Sql("DELETE FROM ConfiguracionKiosco");
            Assert.Contains("Imágenes de inicio del kiosko", site.Get("/Kiosko/ImagenInicio?tipoImagen=1"));
            string uuid = Guid.NewGuid().ToString();
            // The new-image fragment echoes the uuid in data-id. The upload part below is named
            // uploadFile0- plus the same uuid, which ties the file to that fragment.
            Assert.Contains("data-id=\"" + uuid + "\"", site.Get("/Kiosko/NuevaImagenInicial?uuid=" + uuid));
            // Three bytes that are not an image are refused, and a real 3×3 PNG from
            // Menu019Host.Png is accepted.
            Assert.Contains("\"Status\":false", site.Post("/Kiosko/ValidarImagen", new Dictionary<string, string>(), ("imagen0", "x.png", new byte[] { 1, 2, 3 })));
            Assert.Contains("\"Status\":true", site.Post("/Kiosko/ValidarImagen", new Dictionary<string, string>(), ("imagen0", "x.png", Menu019Host.Png(Color.White))));

            // ImagenesNoEliminar is just a comma, so no earlier image id is kept. The schedule
            // applies only on Monday from 08:00 to 12:00.
            string saved = site.Post("/Kiosko/GuardarImagenInicio", new Dictionary<string, string> {
                { "TipoImagen", "1" }, { "SegundosTransicion", "6" }, { "ImagenesNoEliminar", "," },
                { "VisibilidadImagenes", "[{\"TipoVisibilidad\":2,\"AplicaLunes\":true,\"LunesInicio\":\"08:00\",\"LunesFin\":\"12:00\"}]" } },
                ("uploadFile0-" + uuid, "inicio.png", Menu019Host.Png(Color.Red)));
            Assert.Contains("\"Status\":true", saved);
            Assert.Equal(2, site.Scalar("SELECT TipoVisibilidad FROM ImagenesKiosco WHERE TipoImagen = 1"));
            Assert.Equal("08:00", site.Scalar("SELECT LunesInicio FROM ImagenesKiosco WHERE TipoImagen = 1 AND AplicaLunes = 1"));
            Assert.Equal("E19", site.Scalar("SELECT IdEmpresa FROM ImagenesKiosco WHERE TipoImagen = 1"));
            // SegundosTransicionInicio 6 comes from the posted SegundosTransicion. The row is
            // deleted again right after, so the promotional save also starts without one.
            Assert.Equal(6, site.Scalar("SELECT SegundosTransicionInicio FROM ConfiguracionKiosco"));
            site.Sql("DELETE FROM ConfiguracionKiosco");

            Assert.Contains("G19 - Bebidas", site.Get("/Kiosko/ConsultaGrupos"));
            Assert.Contains("data-id=\"P19\"", site.Get("/Kiosko/ConsultaProductos"));
            // The upper-case filter LIMO must still find P19, whose description is Limonada.
            Assert.Contains("data-id=\"P19\"", site.Get("/Kiosko/BuscarProductosPorGrupo?idgrupo=G19&filtro=LIMO"));
            string promo = site.Post("/Kiosko/GuardarimagenPromocional", new Dictionary<string, string> {
                { "SegundosTransicion", "4" }, { "ImagenesNoEliminar", "," }, { "DetalleImagenes", "[{\"Id\":\"G19\",\"Action\":2}]" },
                { "VisibilidadImagenes", "[{\"TipoVisibilidad\":0}]" } },
                ("promotionalFile0-" + Guid.NewGuid(), "promo.png", Menu019Host.Png(Color.Green)));
            Assert.Contains("\"Status\":true", promo);
            Assert.Equal("G19", site.Scalar("SELECT AccionIdRelacionado FROM ImagenesKiosco WHERE TipoImagen = 2 AND AccionImagen = 2"));
            Assert.Equal("E19", site.Scalar("SELECT IdEmpresa FROM ImagenesKiosco WHERE TipoImagen = 2"));
            Assert.Equal(4, site.Scalar("SELECT SegundosTransicionPromocional FROM ConfiguracionKiosco"));
            // The promotional page shows the stored image inline as a Base64 data URI.
            Assert.Contains("data:image;base64,iVBOR", site.Get("/Kiosko/ImagenPromocional"));
        }

        static Dictionary<string, string> Connection(string nombre, int puerto) => new Dictionary<string, string> {
            { "Id", "" }, { "Orden", "0" }, { "Imagen", "" }, { "Nombre", nombre }, { "Servidor", "127.0.0.1" }, { "Puerto", puerto.ToString() },
            { "AplicaLunes", "true" }, { "LunesInicio", "09:00" }, { "LunesFin", "" } };

        /// <summary>
        /// Two connections are saved, then tested against 006, reordered and deleted. Only this
        /// test writes ConexionKiosko, so the first connection gets priority 1 and the second gets
        /// 2.
        /// </summary>
        [Fact]
        public void FoodCourt_ConnectionsSaveTestOrderAndDelete()
        {
            // The answer to the save is the connection list, which already contains Plaza.
            string saved = site.Post("/Kiosko/ActualizarConexion", Connection("Plaza", srcm.Port), ("file", "plaza.png", Menu019Host.Png(Color.Red)));
            Assert.Contains("Los cambios se han guardado con éxito.", saved);
            Assert.Contains("<td>Plaza</td>", saved);
            // Patio points at port 1 and is saved without a file part.
            site.Post("/Kiosko/ActualizarConexion", Connection("Patio", 1));
            // ToString makes the ids usable in URLs whatever type the IdConexion column comes back
            // as.
            string plaza = site.Scalar("SELECT IdConexion FROM ConexionKiosko WHERE Nombre = 'Plaza'").ToString();
            string patio = site.Scalar("SELECT IdConexion FROM ConexionKiosko WHERE Nombre = 'Patio'").ToString();
            Assert.Equal(2, site.Scalar("SELECT PriorityOrder FROM ConexionKiosko WHERE Nombre = 'Patio'"));
            Assert.Equal("00:00", site.Scalar("SELECT LunesFin FROM ConexionKiosko WHERE Nombre = 'Plaza'"));
            Assert.Contains("<td>Patio</td>", site.Get("/Kiosko/FoodCourt"));
            Assert.Contains("value=\"Plaza\"", site.Get("/Kiosko/ConsultaConexion?idconexion=" + plaza));

            // The connection test asks the other restaurant's 006 whether it answers.
            Assert.Contains("\"Status\":true", site.Get("/Kiosko/ProbarConexionFoodCourt?servidor=127.0.0.1&puerto=" + srcm.Port));
            // Port 1 is where the test expects nothing to answer, so the connection test must
            // report false.
            Assert.Contains("\"Status\":false", site.Get("/Kiosko/ProbarConexionFoodCourt?servidor=127.0.0.1&puerto=1"));

            Assert.Contains("data-id=\"" + patio + "\"", site.Get("/Kiosko/ObtenerOrdenConexion"));
            // The new order puts Patio at 0 and Plaza at 1.
            string orden = "[{\"IdConexion\":\"" + patio + "\",\"Orden\":0},{\"IdConexion\":\"" + plaza + "\",\"Orden\":1}]";
            // The JSON goes in the query string, so its quotes, braces and colons are escaped.
            Assert.Contains("\"Status\":true", site.Get("/Kiosko/OrdenarConexiones?ordenStr=" + Uri.EscapeDataString(orden)));
            // Patio at position 0 is stored with PriorityOrder 1, so the saved priority is the
            // posted position plus one.
            Assert.Equal(1, site.Scalar("SELECT PriorityOrder FROM ConexionKiosko WHERE Nombre = 'Patio'"));

            Assert.Contains("\"Status\":true", site.Get("/Kiosko/EliminarConexion?idConexion=" + plaza));
            Assert.Equal(0, site.Scalar("SELECT COUNT(*) FROM ConexionKiosko WHERE Nombre = 'Plaza'"));
        }

        /// <summary>
        /// NOEXISTE has no row, so the detail action throws, and the error page prints the
        /// exception's message inside the mensaje paragraph.
        /// </summary>
        [Fact]
        public void ErrorPage_ShowsTheMessageOfAFailingAction()
        {
            // An unknown product has no detail to show: the action fails and the error page tells why.
            Assert.Contains("<p id=\"mensaje\">Object reference not set to an instance of an object</p>", site.Get("/Producto/ConsultaProducto?idproducto=NOEXISTE"));
        }
    }
}
