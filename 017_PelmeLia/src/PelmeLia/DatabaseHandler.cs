/*
 * Wraps one SqlConnection, an optional SqlTransaction and a reusable SqlCommand for running SQL
 * text. Callers call openConnection first, optionally beginTransaction, then selectSQL or
 * executeSQL, then commitTransaction or rollbackTransaction, and finally closeConnection. The
 * command field links these steps: beginTransaction creates it bound to the transaction, so later
 * queries run inside that transaction. commitTransaction and closeConnection set it back to null,
 * so the next query builds a fresh command without a transaction. Every method rethrows failures
 * as a plain Exception with a Spanish message and the original as InnerException.
 */
using System;
using System.Data;
using System.Data.SqlClient;




namespace PelmeLia
{
    public class DatabaseHandler
    {

        /// <summary>
        /// Set by beginTransaction; commitTransaction and rollbackTransaction require that call to
        /// have run first.
        /// </summary>
        private SqlTransaction transaction;
        private SqlConnection conexion;
        /// <summary>
        /// Shared command; null means the next query creates one bound only to the connection.
        /// </summary>
        private SqlCommand command;
        /// <summary>
        /// Set once by either constructor and used by every openConnection call.
        /// </summary>
        string strconnection = string.Empty;

        
        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="connectionstring">Cadena de conexión</param>
        /// <remarks>Use el método "getConnectionString" de la clase "StringConnectioHandler" para obtener la cadena de conexión</remarks>
        public DatabaseHandler(string connectionstring)
        {
            strconnection = connectionstring;
        }

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="server">Servidor de conexión.</param>
        /// <param name="database">Base de datos con la que se desea trabajar.</param>
        /// <param name="user">Usuario a utilizar.</param>
        /// <param name="password">Contraseña para acceder al servidor de conexión e instancia de datos.</param>
        /// <param name="integratedsecurity">Si se utiliza autenticación de windows o no.</param>
        /// <param name="persistsecurityinfo">Si la cadena de conexión conservará la información de acceso.</param>
        public DatabaseHandler(string server, string database, string user, string password, bool integratedsecurity, bool persistsecurityinfo)
        {

            try
            {

                // With integratedsecurity true, SqlClient ignores the user and password set here.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                builder.IntegratedSecurity = integratedsecurity;
                builder.PersistSecurityInfo = persistsecurityinfo;
                builder.UserID = user;
                builder.Password = password;
                builder.InitialCatalog = database;
                builder.DataSource = server;
                strconnection = builder.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("Ocurrio un detalle al intentar generar la cadena de conexión.", ex);
            }
        }

        /// <summary>
        /// Abre una conexión a la base de datos con la configuración provista en el constructor
        /// </summary>
        public void openConnection()
        {
            try
            {
                // Each call creates a new SqlConnection and replaces the field; closeConnection
                // acts only on the latest one.
                conexion = new SqlConnection(strconnection);

                if (conexion.State != ConnectionState.Open)
                {
                    conexion.Open();
                }

            }
            catch (SqlException ex)
            {
                throw new Exception("Ocurrio un error al intentar abrir la conexión a la base de datos.", ex);
            }
            catch (Exception exx)
            {
                throw new Exception("Ocurrio un error al intentar abrir la conexión a la base de datos.", exx);
            }
        }

        /// <summary>
        /// Cierra la conexión si está abierta.
        /// </summary>
        public void closeConnection()
        {
            try
            {
                // Requires openConnection to have run, otherwise the null field throws and the
                // error is wrapped. Clearing command keeps a finished transaction out of the next
                // session.
                conexion.Close();
                command = null;

            }
            catch (SqlException ex)
            {
                throw new Exception("Ocurrio un error al intentar cerrar la conexión.", ex);
            }
            catch (Exception exx)
            {
                throw new Exception("Ocurrio un error al intentar cerrar la conexión.", exx);
            }
        }

