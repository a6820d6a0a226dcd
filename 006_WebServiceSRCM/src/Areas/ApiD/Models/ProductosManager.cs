/*
 * Reads restaurant products from SQL Server and maps each row to a Productos or ProductoSimple
 * object for the ApiD controllers. The connection string and the configured version string are
 * static and shared by all instances, and the version decides whether SOFTRESTAURANT10-only
 * columns and the kiosk price-list path are used. ObtenerProductos runs a fixed query inside a
 * transaction and rethrows on failure. obtenerProductosMenuElectronico first probes the schema and
 * settings to assemble its SELECT text. It and validaBloqueado both log failures through Logs and
 * return whatever list they built before the error.
 */
using CadConexion;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
using System.Configuration;
using WebServiceSRCM.Security;
using System.Data;

namespace WebServiceSRCM.Areas.ApiD.Models
{
    public class ProductosManager
    {
        /// <summary>
        /// Static initializers run in textual order, so cc has to stay above cadenaConexion, which
        /// is computed from it once per AppDomain.
        /// </summary>
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        /// <summary>
        /// Compared with the exact string SOFTRESTAURANT10 to switch on extra columns and the kiosk
        /// price-list lookup.
        /// </summary>
        public static string versionSR = ConfigurationManager.AppSettings["softrestaurant"];
        private static string cadenaConexion = cc.getConnectionString();
        /// <summary>
        /// Each manager has its own Logs, and every catch below writes the step name and the
        /// exception message through it.
        /// </summary>
        private Logs l = new Logs();

