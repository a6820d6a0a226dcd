/*
 * Reads the discount types marked visible in the tipodescuento table into a list of small records.
 * DescuentosManager owns the query and a connection string shared by the type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;
using System.Web.Script.Serialization;


namespace WebServiceSRCM.Areas.ApiU.Models
{
    /// <summary>
    /// One discount type: its id, its description and its discount amount, as read from
    /// tipodescuento.
    /// </summary>
    public class Descuentos
    {
        public string idtipodescuento { get; set; }
        public string desc_tipodescuento { get; set; }
        public decimal descuento { get; set; }

    }

    public class DescuentosManager
    {

        /// <summary>
        /// Built once from the ruta setting and shared by every instance, just as
        /// ImagenproductoManager does it.
        /// </summary>
        public static CadConexion.Cadena cc = new CadConexion.Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        private static string cadenaConexion = cc.getConnectionString();
        
        private Logs l = new Logs();

        /// <summary>
        /// Returns one entry per visible row, or an empty list when no row is visible. Any read
        /// error, such as a NULL in a column read with GetString or GetDecimal, is logged and
        /// rolled back. The connection is then closed and the error rethrown, so callers get an
        /// exception rather than a partial list.
        /// </summary>
        public List<Descuentos> obtenerDescuentos()
        {

            List<Descuentos> descuentos = new List<Descuentos>();
            SqlConnection myConnection = new SqlConnection(cadenaConexion);
            myConnection.Open();

            SqlCommand myCommand = myConnection.CreateCommand();
            SqlTransaction myTrans;

            myTrans = myConnection.BeginTransaction();
            myCommand.Connection = myConnection;
            myCommand.Transaction = myTrans;


            try
            {
                string query = "select idtipodescuento,desc_tipodescuento, descuento from tipodescuento where visible = 1";
                myCommand.CommandText = query;

                SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.SingleResult);
                while (myReader.Read())
                {

                    Descuentos d = new Descuentos();
                    d.idtipodescuento = myReader.GetString(0);
                    d.desc_tipodescuento = myReader.GetString(1);
                    d.descuento = myReader.GetDecimal(2);
                    descuentos.Add(d);
                }
                myReader.Close();

                myCommand.ExecuteNonQuery();
                myTrans.Commit();

            }
            catch (Exception ex)
            {
                l.GuardaLog("Obtener Descuentos", ex.Message);

                try
                {
                    myTrans.Rollback();

                }
                catch (Exception ex1)
                {
                    l.GuardaLog("Rollback Obtener Descuentos", ex1.Message);

                }

                myConnection.Close();
                throw;
            }

            myConnection.Close();

            return descuentos;
        }
    }
}
