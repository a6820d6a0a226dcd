/*
 * Reads every row of gruposiclasificacion into Gclas objects for the controller. ObtenerGclas
 * first asks ValidacionesBD.Disparador for a status. Only a status of 0 runs the SELECT inside a
 * transaction; any other value returns an empty list. On a database error the method logs, rolls
 * back, closes the connection and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;
using WebServiceSRCM.Security;
using System.Configuration;

namespace WebServiceSRCM.Areas.ApiH.Models
{
    /// <summary>
    /// Row sent to clients. The parameterless constructor starts both fields as empty strings
    /// rather than null.
    /// </summary>
    public class Gclas
    {
        public string idgclas { get; set; }
        public string descripcion { get; set; }

        public Gclas() 
        {
            this.idgclas = "";
            this.descripcion = "";
        }

        public Gclas(string idg, string desc)
        {
            this.idgclas = idg;
            this.descripcion = desc;
        }

    }


    public class GclasManager
    {
        private Logs l = new Logs();
        /// <summary>
        /// Static field initializers run in declaration order, so cc exists before cadenaConexion
        /// calls getConnectionString. Both are computed once per type and shared by every manager
        /// instance.
        /// </summary>
        public static CadConexion.Cadena cc = new CadConexion.Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        private static string cadenaConexion = cc.getConnectionString();
        public List<Gclas> ObtenerGclas()
        {
            ValidacionesBD val = new ValidacionesBD();
            int areg = val.Disparador();
            List<Gclas> gclas = new List<Gclas>();

            SqlConnection conn = new SqlConnection(cadenaConexion);
            conn.Open();
            SqlCommand command = conn.CreateCommand();
            SqlTransaction trans = conn.BeginTransaction();

            command.Connection = conn;
            command.Transaction = trans;
            // A non-zero status skips the query entirely; the method then only closes the
            // connection and returns the empty list.
            if (areg == 0)
            {
                SqlDataReader reader = null;
                try
                {
                    string sql = "SELECT idgruposiclasificacion, descripcion FROM gruposiclasificacion ";
                    command.CommandText = sql;
                    reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                    while (reader.Read())
                    {
                        Gclas gcl = new Gclas();

                        gcl = new Gclas();
                        // GetString needs both columns to hold non-null character data. A NULL or
                        // another type throws, which sends control to the catch.
                        gcl.idgclas = reader.GetString(0);
                        gcl.descripcion = reader.GetString(1);
                        gclas.Add(gcl);
                    }
                    reader.Close();
                    command.ExecuteNonQuery();
                    trans.Commit();
                    System.Console.WriteLine("Se ejecuto correctamente la transacción");
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Grupos Clasificacion", ex.Message);
                    // The reader is closed before Rollback because the connection cannot run
                    // another command while a reader is open on it.
                    if (reader != null && !reader.IsClosed)
                    {
                        reader.Close();
                    }
                    // A failing rollback is only logged, so the exception rethrown below is the
                    // original one.
                    try
                    {
                        trans.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Grupos Clasificacion",ex2.Message);    
                    }
                    conn.Close();
                    throw;
                }

            }
            // Reached on success and when the query was skipped. The error path closes the
            // connection itself before rethrowing.
            conn.Close();
            return gclas;
        }
    }
}
