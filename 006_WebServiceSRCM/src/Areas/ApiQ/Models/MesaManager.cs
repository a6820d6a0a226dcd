/*
 * Reads and updates the mesas data through ADO.NET for the table endpoints. Each method opens its
 * own SqlConnection from one connection string built once for the type, runs fixed SQL, maps
 * reader rows into Mesa objects and closes the connection. Exceptions raised inside the query
 * blocks are passed to GuardaLog and not rethrown, so callers receive an empty or partial list, or
 * false. ObtenerMesasDeMeseros builds on the two methods below it: a per-idmesero flag and that
 * idmesero's assigned tables decide which free tables it returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using CadConexion;
using System.Configuration;

namespace WebServiceSRCM.Areas.ApiQ.Models
{
    public class MesaManager
    {
        /// <summary>
        /// Static fields initialize in textual order, so cc must stay above cadenaConexion, whose
        /// initializer calls cc.getConnectionString() once for the whole type.
        /// </summary>
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        private static string cadenaConexion = cc.getConnectionString();
        private Logs l = new Logs();//clase para guardar log del ws


        /// <summary>
        /// Returns rows whose estatus_ocupacion is 0. The query runs only when Disparador() returns
        /// 0; for any other value the connection and transaction still open and close, and an empty
        /// list is returned.
        /// </summary>
        public List<Mesa> ObtenerMesas()
        {
            WebServiceSRCM.Security.ValidacionesBD val = new WebServiceSRCM.Security.ValidacionesBD();
            int disparador = val.Disparador();

            List<Mesa> m = new List<Mesa>();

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
                    string qs = "Select idmesa, idarearestaurant,estatus_ocupacion,personas From mesas Where estatus_ocupacion = 0";
                    comando.CommandText = qs;
                    SqlDataReader dr = comando.ExecuteReader(CommandBehavior.SingleResult);
                    while (dr.Read())
                    {
                        Mesa mesa = new Mesa();
                        mesa.idmesa = dr.GetString(0);
                        mesa.idarearestaurant = dr.GetString(1);
                        mesa.status_ocupacion = dr.GetInt16(2);
                        // personas is read as a decimal and cast to int, which truncates toward
                        // zero, e.g. 4.9 becomes 4; a value outside the int range throws and lands
                        // in the catch.
                        mesa.personas = (int)dr.GetDecimal(3);
                        m.Add(mesa);
                    }
                    dr.Close();
                    comando.ExecuteNonQuery();
                    tran.Commit();
                }
                catch (Exception e)
                {
                    // Rows added before a failure stay in m and are still returned; the rollback
                    // sits in its own try so a failed rollback is logged instead of thrown.
                    l.GuardaLog("Obtener Mesas", e.Message);
                    try
                    {
                        tran.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Obtener Mesas", ex2.Message);
                    }

                }

            }

            conexion.Close();
            return m;
        }



        /// <summary>
        /// Returns free tables (estatus_ocupacion 0) for one idmesero. The restriction flag and the
        /// assignment list are fetched first, each on its own connection and before the Disparador
        /// result is checked, so both lookups run even when the main query is skipped. This method
        /// uses no transaction.
        /// </summary>
        public List<Mesa> ObtenerMesasDeMeseros(string idmesero)
        {
            WebServiceSRCM.Security.ValidacionesBD val = new WebServiceSRCM.Security.ValidacionesBD();
            int disparador = val.Disparador();

            int restringida = validaCapturaRestringida(idmesero);

            List<Mesa> m = new List<Mesa>();

            List<Mesa> total = obtenerMeserosConMesaAsig(idmesero);

            SqlConnection conexion = new SqlConnection(cadenaConexion);
            conexion.Open();
            SqlCommand comando = conexion.CreateCommand();
            comando.Connection = conexion;

            if (disparador == 0)
            {
                try
                {
                    string qs = "Select idmesa, idarearestaurant,estatus_ocupacion,personas From mesas Where estatus_ocupacion = 0";
                    comando.CommandText = qs;
                    SqlDataReader dr = comando.ExecuteReader(CommandBehavior.SingleResult);
                    m.Clear();
                    while (dr.Read())
                    {
                        Mesa mesa = new Mesa();
                        mesa.idmesa = dr.GetString(0);
                        mesa.idarearestaurant = dr.GetString(1);
                        mesa.status_ocupacion = dr.GetInt16(2);
                        mesa.personas = (int)dr.GetDecimal(3);

                        // With the flag set, a free table is added once for each matching idmesa
                        // in total, compared with exact case-sensitive equality: total holding 5
                        // and 7 with free tables 5, 6 and 7 gives 5 and 7, and an idmesa listed
                        // twice in total is added twice. With the flag clear, every free table is
                        // kept.
                        if (restringida == 1)
                        {
                            foreach (Mesa mm in total)
                            {
                                if (mm.idmesa.Equals(mesa.idmesa))
                                {
                                    m.Add(mesa);
                                }
                            }
                        }
                        else if (restringida == 0)
                        {
                            m.Add(mesa);
                        }

                    }
                    dr.Close();
                    comando.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    l.GuardaLog("Obtener Mesas", e.Message);
                }

            }

            conexion.Close();
            return m;
        }

        /// <summary>
        /// Sets estatus_ocupacion to 1 for one idmesa inside a transaction. It returns true once
        /// the update commits, whatever the affected row count, so an idmesa that matches no row
        /// still yields true; false means the update or the commit threw.
        /// </summary>
        public bool ImprimirMesa(string idmesa)
        {


            SqlConnection conexion = new SqlConnection(cadenaConexion);
            conexion.Open();
            bool imprimirmesa = false;
            SqlCommand comando = conexion.CreateCommand();
            SqlTransaction tran = conexion.BeginTransaction();
            comando.Connection = conexion;
            comando.Transaction = tran;
            // The id is sent as an NVarChar parameter instead of being concatenated into the SQL
            // text.
            comando.Parameters.Add("@clavemesa", SqlDbType.NVarChar).Value = idmesa;

            try
            {
                string query = "update mesas set estatus_ocupacion=1 where idmesa=@clavemesa ";
                comando.CommandText = query;
                comando.ExecuteNonQuery();
                tran.Commit();
                imprimirmesa = true;
            }
            catch (Exception e)
            {
                l.GuardaLog("Imprimir mesa", e.Message);
                try
                {
                    tran.Rollback();
                }
                catch (Exception ex2)
                {
                    l.GuardaLog("Imprimir mesa", ex2.Message);
                }

            }

            conexion.Close();

            return imprimirmesa;

        }



        /// <summary>
        /// Returns every table regardless of occupancy, limited to those whose idarearestaurant
        /// exists in areasrestaurant; there is no Disparador check and no transaction.
        /// </summary>
        public List<Mesa> obtenerMapaMesas()
        {
            List<Mesa> m = new List<Mesa>();

            SqlConnection conexion = new SqlConnection(cadenaConexion);
            conexion.Open();
            SqlCommand comando = conexion.CreateCommand();
            comando.Connection = conexion;

            try
            {
                string qs = "Select idmesa, idarearestaurant, estatus_ocupacion,personas From mesas where idarearestaurant in (select idarearestaurant from areasrestaurant)";
                comando.CommandText = qs;
                SqlDataReader dr = comando.ExecuteReader(CommandBehavior.SingleResult);
                while (dr.Read())
                {
                    Mesa mesa = new Mesa();
                    mesa.idmesa = dr.GetString(0);
                    mesa.idarearestaurant = dr.GetString(1);
                    mesa.status_ocupacion = dr.GetInt16(2);
                    mesa.personas = (int)dr.GetDecimal(3);
                    m.Add(mesa);
                }
                dr.Close();
            }
            catch (Exception e)
            {
                l.GuardaLog("Obtener Mesas", e.Message);
            }

            conexion.Close();
            return m;
        }


        /// <summary>
        /// Returns the idmesa/idmesero pairs from mesasasignadas for one idmesero;
        /// ObtenerMesasDeMeseros compares only idmesa. A NULL in either column makes GetString
        /// throw, which ends the loop in the catch and returns the rows read so far.
        /// </summary>
        public List<Mesa> obtenerMeserosConMesaAsig(string idmesero)
        {
            List<Mesa> m = new List<Mesa>();

            SqlConnection conexion = new SqlConnection(cadenaConexion);
            conexion.Open();
            SqlCommand comando = conexion.CreateCommand();
            comando.Connection = conexion;

            try
            {
                string qs = "select idmesa, idmesero from mesasasignadas where idmesero =@idmesero";
                comando.Parameters.Add("@idmesero", SqlDbType.VarChar).Value = idmesero;
                comando.CommandText = qs;
                SqlDataReader dr = comando.ExecuteReader(CommandBehavior.SingleResult);
                while (dr.Read())
                {
                    Mesa mesa = new Mesa();
                    mesa.idmesa = dr.GetString(0);
                    mesa.idmesero = dr.GetString(1);
                    //Se valida que el número de mesero no esté vacía o a null, aseguramos que si exista un registro con mesa y mesero, los demás son solo basura
                    if (!mesa.idmesero.Equals(null))
                    m.Add(mesa);
                }
                dr.Close();
            }
            catch (Exception e)
            {
                l.GuardaLog("Obtener Meseros con Mesa Asignada", e.Message);
            }

            conexion.Close();
            return m;

        }

        /// <summary>
        /// Returns 1 only when the meseros row for idmesero exists and capturarestringidamesas is
        /// true; a missing row, a false flag, or any exception (a NULL flag makes GetBoolean throw)
        /// gives 0. The using block disposes the connection on every path.
        /// </summary>
        private int validaCapturaRestringida(string idmesero)
        {
            int restringida = 0;

            using (SqlConnection conexion = new SqlConnection(cadenaConexion))
            {
                try
                {
                    conexion.Open();
                    SqlCommand comando2 = conexion.CreateCommand();
                    comando2.Connection = conexion;
                    comando2.CommandText = "SELECT capturarestringidamesas FROM meseros WHERE idmesero =@idmesero";
                    comando2.Parameters.Add("@idmesero", SqlDbType.VarChar).Value = idmesero;
                    SqlDataReader dr2 = comando2.ExecuteReader(CommandBehavior.SingleResult);
                    if (dr2.HasRows)
                    {
                        if (dr2.Read())
                        {
                            bool valor = dr2.GetBoolean(0);
                            if (valor)
                            {
                                restringida = 1;
                            }
                        }
                    }
                    dr2.Close();

                }
                catch (Exception e)
                {
                    l.GuardaLog("Devuelve tipo", e.Message);
                }
            }

            return restringida;
        }


    }

}
