// 006 WebServiceSRCM, merge two tables' accounts and split an account by amount or by items
// (ApiL routes over ApiCuentas JuntarDividirCuentas).
using System;
using System.Text;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Accounts006 supplies the shared site and the Check, Scalar, Post and B64 helpers that these
    /// tests use.
    /// </summary>
    [Collection("Srcm006")]
    public class JuntarDividirTests : Accounts006
    {
        public JuntarDividirTests(Srcm006Host site) : base(site) { }

        /// <summary>An account with its check and the check's lines, as the point of sale keeps them.</summary>
        long Account(string account, params string[] products)
        {
            // The account opens for two people, so merging two of them is expected to give 4
            // people (asserted below).
            site.Sql("INSERT INTO cuentas (clavemesa, clavemesero, estacion, clavearea, imprimir, numeropersonas) VALUES (@m, 'M7J', 'T7J', 'AR7', 0, 2)", "@m", account);
            // Opens the account's check and returns its folio, which the lines below use as
            // foliodet.
            long folio = Accounts006.Check(site, account, "M7J", 0, station: "T7J");
            // Each product becomes one line with quantity 2 and price 50, numbered by movimiento
            // from 1 in argument order.
            for (int i = 0; i < products.Length; i++)
                site.Sql("INSERT INTO tempcheqdet (foliodet, movimiento, comanda, cantidad, idproducto, descuento, precio, impuesto1, impuesto2, impuesto3, preciosinimpuestos, tiempo, hora, modificador, mitad, comentario, idestacion, usuariodescuento, comentariodescuento, idtipodescuento, horaproduccion, idproductocompuesto, productocompuestoprincipal, preciocatalogo, marcar, idmeseroproducto, prioridadproduccion, estatuspatin, idcortesia, numerotarjeta, estadomonitor, llavemovto, folioproduccion, nivel) " +
                    "VALUES (@f, @mov, '', 2, @p, 0, 50, 16, 0, 0, 43.1, '1', GETDATE(), 0, 0, '', 'T7J', '', '', '', GETDATE(), '', 0, 50, 0, 'M7J', '', 0, '', '', 0, '', 1, 0)", "@f", folio, "@mov", i + 1, "@p", products[i]);
            return folio;
        }

        /// <summary>
        /// Returns the first column of the first row, so besides COUNT(*) it also reads single
        /// values such as a folio, an order number or procesado.
        /// </summary>
        long Count(string sql, params object[] nameValues) => Accounts006.Scalar(site, sql, nameValues);

        [Fact]
        public void MergeTables_ThenSplitByAmountAndByItems()
        {
            // Station T7J draws from series S7J, whose last order is 10, so the check made by the
            // split is expected to get order 11.
            site.Sql("INSERT INTO estaciones (idestacion, idempresa, seriefolio, usarturnoestacion, estacionpocket) VALUES ('T7J', 'E7', 'S7J', 0, 0)");
            site.Sql("INSERT INTO folios (serie, ultimaorden) VALUES ('S7J', 10)");
            site.Sql("INSERT INTO productos (idproducto, descripcion) VALUES ('PR7J', 'Sopa'), ('PR7J2', 'Postre')");
            site.Sql("INSERT INTO meseros (idmesero, nombre, tipo) VALUES ('M7J', 'Mesero J', 1)");
            // The destination account C7J has one line; the origin C7K has two.
            long destino = Account("C7J", "PR7J");
            long origen = Account("C7K", "PR7J", "PR7J2");

            // Merges C7K into C7J for waiter M7J; the service answers "1".
            Assert.Equal("1", site.Get("/Servicio/Cuentas/Juntar/C7K,C7J,M7J,TAB7"));
            // 1 line of its own plus 2 moved gives 3 on the destination check.
            Assert.Equal(3, Count("SELECT COUNT(*) FROM tempcheqdet WHERE foliodet = @f", "@f", destino));
            // The origin's second line, PR7J2, is renumbered to movement 3, after the two lines
            // that come before it on the destination.
            Assert.Equal(1, Count("SELECT COUNT(*) FROM tempcheqdet WHERE foliodet = @f AND idproducto = 'PR7J2' AND movimiento = 3", "@f", destino));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM tempcheques WHERE folio = @f", "@f", origen));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM cuentas WHERE clavemesa = 'C7K'"));
            Assert.Equal(7, Count("SELECT procesado FROM cuentas WHERE clavemesa = 'C7J'"));
            // The people add up: 2 + 2 = 4.
            Assert.Equal(4, Count("SELECT nopersonas FROM tempcheques WHERE folio = @f", "@f", destino));

            // Two halves of 150 and 50% each, sent as Base64 JSON; the merged check totals 3 lines
            // × 2 × 50 = 300.
            string partes = Accounts006.B64("[{\"id\":1,\"idcuenta\":\"C7J\",\"importe\":150,\"porcentaje\":50},{\"id\":2,\"idcuenta\":\"C7J\",\"importe\":150,\"porcentaje\":50}]");
            Assert.Equal("1", Accounts006.Post(site, "/Servicio/Cuentas/DividirImporte", "json", partes));
            // The second half goes to a new check whose table is the original name with "-A"
            // added.
            long nueva = Count("SELECT folio FROM tempcheques WHERE mesa = 'C7J-A'");
            Assert.Equal(11, Count("SELECT orden FROM tempcheques WHERE folio = @f", "@f", nueva));
            Assert.Equal(8, Count("SELECT procesado FROM cuentas WHERE foliocuenta = @f", "@f", nueva));
            // Each line of quantity 2 is split into quantity 1 on both checks, so each check holds
            // three lines of quantity 1.
            Assert.Equal(3, Count("SELECT COUNT(*) FROM tempcheqdet WHERE foliodet = @f AND cantidad = 1", "@f", destino));
            Assert.Equal(3, Count("SELECT COUNT(*) FROM tempcheqdet WHERE foliodet = @f AND cantidad = 1", "@f", nueva));
            string lista = site.Get("/Servicio/Cuentas/CuentasObt/M7J");                 // the split's rows read back
            Assert.Contains("\"clavemesa\":\"C7J-A\"", lista);
            Assert.Contains("\"clavemesa\":\"C7J\"", lista);
            // Merging C7J-A back moves its three lines over without joining them to the matching
            // ones, which gives 6.
            Assert.Equal("1", site.Get("/Servicio/Cuentas/Juntar/C7J-A,C7J,M7J,TAB7"));
            Assert.Equal(6, Count("SELECT COUNT(*) FROM tempcheqdet WHERE foliodet = @f", "@f", destino));

            // C7L has two PR7J lines, movements 1 and 2, and each has a kitchen row.
            long porProductos = Account("C7L", "PR7J", "PR7J");
            site.Sql("INSERT INTO productosenproduccion (folio, movimiento, idproducto, cancelado) VALUES (@f, 1, 'PR7J', 0), (@f, 2, 'PR7J', 0)", "@f", porProductos);
            string cuentas = "[{\"id\":1,\"idcuenta\":\"A\",\"importe\":50,\"porcentaje\":50},{\"id\":2,\"idcuenta\":\"B\",\"importe\":50,\"porcentaje\":50}]";
            string productos = "[{\"clave\":\"PR7J\",\"movimiento\":1,\"clavemesa\":\"B\",\"cantidad\":2},{\"clave\":\"PR7J\",\"movimiento\":2,\"clavemesa\":\"A\",\"cantidad\":2}]";
            // The body is a JSON array of four strings: the table, the accounts and the items,
            // each Base64, then "false".
            string json = "[\"" + Accounts006.B64("C7L") + "\",\"" + Accounts006.B64(cuentas) + "\",\"" + Accounts006.B64(productos) + "\",\"false\"]";
            // This variant gives movement 1 to both accounts and movement 2 to neither.
            string repetido = "[{\"clave\":\"PR7J\",\"movimiento\":1,\"clavemesa\":\"B\",\"cantidad\":1},{\"clave\":\"PR7J\",\"movimiento\":1,\"clavemesa\":\"A\",\"cantidad\":1}]";
            // It is answered "5", and the next assert shows that both lines stay on the original
            // check.
            Assert.Equal("5", Accounts006.Post(site, "/Servicio/Cuentas/DividirProductos", "json", json.Replace(Accounts006.B64(productos), Accounts006.B64(repetido))));   // item 2 left out
            Assert.Equal(2, Count("SELECT COUNT(*) FROM tempcheqdet WHERE foliodet = @f", "@f", porProductos));
            Assert.Equal("1", Accounts006.Post(site, "/Servicio/Cuentas/DividirProductos", "json", json));
            // Account B's item lands on table C7L-A, while movement 2 stays on the original check.
            long parteB = Count("SELECT folio FROM tempcheques WHERE mesa = 'C7L-A'");
            Assert.Equal(1, Count("SELECT COUNT(*) FROM tempcheqdet WHERE foliodet = @f AND idproducto = 'PR7J' AND movimiento = 1", "@f", parteB));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM tempcheqdet WHERE foliodet = @f", "@f", porProductos));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM productosenproduccion WHERE folio = @f AND movimiento = 1", "@f", parteB));   // kitchen rows follow the item
            Assert.Equal(1, Count("SELECT COUNT(*) FROM productosenproduccion WHERE folio = @f AND movimiento = 1", "@f", porProductos));

            // An empty list of items, sent with station T7J, is answered "6".
            Assert.Equal("6", Accounts006.Post(site, "/Servicio/Cuentas/DividirCuentaProductos", "json", "[]", "estacion", "T7J"));
            // One part at 100% for table C7ZZ, which has no account, is answered "2"; the next
            // route gives the same answer.
            Assert.Equal("2", Accounts006.Post(site, "/Servicio/Cuentas/DividirCuentaImporte", "json", Accounts006.B64("[{\"id\":1,\"idcuenta\":\"C7ZZ\",\"importe\":1,\"porcentaje\":100}]"), "imprimir", "false", "estacion", "T7J"));
            Assert.Equal("2", Accounts006.Post(site, "/Servicio/Cuentas/DividirImporteImp", "json", Accounts006.B64("[{\"id\":1,\"idcuenta\":\"C7ZZ\",\"importe\":1,\"porcentaje\":100}]")));
        }
    }
}
