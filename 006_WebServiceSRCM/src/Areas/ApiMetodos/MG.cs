/*
 * Looks up shift-per-waiter settings in the restaurant database. The static VerificaTurnoXMesero
 * reads either the restaurant-wide turnoxmesero flag or one waiter's turnoabierto flag.
 * MeseroConTurnoAbierto runs the same per-waiter query and returns nothing. Both open their own
 * connection from a string built once per type, and both log errors instead of throwing.
 */
using PelmeLia;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using WebServiceSRCM.Areas.ApiListaPrecios.Models;
using CadConexion;


namespace WebServiceSRCM.Areas.ApiMetodos
{
    public class MG
    {
        private Logs l = new Logs();
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        /// <summary>
        /// Initialized after cc because static fields initialize in textual order.
        /// </summary>
        private static string cadenaConexion = cc.getConnectionString();

        //Verifica si el mesero tiene un txm o el restaurante lo tienen configurado.
        public static Boolean VerificaTurnoXMesero(string idmesero)
        {
            // Stays false when no row comes back or the query fails.
            Boolean turnoxmesero = false;

            using (SqlConnection dbreceta_cocina = new SqlConnection(cadenaConexion))
            {
                try
                {
                    dbreceta_cocina.Open();
                    SqlCommand comando = dbreceta_cocina.CreateCommand();
                    // A null or empty idmesero reads the restaurant setting from Parametros3. Any
                    // other value reads that waiter's turnoabierto; for example, "7" reads
                    // turnoabierto for waiter 7.
                    string query = (string.IsNullOrEmpty(idmesero)) ? "Select turnoxmesero from Parametros3" : "select turnoabierto from meseros where idmesero=@idmesero";
                    comando.CommandText = query;
                    // The parameter is bound only for the per-waiter query, matching the branch
                    // above.
                    if (!string.IsNullOrEmpty(idmesero))
                    {
                        comando.Parameters.Add("@idmesero", System.Data.SqlDbType.VarChar).Value = idmesero;
                    }
                    SqlDataReader informacion = comando.ExecuteReader();
                    if (informacion.HasRows && informacion.Read())
                    {
                        turnoxmesero = informacion.GetBoolean(0);

                    }

                }
                catch (Exception a)
                {
                    var message = (string.IsNullOrEmpty(idmesero)) ? "Error al consultar turnoxmesero en parametros3" : "Error al consultar estado del turno txm";
                    // A new Logs is created here because a static method cannot reach the instance
                    // field l.
                    Logs l = new Logs();
                    l.GuardaLog(message, a.Message);
                }
            }

            return turnoxmesero;
        }


        /// <summary>
        /// Runs the same per-waiter turnoabierto query as VerificaTurnoXMesero. The method is void,
        /// and exceptions are logged rather than thrown.
        /// </summary>
        public void MeseroConTurnoAbierto(string idmesero)
        {
            using (SqlConnection dbreceta_cocina = new SqlConnection(cadenaConexion))
            {
                try
                {
                    dbreceta_cocina.Open();
                    SqlCommand comando = dbreceta_cocina.CreateCommand();

                    comando.Parameters.Add("@idmesero", System.Data.SqlDbType.VarChar).Value = idmesero;
                    comando.CommandText = "select turnoabierto from meseros where idmesero=@idmesero";
                    SqlDataReader informacion = comando.ExecuteReader();
                    if (informacion.HasRows && informacion.Read())
                    {
                        Boolean x = informacion.GetBoolean(0);
                        return;
                    }
                    return;
                }
                catch (Exception a)
                {
                    Logs l = new Logs();
                    l.GuardaLog("Error al asignar txm", a.Message);
                }
            }
        }
    }
}