        /// <summary>
        /// Returns every dining-room product that is not blocked, with its weekday price windows
        /// and flags. The list is empty when ValidacionesBD.Disparador() reports a nonzero value.
        /// Unlike the other methods, failures here are logged and rethrown, so the caller sees the
        /// exception.
        /// </summary>
        public List<Productos> ObtenerProductos()
        {
            ValidacionesBD vbd = new ValidacionesBD();
            // Only d == 0 lets the query run. Any other value skips to the final close and returns
            // an empty list.
            int d = vbd.Disparador();
            List<Productos> Productos = new List<Productos>();
            SqlConnection connection = new SqlConnection(cadenaConexion);
            connection.Open();
            SqlCommand command = connection.CreateCommand();
            SqlTransaction transaction;
            string concatColumn = "";

            // The command must be given the transaction, because SqlClient refuses to run a
            // command on a connection that has a pending local transaction not assigned to that
            // command.
            transaction = connection.BeginTransaction();
            command.Connection = connection;
            command.Transaction = transaction;
            if (versionSR.Equals("SOFTRESTAURANT10"))
            {
                // Appended as the 51st column (ordinal 50), after a leading comma and before FROM.
                // The reader reads ordinal 50 only under the same version test, so both checks
                // must change together.
                concatColumn = ", pd.ocultarmitades ";
            }
            if (d == 0)
            {
                try
                {
                    // The reader maps by position, so the column order here fixes the ordinals:
                    // idproducto is 0, preciodomingo is 28, idsubgrupo is 48, and inserting a
                    // column shifts every later one. DISTINCT removes only fully identical rows,
                    // so a product in two subgroups still yields two rows that differ in
                    // idsubgrupo.
                    string sql = @"SELECT distinct p.idproducto, descripcion, idgrupo,ISNULL(p.nombrecorto,'')nombrecorto, pd.precio, pd.favorito, pd.impuesto1 , bloqueado, lunesinicio, lunesfin, preciolunes, martesinicio, martesfin, preciomartes,miercolesinicio, miercolesfin, preciomiercoles, juevesinicio, juevesfin, preciojueves,viernesinicio, viernesfin, precioviernes, sabadoinicio, sabadofin, preciosabado,domingoinicio, domingofin, preciodomingo, isnull(extmenu, 'no')extension, permitirprodcompenmodif, pd.secuenciacompuesto, pd.finalizarsecuenciacompuesto,pd.aplicalunes,pd.aplicamartes,pd.aplicamiercoles,pd.aplicajueves,pd.aplicaviernes,pd.aplicasabado,pd.aplicadomingo, pd.lunesdiasalida, pd.martesdiasalida, pd.miercolesdiasalida,pd.juevesdiasalida,pd.viernesdiasalida, pd.sabadodiasalida,pd.domingodiasalida, pd.precioabierto,isnull(idsubgrupo,'') idsubgrupo,  pd.usarmultiplicadorprodcomp " + concatColumn + "FROM productos as p inner join productosdetalle as pd on p.idproducto=pd.idproducto"
   + " left join subgruposproductos sgp on pd.idproducto = sgp.idproducto"
   + " where p.usarcomedor=1"
   + " and pd.bloqueado=0";

                    command.CommandText = sql;
                    SqlDataReader dataReader = command.ExecuteReader();

                    while (dataReader.Read())
                    {
                        Productos c = new Productos();
                        // Every read checks IsDBNull first and falls back to "" for text, 0 for
                        // numbers and false for flags.
                        c.Idproducto = dataReader.IsDBNull(0) ? "" : dataReader.GetString(0);
                        c.Descripcion = dataReader.IsDBNull(1) ? "" : dataReader.GetString(1);
                        c.Idgrupo = dataReader.IsDBNull(2) ? "" : dataReader.GetString(2);
                        c.Nombrecorto = dataReader.IsDBNull(3) ? "" : dataReader.GetString(3).Trim();
                        c.precio = dataReader.IsDBNull(4) ? new Decimal(0) : dataReader.GetDecimal(4);
                        c.favorito = !dataReader.IsDBNull(5) && dataReader.GetBoolean(5);
                        // impuesto1 is selected at ordinal 6 but never read, so impuesto is always
                        // 0.
                        c.impuesto = new Decimal(0);
                        c.bloqueado = !dataReader.IsDBNull(7) && dataReader.GetBoolean(7);
                        c.lunesinicio = dataReader.IsDBNull(8) ? "" : dataReader.GetString(8);
                        c.lunesfin = dataReader.IsDBNull(9) ? "" : dataReader.GetString(9);
                        c.preciolunes = dataReader.IsDBNull(10) ? new Decimal(0) : dataReader.GetDecimal(10);
                        c.martesinicio = dataReader.IsDBNull(11) ? "" : dataReader.GetString(11);
                        c.martesfin = dataReader.IsDBNull(12) ? "" : dataReader.GetString(12);
                        c.preciomartes = dataReader.IsDBNull(13) ? new Decimal(0) : dataReader.GetDecimal(13);
                        c.miercolesinicio = dataReader.IsDBNull(14) ? "" : dataReader.GetString(14);
                        c.miercolesfin = dataReader.IsDBNull(15) ? "" : dataReader.GetString(15);
                        c.preciomiercoles = dataReader.IsDBNull(16) ? new Decimal(0) : dataReader.GetDecimal(16);
                        c.juevesinicio = dataReader.IsDBNull(17) ? "" : dataReader.GetString(17);
                        c.juevesfin = dataReader.IsDBNull(18) ? "" : dataReader.GetString(18);
                        c.preciojueves = dataReader.IsDBNull(19) ? new Decimal(0) : dataReader.GetDecimal(19);
                        c.viernesinicio = dataReader.IsDBNull(20) ? "" : dataReader.GetString(20);
                        c.viernesfin = dataReader.IsDBNull(21) ? "" : dataReader.GetString(21);
                        c.precioviernes = dataReader.IsDBNull(22) ? new Decimal(0) : dataReader.GetDecimal(22);
                        c.sabadoinicio = dataReader.IsDBNull(23) ? "" : dataReader.GetString(23);
                        c.sabadofin = dataReader.IsDBNull(24) ? "" : dataReader.GetString(24);
                        c.preciosabado = dataReader.IsDBNull(25) ? new Decimal(0) : dataReader.GetDecimal(25);
                        c.domingoinicio = dataReader.IsDBNull(26) ? "" : dataReader.GetString(26);
                        c.domingofin = dataReader.IsDBNull(27) ? "" : dataReader.GetString(27);
                        c.preciodomingo = dataReader.IsDBNull(28) ? new Decimal(0) : dataReader.GetDecimal(28);
                        c.extension = dataReader.IsDBNull(29) ? "" : dataReader.GetString(29).Trim();
                        c.permitirprodcompenmodif = !dataReader.IsDBNull(30) && dataReader.GetBoolean(30);
                        c.secuenciacompuesto = !dataReader.IsDBNull(31) && dataReader.GetBoolean(31);
                        c.finalizarsecuenciacompuesto = !dataReader.IsDBNull(32) && dataReader.GetBoolean(32);
                        c.aplicalunes = !dataReader.IsDBNull(33) && dataReader.GetBoolean(33);
                        c.aplicamartes = !dataReader.IsDBNull(34) && dataReader.GetBoolean(34);
                        c.aplicamiercoles = !dataReader.IsDBNull(35) && dataReader.GetBoolean(35);
                        c.aplicajueves = !dataReader.IsDBNull(36) && dataReader.GetBoolean(36);
                        c.aplicaviernes = !dataReader.IsDBNull(37) && dataReader.GetBoolean(37);
                        c.aplicasabado = !dataReader.IsDBNull(38) && dataReader.GetBoolean(38);
                        c.aplicadomingo = !dataReader.IsDBNull(39) && dataReader.GetBoolean(39);
                        // The diasalida columns are read as decimal and cast to int, which
                        // truncates: 1.0 becomes 1 and 2.9 becomes 2. A column of another SQL type
                        // makes GetDecimal throw.
                        c.lunesdiasalida = dataReader.IsDBNull(40) ? 0 : (int)dataReader.GetDecimal(40);
                        c.martesdiasalida = dataReader.IsDBNull(41) ? 0 : (int)dataReader.GetDecimal(41);
                        c.miercolesdiasalida = dataReader.IsDBNull(42) ? 0 : (int)dataReader.GetDecimal(42);
                        c.juevesdiasalida = dataReader.IsDBNull(43) ? 0 : (int)dataReader.GetDecimal(43);
                        c.viernesdiasalida = dataReader.IsDBNull(44) ? 0 : (int)dataReader.GetDecimal(44);
                        c.sabadodiasalida = dataReader.IsDBNull(45) ? 0 : (int)dataReader.GetDecimal(45);
                        c.domingodiasalida = dataReader.IsDBNull(46) ? 0 : (int)dataReader.GetDecimal(46);
                        // precioabierto goes through the same truncating decimal-to-int cast.
                        c.precioabierto = dataReader.IsDBNull(47) ? 0 : (int)dataReader.GetDecimal(47);
                        c.idsubgrupo = dataReader.IsDBNull(48) ? "" : dataReader.GetString(48);
                        c.usarmultiplicadorprodcomp = !dataReader.IsDBNull(49) && dataReader.GetBoolean(49);
                        if (versionSR.Equals("SOFTRESTAURANT10"))
                        {
                            c.ocultarmitades = !dataReader.IsDBNull(50) && dataReader.GetBoolean(50);
                        }

                        Productos.Add(c);
                    }
                    dataReader.Close();
                    command.ExecuteNonQuery();
                    transaction.Commit();
                    Console.WriteLine("Se ejecuto correctamente la transacción");
                }
                catch (Exception ex)
                {
                    // On failure the method logs, attempts a rollback whose own failure is only
                    // logged, closes the connection, and then rethrows the original exception with
                    // its stack intact.
                    l.GuardaLog("Consultando Productos", ex.Message);
                    try
                    {
                        transaction.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Productos", ex2.Message);
                    }
                    connection.Close();
                    throw;
                }
            }
            // Reached both on success and when d is nonzero; in the nonzero case the list is
            // empty.
            connection.Close();
            return Productos;
        }

