// 006 WebServiceSRCM jobs 17, 27, 31, 34: price lists (ApiListaPrecios), product modifier groups (ApiR),
// modifiers in their three forms (ApiS) and discount types (ApiU), through the routes.
using System;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The class shares the collection's one site and database, so rows written by Catalogo stay
    /// for both tests.
    /// </summary>
    [Collection("Srcm006")]
    public class PreciosTests
    {
        readonly Srcm006Host site;
        /// <summary>
        /// The list and link ids are static: the catalog is inserted only once, and both tests must
        /// compare against the same GUIDs.
        /// </summary>
        static readonly Guid Salon = Guid.NewGuid(), Kiosko = Guid.NewGuid(), Enlace = Guid.NewGuid();

        public PreciosTests(Srcm006Host site)
        {
            this.site = site;
        }

        void Producto(string id, string descripcion, decimal precio)
        {
            site.Sql("INSERT INTO productos (idproducto, descripcion, idgrupo, nombrecorto, usarcomedor, visible_menu, calorias, descripcion_detalle) VALUES (@p, @d, 'G9', @c, 1, 1, 42, @dd)",
                "@p", id, "@d", descripcion, "@c", "Corto" + id, "@dd", "Detalle " + id);
            site.Sql("INSERT INTO productosdetalle (idproducto, precio, favorito, impuesto1, impuesto2, impuesto3, bloqueado, precioabierto, secuenciacompuesto, finalizarsecuenciacompuesto, permitirprodcompenmodif) VALUES (@p, @pr, 0, 16, 0, 0, 0, 0, 0, 0, 1)",
                "@p", id, "@pr", precio);
        }

        /// <summary>
        /// Set by the first call to Catalogo, so the catalog goes in once, whichever of the two
        /// tests runs first.
        /// </summary>
        static bool catalogo;

        void Catalogo()
        {
            if (catalogo) return;
            catalogo = true;
            site.Sql("INSERT INTO grupos (idgrupo, descripcion, clasificacion, extmenu, solicitaautorizacion, color, colorletra, prioridad, servicecode) VALUES ('G9', 'Grupo nueve', 2, 'no', 0, 0, 0, 9, 'SC9')");
            Producto("PR9", "Hamburguesa nueve", 100);
            Producto("MD9", "Queso extra", 5);
            site.Sql("INSERT INTO areasrestaurant (idarearestaurant, descripcion, idtiposervicio) VALUES ('A9S', 'Salon nueve', 1), ('A9K', 'Kiosko nueve', 3)");
            // The salon list is tied to area A9S (service type 1), the kiosk list to A9K (service
            // type 3).
            site.Sql("INSERT INTO PriceLists VALUES (@s, 'Lista salon', 1), (@k, 'Lista kiosko', 1)", "@s", Salon, "@k", Kiosko);
            site.Sql("INSERT INTO SalesAreaPriceList VALUES (NEWID(), 'A9S', @s), (NEWID(), 'A9K', @k)", "@s", Salon, "@k", Kiosko);
            // PR9 costs 100 on the salon list.
            site.Sql("INSERT INTO ProductPriceLists VALUES (NEWID(), 100, 0, 1, 'PR9', @s)", "@s", Salon);
            site.Sql("INSERT INTO gruposmodificadores VALUES ('GM9', 'Extras nueve')");
            site.Sql("INSERT INTO gruposmodificadoresproductos (id, idproducto, idgruposmodificadores, incluidos, prioridad, forzarcaptura, maximomodificadores, captura_incluido) VALUES (@g, 'PR9', 'GM9', 1, 2, 1, 3, 1)", "@g", Enlace);
            site.Sql("INSERT INTO modificadores (idproducto, idmodificador, precio, idgruposmodificadores) VALUES ('PR9', 'MD9', 5, 'GM9')");
            site.Sql("INSERT INTO ModifiersPriceLists VALUES (NEWID(), 'MD9', 7.5, @k, @g)", "@k", Kiosko, "@g", Enlace);
            site.Sql("INSERT INTO clientes (idcliente, nombre, tarjetamonedero, idtipocliente) VALUES ('C9', 'Cliente nueve', 'T9', 'TC9')");
            // Customer type TC9, the type of customer C9 with card T9, uses the kiosk list.
            site.Sql("INSERT INTO tipoclientesPriceList VALUES (@k, 'TC9')", "@k", Kiosko);
        }

        [Fact]
        public void PriceLists_ForDiningKioskAndCustomers_WithTheirProductsAndModifiers()
        {
            Catalogo();
            Assert.Contains($"\"idarearestaurant\":\"A9S\",\"descripcion\":\"Salon nueve\",\"tipodeservicio\":1,\"Name\":\"Lista salon\"", site.GetDecoded("/Servicio/LP/getPriceList/"));
            string kiosko = site.GetDecoded("/Servicio/LP/getPriceListkiosko/");
            // Only the kiosk area A9K is listed here, not the salon area.
            Assert.Contains($"\"FKIarearestaurant\":\"A9K\",\"FKPriceList\":\"{Kiosko}\"", kiosko);
            Assert.DoesNotContain("A9S", kiosko);
            // The customer is looked up by the card number T9, not by idcliente.
            Assert.Contains($"{{\"FKPriceList\":\"{Kiosko}\",\"idcliente\":\"C9\",\"nombre\":\"Cliente nueve\"", site.GetDecoded("/Servicio/LP/getPriceListkioskoclient/T9"));
            Assert.Contains("\"idproducto\":\"PR9\"", site.GetDecoded("/Servicio/LP/getProductByFKPriceList/" + Salon));
            // 116 matches PR9's price of 100 plus its 16 percent tax rate 1.
            Assert.Contains("\"newPrice\":116", site.GetDecoded("/Servicio/LP/getProductPriceListkiosko/"));
            // A product with only a detail row and no tax rates must still be listed on the kiosk
            // route.
            site.Sql("INSERT INTO productosdetalle (idproducto, precio, bloqueado) VALUES ('PR9N', 20, 0)");     // no tax rates
            site.Sql("INSERT INTO ProductPriceLists VALUES (NEWID(), 20, 0, 1, 'PR9N', @k)", "@k", Kiosko);
            Assert.Contains("\"idproducto\":\"PR9N\"", site.GetDecoded("/Servicio/LP/getProductPriceListkiosko/"));
            string todos = site.GetDecoded("/Servicio/LP/getAllProducts/");
            // The key "descripción" carries the accent, so the assertion must spell it that way.
            Assert.Contains("\"descripción\":\"Hamburguesa nueve\",\"newPrice\":116", todos);
            Assert.Contains("\"nombregrupo\":\"Grupo nueve\"", todos);
            Assert.Contains("\"compuesto\":true,\"clasificacion\":2", todos);
            Assert.Contains($"\"FKidmodificador\":\"MD9\",\"precio\":7.5", site.GetDecoded("/Servicio/LP/getAllModifier/"));
            Assert.Contains("\"nombremodificador\":\"Queso extra\",\"idgruposmodificadores\":\"GM9\"", site.GetDecoded("/Servicio/LP/getAllModifier/"));
            // The route answers the bare GUID in upper case, hence the ToUpper.
            Assert.Equal(Salon.ToString().ToUpper(), site.Get("/Servicio/LP/getFKPriceList/A9S"));
        }

        [Fact]
        public void ModifierGroupsModifiersAndDiscounts_WithoutTheOptionalColumns()
        {
            // Neither gruposmodificadores.id_etiqueta nor productos.id_etiqueta(_descripcion) stand in the schema.
            site.RegisterDevice("DEV9-MOD");
            Catalogo();
            // The routes take the device id followed by two flags.
            const string gate = "DEV9-MOD,true,false";
            Assert.Contains("{\"idproducto\":\"PR9\",\"idgruposmodificadores\":\"GM9\",\"descripcion\":\"Extras nueve\",\"incluidos\":1,\"prioridad\":2,\"forzarcaptura\":true,\"maximomodificadores\":3,\"id_etiqueta\":\"\",\"captura_incluido\":true}",
                site.GetDecoded("/Servicio/GrupoModificadorProducto/" + gate));
            // An unregistered device is answered with "errorsql" instead of data.
            Assert.Equal("errorsql", site.Get("/Servicio/GrupoModificadorProducto/DEV9-UNKNOWN,true,false"));
            // Here the price comes from modificadores with four decimals (5.0000), not from the
            // kiosk list.
            Assert.Contains("\"idproducto\":\"PR9\",\"idmodificador\":\"MD9\",\"precio\":5.0000,\"idgruposmodificadores\":\"GM9\",\"descripcion\":\"Extras nueve\"",
                site.GetDecoded("/Servicio/Modificadores/" + gate));
            string menu = site.GetDecoded("/Servicio/ModificadoresMenu/" + gate);
            Assert.Contains("\"idmodificador\":\"MD9\",\"precio\":5.0000,\"idgruposmodificadores\":\"GM9\",\"descripcion\":\"Queso extra\",\"descripcionproducto\":\"Detalle MD9\",\"permitirsegundonivel\":true", menu);
            Assert.Contains("\"calorias\":42.00,\"nombrecorto\":\"CortoMD9\"", menu);
            // The kiosk form takes two more arguments after the gate and returns the same calories
            // and short name.
            Assert.Contains("\"calorias\":42.00,\"nombrecorto\":\"CortoMD9\"", site.GetDecoded("/Servicio/Modificadoreskiosko/" + gate + ",true,0"));

            // The last column decides visibility: D9X, with 0, should be left out of /Descuentos.
            site.Sql("INSERT INTO tipodescuento VALUES ('D9', 'Cortesia nueve', 10, 1), ('D9X', 'Oculto', 5, 0)");
            string descuentos = site.GetDecoded("/Servicio/Descuentos");
            Assert.Contains("{\"idtipodescuento\":\"D9\",\"desc_tipodescuento\":\"Cortesia nueve\",\"descuento\":10", descuentos);
            Assert.DoesNotContain("D9X", descuentos);
        }
    }
}
