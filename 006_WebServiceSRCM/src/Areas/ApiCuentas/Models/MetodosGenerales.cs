/*
 * Runs shift lookups, a read of the database clock and the encryption of money columns on account
 * tables, all as raw SQL over SqlConnection. The two shift methods return the id of an open shift,
 * or 0 when none matches or a SqlException was logged. EjecutarComandoSR10 only prepares a command
 * that the caller supplies. UpdateEncryptedTable builds UPDATE statements from the column map that
 * MyStructEncrypt returns, and sends them with the key opening through EjecutaEncryptYValores on one
 * connection. EjecutaConsultaEncrypt and EjecutaEncryptYValores use the static connection string
 * that is built from configuration when the class is first used.
 */
using DorsaRia.XData;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Configuration;
using Ionic.Zip;
using System.Net.NetworkInformation;
using CadConexion;
using System.Security.Cryptography;
using System.Text;
using WebServiceSRCM.Areas.ApiG.Models;

namespace WebServiceSRCM.Areas.ApiCuentas.Models
{
    public class MetodosGenerales
    {
        /// <summary>
        /// Static initializers run in the order written, so cc must stay above cadenaConexion,
        /// which calls getConnectionString on it. Moved below it, cc would still be null at that
        /// point and the type would fail to initialize.
        /// </summary>
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        /// <summary>
        /// EjecutarComandoSR10 rewrites queries only when this is exactly "0". A missing setting
        /// (null) or any other value leaves the SQL plain.
        /// </summary>
        public static string ignorar10 = ConfigurationManager.AppSettings["Ignora10"];
        /// <summary>
        /// Only EjecutaConsultaEncrypt and EjecutaEncryptYValores read this field. The other methods
        /// take a parameter of the same name, which hides it.
        /// </summary>
        static string cadenaConexion = cc.getConnectionString();

        /// <summary>
        /// Finds the station of the account whose clavemesa equals idcuenta, then the open shift
        /// for that station's company, meaning apertura is set and cierre is null. Returns 0 when
        /// the account or station row is missing, when no shift is open, or when a SqlException was
        /// logged.
        /// </summary>
        public static long VerificaTurnoAbierto(string cadenaConexion, string idcuenta)
        {
            long foliotur = 0;
            SqlConnection conexion = new SqlConnection(cadenaConexion);
            conexion.Open();
            SqlCommand cmd = conexion.CreateCommand();
            try
            {
                cmd.Connection = conexion;
                // isnull turns a null cajacomandero into an empty string, so GetString at index 1
                // does not throw on DBNull.
                cmd.CommandText = "SELECT usarturnoestacion, isnull(cajacomandero,'')cajacomandero, idempresa, idestacion FROM estaciones WHERE idestacion = (SELECT TOP 1 idestacion = estacion from cuentas where clavemesa = @idcuenta)";
                cmd.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows && reader.Read())
                {
                    // usarturnoestacion decides whose shift counts. A value of 2 or more looks up
                    // the shift of the cajacomandero station; 0 or 1 looks up the account's own
                    // station.
                    int tipoTurno = reader.GetInt32(0);
                    string cajacomandero = reader.GetString(1);
                    string empresa = reader.GetString(2);
                    string id_estacion = reader.GetString(3);

                    if (tipoTurno > 1)
                    {
                        // The same command is reused, so @idcuenta stays in its parameter
                        // collection and is sent unused. The new parameter names must differ from
                        // it.
                        cmd.CommandText = "SELECT idturno FROM turnos WHERE cierre is null AND apertura is not null AND idestacion=@cajacomandero AND idempresa=@idempresa";
                        cmd.Parameters.Add("@cajacomandero", SqlDbType.VarChar).Value = cajacomandero;
                        cmd.Parameters.Add("@idempresa", SqlDbType.VarChar).Value = empresa;
                    }
                    else
                    {
                        cmd.CommandText = "SELECT idturno FROM turnos WHERE cierre is null AND apertura is not null AND idestacion=@idestacion AND idempresa=@idempresa";
                        cmd.Parameters.Add("@idempresa", SqlDbType.VarChar).Value = empresa;
                        cmd.Parameters.Add("@idestacion", SqlDbType.VarChar).Value = id_estacion;
                    }
                    // The first reader must be closed before the second ExecuteReader, because a
                    // connection allows only one open reader unless multiple active result sets
                    // are enabled.
                    reader.Close();

                    SqlDataReader leer = cmd.ExecuteReader();
                    if (leer.HasRows && leer.Read())
                    {
                        // If several open shifts match, the first row returned is used.
                        foliotur = leer.GetInt64(0);
                    }
                    leer.Close();
                }
            }
            catch (SqlException ex)
            {
                Logs logs = new Logs();
                logs.GuardaLog("Verifica turno", ex.Message);
            }
            finally
            {
                // The connection is closed in every case, and 0 is returned after a logged
                // SqlException.
                conexion.Close();
            }
            return foliotur;
        }