        /// <summary>
        /// Builds the menu query at runtime from what the database offers: optional label columns,
        /// an optional delivery description and an optional price-list join. It then maps every
        /// visible, unblocked dining-room product. Errors are logged and swallowed, so an empty
        /// result can mean either no products or a failure.
        /// </summary>
        public List<Productos> obtenerProductosMenuElectronico(bool usarDescripcionDelivery = false, bool iskiosko = false, string fkpricelist = "0")
        {
            List<Productos> productos = new List<Productos>();
            using (SqlConnection connection = new SqlConnection(cadenaConexion))
            {
                try
                {
                    connection.Open();
                    SqlCommand command = connection.CreateCommand();
                    string cadidetiqueta = "";
                    string cadcoditetiquetadescr = "";
                    string descripcion = "descripcion_detalle";
                    string joindeliverry = "";
                    string retailColumns = "";
                    string innerRetail = "";
                    string cadTipoPrecio = "TRUE";
                    string iscurrentPriceList = fkpricelist;
                    string isretailuse = "";
                    string use_PL = "FALSE";

                    // Validar si columna existe en productos[id_etiqueta]
                    command.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='id_etiqueta' and so.name='productos')  SELECT 1  ELSE  SELECT 0 ";
                    // The probe returns a literal 1 or 0, which ExecuteScalar boxes as int, so the
                    // cast holds.
                    int idetiqueta = (int)command.ExecuteScalar();
                    if (idetiqueta == 1)
                    {
                        // The leading comma lets this text follow calorias directly. The reader
                        // finds the column by name, not by position.
                        cadidetiqueta = ",id_etiqueta";
                    }
                    // Validar si columna exite en productos [id_etiqueta_descripcion]
                    command.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='id_etiqueta_descripcion' and so.name='productos')  SELECT 1  ELSE  SELECT 0 ";
                    int idetiquetadescripcion = (int)command.ExecuteScalar();
                    if (idetiquetadescripcion == 1)
                    {
                        cadcoditetiquetadescr = ",id_etiqueta_descripcion ";
                    }

                    // Three checks run in turn: the table, the config column, then the config
                    // value. Only when all three pass is the description swapped, so schemas
                    // without them keep plain descripcion_detalle.
                    if (usarDescripcionDelivery)
                    {
                        //Consulta si existe la tabla productosdelivery [nombre]
                        command.CommandText = "IF Exists(select * from sysobjects where name='productosdelivery')  SELECT 1  ELSE  SELECT 0 ";
                        int existetabladelivery = (int)command.ExecuteScalar();
                        if (existetabladelivery == 1)
                        {
                            // Consulta si la colulmna existe en configuracionkiosco [UsarDescripcionDelivery]
                            command.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='UsarDescripcionDelivery' and so.name='ConfiguracionKiosco')  SELECT 1  ELSE  SELECT 0 ";
                            int columnaUsarDescripcionDelivery = (int)command.ExecuteScalar();
                            if (columnaUsarDescripcionDelivery == 1)
                            {
                                // Consulta si configuracion tiene usar descripcion delivery
                                command.CommandText = "select UsarDescripcionDelivery from ConfiguracionKiosco";
                                // "as Boolean?" turns DBNull, a missing row or any non-bit value
                                // into null, which is not == true. Only a stored true enables the
                                // delivery description.
                                if ((command.ExecuteScalar() as Boolean?) == true)
                                {
                                    // Keeps descripcion_detalle when it is non-empty, otherwise
                                    // uses the trimmed delivery description, or '' when there is
                                    // none. The alias keeps the column name the reader expects at
                                    // ordinal 49.
                                    descripcion = "ISNULL(NULLIF(descripcion_detalle, ''),rtrim(ltrim(ISNULL(pdv.descripcion,'')))) as descripcion_detalle";
                                    // Only delivery rows with idapp=1 are joined. Because this is
                                    // a left join, products without such a row still appear.
                                    joindeliverry = "left join productosdelivery pdv on pdv.idproducto=pd.idproducto and idapp=1 ";
                                }
                            }
                        }
                    }