        /// <summary>
        /// Inicia una transacción en la base de datos
        /// </summary>
        public void beginTransaction()
        {
            try
            {
                // The transaction must start on an open connection, and commands on that
                // connection must carry it, so the new command gets both the connection and the
                // transaction.
                command = new SqlCommand();
                transaction = conexion.BeginTransaction();
                command.Connection = conexion;
                command.Transaction = transaction;

            }
            catch (SqlException ex)
            {
                throw new Exception("Ocurrio un error al intentar iniciar la transacción.", ex);
            }
            catch (Exception exx)
            {
                throw new Exception("Ocurrio un error al intentar iniciar la transacción.", exx);
            }



        }

        /// <summary>
        /// Realiza un "commit" de la transacción.
        /// </summary>
        public void commitTransaction()
        {
            try
            {
                // Dropping the command after commit makes later queries build a new one without
                // the finished transaction.
                transaction.Commit();
                command = null;
            }
            catch (SqlException ex)
            {
                throw new Exception("Ocurrio un error al intentar confirmar la transacción.", ex);
            }
            catch (Exception exx)
            {
                throw new Exception("Ocurrio un error al intentar confirmar la transacción.", exx);
            }
        }

        /// <summary>
        /// Realiza un "rollback" de la transacción.
        /// </summary>
        public void rollbackTransaction()
        {
            try
            {
                // Unlike commit, rollback keeps the command, so it still refers to this
                // transaction until closeConnection clears it.
                transaction.Rollback();
            }
            catch (SqlException ex)
            {
                throw new Exception("Ocurrio un error al intentar deshacer la transacción.", ex);
            }
            catch (Exception exx)
            {
                throw new Exception("Ocurrio un error al intentar deshacer la transacción.", exx);
            }
        }

        /// <summary>
        /// Realiza una consulta a la base de datos y retorna un datatable con los resultados obtenidos.
        /// </summary>
        /// <param name="sQuery">Parámetro de tipo string que contiene la consulta a realizar.</param>
        /// <param name="dtTable">Parámetro de tipo datatable que contendrá los resultados de la consulta.</param>
        /// <remarks>
        /// Solo acepta las consultas SELECT, cualquier otra genera una excepción del lado de la base de datos.
        /// </remarks>
        public void selectSQL(string sQuery, ref DataTable dtTable)
        {
            try
            {
                // Reuses the transaction's command when one exists, so reads see changes made
                // earlier in the same transaction.
                if (command == null)
                {
                    command = new SqlCommand();
                    command.Connection = conexion;
                }

                command.CommandText = sQuery;
                // The timeout is 300 seconds, five minutes, per query.
                command.CommandTimeout = 300;

                using (SqlDataAdapter da = new SqlDataAdapter(command))
                {
                    // The ref argument is replaced by a new table, so rows in the caller's table
                    // are not kept. Fill opens and closes the connection itself if it is closed.
                    dtTable = new DataTable();
                    da.Fill(dtTable);
                }
            }
            catch (SqlException ex)
            {
                throw new Exception("Ocurrio un error al intentar realizar la consulta.", ex);
            }
            catch (Exception exx)
            {
                throw new Exception("Ocurrio un error al intentar realizar la consulta.", exx);
            }
        }

        /// <summary>
        /// Ejecuta un comando SQL en la base de datos.
        /// </summary>
        /// <param name="sCommand">Comando SQL a ejecutar.</param>
        public void executeSQL(string sCommand)
        {
            try
            {
                if (command == null)
                {
                    command = new SqlCommand();
                    command.Connection = conexion;
                }

                command.CommandText = sCommand;
                command.CommandTimeout = 300;
                // The number of affected rows is discarded; the method reports only success or an
                // exception.
                command.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                throw new Exception("Ocurrio un error al intentar ejecutar el comando.", ex);
            }
            catch (Exception exx)
            {
                throw new Exception("Ocurrio un error al intentar ejecutar el comando.", exx);
            }
        }
    }

}
