/*
 * Loads every idsubgrupo/idproducto pair from subgruposproductos inside a transaction when
 * Disparador returns 0; any other status returns an empty list. Query errors are logged, the
 * transaction is rolled back, the connection is closed and the exception is rethrown to the
 * controller. Opening the connection and the transaction happens before the try, so a failure
 * there propagates directly.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;
using WebServiceSRCM.Security;
using System.Configuration;

namespace WebServiceSRCM.Areas.ApiJ.Models
{
    /// <summary>
    /// Link row between a subgroup and a product; the parameterless constructor sets both ids to
    /// empty strings.
    /// </summary>
    public class Subgruposproductos
    {
        public string idsubgrupo { get; set; }
        public string idproducto { get; set; }

        public Subgruposproductos() 
        {
            this.idsubgrupo = "";
            this.idproducto = "";
        }

        public Subgruposproductos(string idsubgrupo, string idproducto)
        {
            this.idsubgrupo = idsubgrupo;
            this.idproducto = idproducto;
        }

    }


    public class SubgruposproductosManager
    {
        private Logs l = new Logs();
        /// <summary>
        /// Shared static connection settings, read once from the "ruta" app setting when the type
        /// is first used.
        /// </summary>
        public static CadConexion.Cadena cc = new CadConexion.Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        private static string cadenaConexion = cc.getConnectionString();
        public List<Subgruposproductos> ObtenerSubgruposproductos()
        {
            ValidacionesBD val = new ValidacionesBD();
            int areg = val.Disparador();
            List<Subgruposproductos> subgruposproductos = new List<Subgruposproductos>();

            SqlConnection conn = new SqlConnection(cadenaConexion);
            conn.Open();
            SqlCommand command = conn.CreateCommand();
            SqlTransaction trans = conn.BeginTransaction();

            command.Connection = conn;
            command.Transaction = trans;
            // Only a status of 0 runs the query; any other value goes straight to the Close at the
            // end and returns the empty list.
            if (areg == 0)
            {
                try
                {
                    string sql = "SELECT idsubgrupo, idproducto FROM subgruposproductos ";
                    command.CommandText = sql;
                    SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                    while (reader.Read())
                    {
                        Subgruposproductos sgp = new Subgruposproductos();

                        sgp = new Subgruposproductos();
                        // Both columns must be non-null character data, or GetString throws into
                        // the catch.
                        sgp.idsubgrupo = reader.GetString(0);
                        sgp.idproducto = reader.GetString(1);
                        subgruposproductos.Add(sgp);
                    }
                    reader.Close();
                    command.ExecuteNonQuery();
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    l.GuardaLog("SubgruposProductos",ex.Message);
                    try
                    {
                        // A rollback failure is logged under its own label and does not replace
                        // the original exception.
                        trans.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback SubgruposProductos",ex2.Message);
                    }
                    // Closed here because the rethrow skips the Close at the end of the method.
                    conn.Close();
                    throw;
                }

            }
            conn.Close();
            return subgruposproductos;
        }
    }
}