        /// <summary>
        /// Kiosk variant: filters only by station, not by company, and takes the TOP 1 row. Returns
        /// 0 on no match or after a logged SqlException.
        /// </summary>
        public static long VerificaTurnoAbiertokiosko(string cadenaConexion, string idestacion)
        {
            long foliotur = 0;
            SqlConnection conexion = new SqlConnection(cadenaConexion);
            conexion.Open();
            SqlCommand cmd = conexion.CreateCommand();
            try
            {
                cmd.Connection = conexion;
                cmd.CommandText = "SELECT top 1 idturno FROM turnos WHERE cierre is null AND apertura is not null AND idestacion=@idestacion";
                // A null Value would leave the parameter unsent and the query would fail. Null is
                // therefore replaced by an empty string, which is compared like any other station
                // id.
                cmd.Parameters.Add("@idestacion", SqlDbType.VarChar).Value = idestacion ?? "";
                SqlDataReader leer = cmd.ExecuteReader();
                if (leer.HasRows && leer.Read())
                {
                    foliotur = leer.GetInt64(0);
                }
                leer.Close();
            }
            catch (SqlException ex)
            {
                Logs logs = new Logs();
                logs.GuardaLog("Verifica turno", ex.Message);
            }
            finally
            {
                conexion.Close();
            }
            return foliotur;
        }

        /// <summary>
        /// Returns the database server's clock, not the web server's. After a logged SqlException
        /// it returns the default DateTime, 0001-01-01 00:00:00.
        /// </summary>
        public static DateTime consultaFechaSQL(string cadenaConexion)
        {
            DateTime fecha = new DateTime();
            using (SqlConnection cn = new SqlConnection(cadenaConexion))
            {
                try
                {
                    SqlCommand cmd = cn.CreateCommand();
                    cmd.CommandText = "SELECT GETDATE()";
                    cn.Open();
                    using (SqlDataReader lee = cmd.ExecuteReader())
                    {
                        while (lee.Read())
                        {
                            fecha = lee.GetDateTime(0);
                        }
                    }
                }
                catch (SqlException ex)
                {
                    Logs logs = new Logs();
                    logs.GuardaLog("Juntar Mesas 5", ex.Message);
                }
            }
            return fecha;
        }