                    // The price-list setting is read only for kiosk calls on SOFTRESTAURANT10. All
                    // other calls keep use_PL at "FALSE".
                    if (iskiosko && versionSR.Equals("SOFTRESTAURANT10"))
                    {
                        SqlDataReader myReader = null;
                        try
                        {
                            string sql = "SELECT field_value FROM app_settings WHERE app_id=1 AND " + "  field=@use_PL";

                            // The parameter stays on the command for every later query, where it
                            // is simply not referenced.
                            command.Parameters.Add("@use_PL", SqlDbType.NVarChar).Value = "use_PL";
                            command.CommandText = sql;

                            myReader = command.ExecuteReader();
                            if (myReader.Read())
                            {
                                // Only the first matching row is used. If no row matches, use_PL
                                // keeps "FALSE".
                                use_PL = myReader.IsDBNull(0) ? "" : myReader.GetString(0);
                            }
                            myReader.Close();

                        }
                        catch (Exception ex)
                        {
                            if (myReader != null && !myReader.IsClosed)
                            {
                                myReader.Close();
                            }
                            l.GuardaLog("No se consulto use_PL porque no existe la columna en app_settings", ex.Message);
                        }
                    }

                    // string.Equals is ordinal and case-sensitive, so only the exact value "TRUE"
                    // enables price lists; "true" or "True" do not.
                    if (string.Equals(use_PL,cadTipoPrecio))
                    {
                        // "0" means the caller supplied no price list. The list is then taken from
                        // the first area with idtiposervicio=3 that has one, ordered by
                        // idarearestaurant.
                        if (string.Equals(iscurrentPriceList, "0"))
                        {
                            command.CommandText = "select top 1 FKPriceList from areasrestaurant as area  inner join SalesAreaPriceList as areaprice on area.idarearestaurant=areaprice.FKIdarearestaurant where idtiposervicio=3 order by idarearestaurant";
                            object priceList = command.ExecuteScalar();
                            // If no such area exists, price-list mode is turned off entirely
                            // rather than querying with "0".
                            if (priceList == null || priceList == DBNull.Value) use_PL = "FALSE"; else iscurrentPriceList = priceList.ToString();
                        }
                    }
                    // Tested again because the block above may have reset use_PL.
                    if (string.Equals(use_PL, cadTipoPrecio))
                    {
                        // newPrice adds the three tax percentages to the list price and rounds to
                        // two places. For example, Price 100.00 with impuesto1 16, impuesto2 0 and
                        // impuesto3 0 gives ROUND(100 * 1.16, 2) = 116.00. The six columns must
                        // stay in this order because the reader reads them by offset from
                        // ProductPriceListId.
                        retailColumns = ",ppl.ProductPriceListId,ppl.Price,ppl.IsOpenPrice,ppl.isUse,ppl.FKPriceList,ROUND(ppl.Price * (1 + (pd.impuesto1 + pd.impuesto2 + pd.impuesto3) / 100), 2)  AS newPrice";
                        // This is an inner join, so products that are absent from the chosen list
                        // drop out of the menu.
                        innerRetail = " inner join ProductPriceLists  as ppl on  p.idproducto=ppl.idproducto ";
                        isretailuse = " and ppl.FKPriceList=@fkpricelist and ppl.isuse=1";
                        // The value is bound as a string and compared with FKPriceList, which the
                        // reader treats as a Guid. A value that cannot convert makes the query
                        // fail, and the catch then returns an empty list.
                        command.Parameters.AddWithValue("@fkpricelist", iscurrentPriceList);
                    }

