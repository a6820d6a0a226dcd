/*
 * Reads price-list data from the restaurant database with ADO.NET and maps each row into the list
 * models that ListaPreciosController serializes. Every query method follows the same pattern: open
 * a new connection from the shared static connection string, run one SQL text, read the columns by
 * ordinal position into new objects, then close the reader and the connection. Any exception goes
 * to ManejaErrores, which logs it and closes what is still open. The method then returns whatever
 * rows it collected before the failure, so callers never see an exception and get an empty or
 * partial list instead. Calls share the static connection string, built once per application
 * domain, and each instance's Logs object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using WebServiceSRCM.Models;
using CadConexion;
using System.Configuration;

namespace WebServiceSRCM.Areas.ApiListaPrecios.Models
{
    public class ListaPreciosManager
    {
        private string ver = ConfigurationManager.AppSettings["softrestaurant"]; 
        /// <summary>
        /// Receives the title and exception message of every failure through ManejaErrores; each
        /// manager instance has its own.
        /// </summary>
        private Logs l = new Logs();
        public int c;

        /// <summary>
        /// Built once, when the type is first used, from the DBSOFTRESTAURANT name and the ruta app
        /// setting; every query takes its connection text from it through cadenaConexion.
        /// </summary>
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);

        /// <summary>
        /// Softrestaurant, permite utilizar lista de precios en cuentas de salon
        /// </summary>
        public static string softrestaurant = ConfigurationManager.AppSettings["softrestaurant"];

        /// <summary>
        /// Static field initializers run in textual order, so this line must stay below cc; placed
        /// above it, cc would still be null and the type would fail to initialize. The string is
        /// computed once and never refreshed for the life of the application domain.
        /// </summary>
        static string cadenaConexion = cc.getConnectionString();


        /// <summary>
        /// Obtenemos las listas de precios de SR para carga en kiosko.
        /// </summary>
        /// <returns></returns>
        public List<ListaPrecio> ObtenerListas()
        {
            
            List<ListaPrecio> LStOpe = new List<ListaPrecio>();
            SqlDataReader reader = null;
            SqlConnection con = new SqlConnection(cadenaConexion);

            try
            {
                con.Open();
                SqlCommand commandox = con.CreateCommand();
                commandox.Connection = con;
                // Joins each sales-area/price-list link to its enabled price list and its
                // restaurant area, keeping only areas of service type 1. The first four columns
                // are named, but the last three come from SA.*, so the reads at ordinals 4 to 6
                // depend on SalesAreaPriceList having its id, area key and price-list key as its
                // first three columns, in that order.
                string comandoox = "select a.idarearestaurant, a.descripcion, a.idtiposervicio, PL.Name,SA.* from SalesAreaPriceList SA inner join PriceLists PL on SA.FKPriceList = PL.PriceListId inner join areasrestaurant a on SA.FKIdarearestaurant = a.idarearestaurant where a.idtiposervicio = 1 and PL.IsEnabled = 1"; 
               
                commandox.CommandText = comandoox;
                reader = commandox.ExecuteReader(CommandBehavior.SingleResult);
                while (reader.Read())
                {
                    ListaPrecio objbjeto = new ListaPrecio();
                    // Nullable text columns become empty strings rather than null, so the
                    // serialized JSON carries a string for each of them.
                    objbjeto.idarearestaurant = reader.IsDBNull(0) ? "" : reader.GetString(0);
                    objbjeto.descripcion = reader.IsDBNull(1) ? "" : reader.GetString(1);
                    objbjeto.tipodeservicio = reader.IsDBNull(2) ? 1 : reader.GetDecimal(2);
                    objbjeto.Name = reader.IsDBNull(3) ? "" : reader.GetString(3);
                    objbjeto.SalesAreaPriceListId = reader.GetGuid(4);
                    objbjeto.FKIarearestaurant = reader.IsDBNull(5) ? "" : reader.GetString(5);
                    objbjeto.FKPriceList = reader.GetGuid(6);

                    LStOpe.Add(objbjeto);
                }

                // On success the reader is closed before the connection; when an exception is
                // thrown these lines are skipped and ManejaErrores does the closing.
                reader.Close();
                con.Close();
            }
            catch (Exception e)
            {
                // The exception is swallowed here: the caller receives the rows read before the
                // failure, possibly none, and cannot tell a database error from an empty result.
                ManejaErrores("ObtenerListas Lista de precios", e, reader, con);
            }

            return LStOpe;
        }

        /// <summary>
        /// Obtenemos las listas de precios de SR para carga en kiosko.
        /// </summary>
        /// <returns></returns>
        public List<ListaPrecio> ObtenerListaskiosko()
        {
            List<ListaPrecio> LStOpe = new List<ListaPrecio>();
            SqlDataReader reader = null;
            SqlConnection con = new SqlConnection(cadenaConexion);

            try
            {
                con.Open();
                SqlCommand commandox = con.CreateCommand();
                commandox.Connection = con;
                // Same query and column mapping as ObtenerListas except that it keeps areas of
                // service type 3, so a change to the column list or the SA.* ordinals has to be
                // made in both methods.
                string comandoox = "select a.idarearestaurant, a.descripcion, a.idtiposervicio, PL.Name,SA.* from SalesAreaPriceList SA inner join PriceLists PL on SA.FKPriceList = PL.PriceListId inner join areasrestaurant a on SA.FKIdarearestaurant = a.idarearestaurant where a.idtiposervicio = 3 and PL.IsEnabled = 1";

                commandox.CommandText = comandoox;
                reader = commandox.ExecuteReader(CommandBehavior.SingleResult);
                while (reader.Read())
                {
                    ListaPrecio objbjeto = new ListaPrecio();
                    objbjeto.idarearestaurant = reader.IsDBNull(0) ? "" : reader.GetString(0);
                    objbjeto.descripcion = reader.IsDBNull(1) ? "" : reader.GetString(1);
                    objbjeto.tipodeservicio = reader.IsDBNull(2) ? 1 : reader.GetDecimal(2);
                    objbjeto.Name = reader.IsDBNull(3) ? "" : reader.GetString(3);
                    objbjeto.SalesAreaPriceListId = reader.GetGuid(4);
                    objbjeto.FKIarearestaurant = reader.IsDBNull(5) ? "" : reader.GetString(5);
                    objbjeto.FKPriceList = reader.GetGuid(6);

                    LStOpe.Add(objbjeto);
                }

                reader.Close();
                con.Close();
            }
            catch (Exception e)
            {
                ManejaErrores("ObtenerListas Lista de precios", e, reader, con);
            }

            return LStOpe;
        }


        /// <summary>
        /// Obtenemos las listas de precios de Cliente
        /// </summary>
        /// <returns></returns>
        public List<Listaprecioclients> ObtenerListaskioskoclient(string id)
        {
            
            List<Listaprecioclients> LStOpe = new List<Listaprecioclients>();
            SqlDataReader reader = null;
            SqlConnection con = new SqlConnection(cadenaConexion);

            try
            {
                con.Open();
                SqlCommand commandox = con.CreateCommand();
                commandox.Connection = con;
                // A null card number is sent as an empty string. The parameter stays on the
                // command, so each later CommandText in this method can use @tarjeta without
                // adding it again.
                commandox.Parameters.Add("@tarjeta", SqlDbType.VarChar).Value = id ?? "";
                // Asks whether the card belongs to a client whose client type is linked to at
                // least one enabled price list. IF EXISTS … SELECT 1 ELSE SELECT 0 always yields
                // one int value, which the cast of ExecuteScalar accepts.
                commandox.CommandText = "IF Exists(select * from clientes AS CLT INNER JOIN tipoclientesPriceList AS TP ON CLT.idtipocliente=TP.FKidtipocliente  INNER JOIN PriceLists AS PL ON TP.FKPriceList=PL.PriceListId where tarjetamonedero=@tarjeta AND PL.IsEnabled=1 )  SELECT 1  ELSE  SELECT 0 ";
                 int c = (int)commandox.ExecuteScalar();
                // The client type has enabled lists: one row is returned per enabled list linked
                // to that type, each carrying the list key and the client data. Example: a card
                // whose client type is linked to two enabled lists yields two entries with the
                // same idcliente and different FKPriceList values.
                if (c == 1)
                {
                string comandoox = "select tcpl.FKPriceList,clt.idcliente,clt.nombre,clt.tarjetamonedero,clt.idtipocliente from tipoclientesPriceList as tcpl inner join PriceLists  as PL on tcpl.FKPriceList = PL.PriceListId inner join clientes clt on tcpl.FKidtipocliente = clt.idtipocliente where   PL.IsEnabled = 1 and clt.tarjetamonedero=@tarjeta ";

                commandox.CommandText = comandoox;
                reader = commandox.ExecuteReader(CommandBehavior.SingleResult);
                while (reader.Read())
                {
                    Listaprecioclients objbjeto = new Listaprecioclients();
                    objbjeto.FKPriceList = reader.IsDBNull(0) ? Guid.Empty : reader.GetGuid(0);
                    objbjeto.idcliente = reader.IsDBNull(1) ? "" : reader.GetString(1);
                    objbjeto.nombre = reader.IsDBNull(2) ? "" : reader.GetString(2);
                    objbjeto.tarjetamonedero = reader.IsDBNull(3) ? "" : reader.GetString(3);
                    objbjeto.idtipocliente = reader.IsDBNull(4) ? "" : reader.GetString(4);

                    LStOpe.Add(objbjeto);
                }

                reader.Close();
                con.Close();
                }
                else {
                commandox.CommandText = "IF Exists(select nombre,tarjetamonedero,idtipocliente from clientes  where tarjetamonedero=@tarjeta )  SELECT 1  ELSE  SELECT 0 ";
                int cl = (int)commandox.ExecuteScalar();
                    // Reached when the card's client type has no enabled price list or the card
                    // matches no client. The client rows are returned without a price-list key and
                    // with idtipocliente blanked. An unknown card reads no rows, so the method
                    // returns an empty list.
                    string comandoclient = "select idcliente,nombre,tarjetamonedero,idtipocliente from clientes  where tarjetamonedero=@tarjeta  ";
                    commandox.CommandText = comandoclient;
                    reader = commandox.ExecuteReader(CommandBehavior.SingleResult);
                    while (reader.Read())
                    {
                        Listaprecioclients objbjeto = new Listaprecioclients();
                        objbjeto.FKPriceList = Guid.Empty;
                        objbjeto.idcliente = reader.IsDBNull(0) ? "" : reader.GetString(0);
                        objbjeto.nombre = reader.IsDBNull(1) ? "" : reader.GetString(1);
                        objbjeto.tarjetamonedero = reader.IsDBNull(2) ? "" : reader.GetString(2);
                        objbjeto.idtipocliente = "";

                        LStOpe.Add(objbjeto);
                    }

                    reader.Close();
                    con.Close();
                }
            }
            catch (Exception e)
            {
                ManejaErrores("ObtenerListas Lista de precios por tipo de cliente", e, reader, con);
            }
            return LStOpe;
        }

         /// <summary>
        /// Obtenemos los productos de las listas de precios por kiosko
        /// </summary>
        /// <returns> Lista de Modificadores de Productos</returns>
        public List<ProductPriceLists> ObtenerProductosPorFKPrice(Guid fkpricelist)
       {
            List<ProductPriceLists> LStOpe = new List<ProductPriceLists>();
            SqlConnection conn = new SqlConnection(cadenaConexion);
            SqlDataReader reader = null;
            
             try 
            {
                conn.Open();
                SqlCommand comand = conn.CreateCommand();
                comand.Connection = conn;
                // Typed as UniqueIdentifier so the column is compared as a GUID. The query returns
                // every product row of that one list, ordered by idproducto, whether or not isUse
                // is set.
                comand.Parameters.Add("@fkpricelist", SqlDbType.UniqueIdentifier).Value = fkpricelist;
                string comando = "SELECT ProductPriceListId,Price,IsOpenPrice,isUse,idproducto,FKPriceList FROM ProductPriceLists where FKPriceList=@fkpricelist ORDER BY FKPriceList,idproducto";

                comand.CommandText = comando;
                reader = comand.ExecuteReader(CommandBehavior.SingleResult);

                while (reader.Read())
                {
                    ProductPriceLists pric = new ProductPriceLists();
                    pric.ProductPriceListsId = reader.GetGuid(0);
                    // This query computes no tax-inclusive price, so newPrice, the tax rates, the
                    // group fields and the description keep their defaults (0, null, false) in the
                    // JSON.
                    pric.Price = reader.IsDBNull(1) ? 0 : reader.GetDecimal(1);
                    pric.isOpenPrice = reader.IsDBNull(2) ? false : (reader.GetBoolean(2));
                    pric.isUse = reader.IsDBNull(3) ? false : (reader.GetBoolean(3));
                    pric.idproducto = reader.IsDBNull(4) ? "" : reader.GetString(4);
                    pric.FKPriceList = reader.GetGuid(5);
                    LStOpe.Add(pric);
                }

                reader.Close();
                conn.Close();
                }
            catch (Exception e)
            {
                ManejaErrores("ObtenerProductosPorFKPrice", e, reader, conn);
             }
            return LStOpe;
        }

        public List<ProductPriceLists> ObtenerProductosPricelist()
        {
            List<ProductPriceLists> LStOpe = new List<ProductPriceLists>();
            SqlConnection conn = new SqlConnection(cadenaConexion);
            SqlDataReader reader = null;

            try
            {
                conn.Open();
                SqlCommand comand = conn.CreateCommand();
                comand.Connection = conn;
                // Covers every price list at once. newPrice is the list price after adding the
                // three product tax percentages, rounded to two decimals. Example: Price 10.50
                // with impuesto1 16, impuesto2 0 and impuesto3 0 gives 10.50 × 1.16 = 12.18. The
                // inner join to productosdetalle drops list rows whose product has no detail row.
                // Rows come ordered by FKPriceList, then idproducto.
                string comando = "select PL.productpricelistid,PL.price,PL.isopenprice,PL.isuse,PL.idproducto ,PL.fkpricelist,ROUND(pl.Price * (1 + (pd.impuesto1 + pd.impuesto2 + pd.impuesto3) / 100), 2)  AS newPrice  from ProductPriceLists AS PL INNER JOIN productosdetalle PD ON pl.idproducto=pd.idproducto  ORDER BY FKPriceList,idproducto";

                comand.CommandText = comando;
                reader = comand.ExecuteReader(CommandBehavior.SingleResult);

                while (reader.Read())
                {
                    ProductPriceLists pric = new ProductPriceLists();
                    pric.ProductPriceListsId = reader.GetGuid(0);
                    pric.Price = reader.IsDBNull(1) ? 0 : reader.GetDecimal(1);
                    pric.isOpenPrice = reader.IsDBNull(2) ? false : (reader.GetBoolean(2));
                    pric.isUse = reader.IsDBNull(3) ? false : (reader.GetBoolean(3));
                    pric.idproducto = reader.IsDBNull(4) ? "" : reader.GetString(4);
                    pric.FKPriceList = reader.GetGuid(5);
                    pric.newPrice = reader.IsDBNull(6) ? 0 : reader.GetDecimal(6);
                    LStOpe.Add(pric);
                }

                reader.Close();
                conn.Close();
            }
            catch (Exception e)
            {
                ManejaErrores("ObtenerProductosPorFKPrice", e, reader, conn);
            }
            return LStOpe;
        }
        /// <summary>
        /// Obtener todos los productos de cada lista de precios (Asignados o no para la venta en salones)
        /// </summary>
        /// <returns> Tabla de precios para vista de proveedores</returns>
        public List<ProductPriceLists> ObtenerProductos()
        {
            List<ProductPriceLists> LStOpe = new List<ProductPriceLists>();
            SqlConnection conn = new SqlConnection(cadenaConexion);
            SqlDataReader reader = null;

            try
            {
                conn.Open();
                SqlCommand comand = conn.CreateCommand();
                comand.Connection = conn;

                // Returns every product on every list, used for sale or not, with its description,
                // group, group name and classification, the tax-inclusive newPrice computed as in
                // ObtenerProductosPricelist, and the three tax rates. modified is always the
                // literal 0, so it is read as an int. compuesto works like this: TOP(1) 1 gives 1
                // when at least one gruposmodificadoresproductos row exists for the product, no
                // row gives NULL, ISNULL turns that into 0, and the CAST makes it a bit so that
                // GetBoolean can read it.
                string comando = "SELECT PPL.*,p.descripcion,ROUND(PPL.Price * (1 + (pd.impuesto1 + pd.impuesto2 + pd.impuesto3) / 100), 2)  AS  newPrice,p.idgrupo,g.descripcion AS nombregrupo,0 AS modified, pd.impuesto1,pd.impuesto2,pd.impuesto3,  CAST(ISNULL((SELECT TOP(1) 1 FROM gruposmodificadoresproductos AS gpm WHERE gpm.idproducto = p.idproducto), 0) AS bit)  AS compuesto, g.clasificacion FROM productos AS p INNER JOIN ProductPriceLists AS PPL ON p.idproducto = PPL.idproducto  INNER JOIN grupos AS g ON g.idgrupo = p.idgrupo INNER JOIN productosdetalle AS pd ON pd.idproducto = p.idproducto";

                comand.CommandText = comando;
                reader = comand.ExecuteReader(CommandBehavior.SingleResult);

                while (reader.Read())
                {
                    ProductPriceLists pric = new ProductPriceLists();
                    // Ordinals 0 to 5 come from PPL.*, so they rely on ProductPriceLists keeping
                    // the column order that ObtenerProductosPorFKPrice names explicitly; the later
                    // ordinals follow the explicit select list.
                    pric.ProductPriceListsId = reader.GetGuid(0);
                    pric.Price = reader.IsDBNull(1) ? 0 : reader.GetDecimal(1);
                    pric.isOpenPrice = reader.IsDBNull(2) ? false : (reader.GetBoolean(2));
                    pric.isUse = reader.IsDBNull(3) ? false : (reader.GetBoolean(3));
                    // Trimmed, like the idproducto returned by ObtenerModificadorPriceList, so the
                    // two can be matched by plain string equality.
                    pric.idproducto =  reader.IsDBNull(4) ? "" :  reader.GetString(4).Trim();
                    pric.FKPriceList = reader.GetGuid(5);
                    pric.descripción = reader.IsDBNull(6) ? "" :  reader.GetString(6);
                    pric.newPrice = reader.IsDBNull(7) ? 0 : reader.GetDecimal(7);
                    pric.idgrupo = reader.IsDBNull(8) ? "" : reader.GetString(8);
                    pric.nombregrupo = reader.IsDBNull(9) ? "" : reader.GetString(9);
                    pric.modified = reader.IsDBNull(10) ? 0 : reader.GetInt32(10);
                    pric.impuesto1 = reader.IsDBNull(11) ? 0 : reader.GetDecimal(11);
                    pric.impuesto2 = reader.IsDBNull(12) ? 0 : reader.GetDecimal(12);
                    pric.impuesto3 = reader.IsDBNull(13) ? 0 : reader.GetDecimal(13);
                    pric.compuesto = reader.IsDBNull(14) ? false : reader.GetBoolean(14);
                    pric.clasificacion = reader.IsDBNull(15) ? 1 : reader.GetDecimal(15);
                    LStOpe.Add(pric);
                }

                reader.Close();
                conn.Close();
            }
            catch (Exception e)
            {
                ManejaErrores("ObtenerProductosPorFKPrice", e, reader, conn);
            }
            return LStOpe;
        }

        public List<ModifiersPriceLists> ObtenerModificadorPriceList()
        {
            List<ModifiersPriceLists> LStOpe = new List<ModifiersPriceLists>();
            SqlConnection conn = new SqlConnection(cadenaConexion);
            SqlDataReader reader = null;

            try
            {
                conn.Open();
                SqlCommand comand = conn.CreateCommand();
                comand.Connection = conn;
                // Returns each modifier price row together with the product it belongs to, reached
                // through the gruposmodificadoresproductos link, the modifier's own product
                // description as nombremodificador, and its modifier group. The inner joins drop
                // rows whose modifier, link or group is missing. Ordinals 0 to 4 come from MPL.*,
                // read in the order id, modifier key, price, list key, link key.
                string comando = "SELECT MPL.*,gmp.idproducto,p.descripcion AS nombremodificador,gmp.idgruposmodificadores,gm.descripcion AS nombregrupomodificador FROM ModifiersPriceLists AS MPL INNER JOIN productos AS p ON p.idproducto = MPL.FKidmodificador INNER JOIN gruposmodificadoresproductos AS gmp ON gmp.id = MPL.FKidgrupomodificadoresproductos INNER JOIN gruposmodificadores AS gm ON gm.idgruposmodificadores = gmp.idgruposmodificadores";

                comand.CommandText = comando;
                reader = comand.ExecuteReader(CommandBehavior.SingleResult);

                while (reader.Read())
                {
                    ModifiersPriceLists priceLists = new ModifiersPriceLists();
                    priceLists.ModifierPriceListId = reader.IsDBNull(0) ? Guid.Empty : reader.GetGuid(0);
                    priceLists.FKidmodificador = reader.IsDBNull(1) ? "" : reader.GetString(1);
                    priceLists.precio = reader.IsDBNull(2) ? 0 : reader.GetDecimal(2);
                    priceLists.FKPriceList = reader.IsDBNull(3) ? Guid.Empty : reader.GetGuid(3);
                    priceLists.FKidgrupomodificadoresproductos = reader.IsDBNull(4) ? Guid.Empty : reader.GetGuid(4);
                    priceLists.idproducto = reader.GetString(5).Trim();
                    priceLists.nombremodificador = reader.IsDBNull(6) ? "" : reader.GetString(6);
                    // Group ids are trimmed so padded codes compare equal to unpadded ones.
                    priceLists.idgruposmodificadores = reader.IsDBNull(7) ? "" : reader.GetString(7).Trim();
                    priceLists.nombregrupomodificador = reader.IsDBNull(8) ? "" : reader.GetString(8);
                    LStOpe.Add(priceLists);
                }

                reader.Close();
                conn.Close();
            }
            catch (Exception e)
            {
                ManejaErrores("ObtenerModificadorPriceList", e, reader, conn);
            }
            return LStOpe;
        }

        public string obternetFkPriceList(string id)
        {
            string resultado = "";
            Guid p;
            string lista = "";
            SqlDataReader reader = null;
            SqlConnection con = new SqlConnection(cadenaConexion);

            try
            {
                con.Open();
                SqlCommand commandox = con.CreateCommand();
                commandox.Connection = con;
                commandox.Parameters.Add("@idarea", SqlDbType.VarChar).Value = id;
                string comandoox = "SELECT FKPriceList FROM SalesAreaPriceList where FKIdarearestaurant=@idarea";
                commandox.CommandText = comandoox;
                // The loop keeps only the GUID of the last row read, so an area linked to several
                // lists returns just one of them; with no ORDER BY, the order of the rows is up to
                // the server. An area with no link leaves the result empty.
                reader = commandox.ExecuteReader(CommandBehavior.SingleResult);

                while (reader.Read())
                {
                    p = reader.GetGuid(0);
                    resultado = p.ToString();
                }

                reader.Close();
                con.Close();
            }
            catch (Exception e)
            {
                ManejaErrores("obternetFkPriceList", e, reader, con);
            }
            // Guid.ToString gives lower-case hex in the 8-4-4-4-12 form, and the caller receives
            // it upper-cased, e.g. 3f2504e0-4f89-11d3-9a0c-0305e82c3301 becomes
            // 3F2504E0-4F89-11D3-9A0C-0305E82C3301. No matching row and a failed query both return
            // an empty string.
            lista = resultado.ToUpper();
            return lista;
        }
        
        /// <summary>
        /// Logs only the exception message under the caller's title, without a stack trace, then
        /// closes the connection. Close does nothing on a connection that never opened, so a
        /// failure in Open does not raise a second exception here. The reader is still null when
        /// the failure came before ExecuteReader, hence the null check before it is closed.
        /// </summary>
        public void ManejaErrores(string titulo, Exception e, SqlDataReader reader, SqlConnection con)
        {
            l.GuardaLog(titulo, e.Message);
            con.Close();
            if (reader != null)
                if (!reader.IsClosed)
                {
                    reader.Close();
                }
        }
    }
}
