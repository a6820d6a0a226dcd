/*
 * Runs the database work behind the verification endpoints, using one connection string built at
 * type initialization and shared by all instances. Each method opens its own SqlConnection. Most
 * methods catch exceptions, pass the message to GuardaLog and return a default value. ObteneFecha
 * lets exceptions propagate, and sndToPrint reports failure in its returned text. ObtenerV reads
 * the license control number, and for three product names it also decrypts that number and counts
 * devices. Its device overload first inserts an unknown device and then delegates to it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.Script.Serialization;
using WebServiceSRCM.Security;
using WebServiceSRCM.Areas.ApiVerifica.Models;
using PelmeLia;
using EncriptadoNS;
using encryptor;

namespace WebServiceSRCM.Areas.ApiM.Models
{
    public class VerificaManager
    {
        /// <summary>
        /// Static initializers run once per AppDomain in textual order. This field must stay above
        /// cadenaConexion, which reads it; after a reorder, that initializer would call
        /// getConnectionString on null.
        /// </summary>
        public static CadConexion.Cadena cc = new CadConexion.Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        private static string cadenaConexion = cc.getConnectionString();
        /// <summary>
        /// The product name setting is compared against three literal names in ObtenerV. If the
        /// setting is missing, the first Equals call throws inside the try, and the result carries
        /// verificaconexion 0.
        /// </summary>
        public static string softrestaurant = ConfigurationManager.AppSettings["softrestaurant"];
        private Logs l = new Logs();

        /// <summary>
        /// Always returns a list with exactly one Verifica. Both the try path and the catch path
        /// add the same object, so a failure still yields a filled-in entry marked with
        /// verificaconexion 0.
        /// </summary>
        public List<Verifica> ObtenerV()
        {
            List<Verifica> valores = new List<Verifica>();
            SqlConnection conexion = new SqlConnection(cadenaConexion);
            Verifica verifica = new Verifica();
            try
            {
                conexion.Open();
                SqlCommand command = conexion.CreateCommand();
                string sql = "";
                if (softrestaurant.Equals("SOFTRESTAURANT9.0PRO") || softrestaurant.Equals("SOFTRESTAURANT9.5PRO") || softrestaurant.Equals("SOFTRESTAURANT10"))
                {
                    // This extra column exists only for the three newer product names, so reading
                    // column 1 further down is guarded by the same condition. Only devices with
                    // sistema_registro = 1 are counted.
                    sql = ", (select count(*) from registro_dispositivos where sistema_registro = 1) as dispositivos";
                }
                // For SOFTRESTAURANT10 the text becomes "select numerocontrol, (select count(*)
                // ...) as dispositivos from registro_licencias where tipomodulo=1 and
                // nombre=@nombre". For other names it selects only numerocontrol.
                string consulta = "select numerocontrol" + sql + " from registro_licencias where tipomodulo=1 and nombre=@nombre";
                command.Parameters.Add("@nombre", System.Data.SqlDbType.VarChar).Value = softrestaurant;
                command.CommandText = consulta;
                SqlDataReader reader2 = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                // If no license row exists, numerocontrol stays "" and disp_srm stays 0, yet
                // verificaconexion is still set to 1 below.
                if (reader2.Read())
                {
                    verifica.numerocontrol = reader2.GetString(0);
                    if (softrestaurant.Equals("SOFTRESTAURANT9.0PRO") || softrestaurant.Equals("SOFTRESTAURANT9.5PRO") || softrestaurant.Equals("SOFTRESTAURANT10"))
                        verifica.disp_srm = reader2.GetInt32(1);
                }
                reader2.Close();
                verifica.verificaconexion = 1;

                // Maps the product name to a version: SOFTRESTAURANT9.0PRO gives 9.0, 9.5PRO gives
                // 9.5 and 10 gives 10.0. Any other name keeps 8.0.
                double version = 8.0;
                if (softrestaurant.Equals("SOFTRESTAURANT9.0PRO") || softrestaurant.Equals("SOFTRESTAURANT9.5PRO") || softrestaurant.Equals("SOFTRESTAURANT10"))//Si es version 9 hay que obtener el numero de control encriptado
                {
                    version = 9.0;
                    if(softrestaurant.Equals("SOFTRESTAURANT9.5PRO"))
                        version = 9.5;
                    else if(softrestaurant.Equals("SOFTRESTAURANT10"))
                        version = 10.0;
                    
                    // The same command is reused, so @nombre remains attached but unused by this
                    // text. The first reader was closed above, because the connection may hold
                    // only one open reader.
                    command.CommandText = "SELECT a86ed5f9d02ec5b3 FROM empresas";
                    reader2 = command.ExecuteReader();
                    string numEncrip = "";
                    // The first column of the first row of empresas goes through keyDecrypt. The
                    // result is the key that dataDecrypt applies to the control number read
                    // earlier.
                    if (reader2.HasRows && reader2.Read())
                        numEncrip = encryptor.encryptor.keyDecrypt(reader2.GetString(0));
                    verifica.numerocontrol = encryptor.encryptor.dataDecrypt(verifica.numerocontrol, numEncrip);//Desencriptado (con la nueva encriptación)
                }
                verifica.version = version;
                valores.Add(verifica);
            }
            catch (Exception ex)
            {
                // If the failure happens after the first query, the returned object keeps whatever
                // was set already. For example, if decryption throws, numerocontrol still holds
                // the stored text, disp_srm is filled in and version stays 0.
                l.GuardaLog("Obtener Version", ex.Message);
                verifica.verificaconexion = 0;
                valores.Add(verifica);
            }
            conexion.Close();
            return valores;
        }

        /// <summary>
        /// Registration errors are logged and swallowed, so the caller still gets ObtenerV's
        /// license payload whether or not the insert happened.
        /// </summary>
        public List<Verifica> ObtenerV(string deviceId, string deviceName)
        {
            RowKey rw = new RowKey();
            // One key serves every Encriptar call here. The lookup compares the encrypted id with
            // the stored id_dispositivo, so the same deviceId must encrypt to the stored text for
            // the device to be found.
            string key = rw.key();
            SeguridadNS sec = new SeguridadNS();

            String id_dispositivo = sec.Encriptar(deviceId, key);
            SqlConnection conexion = new SqlConnection(cadenaConexion);
            try
            {
                conexion.Open();
                SqlCommand command = conexion.CreateCommand();
                string sql = "select count(*) from registro_dispositivos where id_dispositivo=@id_dispositivo";
                command.Parameters.Add("@id_dispositivo", System.Data.SqlDbType.VarChar).Value = (object)id_dispositivo ?? DBNull.Value;
                command.CommandText = sql;
                // A count of 0 means the device is new, and it gets inserted. A known device
                // causes no write at all.
                if (int.Parse(command.ExecuteScalar().ToString()) == 0)
                {
                    sql = "select numerocontrol,contraseniacontrol from registro_licencias where tipomodulo=1 and nombre=@nombre";
                    command.Parameters.Add("@nombre", System.Data.SqlDbType.VarChar).Value = softrestaurant ?? "";
                    command.CommandText = sql;
                    SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                    String numerocontrol = "";
                    String contraseniacontrol = "";
                    // With no license row, both control values are inserted as empty strings.
                    if (reader.Read())
                    {
                        numerocontrol =reader.GetString(0);
                        contraseniacontrol = reader.GetString(1);
                    }
                    reader.Close();

                    // A fresh command, so the parameters of the earlier queries are not carried
                    // into the insert.
                    command = conexion.CreateCommand();
                    command.Parameters.Add("@id",System.Data.SqlDbType.VarChar).Value = sec.Encriptar(deviceId,key);
                    command.Parameters.Add("@numerocontrol",System.Data.SqlDbType.VarChar).Value = numerocontrol;
                    command.Parameters.Add("@contraseniacontrol",System.Data.SqlDbType.VarChar).Value = contraseniacontrol;
                    command.Parameters.Add("@nombre_disp",System.Data.SqlDbType.VarChar).Value = sec.Encriptar(deviceName, key);
                    command.Parameters.Add("@fecha",System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                    // Rows from this path get sistema_registro 2, so they are not included in the
                    // disp_srm count that ObtenerV reads.
                    command.Parameters.Add("@sistema_registro",System.Data.SqlDbType.Int).Value = 2 ;
                    command.Parameters.Add("@vigencia", System.Data.SqlDbType.VarChar).Value = DateTime.Now;
                    command.Parameters.Add("@aplicacion", System.Data.SqlDbType.VarChar).Value = GetAppKey();
                    // fecha and vigencia come from the web server clock, while
                    // ultima_actualizacion uses the database server's GETDATE(). habilitado is
                    // always 1.
                    sql = "insert into registro_dispositivos (fecha,id_dispositivo,numerocontrol,contraseniacontrol,nombre_dispositivo, sistema_registro,habilitado, vigencia, ultima_actualizacion, aplicacion) values(@fecha,@id,@numerocontrol,@contraseniacontrol,@nombre_disp, @sistema_registro,1, @vigencia, GETDATE(), @aplicacion)";
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                l.GuardaLog("VerificaKiosco", ex.Message);
            }
            conexion.Close();
            // Called after this connection is closed. ObtenerV opens its own connection.
            return ObtenerV();
        }

        /// <summary>
        /// Returns 1 only when the device is registered and its actualizarcatalogos flag is set. An
        /// unknown device, a NULL flag or any exception gives 0.
        /// </summary>
        public int ValidaCatalogos(string deviceId)
        {
            RowKey rw = new RowKey();
            string key = rw.key();
            SeguridadNS sec = new SeguridadNS();

            String id_dispositivo = sec.Encriptar(deviceId, key);
            SqlConnection conexion = new SqlConnection(cadenaConexion);
            int actualizarCatalogos = 0;
            try
            {
                conexion.Open();
                SqlCommand command = conexion.CreateCommand();
                string sql = "select count(*) from registro_dispositivos where id_dispositivo=@id_dispositivo";
                command.Parameters.Add("@id_dispositivo", System.Data.SqlDbType.VarChar).Value = (object)id_dispositivo ?? DBNull.Value;
                command.CommandText = sql;
                if (int.Parse(command.ExecuteScalar().ToString()) > 0)
                {
                    // isnull turns NULL into 0, and the cast to bit makes any nonzero value true.
                    // For example, a stored 5 becomes bit 1, then true, then 1. The
                    // @id_dispositivo parameter from the count query is reused.
                    sql = "select cast(isnull(actualizarcatalogos,0) as bit) as actualizarcatalogos from registro_dispositivos where id_dispositivo=@id_dispositivo";
                    command.CommandText = sql;
                    actualizarCatalogos = Convert.ToInt32(Convert.ToBoolean(command.ExecuteScalar()));
                }
            }
            catch (Exception ex)
            {
                l.GuardaLog("ValidaCatalogos", ex.Message);
            }
            finally
            {
                conexion.Close();
            }
            return actualizarCatalogos;
        }

        /// <summary>
        /// Clears the flag that ValidaCatalogos reports. For an unknown device, the update affects
        /// no rows and raises no error.
        /// </summary>
        public void MarcarActualizadoCatalogos(string deviceId)
        {
            RowKey rw = new RowKey();
            string key = rw.key();
            SeguridadNS sec = new SeguridadNS();

            String id_dispositivo = sec.Encriptar(deviceId, key);
            SqlConnection conexion = new SqlConnection(cadenaConexion);
            try
            {
                conexion.Open();
                SqlCommand command = conexion.CreateCommand();
                string sql = "update registro_dispositivos set actualizarcatalogos = 0 where id_dispositivo=@id_dispositivo";
                command.Parameters.Add("@id_dispositivo", System.Data.SqlDbType.VarChar).Value = (object)id_dispositivo ?? DBNull.Value;
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                l.GuardaLog("MarcarActualizadoCatalogos", ex.Message);
            }
            finally
            {
                conexion.Close();
            }
        }

        /// <summary>
        /// Reads the database server's current time as text in style 120, which is 24-hour
        /// "yyyy-mm-dd hh:mi:ss". There is no catch, so errors reach the caller after finally
        /// closes the reader and the connection.
        /// </summary>
        public String ObteneFecha()
        {
            SqlConnection conexion = new SqlConnection(cadenaConexion);
            String fecha = "";
            SqlDataReader reader = null;
            try
            {
                conexion.Open();
                String consulta = "SELECT convert(varchar, getdate(), 120)";
                SqlCommand command = new SqlCommand(consulta, conexion);
                reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                if (reader.Read())
                {
                    fecha = reader.GetString(0);
                }
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                conexion.Close();
            }
            return fecha;
        }

        public int ValidaRevision(String idestacion)
        {
            // Convert.ToInt32 returns 0 for a missing setting. A non-numeric setting throws
            // FormatException outside the try, so it propagates.
            int rev = Convert.ToInt32(ConfigurationManager.AppSettings["Revnecesaria"]);
            SqlConnection conexion = new SqlConnection(cadenaConexion);
            int isrev = 0; //1 es rev mayor, 2 es rev menor, 3 no existe esa estacion
            try
            {
                conexion.Open();
                SqlCommand command = conexion.CreateCommand();
                command.Parameters.Add("@idestacion", System.Data.SqlDbType.NVarChar).Value = idestacion;
                String consulta = "SELECT idestacion, rev from estaciones WHERE idestacion = @idestacion";
                command.CommandText = consulta;
                SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                if (reader.Read())
                {
                    // The stored rev is read as a string and parsed. With a required value of 10,
                    // a stored "12" gives 1 and a stored "8" gives 2. A non-numeric or non-string
                    // value throws inside the try, which leaves the result at 0.
                    if (Convert.ToInt32(reader.GetString(1)) >= rev)
                        isrev = 1;
                    else
                        isrev = 2;
                }
                else
                {
                    isrev = 3;
                }
            }
            catch (Exception ex)
            {
                l.GuardaLog("Valida Rev", ex.Message);
            }
            conexion.Close();
            return isrev;
        }

        /// <summary>
        /// Prints the text to the printer named "generica" and reports "OK" or "Error: " with the
        /// exception message. The finally block disposes the document before either return
        /// completes.
        /// </summary>
        public String sndToPrint(string text)
        {
            System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
            pd.PrinterSettings.PrinterName = "generica";
            pd.DocumentName = "ticket_demo.prn";
            pd.PrintPage += (sender1, e1) =>
            {
                using (System.Drawing.Font fuente = new System.Drawing.Font("Times New Roman", 12))
                using (System.Drawing.SolidBrush brocha = new System.Drawing.SolidBrush(System.Drawing.Color.Black))
                {
                    // The whole text is drawn into the printable-area rectangle of a single page.
                    // HasMorePages is never set, so nothing continues onto a second page.
                    e1.Graphics.DrawString(text, fuente, brocha, new System.Drawing.RectangleF(0, 0, pd.DefaultPageSettings.PrintableArea.Width, pd.DefaultPageSettings.PrintableArea.Height));
                }
            };

            try
            {
                pd.Print();
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }
            finally
            {
                pd.Dispose();
            }
            return "OK";
        }

        /// <summary>
        /// Returns "OK" without touching the database.
        /// </summary>
        public String Mostrarvideos()
        {
            return "OK";
        }
    
        /// <summary>
        /// Base64-decodes the "kiosco_appkey" setting as ASCII and reverses it. For example, "Y2Jh"
        /// decodes to "cba" and comes back as "abc". A missing setting makes FromBase64String
        /// throw, which in the device overload of ObtenerV aborts the insert.
        /// </summary>
        private string GetAppKey()
        {
            string appkey = ConfigurationManager.AppSettings["kiosco_appkey"];
            appkey = System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(appkey));
            appkey = ReverseString(appkey);
            return appkey;
        }

        private string ReverseString(string s)
        {
            char[] charArray = s.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        /// <summary>
        /// Returns only the rows whose status is true. A NULL status counts as false, so those rows
        /// are dropped. If an error happens partway, the rows collected so far are still returned.
        /// </summary>
        public List<HotelesElreRix> hoteles()
        {
            List<HotelesElreRix> lista = new List<HotelesElreRix>();
            SqlConnection conexion = new SqlConnection(cadenaConexion);
            try
            {
                conexion.Open();
                SqlCommand command = conexion.CreateCommand();
                string sql = "select idpropiedad,descripcion,status,predeterminado from mp_propiedades";
                command.CommandText = sql;
                SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                while (reader.Read())
                {
                    HotelesElreRix hotel = new HotelesElreRix();

                    // GetInt64 needs a bigint column, and any other type throws into the catch.
                    // NULL ids become 0 and NULL descriptions become "".
                    Int64 idpropiedad = reader.IsDBNull(0) ? 0 : reader.GetInt64(0);
                    string descripcion = reader.IsDBNull(1) ? "" : reader.GetString(1);
                    bool status = !reader.IsDBNull(2) && reader.GetBoolean(2);
                    bool predeterminado = !reader.IsDBNull(3) && reader.GetBoolean(3);

                    hotel.idpropiedad = idpropiedad;
                    hotel.descripcion = descripcion;
                    hotel.status = status;
                    hotel.predeterminado = predeterminado;

                    if (status) lista.Add(hotel);

                }
                reader.Close();
            }
            catch (Exception ex)
            {
                l.GuardaLog("Consulta Hoteles ElreRix", ex.Message);
            }
            conexion.Close();
            return lista;
        }
    }
}