                    // ISNULL supplies defaults so the reader can skip null checks for these
                    // columns: day windows default to 12:00:00 AM through 11:59:59 PM, day prices
                    // to 0, the aplica flags to 0 and the diasalida values to 1. Besides
                    // usarcomedor=1 and bloqueado=0, a product must have visible_menu=1, and a
                    // NULL there counts as hidden.
                    command.CommandText = "SELECT p.idproducto, p.descripcion, idgrupo,ISNULL(p.nombrecorto,'')nombrecorto, pd.precio, pd.favorito, pd.impuesto1 , bloqueado, isnull(lunesinicio,'12:00:00 AM')lunesinicio, isnull(lunesfin,'11:59:59 PM')lunesfin, isnull(preciolunes,0)preciolunes,isnull(martesinicio, '12:00:00 AM')martesinicio, isnull(martesfin, '11:59:59 PM')martesfin, isnull(preciomartes, 0)preciomartes,isnull(miercolesinicio, '12:00:00 AM')miercolesinicio, isnull(miercolesfin, '11:59:59 PM')miercolesfin, isnull(preciomiercoles, 0)preciomiercoles, isnull(juevesinicio, '12:00:00 AM')juevesinicio, isnull(juevesfin, '11:59:59 PM')juevesfin, isnull(preciojueves, 0)preciojueves,isnull(viernesinicio, '12:00:00 AM')viernesinicio, isnull(viernesfin, '11:59:59 PM')viernesfin, isnull(precioviernes, 0)precioviernes, isnull(sabadoinicio, '12:00:00 AM')sabadoinicio, isnull(sabadofin, '11:59:59 PM')sabadofin, isnull(preciosabado, 0)preciosabado,isnull(domingoinicio, '12:00:00 AM')domingoinicio, isnull(domingofin, '11:59:59 PM')domingofin, isnull(preciodomingo, 0)preciodomingo, isnull(extmenu, 'no')extension, permitirprodcompenmodif, pd.secuenciacompuesto, pd.finalizarsecuenciacompuesto,isnull(pd.aplicalunes,0)aplicalunes,isnull(pd.aplicamartes,0)aplicamartes,isnull(pd.aplicamiercoles,0)aplicamiercoles,isnull(pd.aplicajueves,0)aplicajueves,isnull(pd.aplicaviernes,0)aplicaviernes,isnull(pd.aplicasabado,0)aplicasabado,isnull(pd.aplicadomingo,0)aplicadomingo, isnull(pd.lunesdiasalida,1)lunesdiasalida, isnull(pd.martesdiasalida,1)martesdiasalida, isnull(pd.miercolesdiasalida,1)miercolesdiasalida,isnull(pd.juevesdiasalida,1)juevesdiasalida,isnull(pd.viernesdiasalida,1)viernesdiasalida, isnull(pd.sabadodiasalida,1)sabadodiasalida,isnull(pd.domingodiasalida,1)domingodiasalida, pd.precioabierto,isnull(idsubgrupo,'') idsubgrupo, " + descripcion + ",calorias" + cadidetiqueta + cadcoditetiquetadescr + retailColumns + " FROM productos as p inner join productosdetalle as pd on p.idproducto=pd.idproducto" + " left join subgruposproductos sgp on pd.idproducto = sgp.idproducto " + joindeliverry + innerRetail + "where p.usarcomedor=1 " + " and pd.bloqueado = 0 and isnull(visible_menu, 0) = 1" + isretailuse;

