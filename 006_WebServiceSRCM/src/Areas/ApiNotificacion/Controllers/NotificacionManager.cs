/*
 * Stores and serves waiter notifications in tempnotificaciones. insertNotificacion looks up the
 * open account folio for a table and inserts a row. getNotificacionesMesero returns a waiter's
 * unread recent rows after a given id. updateNotificacion marks a list of ids as read in one
 * transaction. The three methods share one connection string built once per type and open a
 * connection per call. Only SqlException is caught; it is logged, and failure shows up as a
 * partial list, "0" or 0.
 */
using System;
using System.Collections.Generic;
using System.Web;
using PelmeLia;
using WebServiceSRCM.Areas.ApiNotificacion.Models;
using System.Data.SqlClient;
using System.Web.Script.Serialization;
using System.Configuration;
using CadConexion;
using System.Data;

namespace WebServiceSRCM.Areas.ApiNotificacion.Controllers
{
    public class NotificacionManager
    {
        private Logs l = new Logs();
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        /// <summary>
        /// Read from cc once when the type is first used, so cc must stay declared above it.
        /// </summary>
        private static string cadenaConexion = cc.getConnectionString();

        /// <summary>
        /// Obtiene todas las notificaciones que se van a enviar a un mesero en espesifico
        /// </summary>
        /// <param name="idmesero">El mesero al cual se quieren obtener las notificaciones</param>
        /// <param name="ultimanotificacion">Ultima notificacion leida por el mesero</param>
        /// <returns>Lista de notificaciones</returns>
        public List<Notificacion> getNotificacionesMesero(string idmesero, int ultimanotificacion)
        {
            List<Notificacion> notificaciones = new List<Notificacion>();

            using (SqlConnection dbreceta_cocina = new SqlConnection(cadenaConexion))
            {
                try
                {
                    SqlCommand comando = dbreceta_cocina.CreateCommand();
                    // Returns at most 20 unread rows for the waiter from the last hour, with ids
                    // above ultimanotificacion, oldest first. Rows without an account folio (-1)
                    // appear only when tipo_notificacion is 4. For example, ultimanotificacion 15
                    // with 30 qualifying rows returns the lowest 20 ids above 15.
                    comando.CommandText = "SELECT TOP 20 id_notificacion, foliocuenta, idcuenta, idmesero, mensaje, hora, tipo_notificacion FROM tempnotificaciones WHERE idmesero = @idmesero AND estatus_notificacion = 0 AND id_notificacion > @ultimanotificacion AND hora > DATEADD(hour, -1, GETDATE()) AND (tipo_notificacion = 4 OR foliocuenta>-1) ORDER BY id_notificacion ASC";
                    comando.Parameters.Add("@idmesero", System.Data.SqlDbType.VarChar).Value = idmesero;
                    comando.Parameters.Add("@ultimanotificacion", System.Data.SqlDbType.Int).Value = ultimanotificacion;
                    // Opened after the parameters are set; the command runs on this connection.
                    dbreceta_cocina.Open();

                    using (SqlDataReader informacion = comando.ExecuteReader())
                    {
                        while (informacion.Read())
                        {
                            DateTime fechaLectura = informacion.GetDateTime(5);
                            // Formatted with a custom 24-hour pattern, and the / separator follows
                            // the current culture.
                            string fechaformateada = string.Format("{0:yyyy/MM/dd HH:mm:ss}", fechaLectura);
                            // Column types must match exactly: foliocuenta is read as a 64-bit
                            // value and tipo_notificacion as a 32-bit int. A mismatch throws
                            // InvalidCastException, which is not caught here.
                            Notificacion notificacion = new Notificacion(informacion.GetInt32(0), false, informacion.GetInt64(1), informacion.GetString(2), informacion.GetString(3), informacion.GetString(4), fechaformateada, informacion.GetInt32(6));
                            notificaciones.Add(notificacion);
                        }

                    }

                }
                catch (SqlException a)
                {
                    // Only SqlException is handled here. Rows already read stay in the returned
                    // list.
                    l.GuardaLog("Obtener Notificaciones", a.Message);

                }
            }
            return notificaciones;

        }

