/*
 * Loads modifiers for the modifier endpoints, choosing among three SQL queries at run time. With
 * esMenu false a fixed join returns five fields per modifier. With esMenu true the method probes
 * productos for four optional columns and appends each one found, then, for kiosk calls under one
 * configured version, reads a use_PL setting that decides between a query over modificadores and
 * one over the price-list tables filtered to a single FKPriceList. The flags that shaped the
 * SELECT are tested again while reading, so the ordinals line up. All statements share one command
 * and one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using CadConexion;
using System.Configuration;
namespace WebServiceSRCM.Areas.ApiS.Models
{
    public class ModificadorManager
    {

        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        /// <summary>
        /// Static and read once for the type from AppSettings; it is compared only on the kiosk
        /// path.
        /// </summary>
        public static string versionSR = ConfigurationManager.AppSettings["softrestaurant"];
        private static string cadenaConexion = cc.getConnectionString();
        private Logs l = new Logs();

        /// <summary>
        /// Returns an empty list when Disparador() does not return 0. On success the transaction
        /// commits; any exception is logged, the transaction is rolled back and the rows read so
        /// far are returned.
        /// </summary>
        public List<Modificador> ObtenerModificador(bool esMenu, bool iskiosko = false, string areafkpricelist = "0")
        {
            WebServiceSRCM.Security.ValidacionesBD val = new WebServiceSRCM.Security.ValidacionesBD();
            int disparador = val.Disparador();

            List<Modificador> m = new List<Modificador>();

            SqlConnection conexion = new SqlConnection(cadenaConexion);
            conexion.Open();
            SqlCommand comando = conexion.CreateCommand();
            SqlTransaction tran = conexion.BeginTransaction();
            comando.Connection = conexion;
            comando.Transaction = tran;

            if (disparador == 0)
            {
                try
                {
                    string consulta = "";
                    string filtroetiqueta = "";
                    string filtroetiquetadescripcion = "";
                    string filtrocalorias = "";
                    string filtronombrecorto = "";
                    // bsc_flujototal starts as "FALSE", equal to bsc_puus, so unless the use_PL
                    // lookup replaces it the modificadores query is chosen; use_PL holds "TRUE",
                    // the value that later makes the reader take FKPriceList.
                    string bsc_puus = "FALSE";
                    string use_PL = "TRUE";
                    string consulte_total = "";
                    string FKTM = "";
                    string bsc_flujototal = "FALSE";
                    string areafkpricel = areafkpricelist;

                    if (esMenu)
                    {
                        // Each probe returns the int 1 when the named column exists in productos;
                        // a found column fills its select fragment, an absent one leaves it empty,
                        // and the reading loop tests that emptiness to decide which ordinals to
                        // read.
                        comando.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='id_etiqueta' and so.name='productos')  SELECT 1  ELSE  SELECT 0 ";
                        if ((int)comando.ExecuteScalar() == 1)
                        {
                            filtroetiqueta = ",p.id_etiqueta";
                        }

                        comando.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='id_etiqueta_descripcion' and so.name='productos')  SELECT 1  ELSE  SELECT 0 ";
                        if ((int)comando.ExecuteScalar() == 1)
                        {
                            filtroetiquetadescripcion = ",p.id_etiqueta_descripcion ";
                        }

                        comando.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='calorias' and so.name='productos')  SELECT 1  ELSE  SELECT 0 ";
                        if ((int)comando.ExecuteScalar() == 1)
                        {
                            filtrocalorias = ", p.calorias ";
                        }

                        comando.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='nombrecorto' and so.name='productos')  SELECT 1  ELSE  SELECT 0 ";
                        if ((int)comando.ExecuteScalar() == 1)
                        {
                            filtronombrecorto = ", p.nombrecorto ";
                        }

                        // Only kiosk calls whose versionSR equals the single value tested here
                        // read the setting; every other call keeps bsc_flujototal at "FALSE".
                        if (iskiosko && versionSR.Equals("SOFTRESTAURANT10"))
                        {
                            SqlDataReader area_pl = null;

                            // The field name is bound as a parameter, and it stays in
                            // comando.Parameters for every later statement run on this command.
                            comando.Parameters.Add("@use_PL", SqlDbType.NVarChar).Value = "use_PL";
                            string where_PL = "  field=@use_PL";
                            string query_PL = "SELECT field_value FROM app_settings WHERE app_id=1 AND " + where_PL;
                            // A failing lookup is logged and swallowed here, so the method
                            // continues with bsc_flujototal at "FALSE"; the reader is closed in
                            // the catch before the shared command is reused.
                            try
                            {
                                comando.CommandText = query_PL;
                                area_pl = comando.ExecuteReader();
                                if (area_pl.Read())
                                {
                                    // A NULL field_value becomes an empty string, which equals
                                    // neither "FALSE" nor "TRUE": the price-list query is used but
                                    // FKPriceList is not read. The comparisons are case-sensitive,
                                    // so a lowercase "false" also leads to the price-list query.
                                    bsc_flujototal = !area_pl.IsDBNull(0) ? area_pl.GetString(0) : "";
                                }
                                area_pl.Close();
                            }
                            catch (Exception e)
                            {
                                if (area_pl != null && !area_pl.IsClosed)
                                {
                                    area_pl.Close();
                                }
                                l.GuardaLog("No se consulto use_PL porque no existe la columna en app_settings", e.Message);
                            }
                        }

                        // Selects modificadores rows whose idproducto is a visible_menu product,
                        // plus, through the union, rows whose idproducto is itself a modifier of
                        // such a product, then keeps only modifiers whose product has usarcomedor
                        // 1 and whose detail has bloqueado 0.
                        if (string.Equals(bsc_flujototal, bsc_puus))
                        {
                            consulta = @"select m.idproducto,m.idmodificador,m.precio,m.idgruposmodificadores,p.descripcion, p.descripcion_detalle, pd.permitirprodcompenmodif "
                                                       + filtroetiqueta
                                                       + filtroetiquetadescripcion
                                                       + filtrocalorias
                                                       + filtronombrecorto +
                                                       @"from(
                                                        select * 
                                                        from modificadores 
                                                        where idproducto in 
                                                        (
                                                        select distinct m.idproducto 
                                                        from modificadores as m 
                                                        inner join productos as p on m.idproducto = p.idproducto
                                                        where visible_menu = 1)
                                                        union 
                                                        select* 
                                                        from modificadores 
                                                        where idproducto in 
                                                        (
                                                        select distinct idmodificador 
                                                        from modificadores 
                                                        where idproducto in 
                                                        (
                                                        select distinct m.idproducto 
                                                        from modificadores as m inner join productos as p on m.idproducto = p.idproducto where visible_menu = 1))
                                                        ) AS m 
                                                        inner join productos as p on m.idmodificador = p.idproducto 
                                                        inner join productosdetalle as pd on m.idmodificador = pd.idproducto 
                                                        where pd.bloqueado = 0 
                                                        and p.usarcomedor = 1 
                                                        order by idgruposmodificadores";

                        }
                        else
                        {

                            // When the id is "0", the first FKPriceList linked to an area with
                            // idtiposervicio 3, ordered by idarearestaurant, is used. If no row
                            // matches, ExecuteScalar returns null, ToString throws, and the catch
                            // returns an empty list.
                            if (("0".Equals(areafkpricel)))
                            {

                                comando.CommandText = "select top 1 FKPriceList from areasrestaurant as area " +
                                                      " inner join SalesAreaPriceList as areaprice on area.idarearestaurant=areaprice.FKIdarearestaurant " +
                                                      " where idtiposervicio=3 " +
                                                      "order by idarearestaurant";
                                areafkpricel = comando.ExecuteScalar().ToString();
                            }

                            // consulte_total puts m.FKPriceList after the optional columns and
                            // FKTM limits rows to the single list bound in @areafkpricelist; the
                            // reader takes that last column only when bsc_flujototal is exactly
                            // "TRUE".
                            consulte_total = ",m.FKPriceList";
                            FKTM = " and m.FKPriceList=@areafkpricelist";
                            comando.Parameters.Add("@areafkpricelist", SqlDbType.NVarChar).Value = areafkpricel;
                            // Selects ModifiersPriceLists rows whose FKidmodificador is a
                            // visible_menu product listed in ProductPriceLists, joins the group
                            // link through FKidgrupomodificadoresproductos to get idproducto and
                            // idgruposmodificadores, and keeps unblocked usarcomedor products on
                            // the chosen list; DISTINCT removes duplicate rows produced by the
                            // joins.
                            consulta = @" select distinct gmp.idproducto,m.FKidmodificador,m.precio,gmp.idgruposmodificadores,p.descripcion, p.descripcion_detalle, pd.permitirprodcompenmodif "
                                                     + filtroetiqueta
                                                     + filtroetiquetadescripcion
                                                     + filtrocalorias
                                                     + filtronombrecorto
                                                     + consulte_total +
                                                     @" from(
                                                        select * 
                                                        from ModifiersPriceLists 
                                                        where FKidmodificador in 
                                                        (
                                                        select distinct m.FKidmodificador 
                                                        from ModifiersPriceLists as m 
                                                        inner join ProductPriceLists as ppl on m.FKidmodificador = ppl.idproducto 
                                                        inner join productos as p on ppl.idproducto = p.idproducto
                                                        where visible_menu = 1)
                                                        union 
                                                        select* 
                                                        from ModifiersPriceLists 
                                                        where FKidmodificador in 
                                                        (
                                                        select distinct FKidmodificador 
                                                        from ModifiersPriceLists 
                                                        where FKidmodificador in 
                                                        (
                                                        select distinct m.FKidmodificador 
                                                        from ModifiersPriceLists as m 
                                                        inner join ProductPriceLists as ppl on m.FKidmodificador = ppl.idproducto 
                                                        inner join productos as p on m.FKidmodificador = p.idproducto
                                                        where visible_menu = 1))
                                                        ) AS m 
                                                        inner join ProductPriceLists as ppl on m.FKidmodificador = ppl.idproducto 
                                                        inner join productos as p on m.FKidmodificador = p.idproducto 
                                                        inner join productosdetalle as pd on m.FKidmodificador = pd.idproducto 
                                                        INNER JOIN gruposmodificadoresproductos AS gmp ON gmp.id = m.FKidgrupomodificadoresproductos
                                                        INNER JOIN gruposmodificadores AS gm ON gm.idgruposmodificadores = gmp.idgruposmodificadores
                                                        where  p.usarcomedor = 1
                                                        and pd.bloqueado = 0 
                                                        " + FKTM + @"
                                                        order by gmp.idgruposmodificadores";
                        }
                    }
                    else
                    {
                        // This query returns only five columns, the description coming from
                        // gruposmodificadores instead of productos, and the bloqueado and
                        // usarcomedor filters apply to the owning product m.idproducto.
                        consulta = @"select m.idproducto, idmodificador, m.precio, m.idgruposmodificadores,g.descripcion " +
                                               "from modificadores as m inner join productosdetalle as pd on m.idproducto = pd.idproducto " +
                                               "inner join productos as p on m.idproducto = p.idproducto " +
                                               "inner join gruposmodificadores as g on m.idgruposmodificadores = g.idgruposmodificadores" +
                                               " where pd.bloqueado = 0 and p.usarcomedor = 1 order by idgruposmodificadores";
                    }

                    comando.CommandText = consulta;
                    SqlDataReader dr = comando.ExecuteReader(CommandBehavior.SingleResult);
                    while (dr.Read())
                    {
                        Modificador mod = new Modificador();
                        // Each of these five reads checks IsDBNull first, turning NULLs into empty
                        // strings or 0.
                        mod.idproducto = (!dr.IsDBNull(0)) ? dr.GetString(0) : "";
                        mod.idmodificador = (!dr.IsDBNull(1)) ? dr.GetString(1) : "";
                        mod.precio = (!dr.IsDBNull(2)) ? dr.GetDecimal(2) : 0;
                        mod.idgruposmodificadores = (!dr.IsDBNull(3)) ? dr.GetString(3) : "";
                        mod.descripcion = (!dr.IsDBNull(4)) ? dr.GetString(4) : "";

                        if (esMenu)
                        {
                            mod.descripcionproducto = (!dr.IsDBNull(5)) ? dr.GetString(5) : "";
                            mod.permitirsegundonivel = (!dr.IsDBNull(6)) ? dr.GetBoolean(6) : false;
                            // The optional columns follow ordinal 6 only when they were selected.
                            int col = 7;
                            // Ordinals shift with the probes: with all four columns found,
                            // id_etiqueta is 7, id_etiqueta_descripcion 8, calorias 9, nombrecorto
                            // 10 and FKPriceList 11; with only calorias found, calorias is 7 and
                            // FKPriceList 8.
                            if (!filtroetiqueta.Equals(""))
                            {
                                mod.idetiqueta = (!dr.IsDBNull(col)) ? dr.GetString(col) : "";
                                col++;
                            }
                            if (!filtroetiquetadescripcion.Equals(""))
                            {
                                mod.idetiquetadescripcion = (!dr.IsDBNull(col)) ? dr.GetString(col) : "";
                                col++;
                            }
                            if (!filtrocalorias.Equals(""))
                            {
                                mod.calorias = (!dr.IsDBNull(col)) ? dr.GetDecimal(col) : 0;
                                col++;
                            }
                            if (!filtronombrecorto.Equals(""))
                            {
                                mod.nombrecorto = (!dr.IsDBNull(col)) ? dr.GetString(col) : "";
                                col++;
                            }
                            // Only an exact "TRUE" from app_settings reaches this read; that value
                            // also forced the price-list query, so the FKPriceList column is
                            // present, and GetGuid reads it as a Guid that is stored as its string
                            // form.
                            if (string.Equals(bsc_flujototal, use_PL))
                            {
                                mod.FKPriceList = dr.GetGuid(col).ToString();
                            }
                        }
                        m.Add(mod);
                    }
                    dr.Close();
                    comando.ExecuteNonQuery();
                    tran.Commit();
                }
                catch (Exception e)
                {
                    // Logging comes first so the original error is kept even if the rollback also
                    // fails, which is logged separately.
                    l.GuardaLog("Obtener Modificador", e.Message);
                    try
                    {
                        tran.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Obtener Modificador", ex2.Message);
                    }
                }
            }

            conexion.Close();
            return m;
        }

    }


}
