/*
 * Registers devices in registro_dispositivos, returns control credentials and folios to kiosk
 * clients, checks how long a device's stored validity code stays valid, and obtains per-device
 * licences from remote services. The connection string, the configured licence name and the
 * version setting are read once from configuration into static fields, and each method opens its
 * own connection. Device ids arrive wrapped by ClassCript and are stored re-encrypted with
 * SeguridadNS and the RowKey key, so every lookup must apply the same transform before comparing.
 * ObtenerDatosKiosco drives the licence path: it reads the stored licence, deletes an expired one
 * and calls ActivarLicencia, which first runs LoadSessionData to fill companyId and userKey for
 * GetStoreLicense and the date decryption. validaFechaVigencia decodes the stored validity code
 * into a status number and may refresh it through actualizaVigenciaNS and GetPOSTResponse.
 */
using baseConv;
using EncriptadoNS;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace WebServiceSRCM.Areas.ApiLicencia.Models
{
    /// <summary>
    /// Instances hold per-call state in userKey and companyId, which LoadSessionData sets, so one
    /// instance should not serve overlapping ActivarLicencia calls.
    /// </summary>
    public class LicenciaManager
    {
        /// <summary>
        /// Built once when the type loads, from a fixed database name and the "ruta" setting; only
        /// its connection string is used afterwards.
        /// </summary>
        public static CadConexion.Cadena cc = new CadConexion.Cadena("DBSOFTRESTAURANT", System.Configuration.ConfigurationManager.AppSettings["ruta"]);
        public static string softrestaurant = System.Configuration.ConfigurationManager.AppSettings["softrestaurant"];
        /// <summary>
        /// Static fields initialize in textual order, so this must stay below cc; moved above it,
        /// cc would still be null here and type initialization would fail.
        /// </summary>
        private static string cadenaConexion = cc.getConnectionString();
        /// <summary>
        /// Base64 of the decrypted workspace user, or empty; set by LoadSessionData and checked by
        /// GetStoreLicense.
        /// </summary>
        private string userKey = "";
        /// <summary>
        /// Read from parametros3 by LoadSessionData; used as the store query argument and as the
        /// AES key for the licence dates in ActivarLicencia.
        /// </summary>
        private string companyId = "";

        private static string URL_NATIONAL = "http://registro.example/webservice/servidor/control/index.php/equipomovil/registrar";
        private static string URL_NATIONAL2 = "http://www.registro-mx.example/webservice/servidor/controlMX/index.php/equipomovil/registrar";

        /// <summary>
        /// Endpoint for the registration and device-query POSTs, and the fallback in
        /// actualizaVigenciaNS.
        /// </summary>
        private static string URL_DEMOS = System.Configuration.ConfigurationManager.AppSettings["licencia_url"];

        /// <summary>
        /// Reads the same "licencia_url" setting as URL_DEMOS, so the first attempt and the
        /// fallback in actualizaVigenciaNS post to the same address.
        /// </summary>
        public static string NS_DEMO_DRARAREN_C = System.Configuration.ConfigurationManager.AppSettings["licencia_url"];

        /// <summary>
        /// Compared against three exact version strings; any other value counts as version 8 in
        /// insertarRegistro and skips the empresas key lookup in the readers.
        /// </summary>
        private string ver = System.Configuration.ConfigurationManager.AppSettings["softrestaurant"];

        /// <summary>
        /// key.key() supplies the key used to encrypt device ids and control credentials before
        /// they are written or compared in SQL.
        /// </summary>
        private WebServiceSRCM.Security.RowKey key = new WebServiceSRCM.Security.RowKey();
        private EncriptadoNS.SeguridadNS SNS = new EncriptadoNS.SeguridadNS();

        /// <summary>
        /// Its Registro overloads decide whether a device is already registered, which selects the
        /// insert or lookup-only path.
        /// </summary>
        private WebServiceSRCM.Security.ValidacionesBD vbd = new WebServiceSRCM.Security.ValidacionesBD();

        /// <summary>
        /// Grace period in days after the decoded validity date; validaFechaVigencia uses it both
        /// as the cutoff for status 4 and to compute days left.
        /// </summary>
        private static int DIAS_VIGENCIA = 5;

        public int c = 0;


        //Archivo Log
        Logs l = new Logs();

        /// <summary>
        /// Registers a device and returns its folio: -1 when the insert fails, 0 when the folio
        /// lookup finds nothing, otherwise the folio. The insert runs only when vbd.Registro
        /// reports the device missing; in both branches the folio comes from a verificaFolio
        /// overload chosen by version.
        /// </summary>
        public int insertarRegistro(Licencia lic)
        {
            SqlConnection cnn = new SqlConnection(cadenaConexion);
            cnn.Open();
            int res = -1;

            WebServiceSRCM.Security.ClassCript crip = new WebServiceSRCM.Security.ClassCript();
            SqlCommand command = cnn.CreateCommand();
            SqlTransaction transaction;

            // A sistema_registro of zero or less falls back to 1, and a null vigencia becomes ""
            // so the VarChar parameter never receives null.
            int sistema = (lic.sistema_registro > 0) ? lic.sistema_registro : 1;
            string vigencia = (lic.vigencia != null) ? lic.vigencia : "";
            double version = 8;
            string numerocontrol = "";

            // Maps the version setting to a number: "…9.0PRO" gives 9, "…9.5PRO" gives 9.5, "…10"
            // gives 10 and anything else stays 8; 9 and above selects the wider insert and the
            // four-argument verificaFolio.
            if (ver.Equals("SOFTRESTAURANT9.0PRO"))
                version = 9;
            else if (ver.Equals("SOFTRESTAURANT9.5PRO"))
                version = 9.5;
            else if (ver.Equals("SOFTRESTAURANT10"))
                version = 10;

            if (!vbd.Registro(lic.id_dispositivo, 2, sistema, version))
            {
                baseConv.Accion accion = new baseConv.Accion();

                //registrar
                transaction = cnn.BeginTransaction("InsertarLicencia");
                command.Connection = cnn;
                command.Transaction = transaction;
                // The id is unwrapped with mode 2 and the other fields with mode 1 before
                // re-encryption with the row key; verificaFolio applies the same mode-2 transform
                // to the raw id, so both produce the same stored value.
                command.Parameters.Add("@id", System.Data.SqlDbType.VarChar).Value = SNS.Encriptar(crip.Decripted(lic.id_dispositivo, 2), key.key());
                // Kept in a local because the four-argument verificaFolio writes it into
                // log_registro_dispositivos.
                numerocontrol = SNS.Encriptar(crip.Decripted(lic.numerocontrol, 1), key.key());
                command.Parameters.Add("@numerocontrol", System.Data.SqlDbType.VarChar).Value = numerocontrol;
                command.Parameters.Add("@contraseniacontrol", System.Data.SqlDbType.VarChar).Value = SNS.Encriptar(crip.Decripted(lic.contraseniacontrol, 1), key.key());
                command.Parameters.Add("@nombre_disp", System.Data.SqlDbType.VarChar).Value = SNS.Encriptar(crip.Decripted(lic.nombre_dispositivo, 1), key.key());
                command.Parameters.Add("@fecha", System.Data.SqlDbType.DateTime).Value = lic.fecha;
                command.Parameters.Add("@sistema_registro", System.Data.SqlDbType.Int).Value = sistema;
                command.Parameters.Add("@vigencia", System.Data.SqlDbType.VarChar).Value = vigencia;

                try
                {
                    string commandText = "";
                    // Version 9 and above also stores sistema_registro, enables the row and stamps
                    // ultima_actualizacion with server time; older schemas lack these columns.
                    if (version >= 9)
                    {
                        commandText = "insert into registro_dispositivos (fecha,id_dispositivo,numerocontrol,contraseniacontrol,nombre_dispositivo, sistema_registro,habilitado, vigencia, ultima_actualizacion) values(@fecha,@id,@numerocontrol,@contraseniacontrol,@nombre_disp, @sistema_registro,1, @vigencia, GETDATE())";
                    }
                    else
                    {
                        commandText = "insert into registro_dispositivos (fecha,id_dispositivo,numerocontrol,contraseniacontrol,nombre_dispositivo) values(@fecha,@id,@numerocontrol,@contraseniacontrol,@nombre_disp)";
                    }
                    command.CommandText = commandText;
                    command.ExecuteNonQuery();
                    // res is set before Commit, so a Commit failure lands in the catch, which sets
                    // it back to -1 and skips the folio lookup.
                    res = 0;
                    transaction.Commit();
                }
                catch (Exception e)
                {
                    res = -1;
                    // Logs the encrypted device name rather than the plain one, next to the error
                    // text.
                    l.GuardaLog("IR", e.Message + SNS.Encriptar(crip.Decripted(lic.nombre_dispositivo, 1), key.key()));

                    //Intentamos hacer el rollback
                    try
                    {
                        transaction.Rollback();
                    }
                    catch (Exception e2)
                    {
                        l.GuardaLog("RIR", e2.Message);
                    }
                }
                // Closed before the folio lookup because verificaFolio opens its own connection
                // and must see the committed row.
                cnn.Close();

                //OBTENEMOS EL FOLIO DEL REGISTRO
                if (res == 0)
                {
                    // For version 9+ this also overwrites vigencia on the new row and logs the
                    // change, passing the freshly encrypted numerocontrol.
                    if (version >= 9)
                        res = verificaFolio(lic.id_dispositivo, sistema, vigencia, numerocontrol);
                    else
                        res = verificaFolio(lic.id_dispositivo);
                }
            }
            else
            {
                // Already registered: numerocontrol is still "", so the four-argument overload
                // takes it from the stored row. For example, a device re-sending its code gets its
                // existing folio back and its vigencia replaced with the new value.
                if (version >= 9)
                    res = verificaFolio(lic.id_dispositivo, sistema, vigencia, numerocontrol);
                else
                    res = verificaFolio(lic.id_dispositivo);
            }

            return res;
        }

        /// <summary>
        /// Returns the folio of the first row whose stored id matches; the id goes through the same
        /// mode-2 unwrap and row-key encryption as in insertarRegistro. Returns 0 when no row
        /// matches or on any exception, which is only logged.
        /// </summary>
        public int verificaFolio(string id)
        {
            int folio = 0;
            SqlConnection cnn = new SqlConnection(cadenaConexion);
            cnn.Open();

            try
            {
                SqlCommand command = cnn.CreateCommand();
                SqlTransaction transaction = cnn.BeginTransaction("Transactioncontrol");
                command.Connection = cnn;
                command.Transaction = transaction;

                WebServiceSRCM.Security.ClassCript crip = new WebServiceSRCM.Security.ClassCript();
                command.Parameters.Add("@id", System.Data.SqlDbType.VarChar).Value = SNS.Encriptar(crip.Decripted(id, 2), key.key());

                String s = "select folio from registro_dispositivos where id_dispositivo=@id";

                command.CommandText = s;
                SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);

                // Only the first row is read; the folio stays 0 when nothing matches.
                if (reader.Read())
                {
                    folio = reader.GetInt32(0);
                }
                reader.Close();

                command.ExecuteNonQuery();

                transaction.Commit();
            }
            catch (Exception e)
            {
                l.GuardaLog("VF", e.Message);
            }

            cnn.Close();
            return folio;
        }

        /// <summary>
        /// Looks up the newest registration for the device and sistema, replaces its vigencia, and
        /// records old and new values in log_registro_dispositivos, all in one transaction. Returns
        /// that folio, or 0 when no row matches or an exception is logged.
        /// </summary>
        public int verificaFolio(string id, int sistema, string vigencia, string numerocontrol)
        {
            int folio = 0;
            SqlConnection cnn = new SqlConnection(cadenaConexion);
            cnn.Open();

            try
            {
                SqlCommand command = cnn.CreateCommand();
                SqlTransaction transaction = cnn.BeginTransaction("Transactioncontrol");
                command.Connection = cnn;
                command.Transaction = transaction;

                WebServiceSRCM.Security.ClassCript crip = new WebServiceSRCM.Security.ClassCript();
                command.Parameters.Add("@id", System.Data.SqlDbType.VarChar).Value = SNS.Encriptar(crip.Decripted(id, 2), key.key());
                command.Parameters.Add("@sistema", System.Data.SqlDbType.Int).Value = sistema;

                // ORDER BY fecha DESC picks the newest registration when a device has several rows
                // for the same sistema.
                String s = "select TOP 1 folio, vigencia,numerocontrol from registro_dispositivos where id_dispositivo=@id AND sistema_registro = @sistema ORDER BY fecha DESC";

                command.CommandText = s;
                SqlDataReader reader = command.ExecuteReader();
                String vigestring = "";

                if (reader.Read())
                {
                    folio = reader.GetInt32(0);
                    vigestring = reader.GetString(1);
                    // An empty numerocontrol from the caller is replaced with the stored, already
                    // encrypted value, so the log row always carries one.
                    if (numerocontrol.Equals(""))
                        numerocontrol = reader.GetString(2);
                }
                reader.Close();
                // Parameters accumulate on the same command, so the INSERT below reuses @id and
                // @nuevavigencia from the UPDATE.
                command.Parameters.Add("@nuevavigencia", System.Data.SqlDbType.VarChar).Value = vigencia;
                // Updates every row for this id and sistema, not only the one read above.
                command.CommandText = "UPDATE registro_dispositivos SET vigencia = @nuevavigencia, ultima_actualizacion = GETDATE() WHERE id_dispositivo=@id AND sistema_registro = @sistema";
                command.ExecuteNonQuery();
                // vigencia_old receives the value read before the update, so @vigencia is bound
                // only after the SELECT.
                command.CommandText = "INSERT INTO log_registro_dispositivos(id_dispositivo, numerocontrol, fecha, vigencia_old, vigencia_new) VALUES (@id, @numerocontrol, GETDATE(),@vigencia ,@nuevavigencia)";
                command.Parameters.Add("@numerocontrol", System.Data.SqlDbType.VarChar).Value = numerocontrol;
                command.Parameters.Add("@vigencia", System.Data.SqlDbType.VarChar).Value = vigestring;
                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (Exception e)
            {
                l.GuardaLog("ValidaFolio2", e.Message);
            }

            cnn.Close();
            return folio;
        }

        /// <summary>
        /// Builds the ControlSR for a kiosk: licence name, type, licence text and control
        /// credentials, each wrapped with crip.Cripted, plus the device folio. A registered device
        /// gets its existing folio; an unknown device gets the next free folio. Returns an empty
        /// ControlSR when the licence row is missing or any step throws.
        /// </summary>
        public ControlSR ObtenerDatos(string id_disp) //Desde kiosko
        {
            WebServiceSRCM.Security.ClassCript crip = new WebServiceSRCM.Security.ClassCript();
            WebServiceSRCM.Areas.ApiM.Models.Verifica verifica = new WebServiceSRCM.Areas.ApiM.Models.Verifica();

            ControlSR control = new ControlSR();
            Accion accion = new Accion();
            // The registration check expects the id encoded twice with Accion.Encripta, unlike the
            // row-key form used in the SQL below.
            string id = accion.Encripta(accion.Encripta(id_disp));
            bool registrado = vbd.Registro(id, 2);

            SqlConnection conn = new SqlConnection(cadenaConexion);
            conn.Open();
            //Creamos un command y su transaccion.
            SqlCommand command = conn.CreateCommand();
            SqlTransaction transaction = conn.BeginTransaction("Transactioncontrol");

            command.Connection = conn;
            command.Transaction = transaction;

            try
            {
                String a26_encryptKey = "";
                SqlDataReader r;
                // Only the listed versions store the credentials encrypted; their key is read from
                // the first empresas row and unwrapped with keyDecrypt.
                if (ver.Equals("SOFTRESTAURANT9.0PRO") || ver.Equals("SOFTRESTAURANT9.5PRO") || ver.Equals("SOFTRESTAURANT10"))
                {
                    command.CommandText = "SELECT a86ed5f9d02ec5b3 FROM empresas";
                    r = command.ExecuteReader();
                    if (r.HasRows && r.Read())
                    {
                        a26_encryptKey = encryptor.encryptor.keyDecrypt(r.GetString(0));
                    }
                    r.Close();
                }

                string s = "";
                // The raw id_disp is encrypted directly with the row key, with no ClassCript
                // unwrap first.
                String id_dispositivo = SNS.Encriptar(id_disp, key.key());
                if (registrado)
                {
                    s = "select nombre,numerocontrol,contraseniacontrol,tipolicencia,licencia,(select TOP 1 folio from registro_dispositivos where id_dispositivo=@iddispositivo) as reg from registro_licencias where tipomodulo=1 and nombre=@softrestaurant";
                    command.Parameters.Add("@iddispositivo", System.Data.SqlDbType.VarChar).Value = id_dispositivo;
                }
                else
                {
                    // Unregistered devices get max(folio)+1: with folios up to 41 the result is
                    // 42, and on an empty table isnull turns the null into 0.
                    s = "select nombre,numerocontrol,contraseniacontrol,tipolicencia,licencia,(select	isnull( max(folio + 1),0)  from registro_dispositivos) as reg from registro_licencias where tipomodulo=1 and nombre=@softrestaurant";
                }

                command.Parameters.Add("@softrestaurant", System.Data.SqlDbType.VarChar).Value = softrestaurant;
                command.CommandText = s;
                r = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                WebServiceSRCM.Areas.ApiM.Models.VerificaManager vManager = new WebServiceSRCM.Areas.ApiM.Models.VerificaManager();
                if (r.Read())
                {
                    control = new ControlSR();
                    control.nombre = crip.Cripted(r.GetString(0));
                    control.fecha = vManager.ObteneFecha();
                    // tipolicencia is a decimal column, turned into its string form by
                    // concatenation before being wrapped.
                    control.tipolicencia = crip.Cripted(r.GetDecimal(3) + "");
                    control.licencia = r.GetString(4);
                    control.foliodisp = r.GetInt32(5);

                    // A non-empty key means the stored credentials are encrypted and must be
                    // decrypted with dataDecrypt before re-wrapping; otherwise the stored text is
                    // wrapped as is.
                    if (!a26_encryptKey.Equals(""))
                    {
                        String encryptnumerocontrol = r.GetString(1),
                                   encryptcontraseniacontrol = r.GetString(2),
                                   licenciaAnterior = r.GetString(4);
                        control.numerocontrol = crip.Cripted(encryptor.encryptor.dataDecrypt(encryptnumerocontrol, a26_encryptKey));
                        control.contraseniacontrol = crip.Cripted(encryptor.encryptor.dataDecrypt(encryptcontraseniacontrol, a26_encryptKey));
                    }
                    else
                    {
                        control.numerocontrol = crip.Cripted(r.GetString(1));
                        control.contraseniacontrol = crip.Cripted(r.GetString(2));
                    }
                }

                r.Close();
                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (Exception e)
            {
                l.GuardaLog("OD", e.Message);
                //Intentamos hacer el rollback
                try
                {
                    transaction.Rollback();
                }
                catch (Exception e2)
                {
                    l.GuardaLog("RObD", e2.Message);
                }
            }
            // Holds the fields read above; when no licence row exists or an exception occurs it is
            // the blank ControlSR created at the start.
            return control;
        }

        /// <summary>
        /// Same as ObtenerDatos, except the registered branch limits the folio subquery to the
        /// given sistema and the id "0" skips the registration check.
        /// </summary>
        public ControlSR ObtenerDatosActualizado(string id_disp, int sistema) //Desde kiosko
        {
            WebServiceSRCM.Security.ClassCript crip = new WebServiceSRCM.Security.ClassCript();
            WebServiceSRCM.Areas.ApiM.Models.Verifica verifica = new WebServiceSRCM.Areas.ApiM.Models.Verifica();

            ControlSR control = new ControlSR();
            Accion accion = new Accion();
            string id = accion.Encripta(accion.Encripta(id_disp));
            // The id "0" is never looked up and always takes the next-free-folio branch.
            bool registrado = (!id_disp.Equals("0")) ? vbd.Registro(id, 2) : false;

            SqlConnection conn = new SqlConnection(cadenaConexion);
            conn.Open();
            //Creamos un command y su transaccion.
            SqlCommand command = conn.CreateCommand();
            SqlTransaction transaction = conn.BeginTransaction("Transactioncontrol");

            command.Connection = conn;
            command.Transaction = transaction;

            try
            {
                String a26_encryptKey = "";
                SqlDataReader r;
                if (ver.Equals("SOFTRESTAURANT9.0PRO") || ver.Equals("SOFTRESTAURANT9.5PRO") || ver.Equals("SOFTRESTAURANT10"))
                {
                    command.CommandText = "SELECT a86ed5f9d02ec5b3 FROM empresas";
                    r = command.ExecuteReader();
                    if (r.HasRows && r.Read())
                    {
                        a26_encryptKey = encryptor.encryptor.keyDecrypt(r.GetString(0));
                    }
                    r.Close();
                }

                string s = "";
                String id_dispositivo = SNS.Encriptar(id_disp, key.key());
                if (registrado)
                {
                    // The sistema filter keeps a device registered under several systems from
                    // getting another system's folio.
                    s = "select nombre,numerocontrol,contraseniacontrol,tipolicencia,licencia,(select TOP 1 folio from registro_dispositivos where id_dispositivo=@iddispositivo AND sistema_registro=@sistema) as reg from registro_licencias where tipomodulo=1 and nombre=@softrestaurant";
                    command.Parameters.Add("@iddispositivo", System.Data.SqlDbType.VarChar).Value = id_dispositivo;
                    command.Parameters.Add("@sistema", System.Data.SqlDbType.Int).Value = sistema;
                }
                else
                {
                    // Unregistered branch, same next-folio rule as in ObtenerDatos: max(folio)+1,
                    // or 0 on an empty table.
                    s = "select nombre,numerocontrol,contraseniacontrol,tipolicencia,licencia,(select	isnull( max(folio + 1),0)  from registro_dispositivos) as reg from registro_licencias where tipomodulo=1 and nombre=@softrestaurant";
                }

                command.Parameters.Add("@softrestaurant", System.Data.SqlDbType.VarChar).Value = softrestaurant;
                command.CommandText = s;
                r = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                WebServiceSRCM.Areas.ApiM.Models.VerificaManager vManager = new WebServiceSRCM.Areas.ApiM.Models.VerificaManager();
                if (r.Read())
                {
                    control = new ControlSR();
                    control.nombre = crip.Cripted(r.GetString(0));
                    control.fecha = vManager.ObteneFecha();
                    control.tipolicencia = crip.Cripted(r.GetDecimal(3) + "");
                    control.licencia = r.GetString(4);
                    control.foliodisp = r.GetInt32(5);

                    if (!a26_encryptKey.Equals(""))
                    {
                        String encryptnumerocontrol = r.GetString(1),
                                   encryptcontraseniacontrol = r.GetString(2),
                                   licenciaAnterior = r.GetString(4);
                        control.numerocontrol = crip.Cripted(encryptor.encryptor.dataDecrypt(encryptnumerocontrol, a26_encryptKey));
                        control.contraseniacontrol = crip.Cripted(encryptor.encryptor.dataDecrypt(encryptcontraseniacontrol, a26_encryptKey));
                    }
                    else
                    {
                        control.numerocontrol = crip.Cripted(r.GetString(1));
                        control.contraseniacontrol = crip.Cripted(r.GetString(2));
                    }
                }

                r.Close();
                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (Exception e)
            {
                l.GuardaLog("OD", e.Message);
                //Intentamos hacer el rollback
                try
                {
                    transaction.Rollback();
                }
                catch (Exception e2)
                {
                    l.GuardaLog("RObD", e2.Message);
                }
            }
            // Blank ControlSR when the licence row is missing or the read failed.
            return control;
        }

        /// <summary>
        /// Returns the device's store licence with its dates wrapped by crip.Cripted and the kiosk
        /// ControlSR attached. It reads the licence row, then the DeviceLicenseStore row joined on
        /// the device's folio; an expired row is deleted and ActivarLicencia tries to assign a new
        /// licence. The result can be a licence carrying only ControlSR, or null when an exception
        /// happens before a licence object exists.
        /// </summary>
        public LicenciaDispositivoStore ObtenerDatosKiosco(Registro registro)
        {
            LicenciaDispositivoStore licencia = null;

            SqlDataReader reader;
            WebServiceSRCM.Security.ClassCript crip = new WebServiceSRCM.Security.ClassCript();
            ControlSR control = null;

            try
            {
                // A fresh RowKey gives the key for the id here and for the DeviceLicenseStore
                // dates below; it is passed on as ActivarLicencia's encryptionKey.
                String tableKey = new WebServiceSRCM.Security.RowKey().key();
                SeguridadNS seg = new SeguridadNS();
                // registro.id_dispositivo is encrypted as received, with no ClassCript unwrap, and
                // must match the stored form for the join and delete.
                String id_dispositivo = seg.Encriptar(registro.id_dispositivo, tableKey);
                SqlConnection con = new SqlConnection(cadenaConexion);
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;

                string encriptionKey = "";
                if (ver.Equals("SOFTRESTAURANT9.0PRO") || ver.Equals("SOFTRESTAURANT9.5PRO") || ver.Equals("SOFTRESTAURANT10"))
                {
                    command.CommandText = "SELECT a86ed5f9d02ec5b3 FROM empresas";
                    reader = command.ExecuteReader();
                    if (reader.HasRows && reader.Read())
                        encriptionKey = encryptor.encryptor.keyDecrypt(reader.GetString(0));
                    reader.Close();
                }

                //Obtenemos la licencia  del SR
                command.CommandText = "select nombre,numerocontrol,contraseniacontrol,tipolicencia,licencia from registro_licencias where tipomodulo = 1 and nombre = @softrestaurant";
                command.Parameters.Add("@softrestaurant", System.Data.SqlDbType.VarChar).Value = softrestaurant;
                reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                // control stays null when no licence row exists, and is attached to the result as
                // is.
                if (reader.Read())
                {
                    control = new ControlSR
                    {
                        nombre = crip.Cripted(reader.GetString(0)),
                        tipolicencia = crip.Cripted(reader.GetDecimal(3) + ""),
                        licencia = reader.GetString(4)
                    };

                    if (!encriptionKey.Equals(""))
                    {
                        String encryptnumerocontrol = reader.GetString(1),
                               encryptcontraseniacontrol = reader.GetString(2);
                        control.numerocontrol = crip.Cripted(encryptor.encryptor.dataDecrypt(encryptnumerocontrol, encriptionKey));
                        control.contraseniacontrol = crip.Cripted(encryptor.encryptor.dataDecrypt(encryptcontraseniacontrol, encriptionKey));
                    }
                    else
                    {
                        control.numerocontrol = crip.Cripted(reader.GetString(1));
                        control.contraseniacontrol = crip.Cripted(reader.GetString(2));
                    }
                }
                reader.Close();

                command = con.CreateCommand();
                command.Connection = con;
                // The store licence belongs to the device through FolioRegistro =
                // registro_dispositivos.folio; only the first matching row is used.
                command.CommandText = "select LicenseId,StartDate,EndDate,LicenseCode,Application,CompanyId,ExpirationLicenseDate,Days" +
                    " from DeviceLicenseStore d inner join registro_dispositivos r on r.folio = d.FolioRegistro where r.id_dispositivo=@iddispositivo";
                command.Parameters.Add("@iddispositivo", System.Data.SqlDbType.VarChar).Value = id_dispositivo;
                reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                if (reader.Read())
                {
                    licencia = new LicenciaDispositivoStore
                    {
                        LicenseId = reader.GetGuid(0),
                        StartDate = reader.GetString(1),
                        EndDate = reader.GetString(2),
                        LicenseCode = reader.GetGuid(3),
                        Application = reader.GetGuid(4),
                        CompanyId = reader.GetGuid(5),
                        ExpirationLicenseDate = reader.GetString(6),
                        Days = reader.GetInt32(7),
                        ControlSR = control
                    };

                    // Dates are stored encrypted with the row key; they are decrypted, then
                    // wrapped with Cripted for the client.
                    licencia.StartDate = crip.Cripted(seg.Desencriptar(licencia.StartDate, tableKey));
                    licencia.EndDate = crip.Cripted(seg.Desencriptar(licencia.EndDate, tableKey));
                    licencia.ExpirationLicenseDate = crip.Cripted(seg.Desencriptar(licencia.ExpirationLicenseDate, tableKey));
                }

                reader.Close();

                /*
                 * Verificamos que la licencia del dispositivo no este vencida.
                 */
                if (licencia != null)
                {
                    // The end date is unwrapped with mode 1, parsed with en-US rules and converted
                    // to UTC before comparison with the current UTC time.
                    DateTime current = DateTime.Parse(crip.Decripted(licencia.EndDate, 1), new System.Globalization.CultureInfo("en-US", true)).ToUniversalTime();
                    if (DateTime.UtcNow > current)
                    {
                        command = con.CreateCommand();
                        command.Connection = con;
                        // Removes the expired assignment through the device's folio, so the
                        // licence becomes free to assign again and the code below searches for
                        // one.
                        command.CommandText = "delete from DeviceLicenseStore where FolioRegistro = (select folio from registro_dispositivos where id_dispositivo=@iddispositivo)";
                        command.Parameters.Add("@iddispositivo", System.Data.SqlDbType.VarChar).Value = id_dispositivo;
                        command.ExecuteNonQuery();
                        licencia = null;
                    }
                }

                //Si no tenemos de momento una licencia para el dispositivo intentamos obtenerla de nuevo
                if (licencia == null)
                {
                    // Runs both when no licence was ever stored and when the stored one was just
                    // deleted as expired.
                    licencia = ActivarLicencia(id_dispositivo, control, con, crip, tableKey, registro);
                    if (licencia != null)
                    {
                        licencia.ControlSR = control;
                    }
                    else
                    {
                        // Activation found nothing: the caller still receives the credentials
                        // through ControlSR, with every licence field left at its default.
                        licencia = new LicenciaDispositivoStore
                        {
                            ControlSR = control
                        };
                    }
                }
                con.Close();
            }
            catch (Exception e)
            {
                // Only the stack trace is logged, and the method returns whatever licencia held
                // when the exception occurred.
                l.GuardaLog("OD", e.StackTrace);
            }

            return licencia;
        }

        /// <summary>
        /// Returns a status code: 0 empty id, 2 no registration, 5 empty vigencia, 3 undecodable
        /// vigencia, 1 server date before the validity date, 4 more than DIAS_VIGENCIA days past
        /// it, 10 plus days remaining otherwise, -1 on SqlException, -2 on FormatException. Other
        /// exception types are not caught here.
        /// </summary>
        public int validaFechaVigencia(string iddispositivo, string serie, int sistema) {
            if (iddispositivo.Equals("")) {
                return 0; //ALGO PASÓ...
            }
            WebServiceSRCM.Security.ClassCript crip = new WebServiceSRCM.Security.ClassCript();
            // The unwrapped id goes to the remote refresh; the row-key encrypted form is used for
            // the SQL lookup.
            string d_id_dispositivo = crip.Decripted(iddispositivo, 2);
            string id_dispositivo = SNS.Encriptar(d_id_dispositivo, key.key());

            string d_serie = crip.Decripted(serie, 2);

            using (SqlConnection cnn = new SqlConnection(cadenaConexion)) {
                SqlCommand command;
                SqlDataReader reader;
                try {
                    //Abrimos la conexion
                    cnn.Open();

                    //Consultamos la fecha del servidor
                    command = cnn.CreateCommand();
                    // The database server's clock is the reference, so a changed device clock does
                    // not affect the checks.
                    command.CommandText = "SELECT GETDATE()";
                    reader = command.ExecuteReader();
                    DateTime fechaServ = new DateTime();
                    if (reader.HasRows && reader.Read())
                        fechaServ = reader.GetDateTime(0);
                    reader.Close();

                    //Obtenemos los datos de vigencia
                    command.CommandText = @"SELECT TOP 1  numerocontrol, contraseniacontrol, vigencia, ultima_actualizacion FROM registro_dispositivos WHERE id_dispositivo = @iddispositivo AND sistema_registro = @sistema ORDER BY folio DESC";
                    command.Parameters.Add("@iddispositivo", System.Data.SqlDbType.VarChar).Value = id_dispositivo;
                    command.Parameters.Add("@sistema", System.Data.SqlDbType.Int).Value = sistema;
                    reader = command.ExecuteReader();
                    string vigencia = "";
                    string numerocontrol = "", contraseniacontrol = "";
                    DateTime ultimaAct = new DateTime();
                    if (reader.HasRows && reader.Read())
                    {
                        numerocontrol = reader.GetString(0);
                        contraseniacontrol = reader.GetString(1);
                        vigencia = reader.GetString(2);
                        ultimaAct = reader.GetDateTime(3);
                        if (vigencia.Equals("")) //No hay datos del licenciamiento, se deja programación original
                        {
                            reader.Close();
                            return 5;
                        }
                    }
                    else
                    {
                        reader.Close();
                        return 2; //ERROR: el dispositivo no cuenta con registro.
                    }
                    reader.Close();

                    //Obtenemos la vigencia
                    string[] vigenciaDescifrada = new EncriptadoNS.SeguridadNS().DesencriptaVigencia(vigencia, "VIGENCIA_KEY_PLACEHOLDER", 128);
                    if (vigenciaDescifrada == null)
                        return 3; //No se pudo obtener la fecha de vigencia...
                    //Obtenemos la fecha de vigencia...
                    int cont = 0;
                    StringBuilder fecha = new StringBuilder();
                    // A dash follows the characters at positions 3 and 5, so an eight-digit
                    // yyyyMMdd value becomes yyyy-MM-dd for ParseExact; a value of any other
                    // length makes ParseExact throw FormatException, giving -2.
                    for (int i = 0; i < vigenciaDescifrada[1].Length; i++) {
                        fecha.Append(vigenciaDescifrada[1][i]);
                        if (cont == 3 || cont == 5)
                            fecha.Append('-');
                        cont++;
                    }
                    DateTime fVigencia = DateTime.ParseExact(fecha.ToString(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    if (fechaServ.Date < fVigencia.Date) { //El cliente cambió la hora del dispositivo hacia atrás
                        // Compares server midnight with the last update time, so a refresh happens
                        // only when the stored code was last updated more than a day away from
                        // today; status 1 is returned either way.
                        TimeSpan ts = fechaServ.Date - ultimaAct; //Tomamos la última consulta como referencia
                        if (Math.Abs(ts.TotalDays) > 1) {
                            actualizaVigenciaNS(numerocontrol, contraseniacontrol, d_id_dispositivo, d_serie, sistema, vigencia, command);
                        }
                        return 1; //La vigencia del dispositivo es inválida
                    }
                    //si no, si pasaron más de DIAS_VIGENCIA días...
                    TimeSpan dif = fechaServ.Date - fVigencia.Date;
                    double diasVigencias = dif.TotalDays;
                    // 6 days past with DIAS_VIGENCIA at 5 returns 4 without a refresh.
                    if (diasVigencias > DIAS_VIGENCIA) {
                        return 4; // Ya se necesita hacer el registro del dispositivo y el paso del código de vigencia.
                    } else {
                        //Actualización mientras sigue vigente...
                        actualizaVigenciaNS(numerocontrol, contraseniacontrol, d_id_dispositivo, d_serie, sistema, vigencia, command);
                    }

                    //Cuántos días de vigencia le quedan al dispositivo.
                    return 10 + (int)(DIAS_VIGENCIA - diasVigencias); //aún le quedan (DIAS_VIGENCIA - diasVigencias) días de vigencia
                } catch (SqlException e) {
                    l.GuardaLog("ValidaFecha", e.Message);
                    return -1; //ERROR AL OBTENER LA INFORMACIÓN DE LA VIGENCIA DEL DISPOSITIVO
                } catch (FormatException ex) {
                    l.GuardaLog("ValidaFecha", ex.Message);
                    return -2; //ERROR EN FORMATO DE FECHA
                }
            }
        }

        private void actualizaVigenciaNS(string numerocontrol, string contraseniacontrol, string d_id_dispositivo, string d_serie, int sistema, string vigencia, SqlCommand command) {
            WebServiceSRCM.Security.RowKey llave = new WebServiceSRCM.Security.RowKey();
            // Stored credentials are row-key encrypted and must be sent in plain form for the
            // service to match the registration.
            string n = SNS.Desencriptar(numerocontrol, llave.key());
            string c = SNS.Desencriptar(contraseniacontrol, llave.key());
            Registro reg = new Registro(n, c, d_id_dispositivo, d_serie, sistema);
            string jsonReg = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(reg);
            // The JSON is UTF-8 encoded and then Base64 encoded to become the ws_datos form value.
            jsonReg = Convert.ToBase64String(System.Text.Encoding.GetEncoding("UTF-8").GetBytes(jsonReg));
            string respuesta = GetPOSTResponse(NS_DEMO_DRARAREN_C, jsonReg);
            if (respuesta == null)
            {
                // Tried only when the first POST returns null, which covers transport errors,
                // service errors and a missing datos field.
                respuesta = GetPOSTResponse(URL_DEMOS, jsonReg);
            }

            // With no new code the stored vigencia and ultima_actualizacion stay unchanged.
            if (respuesta != null)
            {
                // The returned datos string is stored directly as the new vigencia.
                command.CommandText = "UPDATE registro_dispositivos SET vigencia = @nuevavigencia, ultima_actualizacion = GETDATE() WHERE id_dispositivo = @iddispositivo AND sistema_registro = @sistema";
                command.Parameters.Add("@nuevavigencia", System.Data.SqlDbType.VarChar).Value = respuesta;
                command.ExecuteNonQuery();

                // The log row reuses @iddispositivo and @nuevavigencia, records the old code as
                // vigencia_old and the still encrypted numerocontrol.
                command.CommandText = "INSERT INTO log_registro_dispositivos (id_dispositivo, numerocontrol,fecha,vigencia_old, vigencia_new) VALUES (@iddispositivo, @numerocontrol, GETDATE(),@vigencia ,@nuevavigencia)";
                command.Parameters.Add("@vigencia", System.Data.SqlDbType.VarChar).Value = vigencia;
                command.Parameters.Add("@numerocontrol", System.Data.SqlDbType.VarChar).Value = numerocontrol;
                command.ExecuteNonQuery();
            }
        }

        //Obtener respuesta del ws que valida la vigencia del si
        private string GetPOSTResponse(string uri, string data)
        {
            // Posts a registrar_dispositivo request and returns the service's datos string, or
            // null when the call fails, the service reports an error or datos is missing; every
            // exception is logged and swallowed.
            System.Net.WebRequest req = System.Net.WebRequest.Create(uri);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            // Uses HTTP Basic authentication with fixed credentials, encoded as Base64 of their
            // UTF-8 bytes.
            req.Headers.Add("Authorization", "Basic " + System.Convert.ToBase64String(System.Text.Encoding.GetEncoding("UTF-8").GetBytes("USUARIO_PLACEHOLDER:CONTRASENIA_PLACEHOLDER")));

            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            // The Base64 payload is appended to the form body without URL encoding.
            data = "ws_metodo=registrar_dispositivo&ws_datos=" + data;
            byte[] postBytes = encoding.GetBytes(data);

            // ContentLength must be set before the request stream is opened and written.
            req.ContentLength = postBytes.Length;

            try
            {
                using (System.IO.Stream stream = req.GetRequestStream())
                {
                    stream.Write(postBytes, 0, postBytes.Length);
                }

                using (var stream = req.GetResponse().GetResponseStream())
                {
                    if (stream != null)
                    {
                        using (var streamReader = new StreamReader(stream))
                        {
                            string result = streamReader.ReadToEnd();
                            //Obtenemos la respuesta del servicio
                            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                            // The response body is expected to be JSON with estado, mensaje and
                            // datos fields.
                            ServicioNS serv = serializer.Deserialize<ServicioNS>(result);
                            // An "error" state, compared without regard to case, turns the Base64
                            // mensaje into an exception message; the catch below logs it and the
                            // method returns null.
                            if (serv.estado.Equals("error", StringComparison.InvariantCultureIgnoreCase))
                            {
                                throw new Exception(System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(serv.mensaje)));
                            }
                            else
                            {
                                //En caso de una respuesta exitosa, obtenemos el json recibido y verificamos que sea valido
                                if (serv != null && serv.datos != null)
                                {
                                    return serv.datos;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logs under the same tag as GetPOSTLicenseResponse, so the two calls are not told
                // apart in the log.
                l.GuardaLog("ValidaService", e.Message);
            }

            return null;

        }

        /// <summary>
        /// Picks a store licence for the device and records it in DeviceLicenseStore, returning it
        /// with dates wrapped by crip.Cripted. An existing remote registration for this device
        /// wins; otherwise the first module-3 licence that no stored row and no remote registration
        /// uses is chosen. Returns null when no licence qualifies; when the remote activation
        /// fails, it returns the licence without inserting it and with dates still row-key
        /// encrypted.
        /// </summary>
        public LicenciaDispositivoStore ActivarLicencia(string id_disp, ControlSR control, SqlConnection con, WebServiceSRCM.Security.ClassCript crip, string encryptionKey, Registro registro)
        {
            LicenciaDispositivoStore licencia = null;
            /*
               Verificamos la empresa y el usuario de la base de datos, esos datos se usaran para obtener una licencia, la cual debe pertenecer a la empresa (CompanyId)
               de lo contrario, no es levantada.
                */
            LoadSessionData(con);
            /*
             * Como parte del proceso de obtención de licencia, también se requiere obtener la llave proporcionada por CONTPAQ i. 
             * El archivo de configuración cuenta con la llave encriptada que puede ser obtenida con el método GetAppKey()
             */

            IList<StoreLicense> licenciasStore = GetStoreLicense();
            // GetStoreLicense runs just before this and needs the companyId and userKey loaded by
            // LoadSessionData; control must be non-null here because its credentials are read
            // directly.
            IList<Registro> licenciasCi = GetCILicenses(crip, control.numerocontrol, control.contraseniacontrol, GetAppKey());
            StoreLicense odl = null;
            Registro currentLicense = null;

            // Remote registrations list plain device ids, so the stored form is decrypted before
            // comparing.
            String id_dispositivo = SNS.Desencriptar(id_disp, encryptionKey);

            // An empty store list skips every search and leaves odl null, so the method returns
            // null.
            if (licenciasStore != null && licenciasStore.Count > 0)
            {
                //Verificar si alguna otra se esta utilizando en el dispositivo y anularla
                if (licenciasCi.Any(x => x.id_dispositivo == id_dispositivo)) {
                    foreach (Registro regis in licenciasCi.Where(x => x.id_dispositivo == id_dispositivo)) {
                        foreach (StoreLicense lic in licenciasStore.Where(x => x.Module == 3)) {
                            // Only module-3 store licences count; a registration matches when its
                            // LicenseCode parses to the same Guid.
                            if(lic.LicenseCode == Guid.Parse(regis.LicenseCode)) {
                                currentLicense = regis;
                                // break leaves only the inner loop, so with several registrations
                                // for this device the last one matching a store licence wins.
                                break;
                            }
                        }
                    }
                }

                //En caso de ya existir una licencia registrada en el dispositivo, actualizar la licencia en el Store Multisistema para que no se consuman licencias adicionales
                if (currentLicense != null) {
                    // The device already holds a licence remotely; reusing the same store entry
                    // avoids consuming another one.
                    odl = licenciasStore.FirstOrDefault(x => x.LicenseCode == Guid.Parse(currentLicense.LicenseCode));
                } else {
                    foreach (StoreLicense license in licenciasStore.Where(x => x.Module == 3))
                    {
                        SqlCommand command = con.CreateCommand();
                        command.Connection = con;
                        //Otra validación de que solo puede ser utilizada en 1 dispositivo cada licencia
                        command.CommandText = "select count(*) from DeviceLicenseStore where licenseid=@license_id";
                        command.Parameters.Add("@license_id", System.Data.SqlDbType.VarChar).Value = license.LicenseId.ToString();
                        // Rows in DeviceLicenseStore mean the licence is already assigned locally;
                        // only unassigned licences go on to the remote check.
                        if ((int)command.ExecuteScalar() == 0)
                        { //Solo si encuentra una licencia que no haya sido utilizada aun.
                            // A licence already registered remotely on any device is skipped too,
                            // and the first one passing both checks is taken.
                            if (!licenciasCi.Any(x => x.LicenseCode == license.LicenseCode.ToString())) {
                                odl = license;
                                break;
                            }
                        }
                    }
                }
            }

            if (odl != null)
            {
                WebServiceSRCM.Security.CriptographyAes cryptographyAES = new WebServiceSRCM.Security.CriptographyAes();
                var provider = new CultureInfo("en-US", true);

                //Este tablekey no es el mismo que el utilizado en el Sistema Restaurante, pero es como esta en el DTO de la licencia del Store Multisistema
                String tableKey = new WebServiceSRCM.Security.RowKey().key();
                SeguridadNS seg = new SeguridadNS();
                // Dates decrypt with companyId as the AES key, parse with en-US rules, convert to
                // UTC, are written back with en-US formatting and re-encrypted with the row key
                // before storage.
                licencia = new LicenciaDispositivoStore
                {
                    LicenseId = odl.LicenseId,
                    StartDate = seg.Encriptar(DateTime.Parse(cryptographyAES.Decrypt(odl.EncryptedStartDate, companyId), provider).ToUniversalTime().ToString(provider), tableKey),
                    EndDate = seg.Encriptar(DateTime.Parse(cryptographyAES.Decrypt(odl.EncryptedEndDate, companyId), provider).ToUniversalTime().ToString(provider), tableKey),
                    LicenseCode = odl.LicenseCode,
                    Application = odl.Application,
                    CompanyId = odl.CompanyId,
                    ExpirationLicenseDate = seg.Encriptar(DateTime.Parse(cryptographyAES.Decrypt(odl.EncryptedExpirationLicenceDate, companyId), provider).ToUniversalTime().ToString(provider), tableKey),
                    Days = odl.Days
                };
                // The chosen licence's identifiers are copied into the caller's registro for
                // ActivarLicenciaCI to send.
                registro.Application = licencia.Application.ToString();
                registro.LicenseCode = licencia.LicenseCode.ToString();
                /*
                 * En caso de que la licencia ya este siendo utilizada en  este mismo dispositivo, evitar volver a activarla,
                 * Sin embargo no se hace generación de keys 
                 */
                if (((currentLicense != null) && (odl != null) && (odl.LicenseCode == Guid.Parse(currentLicense.LicenseCode))) || ActivarLicenciaCI(control, crip, id_disp, registro)) {
                    // Reached when the licence matches the device's existing remote registration,
                    // which skips remote activation, or when ActivarLicenciaCI succeeds.
                    SqlCommand comandSrch = con.CreateCommand();
                    comandSrch.Connection = con;
                    comandSrch.CommandText = "select folio from registro_dispositivos where id_dispositivo=@iddispositivo";
                    comandSrch.Parameters.Add("@iddispositivo", System.Data.SqlDbType.VarChar).Value = id_disp;
                    // ExecuteScalar returns the first folio for the encrypted id; it links the new
                    // DeviceLicenseStore row to the device.
                    int folioRegis = (int)comandSrch.ExecuteScalar();
                    SqlCommand command = con.CreateCommand();
                    command.Connection = con;
                    // Dates go in row-key encrypted, the same form ObtenerDatosKiosco later
                    // decrypts with its table key.
                    command.CommandText = "insert into DeviceLicenseStore (Licenseid,StartDate,EndDate,LicenseCode,Application,CompanyId,ExpirationLicenseDate,Days,FolioRegistro) values(@license_id,@start_date,@end_date,@license_code,@app,@company_id,@expiration_license_date,@days,@folio_registro)";
                    command.Parameters.Add("@license_id", System.Data.SqlDbType.UniqueIdentifier).Value = licencia.LicenseId;
                    command.Parameters.Add("@start_date", System.Data.SqlDbType.VarChar).Value = licencia.StartDate;
                    command.Parameters.Add("@end_date", System.Data.SqlDbType.VarChar).Value = licencia.EndDate;
                    command.Parameters.Add("@license_code", System.Data.SqlDbType.UniqueIdentifier).Value = licencia.LicenseCode;
                    command.Parameters.Add("@app", System.Data.SqlDbType.UniqueIdentifier).Value = licencia.Application;
                    command.Parameters.Add("@company_id", System.Data.SqlDbType.UniqueIdentifier).Value = licencia.CompanyId;
                    command.Parameters.Add("@expiration_license_date", System.Data.SqlDbType.VarChar).Value = licencia.ExpirationLicenseDate;
                    command.Parameters.Add("@days", System.Data.SqlDbType.Int).Value = licencia.Days;
                    command.Parameters.Add("@folio_registro", System.Data.SqlDbType.Int).Value = folioRegis;
                    command.ExecuteNonQuery();

                    //Desencriptamos las fechas para que la retorne al SR asi como SQL las almacena. 
                    licencia.StartDate = crip.Cripted(seg.Desencriptar(licencia.StartDate, encryptionKey));
                    // After storage the dates are decrypted with encryptionKey and wrapped for the
                    // client; from ObtenerDatosKiosco this is the RowKey key the dates were
                    // encrypted with.
                    licencia.EndDate = crip.Cripted(seg.Desencriptar(licencia.EndDate, encryptionKey));
                    licencia.ExpirationLicenseDate = crip.Cripted(seg.Desencriptar(licencia.ExpirationLicenseDate, encryptionKey));
                }
            }

            // Null when no licence qualified.
            return licencia;
        }

        /// <summary>
        /// Registers the chosen licence for this device with the remote service, sending plain
        /// credentials, the decrypted device id and the hardware details from the request. Returns
        /// true only when GetPOSTResponse returns datos, and false on any exception.
        /// </summary>
        private bool ActivarLicenciaCI(ControlSR control, WebServiceSRCM.Security.ClassCript crip, string id_disp, Registro registroEntrada)
        {
            try {
                //Desencriptamos el dispositivo para que lo almacene en numeros y no en las Letras A-Z
                String tableKey = new WebServiceSRCM.Security.RowKey().key();
                SeguridadNS seg = new SeguridadNS();

                //Hay algunos datos requeridos a ser proporcionados por el SR que son referentes al Dispositivo donde se ejecuta, en este caso Kiosco Android.
                Registro registro = new Registro()
                {
                    Application = registroEntrada.Application,
                    id_dispositivo = seg.Desencriptar(id_disp, tableKey),
                    LicenseCode = registroEntrada.LicenseCode,
                    // Se ocupan desencriptados para que la busqueda en web service por los datos sea correcta
                    numerocontrol = crip.Decripted(control.numerocontrol, 1),
                    contrasenianumero = crip.Decripted(control.contraseniacontrol, 1),

                    //Parametros requeridos para el registro
                    serienumero = registroEntrada.serienumero,
                    uuid = registroEntrada.uuid,
                    marca = registroEntrada.marca,
                    direccionmac = registroEntrada.direccionmac,
                    modelo = registroEntrada.modelo,
                    versionandroid = registroEntrada.versionandroid
                };
                // Serialized to JSON, then UTF-8 and Base64 encoded for the ws_datos form field.
                string jsonSend = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(registro);
                jsonSend = Convert.ToBase64String(System.Text.Encoding.GetEncoding("UTF-8").GetBytes(jsonSend));

                // Success means only a non-null datos; its content is not inspected.
                return GetPOSTResponse(URL_DEMOS, jsonSend) != null;
            } catch (Exception) {
                return false;
            }
        }

        /*
         * Método para obtener el USERKEY y la clave de la empresa, eso para realizar la petición a los licitadores.
         */
        private void LoadSessionData(SqlConnection con) {
            // Reads companyid and workspace_user from the first parametros3 row into instance
            // fields; when no row exists both fields keep their earlier values.
            SqlCommand command = con.CreateCommand();
            command.Connection = con;
            command.CommandText = "select companyid, workspace_user from parametros3";
            SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
            if (reader.Read()) {
                companyId = reader.GetString(0);
                // userKey is filled only when both columns are non-blank, because the workspace
                // user is decrypted with companyId as the passphrase.
                if (!string.IsNullOrWhiteSpace(companyId) && !string.IsNullOrWhiteSpace(reader.GetString(1))) {
                    // The decrypted user is ASCII encoded and then Base64 encoded.
                    userKey = Convert.ToBase64String(Encoding.ASCII.GetBytes(DecryptString(reader.GetString(1), companyId)));
                } else {
                    userKey = "";
                }
            }
            reader.Close();
        }

        /*
         * Método utilizado para desencriptar la llave caracter por caracter de la app con host 
         */

        private string GetAppKey() {
            // Reads the configured app key, Base64 decodes it as ASCII and reverses the
            // characters; used in the store URL and as the Application of the device query.
            string key = System.Configuration.ConfigurationManager.AppSettings["kiosco_appkey"];
            key = Encoding.ASCII.GetString(Convert.FromBase64String(key));
            key = ReverseString(key);
            return key;
        }

        /* Método utilizada para revertir la cadena desencriptada para obtener los carácteres en el orden adecuado */
        private string ReverseString(string s) {
            // Reverses the characters; for example "abc" becomes "cba".
            char[] charArray = s.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        // <summary>
        // Petición para obtener las licencias del Starter   Store, para un Multisistema Kiosco 
        // </summary>
        // <returns></returns>
        private IList<StoreLicense> GetStoreLicense() {
            // The empty list comes back only when both values are blank; if either is set the
            // request still goes out.
            if (string.IsNullOrWhiteSpace(companyId) && string.IsNullOrWhiteSpace(userKey)) {
                return new List<StoreLicense>();
            }

            // The configured URL template receives companyId as argument 0 and the app key as
            // argument 1.
            String url = String.Format(System.Configuration.ConfigurationManager.AppSettings["store_api_url"], companyId, GetAppKey());
            // ServicePointManager settings are process-wide, so this restricts TLS versions for
            // every later request in the application.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls11;
            System.Net.HttpWebRequest webRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            webRequest.Method = System.Net.WebRequestMethods.Http.Get;
            // 60000 ms timeout; network and HTTP errors are not caught here and reach
            // ObtenerDatosKiosco's catch through ActivarLicencia.
            webRequest.Timeout = 60000;
            string json = string.Empty;
            using (System.Net.HttpWebResponse webResponse = (System.Net.HttpWebResponse)webRequest.GetResponse()) {
                using (Stream stream = webResponse.GetResponseStream()) {
                    using (var streamReader = new StreamReader(stream)) {
                        json = streamReader.ReadToEnd();
                    }
                }
            }
            // The store wraps results in ModelResult; Object is turned back into JSON text and
            // deserialized as a StoreLicense list, and a null Object gives an empty list.
            WebServiceSRCM.Models.ModelResult m = JsonConvert.DeserializeObject<WebServiceSRCM.Models.ModelResult>(json);
            if (m.Object != null)
            {
                return JsonConvert.DeserializeObject<List<StoreLicense>>(m.Object.ToString());
            }
            return new List<StoreLicense>();
        }

        // <summary>
        // Petición para obtener las licencias de CONTPAQ i, para un Multisistema Kiosco 
        // </summary>
        // <returns></returns>
        private IList<Registro> GetCILicenses(WebServiceSRCM.Security.ClassCript crip, string numeroControl, string contrasenia, string aplicacion) {
            // Asks the remote service which devices hold licences under the given control
            // credentials and app key. Any failure, including a null response, yields an empty
            // list, so callers can call Any and Where without a null check.
            IList<Registro> licenciasCI = null;
            try {
                Registro registro = new Registro()
                {
                    Application = aplicacion,
                    // Se ocupan desencriptados para que la busqueda en web service por los datos sea correcta
                    numerocontrol = crip.Decripted(numeroControl, 1),
                    contrasenianumero = crip.Decripted(contrasenia, 1)
                };
                string jsonSend = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(registro);
                jsonSend = Convert.ToBase64String(System.Text.Encoding.GetEncoding("UTF-8").GetBytes(jsonSend));
                System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                // A null response body makes Deserialize throw, which the catch turns into an
                // empty list.
                licenciasCI = serializer.Deserialize<IList<Registro>>(GetPOSTLicenseResponse(URL_DEMOS, jsonSend));
            } catch (Exception) {
                licenciasCI = new List<Registro>();
            }
            return licenciasCI ?? new List<Registro>();
        }

        //Obtener respuesta del ws que valida la licencia de CI
        private string GetPOSTLicenseResponse(string uri, string data)
        {
            // Same POST as GetPOSTResponse but with ws_metodo consultar_dispositivos, returning
            // the raw body instead of parsing a status; null on any failure.
            System.Net.WebRequest req = System.Net.WebRequest.Create(uri);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            req.Headers.Add("Authorization", "Basic " + System.Convert.ToBase64String(System.Text.Encoding.GetEncoding("UTF-8").GetBytes("USUARIO_PLACEHOLDER:CONTRASENIA_PLACEHOLDER")));

            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            // The Base64 payload is sent as ws_datos after the method name.
            data = "ws_metodo=consultar_dispositivos&ws_datos=" + data;
            byte[] postBytes = encoding.GetBytes(data);

            req.ContentLength = postBytes.Length;

            try
            {
                using (System.IO.Stream stream = req.GetRequestStream())
                {
                    stream.Write(postBytes, 0, postBytes.Length);
                }

                using (var stream = req.GetResponse().GetResponseStream())
                {
                    if (stream != null)
                    {
                        using (var streamReader = new StreamReader(stream))
                        {
                            // The body is returned unparsed; GetCILicenses deserializes it as a
                            // list of Registro.
                            return streamReader.ReadToEnd();

                        }
                    }
                }
            }
            catch (Exception e)
            {
                l.GuardaLog("ValidaService", e.Message);
            }

            // Reached when the request throws or the response stream is null.
            return null;

        }

        /// <summary>
        /// Fixed IV for both EncryptString and DecryptString; its UTF-8 bytes must match the
        /// cipher's 16-byte block size.
        /// </summary>
        const string initVector = "pemgail9uzpgzl88";

        // This constant is used to determine key size
        const int keysize = 256;

        /// <summary>
        /// Encript plain text string into cipher text string
        /// </summary>
        /// <param name="plainText">Text to be encrypted</param>
        /// <param name="passPhrase">Password to perform encryption</param>
        private string EncryptString(string plainText, string passPhrase)
        {
            // Uses the same IV and key derivation as DecryptString, so the two are inverses for
            // the same passphrase.
            byte[] initVectorBytes = Encoding.UTF8.GetBytes(initVector);
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            // PasswordDeriveBytes with a null salt yields the same key for the same passphrase,
            // which lets text encrypted elsewhere be decrypted here.
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, null);
            byte[] keyBytes = password.GetBytes(keysize / 8);
            // RijndaelManaged keeps its default 128-bit block and PKCS7 padding; only CBC mode is
            // set explicitly.
            var symmetricKey = new System.Security.Cryptography.RijndaelManaged() { Mode = System.Security.Cryptography.CipherMode.CBC };
            var encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);
            var memoryStream = new MemoryStream();
            var cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, encryptor, System.Security.Cryptography.CryptoStreamMode.Write);
            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
            // FlushFinalBlock writes the padded last block; without it the final bytes would be
            // missing from memoryStream.
            cryptoStream.FlushFinalBlock();
            byte[] cipherTextBytes = memoryStream.ToArray();
            memoryStream.Close();
            cryptoStream.Close();
            return Convert.ToBase64String(cipherTextBytes);
        }

        /// <summary>
        /// Decrypt a cipher text string into a plain text string
        /// </summary>
        /// <param name="cipherText">Text to be decrypted</param>
        /// <param name="passPhrase">Password to perform decryption</param>
        private string DecryptString(string cipherText, string passPhrase)
        {
            // Reverses EncryptString: Base64 decode, then CBC decryption with the derived 32-byte
            // key and the fixed IV; LoadSessionData calls it with companyId as the passphrase.
            byte[] initVectorBytes = Encoding.UTF8.GetBytes(initVector);
            byte[] cipherTextBytes = Convert.FromBase64String(cipherText);
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, null);
            byte[] keyBytes = password.GetBytes(keysize / 8);
            var symmetricKey = new System.Security.Cryptography.RijndaelManaged() { Mode = System.Security.Cryptography.CipherMode.CBC };
            var decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
            var memoryStream = new MemoryStream(cipherTextBytes);
            var cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, decryptor, System.Security.Cryptography.CryptoStreamMode.Read);
            // With padding, the plain text is never longer than the cipher text, so a buffer of
            // that length is large enough.
            byte[] plainTextBytes = new byte[cipherTextBytes.Length];
            int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
            memoryStream.Close();
            cryptoStream.Close();
            // Only the bytes actually read are decoded, which removes the unused tail of the
            // buffer.
            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
        }
    }
}
