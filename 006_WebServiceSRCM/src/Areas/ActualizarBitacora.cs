/*
 * Writes one row per system event into the bitacorasistema table, stamped with the database
 * server's GETDATE() time, using a connection string built once from the "ruta" app setting. Empty
 * station and company values are filled in before the insert. Any insert error is written to the
 * text log through Logs instead of reaching the caller.
 */
using System;
using System.Web;
using System.Transactions;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Data;


namespace WebServiceSRCM.Areas
{
    public class ActualizarBitacora
    {
        public static CadConexion.Cadena cc = new CadConexion.Cadena("DBSOFTRESTAURANT", System.Configuration.ConfigurationManager.AppSettings["ruta"]);
        /// <summary>
        /// Static initializers run in text order, so cc exists before its connection string is
        /// read; the string then stays fixed for the life of the app domain.
        /// </summary>
        private static string cadenaConexion = cc.getConnectionString();

        /// <summary>
        /// Returns the rows inserted: 1 on success, 0 when the insert failed and was logged. A null
        /// estacion or idempresa throws at Equals, while empty ones become the machine name and
        /// "1". Failures in Open are not caught and reach the caller.
        /// </summary>
        public static int actualizaBitacora(String usuario, String evento, String valor, String estacion, String idempresa)
        {
            int res = 0;
            if (estacion.Equals(""))
            {
                estacion = System.Environment.MachineName;                
            }
            if (idempresa.Equals(""))
            {
                idempresa = "1";                
            }

            SqlConnection conn = new SqlConnection(cadenaConexion);
            conn.Open(); 

            SqlCommand cmd = conn.CreateCommand();

            try
            {
                // Values are bound as parameters rather than concatenated into the SQL text.
                cmd.Parameters.Add("@usuario", SqlDbType.VarChar).Value = usuario;
                cmd.Parameters.Add("@evento", SqlDbType.VarChar).Value = evento;
                cmd.Parameters.Add("@valor", SqlDbType.VarChar).Value = valor;
                cmd.Parameters.Add("@estacion", SqlDbType.VarChar).Value = estacion;
                cmd.Parameters.Add("@empresa", SqlDbType.VarChar).Value = idempresa;
                cmd.CommandText = "Insert Into bitacorasistema" +
                    " (" +
                    "fecha," +
                    "usuario," +
                    "evento," +
                    "valores," +
                    "estacion," +
                    "idempresa" +
                    ") " +
                    " VALUES" +
                    "(" +
                    "GETDATE()," +
                    "@usuario," +
                    "@evento," +
                    "@valor," +
                    "@estacion," +
                    "@empresa" +
                    ")";
                res = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logs l = new Logs();
                l.GuardaLog("GuardaBitacora", ex.Message);
            }
            conn.Close();
            return res;
        }
    }
    

}
