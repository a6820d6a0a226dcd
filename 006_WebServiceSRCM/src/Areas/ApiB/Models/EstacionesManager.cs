/*
 * Reads stations from the restaurant database into Estaciones rows and offers two open-turn
 * checks. ObtenerEstaciones builds the list from one query inside a transaction. The two Verifica
 * methods forward to MetodosGenerales. All of them use one static connection string built from the
 * ruta app setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
using System.Data;
using WebServiceSRCM.Areas.ApiCuentas.Models;

namespace WebServiceSRCM.Areas.ApiB.Models
{   
    
    /// <summary>
    /// One row of the query below. The constructor starts every field as empty or false.
    /// </summary>
    public class Estaciones
    {
        public String Idestacion { get; set; }
        public Boolean bloqueararearestaurant { get; set; }
        public string idarearestaurant { get; set; }
        public string idarearestaurantrapido { get; set; }
       
        public Estaciones()
        {
            Idestacion = "";
            bloqueararearestaurant = false;
            idarearestaurant = "";
            idarearestaurantrapido = "";

        }
    }

    /// <summary>
    /// Base de datos de estaciones 
    /// </summary>
    public class EstacionesManager
    {
        //Variable de conexion
        public static CadConexion.Cadena cc = new CadConexion.Cadena("DBSOFTRESTAURANT", System.Configuration.ConfigurationManager.AppSettings["ruta"]);

        /// <summary>
        /// Static fields initialize in textual order, so cc already exists when this string is
        /// built once.
        /// </summary>
        private static string cadenaConexion = cc.getConnectionString();
        private Logs l = new Logs();
        /// <summary>
        /// Obtiene el listado de estaciones
        /// </summary>
        public List<Estaciones> ObtenerEstaciones()
        {
            // The query runs only when Disparador returns 0. Any other value skips it and returns
            // an empty list.
            WebServiceSRCM.Security.ValidacionesBD validacionesServicio = new Security.ValidacionesBD();
            int disparador = validacionesServicio.Disparador();

            List<Estaciones> estaciones = new List<Estaciones>();

            SqlConnection oConexion = new SqlConnection(cadenaConexion);
            oConexion.Open();

            SqlCommand oCommand = oConexion.CreateCommand();

            SqlTransaction oTransaction = oConexion.BeginTransaction();
            oCommand.Connection = oConexion;
            oCommand.Transaction = oTransaction;

            SqlDataReader dr;
            if (disparador == 0)
            {
                try
                {
                    // isnull turns NULL area ids into '' so that GetString on ordinals 2 and 3
                    // does not throw. idestacion and bloqueararearestaurant are read directly, so
                    // a NULL there throws and lands in the catch.
                    string query = "select idestacion,bloqueararearestaurant, isnull(idarearestaurant,'')idarearestaurant, isnull(idarearestaurantrapido,'')idarearestaurantrapido from estaciones where estacionpocket = 1";

                    oCommand.CommandText = query;
                    dr = oCommand.ExecuteReader(CommandBehavior.SingleResult);
                    while (dr.Read())
                    {
                        Estaciones Est = new Estaciones();
                        Est = new Estaciones();
                        Est.Idestacion = dr.GetString(0);
                        Est.bloqueararearestaurant = dr.GetBoolean(1);
                        Est.idarearestaurant = dr.GetString(2);
                        Est.idarearestaurantrapido = dr.GetString(3);
                       
                        estaciones.Add(Est);
                    }

                    dr.Close();
                    oCommand.ExecuteNonQuery();
                    oTransaction.Commit();
                    Console.WriteLine("Se ejecuto correctamente la transacción");
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Consultando Estaciones", ex.Message);
                    // Rows already read are discarded, so a failure yields an empty list rather
                    // than a partial one.
                    estaciones.Clear();
                    Console.WriteLine("Error de commit: {0}", ex.GetType());
                    Console.WriteLine(" Mensaje: {0}", ex.Message);
                    // Rollback can itself throw, so its error goes to GuardaLog separately and is
                    // not rethrown.
                    try
                    {
                        oTransaction.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Estaciones", ex2.Message);
                    }
                }
            }
            // Both a handled failure and a table with no matching rows reach this point with an
            // empty list.
            oConexion.Close();
            return estaciones;
        }

        /// <summary>
        /// Both turn checks pass the id unchanged to MetodosGenerales along with the shared
        /// connection string.
        /// </summary>
        public Int64 VerificaTurnoxCuenta(string idcuenta)
        {
            return MetodosGenerales.VerificaTurnoAbierto(cadenaConexion, idcuenta);
        }

        public Int64 VerificaTurnoabiertokiosko(string idestacion)
        {
            return MetodosGenerales.VerificaTurnoAbiertokiosko(cadenaConexion, idestacion);
        }
    }
}