        /// <summary>
        /// Encripta Strings O Querys Si Se Selecciona SOFTRESTAURANT10
        /// </summary>
        /// <param name="command">command del SqlConnection abierto</param>
        /// <param name="sql">sql plano a ejecutar</param>
        /// <param name="versionSR">version de la base de datos de softrestaurant descargada de la api</param>
        public static void EjecutarComandoSR10(SqlCommand command, string sql, string versionSR)
        {
            // The command must already be on an open connection. The OPEN SYMMETRIC KEY statement
            // runs at once, and the key stays open only for that session, so the caller must
            // execute the final CommandText on the same connection. This method never runs the
            // caller's query itself.
            try
            {
                // A null versionSR makes Equals throw. The exception is caught below, logged and
                // passed on to the caller.
                if (versionSR.Equals("SOFTRESTAURANT10") && string.Equals(ignorar10, "0"))
                {
                    string mKeyEncryption = "YOUR_ENCRYPTION_KEY";
                    command.CommandText = "OPEN SYMMETRIC KEY SymKeySR10 DECRYPTION BY CERTIFICATE CertSR10";
                    command.ExecuteNonQuery();
                    // MapPath needs HttpContext.Current, so a call made outside a web request ends
                    // in the catch below and throws to the caller.
                    AppConfig.ConfigurationLocation = HttpContext.Current.Server.MapPath("~/bin/XDataParser.dll");
                    DataManager dataManager = new DataManager();
                    // Replaces the key-opening text, which has already run, with the query that
                    // DataManager rewrites from sql.
                    command.CommandText = dataManager.GetEncryptedQuery(sql, mKeyEncryption);
                }
                else
                {
                    command.CommandText = sql;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and rethrown, so the caller does not run whatever
                // CommandText was last assigned before the failure instead of its own query.
                Logs logs = new Logs();
                logs.GuardaLog("Error al Desencriptar SR10", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// For a table listed in MyStructEncrypt, copies each plain money column into its _ec
        /// column with ENCRYPTBYKEY, then sets the plain columns to 0. A table that is not in the
        /// map produces no statements. With an empty mValueFilter no WHERE is added, so every row
        /// of the table is updated. mValueFilter must not be null, because Equals is called on it.
        /// </summary>
        public static void UpdateEncryptedTable(string mTableName, string mValueFilter, string mCustomWHERE)
        {
            string mSymKey = "SymKeySR10";
            string mCertificate = "CertSR10";
            string qField = "";
            // Set by the first matching element. That element picks the column for mWHERE, and the
            // flag shows there is something to update.
            bool isFirstTime = false;
            List<Element> mStructEncrypt = MyStructEncrypt();

            // Example for "cuentas": the loop grows this to "UPDATE cuentas SET subtotal_ec =
            // ENCRYPTBYKEY(...), total_ec = ENCRYPTBYKEY(...),  ". The default query becomes
            // "UPDATE cuentas SET subtotal= 0, total= 0, ".
            string mQueryEncrypt = "UPDATE " + mTableName + " SET ";
            string mQueryDefaultValues = mQueryEncrypt;
            string mWHERE = "";
            foreach (var vMyElement in mStructEncrypt)
            {
                if (vMyElement.TableName.Equals(mTableName))
                {
                    // CONVERT style 2 writes a money value with four decimal places and no commas,
                    // so the full stored amount is encrypted. Each fragment ends in a comma and
                    // two spaces.
                    mQueryEncrypt += vMyElement.EncryptedName + " = ENCRYPTBYKEY(KEY_GUID('" + mSymKey + "'), CONVERT(VARCHAR(30),  " + vMyElement.PrimaryName + " , 2),1,CAST('YOUR_AUTHENTICATOR' AS varbinary)),  ";
                    mQueryDefaultValues += vMyElement.PrimaryName + "= 0, ";
                    if (!isFirstTime)
                    {
                        mWHERE = vMyElement.PrimaryName + " > 0 ";
                    }
                    isFirstTime = true;
                }
            }

            if (isFirstTime)
            {
                // Removes the comma and two spaces (3 characters) left by the last fragment. The
                // default query ends in a comma and one space, so 2 characters are removed from
                // it.
                mQueryEncrypt = mQueryEncrypt.Substring(0, mQueryEncrypt.Length - 3);
                mQueryDefaultValues = mQueryDefaultValues.Substring(0, mQueryDefaultValues.Length - 2);

                #region ASIGNA FIELD ENCRYPT
                // Chooses the column that is compared with mValueFilter; for cuentas it is
                // foliocuenta.
                switch (mTableName)
                {
                    case "tempcheques":
                        qField = "folio";
                        break;
                    case "tempcheqdet":
                        qField = "foliodet";
                        break;
                    case "tempchequespagos":
                        qField = "folio";
                        break;
                    case "cuentas":
                        qField = "foliocuenta";
                        break;
                    case "detallescuentas":
                        qField = "clavemesa";
                        break;
                    case "cuentaspagos":
                        qField = "folio";
                        break;
                }
                #endregion

                if (!mValueFilter.Equals(""))
                {
                    // Quotes are doubled so the value stays inside its SQL literal: a'b becomes
                    // 'a''b'.
                    string mValueFilterSql = mValueFilter.Replace("'", "''");
                    // Only the first mapped column is tested. For cuentas with filter 123, this
                    // appends " WHERE foliocuenta ='123' AND subtotal > 0 ", so a row with
                    // subtotal 0 is left unchanged even if its total is not 0.
                    mQueryEncrypt += " WHERE " + qField + " ='" + mValueFilterSql + "' AND " + mWHERE;
                    mQueryDefaultValues += " WHERE " + qField + " ='" + mValueFilterSql + "' AND " + mWHERE;
                }

                // The encrypting update reads the plain columns, so it must run before the update
                // that sets them to zero. In the other order, zeros would be encrypted. All three
                // statements share one session so the key stays open for the updates.
                EjecutaEncryptYValores("OPEN SYMMETRIC KEY " + mSymKey + " DECRYPTION BY CERTIFICATE " + mCertificate + ";", mQueryEncrypt, mQueryDefaultValues);
            }
        }

        /// <summary>
        /// Opens a new connection for each call and runs the statement as a non-query. Any
        /// exception is logged and swallowed, so callers go on to their next statement whether or
        /// not this one succeeded.
        /// </summary>
        public static void EjecutaConsultaEncrypt(string query)
        {
            using (SqlConnection cn = new SqlConnection(cadenaConexion))
            {
                try
                {
                    cn.Open();
                    SqlCommand sqlCommand = cn.CreateCommand();
                    sqlCommand.CommandText = query;
                    sqlCommand.ExecuteNonQuery();
                    cn.Close();
                }
                catch (Exception ex)
                {
                    Logs logs = new Logs();
                    logs.GuardaLog("Error al ejecutar encriptado", ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs the statements in order on one connection and stops at the first one that fails.
        /// </summary>
        private static void EjecutaEncryptYValores(string abrirLlave, string queryEncrypt, string queryValores)
        {
            using (SqlConnection cn = new SqlConnection(cadenaConexion))
            {
                try
                {
                    cn.Open();
                    SqlCommand sqlCommand = cn.CreateCommand();
                    foreach (string query in new[] { abrirLlave, queryEncrypt, queryValores })
                    {
                        sqlCommand.CommandText = query;
                        sqlCommand.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    Logs logs = new Logs();
                    logs.GuardaLog("Error al ejecutar encriptado", ex.Message);
                }
            }
        }

        /**
        ESTRUCTURAS AUXILIARES 
        **/
        public static List<Element> MyStructEncrypt()
        {
            List<Element> mStruct = new List<Element>();
            mStruct.Clear();

            // Builds a ten-entry map of table, plain column and _ec column. Within a table, the
            // first entry decides the row filter in UpdateEncryptedTable: subtotal for tempcheques
            // and cuentas, precio for tempcheqdet and detallescuentas, and importe for
            // cuentaspagos. The bound 10 must equal the number of cases, or elements with no
            // fields set would be added.
            for (int i = 0; i < 10; i++)
            {
                Element vMyElement = new Element();
                switch (i)
                {
                    case 0:
                        vMyElement.TableName = "tempcheques";
                        vMyElement.PrimaryName = "subtotal";
                        vMyElement.EncryptedName = "subtotal_ec";
                        vMyElement.DataTypeVal = "money";
                        break;
                    case 1:
                        vMyElement.TableName = "tempcheques";
                        vMyElement.PrimaryName = "total";
                        vMyElement.EncryptedName = "total_ec";
                        vMyElement.DataTypeVal = "money";
                        break;
                    case 2:
                        vMyElement.TableName = "tempcheques";
                        vMyElement.PrimaryName = "totalconpropinacargo";
                        vMyElement.EncryptedName = "totalconpropinacargo_ec";
                        vMyElement.DataTypeVal = "money";
                        break;
                    case 3:
                        vMyElement.TableName = "tempcheqdet";
                        vMyElement.PrimaryName = "precio";
                        vMyElement.EncryptedName = "precio_ec";
                        vMyElement.DataTypeVal = "money";
                        break;
                    case 4:
                        vMyElement.TableName = "tempcheqdet";
                        vMyElement.PrimaryName = "preciosinimpuestos";
                        vMyElement.EncryptedName = "preciosinimpuestos_ec";
                        vMyElement.DataTypeVal = "money";
                        break;
                    case 5:
                        vMyElement.TableName = "cuentas";
                        vMyElement.PrimaryName = "subtotal";
                        vMyElement.EncryptedName = "subtotal_ec";
                        vMyElement.DataTypeVal = "money";
                        break;
                    case 6:
                        vMyElement.TableName = "cuentas";
                        vMyElement.PrimaryName = "total";
                        vMyElement.EncryptedName = "total_ec";
                        vMyElement.DataTypeVal = "money";
                        break;
                    case 7:
                        vMyElement.TableName = "detallescuentas";
                        vMyElement.PrimaryName = "precio";
                        vMyElement.EncryptedName = "precio_ec";
                        vMyElement.DataTypeVal = "money";
                        break;
                    case 8:
                        vMyElement.TableName = "cuentaspagos";
                        vMyElement.PrimaryName = "importe";
                        vMyElement.EncryptedName = "importe_ec";
                        vMyElement.DataTypeVal = "money";
                        break;
                    case 9:
                        vMyElement.TableName = "cuentaspagos";
                        vMyElement.PrimaryName = "propina";
                        vMyElement.EncryptedName = "propina_ec";
                        vMyElement.DataTypeVal = "money";
                        break;
                }
                mStruct.Add(vMyElement);
            }
            return mStruct;
        }
    }
}