                    // The using block disposes the reader before the outer using closes the
                    // connection.
                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            Productos producto = new Productos();
                            // There are no IsDBNull checks here. A NULL in a column without an
                            // ISNULL default, such as precio, favorito or calorias, throws; the
                            // catch logs it, and the products added before that row are still
                            // returned.
                            producto.Idproducto = dataReader.GetString(0);
                            producto.Descripcion = dataReader.GetString(1);
                            producto.Idgrupo = dataReader.GetString(2);
                            producto.Nombrecorto = dataReader.GetString(3).Trim();
                            producto.precio = dataReader.GetDecimal(4);
                            producto.favorito = dataReader.GetBoolean(5);
                            producto.impuesto = new Decimal(0);
                            producto.bloqueado = dataReader.GetBoolean(7);
                            producto.lunesinicio = dataReader.GetString(8);
                            producto.lunesfin = dataReader.GetString(9);
                            producto.preciolunes = dataReader.GetDecimal(10);
                            producto.martesinicio = dataReader.GetString(11);
                            producto.martesfin = dataReader.GetString(12);
                            producto.preciomartes = dataReader.GetDecimal(13);
                            producto.miercolesinicio = dataReader.GetString(14);
                            producto.miercolesfin = dataReader.GetString(15);
                            producto.preciomiercoles = dataReader.GetDecimal(16);
                            producto.juevesinicio = dataReader.GetString(17);
                            producto.juevesfin = dataReader.GetString(18);
                            producto.preciojueves = dataReader.GetDecimal(19);
                            producto.viernesinicio = dataReader.GetString(20);
                            producto.viernesfin = dataReader.GetString(21);
                            producto.precioviernes = dataReader.GetDecimal(22);
                            producto.sabadoinicio = dataReader.GetString(23);
                            producto.sabadofin = dataReader.GetString(24);
                            producto.preciosabado = dataReader.GetDecimal(25);
                            producto.domingoinicio = dataReader.GetString(26);
                            producto.domingofin = dataReader.GetString(27);
                            producto.preciodomingo = dataReader.GetDecimal(28);
                            producto.extension = dataReader.GetString(29).Trim();
                            producto.permitirprodcompenmodif = dataReader.GetBoolean(30);
                            producto.secuenciacompuesto = dataReader.GetBoolean(31);
                            producto.finalizarsecuenciacompuesto = dataReader.GetBoolean(32);
                            producto.aplicalunes = dataReader.GetBoolean(33);
                            producto.aplicamartes = dataReader.GetBoolean(34);
                            producto.aplicamiercoles = dataReader.GetBoolean(35);
                            producto.aplicajueves = dataReader.GetBoolean(36);
                            producto.aplicaviernes = dataReader.GetBoolean(37);
                            producto.aplicasabado = dataReader.GetBoolean(38);
                            producto.aplicadomingo = dataReader.GetBoolean(39);
                            // The decimal-to-int cast truncates, as in ObtenerProductos.
                            producto.lunesdiasalida = (int)dataReader.GetDecimal(40);
                            producto.martesdiasalida = (int)dataReader.GetDecimal(41);
                            producto.miercolesdiasalida = (int)dataReader.GetDecimal(42);
                            producto.juevesdiasalida = (int)dataReader.GetDecimal(43);
                            producto.viernesdiasalida = (int)dataReader.GetDecimal(44);
                            producto.sabadodiasalida = (int)dataReader.GetDecimal(45);
                            producto.domingodiasalida = (int)dataReader.GetDecimal(46);
                            producto.precioabierto = (int)dataReader.GetDecimal(47);
                            producto.idsubgrupo = dataReader.GetString(48);
                            // Ordinal 49 is descripcion_detalle or its delivery-aware alias, and
                            // 50 is calorias. The optional columns after these are read by name
                            // because their positions depend on which ones were added.
                            producto.descripcion_detalle = dataReader.GetString(49);
                            producto.calorias = dataReader.GetDecimal(50);
                            if (idetiqueta == 1)
                            {
                                producto.id_etiqueta = dataReader.GetString(dataReader.GetOrdinal("id_etiqueta"));
                            }
                            if (idetiquetadescripcion == 1)
                            {
                                producto.id_etiqueta_descripcion = dataReader.GetString(dataReader.GetOrdinal("id_etiqueta_descripcion"));
                            }
                            if (string.Equals(use_PL, cadTipoPrecio))
                            {
                                // Offsets from ProductPriceListId follow retailColumns: +1 Price,
                                // +2 IsOpenPrice, +3 isUse, +4 FKPriceList, +5 newPrice. Both id
                                // columns are read with GetGuid.
                                int pl = dataReader.GetOrdinal("ProductPriceListId");
                                producto.productpricelistid = dataReader.GetGuid(pl).ToString();
                                producto.price = dataReader.GetDecimal(pl + 1);
                                producto.isopenprice = dataReader.GetBoolean(pl + 2);
                                producto.isuse = dataReader.GetBoolean(pl + 3);
                                producto.fkpricelist = dataReader.GetGuid(pl + 4).ToString();
                                producto.newprice = dataReader.GetDecimal(pl + 5);

                                // The WHERE clause already requires ppl.isuse=1, so every row here
                                // passes and precio becomes the taxed list price. For example,
                                // precio 90 with newPrice 116.00 is sent as 116.00.
                                if (producto.isuse == true)
                                {
                                    producto.precio = dataReader.GetDecimal(pl + 5);
                                }
                            }
                            productos.Add(producto);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is swallowed, and the caller gets the partial or empty list
                    // with no error signal.
                    l.GuardaLog("Obtener Productos Menu", ex.Message);
                }
            }
            return productos;
        }



        /// <summary>
        /// Lists the ids of blocked products. A null or blank id returns all of them. Otherwise the
        /// result has one element when that product is blocked, and none when it is not blocked or
        /// does not exist.
        /// </summary>
        public List<ProductoSimple> validaBloqueado(string idProducto)
        {
            List<ProductoSimple> productos = new List<ProductoSimple>();
            using (SqlConnection connection = new SqlConnection(cadenaConexion))
            {
                try
                {
                    connection.Open();
                    SqlCommand command = connection.CreateCommand();
                    if (!String.IsNullOrWhiteSpace(idProducto))
                    {
                        command.CommandText = "select idproducto from productosdetalle where bloqueado = 1 and idproducto = @idproducto";
                        // The id is passed as a parameter and is never spliced into the SQL text.
                        command.Parameters.AddWithValue("@idproducto", idProducto);
                    }
                    else
                    {
                        command.CommandText = "select idproducto from productosdetalle where bloqueado = 1";
                    }
                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            ProductoSimple producto = new ProductoSimple();
                            producto.Idproducto = dataReader.GetString(0);
                            productos.Add(producto);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and an empty or partial list is returned, which the caller
                    // cannot tell apart from "not blocked".
                    l.GuardaLog("Valida Producto Bloqueado", ex.Message);
                }
            }
            return productos;
        }

    }
}