        /// <summary>
        /// Guarda la notificacion en base de datos
        /// </summary>
        /// <param name="idcuenta">Identificador de la cuenta</param>
        /// <param name="idmesero">Identificador del mesero</param>
        /// <param name="mensaje">Texto escrito por el mesero</param>
        /// <returns>Regresa 1 si todo termino bien o 0 si ocurre algun error</returns>
        public List<string> insertNotificacion(string idcuenta, string idmesero, string mensaje, int tipo_notificacion)
        {
            // Holds a single "1" on success or "0" after a SqlException.
            List<string> notificaciones = new List<string>();

            using (SqlConnection dbreceta_cocina = new SqlConnection(cadenaConexion))
            {
                try
                {
                    SqlCommand comando = dbreceta_cocina.CreateCommand();

                    dbreceta_cocina.Open();
                    //Obtengo el folio de la cuenta.
                    comando.CommandText = "SELECT folio FROM tempcheques WHERE mesa = @idcuenta AND pagado = 0 AND cancelado = 0";
                    // If several unpaid, uncancelled accounts use this table, the first row read
                    // supplies the folio.
                    comando.Parameters.Add("@idcuenta", System.Data.SqlDbType.VarChar).Value = idcuenta;
                    SqlDataReader informacion = comando.ExecuteReader();
                    // Stays -1 when no open account matches; getNotificacionesMesero then shows
                    // the notification only if tipo_notificacion is 4.
                    long foliocuenta = -1;
                    if (informacion.HasRows && informacion.Read())
                    {
                        foliocuenta = informacion.GetInt64(0);
                    }
                    // The reader must be closed before the same command and connection run the
                    // INSERT.
                    informacion.Close();

                    // @idcuenta is still bound from the SELECT, so only the other four parameters
                    // are added. hora and hora_leido both take the server time.
                    comando.CommandText = "INSERT INTO tempnotificaciones(foliocuenta, idcuenta, idmesero, mensaje,hora, tipo_notificacion, hora_leido) VALUES (@folio ,@idcuenta ,@idmesero ,@mensaje ,GETDATE(), @tipo_notificacion, GETDATE())";
                    comando.Parameters.Add("@folio", System.Data.SqlDbType.BigInt).Value = foliocuenta;
                    comando.Parameters.Add("@idmesero", System.Data.SqlDbType.VarChar).Value = idmesero;
                    comando.Parameters.Add("@mensaje", System.Data.SqlDbType.VarChar).Value = mensaje;
                    comando.Parameters.Add("@tipo_notificacion", System.Data.SqlDbType.Int).Value = tipo_notificacion;
                    comando.ExecuteNonQuery();
                    dbreceta_cocina.Close();
                    notificaciones.Add("1");

                }
                catch (SqlException a)
                {
                    l.GuardaLog("Obtener Notificaciones", a.Message);
                    notificaciones.Add("0");

                }
            }
            return notificaciones;
        }

        /// <summary>
        /// Marca una notificacion como leida
        /// </summary>
        /// <param name="json">Json donde se encuentran todos los identificadores de Notificaciones en TempNotifciaciones</param>
        /// <param name="sistema">Sistema en el que se actualizo la notificacion 1: tableta / 2: web </param>
        /// <returns>Regresa 1 si todo termino bien o 0 si ocurre algun error</returns>
        public int updateNotificacion(string json, int sistema)
        {
            int exito = 0;
            baseConv.Accion convertidor = new baseConv.Accion();
            //Desencripto el json recibido
            string jsonSinextraňos = convertidor.Desencripta(json);

            JavaScriptSerializer serialize = new JavaScriptSerializer();
            // The decrypted text must be a JSON array of ints such as [12,13]. Decrypt or parse
            // failures happen before the try block and reach the caller.
            List<int> desSerializa = serialize.Deserialize<List<int>>(jsonSinextraňos);

            SqlConnection myConnection = new SqlConnection(cadenaConexion);
            // Opened before the try block, so a connection failure also reaches the caller.
            myConnection.Open();
            SqlDataReader reader = null;


            SqlCommand cmd = myConnection.CreateCommand();
            cmd.Connection = myConnection;
            // All updates share one transaction: either every id is marked read or, after a
            // SqlException, none are.
            SqlTransaction transaction = myConnection.BeginTransaction("TransaccionJuntarMesas");
            cmd.Transaction = transaction;

            try
            {
                foreach (int noti in desSerializa)
                {
                    // Parameters are cleared on each pass because the same command is reused for
                    // every id.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "UPDATE tempnotificaciones SET estatus_notificacion = 1, hora_leido = GETDATE(), sistema_leido=@sistema_leido WHERE id_notificacion=@idnotificacion";
                    cmd.Parameters.Add("@idnotificacion", System.Data.SqlDbType.Int).Value = noti;
                    cmd.Parameters.Add("@sistema_leido", System.Data.SqlDbType.Int).Value = sistema;
                    // An id with no matching row updates nothing and raises no error.
                    var x = cmd.ExecuteNonQuery();
                }
                // With [12,13] and sistema 2, both rows get estatus_notificacion 1, the current
                // time and sistema_leido 2 before this commit.
                transaction.Commit();
                exito = 1;
            }
            catch (SqlException a)
            {
                // exito stays 0 when an update fails.
                l.GuardaLog("Actualizar Notificacion", a.Message);

                try
                {
                    // Attempt to roll back the transaction. 
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    // A rollback failure is logged separately and also leaves exito at 0.
                    transaction.Rollback();
                }
                catch (Exception ex2)
                {
                    l.GuardaLog("Rollback Actualizar Notificacion", ex2.Message);
                }
            }
            finally
            {
                // Runs on every exit. Exceptions other than SqlException are not caught and
                // propagate after the close.
                myConnection.Close();
            }
            return exito;

        }

    }
}
