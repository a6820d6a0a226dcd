/*
 * Loads visibility rules for product groups from gruposdeproductosvisibles inside a transaction,
 * but only when Disparador() returns 0; otherwise it returns an empty list. The rules are limited
 * to stations with estacionpocket = 1 and to groups that have at least one product whose detail is
 * not blocked. Each row becomes a Grupovisible with the flags for each weekday and start, end and
 * diafin values. Any read error is logged, the transaction is rolled back, the connection is
 * closed and the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.Script.Serialization;
using WebServiceSRCM.Security;

namespace WebServiceSRCM.Areas.ApiO.Models
{
    public class GrupovisibleManager
    {
        public static CadConexion.Cadena cc = new CadConexion.Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        private static string cadenaConexion = cc.getConnectionString();
        private Logs l = new Logs();

        public List<Grupovisible> ObtenerGrupovisible(bool esMenu)
        {
            ValidacionesBD disp = new ValidacionesBD();
            int e = disp.Disparador();
            List<Grupovisible> valores = new List<Grupovisible>();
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
                    // The trailing "and" joins this filter to the bloqueado condition. With esMenu
                    // true the subquery reads "WHERE p.visible_menu = 1 and pd.bloqueado = 0";
                    // with false it reads "WHERE  pd.bloqueado = 0".
                    string filtroMenu = esMenu ? "p.visible_menu = 1 and" : "";
                    // Although the join to productosdetalle is a left join, the pd.bloqueado = 0
                    // test in WHERE drops products with no detail row, because their NULL fails
                    // the comparison. Grouping by every selected column acts as a distinct.
                    String consulta = "select idestacion, idgrupo,visible,visiblesiempre,aplicalunes,aplicamartes,aplicamiercoles,aplicajueves,aplicaviernes,aplicasabado,aplicadomingo,lunesinicio,lunesfin,lunesdiafin,martesinicio,martesfin,martesdiafin,miercolesinicio,miercolesfin,miercolesdiafin,juevesinicio,juevesfin,juevesdiafin,viernesinicio,viernesfin,viernesdiafin,sabadoinicio,sabadofin,sabadodiafin,domingoinicio,domingofin,domingodiafin from gruposdeproductosvisibles where idestacion in (select idestacion from estaciones where estacionpocket = 1) and idgrupo in (SELECT DISTINCT idgrupo FROM productos p left join productosdetalle pd on p.idproducto = pd.idproducto WHERE " + filtroMenu + " pd.bloqueado = 0) group by idestacion,idgrupo,visible,visiblesiempre,aplicalunes,aplicamartes,aplicamiercoles,aplicajueves,aplicaviernes,aplicasabado,aplicadomingo,lunesinicio,lunesfin,lunesdiafin,martesinicio,martesfin,martesdiafin,miercolesinicio,miercolesfin,miercolesdiafin,juevesinicio,juevesfin,juevesdiafin,viernesinicio,viernesfin,viernesdiafin,sabadoinicio,sabadofin,sabadodiafin,domingoinicio,domingofin,domingodiafin order by idestacion";
                    command.CommandText = consulta;
                    SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                    while (reader.Read())  
                    {
                        // Columns are read by position, so the select list and these indexes must
                        // change together. Each getter needs a non-NULL value of the matching SQL
                        // type, and a NULL anywhere throws into the catch.
                        Grupovisible receta = new Grupovisible();
                        receta = new Grupovisible();
                        receta.idestacion = reader.GetString(0);
                        receta.idgrupo = reader.GetString(1);
                        receta.visible = reader.GetBoolean(2);
                        receta.visiblesiempre = reader.GetBoolean(3);
                        receta.apLunes = reader.GetBoolean(4);
                        receta.apMartes = reader.GetBoolean(5);
                        receta.apMiercoles = reader.GetBoolean(6);
                        receta.apJueves = reader.GetBoolean(7);
                        receta.apViernes = reader.GetBoolean(8);
                        receta.apSabado = reader.GetBoolean(9);
                        receta.apDomingo = reader.GetBoolean(10);
                        // For each weekday the pattern is inicio and fin read as strings, then
                        // diafin as a decimal, at indexes 11 through 31.
                        receta.lunesinicio = reader.GetString(11);
                        receta.lunesfin = reader.GetString(12);
                        receta.lunesdiafin = reader.GetDecimal(13);
                        receta.martesinicio = reader.GetString(14);
                        receta.martesfin = reader.GetString(15);
                        receta.martesdiafin = reader.GetDecimal(16);
                        receta.miercolesinicio = reader.GetString(17);
                        receta.miercolesfin = reader.GetString(18);
                        receta.miercolesdiafin = reader.GetDecimal(19);
                        receta.juevesinicio = reader.GetString(20);
                        receta.juevesfin = reader.GetString(21);
                        receta.juevesdiafin = reader.GetDecimal(22);
                        receta.viernesinicio = reader.GetString(23);
                        receta.viernesfin = reader.GetString(24);
                        receta.viernesdiafin = reader.GetDecimal(25);
                        receta.sabadoinicio = reader.GetString(26);
                        receta.sabadofin = reader.GetString(27);
                        receta.sabadodiafin = reader.GetDecimal(28);
                        receta.domingoinicio = reader.GetString(29);
                        receta.domingofin = reader.GetString(30);
                        receta.domingodiafin = reader.GetDecimal(31);
                        valores.Add(receta);
                    }
                    reader.Close();
                    command.ExecuteNonQuery();
                    transaccion.Commit(); 
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Grupos Visibles", ex.Message);
                    try
                    {
                        transaccion.Rollback();
                    }
                    catch (Exception e3)
                    {
                        l.GuardaLog("Rollback Grupos Visibles", e3.Message);
                    }
                    conexion.Close();
                    // Rethrown after closing, so both controller actions surface the error.
                    throw;
                }
            }
            conexion.Close();
            return valores;
        }
    }
}
