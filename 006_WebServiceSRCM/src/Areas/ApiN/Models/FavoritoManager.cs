/*
 * Reads the products marked favorito, with their group and subgroup data, into a list of Favorito
 * objects inside a transaction. The query runs only when Disparador() returns 0; any other value
 * gives an empty list. On failure the exception message is logged, the transaction is rolled back,
 * the connection is closed and the exception is rethrown to the controller.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.Script.Serialization;
using WebServiceSRCM.Security;

namespace WebServiceSRCM.Areas.ApiN.Models
{
    public class FavoritoManager
    {
        public static CadConexion.Cadena cc = new CadConexion.Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        private static string cadenaConexion = cc.getConnectionString();
        private Logs l = new Logs();

        public List<Favorito> ObtenerFavorito()
        {
            ValidacionesBD disp = new ValidacionesBD();
            int e = disp.Disparador();
            List<Favorito> valores = new List<Favorito>();
            SqlConnection conexion = new SqlConnection(cadenaConexion);
            conexion.Open();
            SqlCommand command = conexion.CreateCommand();
            SqlTransaction transaccion = conexion.BeginTransaction();
            command.Connection = conexion;
            command.Transaction = transaccion;

            if (e == 0)
            {
                try
                {
                    // The left joins keep products that have no subgroup, with '' as the id and
                    // description. A product in several subgroups yields one row for each, and
                    // distinct removes only rows identical in all five columns.
                    String consulta = "select distinct p.idproducto, isnull(sp.idsubgrupo,'')idsubgrupo, isnull(s.descripcion,'')descripcionsubgrupo, p.idgrupo, g.descripcion from productos as p inner join productosdetalle as pd on p.idproducto = pd.idproducto left join subgruposproductos as sp on p.idproducto = sp.idproducto left join subgrupos as s on sp.idsubgrupo = s.idsubgrupo left join grupos as g on p.idgrupo = g.idgrupo where favorito = cast(1 as bit) order by p.idproducto";
                    command.CommandText = consulta;
                    SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                    while (reader.Read())  
                    {
                        Favorito fav = new Favorito();
                        fav = new Favorito();
                        // idgrupo, idsubgrupo and idproducto are read without a NULL check; the
                        // query's isnull covers only the subgroup columns. A NULL group id or
                        // product id throws into the catch.
                        fav.idgrupo = reader.GetString(3);
                        fav.descripciongrupo = reader.IsDBNull(4) ? "" : reader.GetString(4);
                        fav.idsubgrupo = reader.GetString(1);
                        fav.descripcionsubgrupo = reader.GetString(2);
                        fav.idproducto = reader.GetString(0);
                        valores.Add(fav);
                    }
                    reader.Close();
                    command.ExecuteNonQuery();
                    transaccion.Commit(); 
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Favoritos", ex.Message);
                    try
                    {
                        transaccion.Rollback();
                    }
                    catch (Exception e3)
                    {
                        l.GuardaLog("Rollback Favoritos", e3.Message);
                    }
                    conexion.Close();
                    // Rethrown after closing, so the controller action fails instead of returning
                    // partial data.
                    throw;
                }
            }
            conexion.Close();
            return valores;
        }
    }
}
