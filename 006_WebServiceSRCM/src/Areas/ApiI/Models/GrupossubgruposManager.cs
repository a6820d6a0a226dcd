/*
 * Loads every idgrupo/idsubgrupo pair from grupossubgrupos for the controller. Disparador must
 * return 0 for the query to run inside a transaction; otherwise the list comes back empty. The
 * reader is disposed by a using block, and the connection is closed in finally. The connection is
 * therefore closed on success, on skip and on error, including when Open or BeginTransaction
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;
using WebServiceSRCM.Security;
using System.Configuration;

namespace WebServiceSRCM.Areas.ApiI.Models
{
    /// <summary>
    /// Link row between a group and a subgroup; both ids are kept as the strings read.
    /// </summary>
    public class Grupossubgrupos
    {
        public string idgrupo { get; set; }
        public string idsubgrupo { get; set; }

        public Grupossubgrupos() 
        {
            this.idgrupo = "";
            this.idsubgrupo = "";
        }

        public Grupossubgrupos(string idgrupo, string idsubgrupo)
        {
            this.idgrupo = idgrupo;
            this.idsubgrupo = idsubgrupo;
        }

    }


    public class GrupossubgruposManager
    {
        private Logs l = new Logs();
        /// <summary>
        /// Static and shared: the connection string is built once, when the type is first used, in
        /// declaration order.
        /// </summary>
        public static CadConexion.Cadena cc = new CadConexion.Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        private static string cadenaConexion = cc.getConnectionString();
        public List<Grupossubgrupos> ObtenerGrupossubgrupos()
        {
            ValidacionesBD val = new ValidacionesBD();
            int areg = val.Disparador();
            List<Grupossubgrupos> grupossubgrupos = new List<Grupossubgrupos>();

            SqlConnection conn = new SqlConnection(cadenaConexion);
            try
            {
            conn.Open();
            SqlCommand command = conn.CreateCommand();
            SqlTransaction trans = conn.BeginTransaction();

            command.Connection = conn;
            command.Transaction = trans;
            // A non-zero status skips the query; the finally below still closes the connection.
            if (areg == 0)
            {
                try
                {
                    string sql = "SELECT idgrupo, idsubgrupo FROM grupossubgrupos ";
                    command.CommandText = sql;
                    // The using block also disposes the reader when an exception is thrown, so the
                    // connection is free again for the Rollback in the catch.
                    using (SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult))
                    {
                    while (reader.Read())
                    {
                        Grupossubgrupos gsg = new Grupossubgrupos();

                        gsg = new Grupossubgrupos();
                        // A NULL or non-character column makes GetString throw, which sends
                        // control to the catch.
                        gsg.idgrupo = reader.GetString(0);
                        gsg.idsubgrupo = reader.GetString(1);
                        grupossubgrupos.Add(gsg);
                    }
                    reader.Close();
                    }
                    command.ExecuteNonQuery();
                    trans.Commit();
                    System.Console.WriteLine("Se ejecuto correctamente la transacción");
                }
                catch (Exception ex)
                {
                    l.GuardaLog("GruposSubgrupos",ex.Message);
                    try
                    {
                        // If the rollback itself fails, that failure is only logged, so the
                        // rethrow below keeps the original error.
                        trans.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog(" Rollback GruposSubgrupos",ex2.Message);
                    }
                    // Rethrows after logging; the finally closes the connection before the
                    // exception leaves the method.
                    throw;
                }

            }
            }
            finally
            {
                conn.Close();
            }
            return grupossubgrupos;
        }
    }
}
