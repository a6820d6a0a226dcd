/*
 * Builds the configuration payloads that client devices download from the SQL Server database, and
 * finds or creates payment-API POS boxes for devices over HTTP. The database methods open their
 * own connection from the shared static connection string, run every statement on one command
 * (usually inside a transaction), map the rows onto model objects, and mostly close the connection
 * before returning. Config, ConfigKiosco, FormasPago and ConfiguracionImagenesKiosco read nothing
 * unless v.Disparador() returns 0. Config and ConfigKiosco pass device identifiers to the
 * MercadoPago helpers. Those helpers look up a box by external id through RequestHelper and create
 * one when the lookup yields null. They send a licence control number that is decrypted from the
 * database. Most errors are caught and passed to l.GuardaLog, and the caller gets an empty or
 * partial result instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using WebServiceSRCM.Security;
using CryptoWx;
using CadConexion;
using WebServiceSRCM.Models;
using WebServiceSRCM.Areas.ApiConfiguracion.Models;
using Newtonsoft.Json;
using System.Linq;          
using System.Configuration;
using System.Net;
using System.Text;
using encryptor;
using CodeResponse = TaldaRia.Domain.Models.Shared.CodeResponse;

namespace WebServiceSRCM.Areas.ApiW.Models
{
    /// <summary>
    /// Keeps no per-request state apart from the versionSR and l fields. Each call to a data method
    /// therefore works on a fresh connection. The static connection string is computed once, before
    /// the static fields are first used.
    /// </summary>
    public class ConfiguracionManager
    {

        /// <summary>
        /// Version text from the softrestaurant app setting, read each time an instance is created.
        /// Config compares it with exact, case-sensitive Equals against literal version names to
        /// decide which extra columns to select and which result fields to fill from the gathered
        /// settings. A missing setting leaves it null.
        /// </summary>
        private string versionSR = System.Configuration.ConfigurationManager.AppSettings["softrestaurant"];
        /// <summary>
        /// Every catch block in this class passes a heading and the exception message to
        /// l.GuardaLog. None of them rethrows.
        /// </summary>
        private Logs l = new Logs();
      
        /// <summary>
        /// Built once from the DBSOFTRESTAURANT name and the ruta app setting. In this class only
        /// its getConnectionString result is used.
        /// </summary>
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        /// <summary>
        /// The connection string that every method here passes to new SqlConnection when it opens
        /// its own connection. It is static and initialized from cc, so it is read once per
        /// application domain.
        /// </summary>
        private static string cadenaConexion = cc.getConnectionString();
        /// <summary>
        /// F and T are the exact texts that the app_settings flags are compared with. The
        /// comparisons are ordinal and case-sensitive, so a stored value of false or False does not
        /// match F. Several lookups put F in place of a NULL value, so a NULL flag reads as off.
        /// </summary>
        public static string F = "FALSE";
        public static string T = "TRUE";
      
        /// <summary>
        /// Returns at most one Configuracion, built in three phases. First it probes which optional
        /// parametros3 columns exist. Next it gathers side settings, one query at a time. Last it
        /// runs a single TOP 1 select whose column list depends on the probes and reads the row
        /// back by ordinal. deviceId and deviceName are used only after the commit, to register the
        /// device's box when the mercadopago flag is on.
        /// </summary>
        public List<Configuracion> Config(string deviceId, string deviceName)
        {
            // The whole body below runs only when v.Disparador() returns 0. For any other value
            // the connection is opened and closed again and an empty list is returned.
            ValidacionesBD v = new ValidacionesBD();
            int disparador = v.Disparador();


            List<Configuracion> lit = new List<Configuracion>();
            SqlConnection cnn = new SqlConnection(cadenaConexion);
            cnn.Open();
            SqlCommand cmd = cnn.CreateCommand();
            SqlTransaction tran = cnn.BeginTransaction();
            cmd.Connection = cnn;

            // The transaction is begun on the connection before any command runs. SqlCommand
            // refuses to execute on a connection with a pending local transaction unless the
            // command carries that transaction, so every statement below must go through this cmd.
            cmd.Transaction = tran;

            if (disparador == 0)
            {
                try
                {
                    string r1 = "";
                    string r2 = "";
                    // Each probe asks the system catalog whether parametros3 has a given column
                    // and yields 1 or 0. The final select can then name the column without failing
                    // on databases where it is absent. This first probe adds two columns at once.
                    cmd.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='imprimircuentacapitan' and so.name='parametros3')  SELECT 1  ELSE  SELECT 0 ";

                    // The literals 1 and 0 come back as int, so the direct cast holds. o is tested
                    // again in the read loop to decide whether ordinals 36 and 37 hold the two
                    // captain columns.
                    int o = (int)cmd.ExecuteScalar();
                    if (o == 1)
                    {
                        r1 = ", p3.pagarcuentacapitan, p3.imprimircuentacapitan ";
                        // r2 adds parametros3 to the FROM list as a comma join with alias p3.
                        // Later probes assign the same text again, so several hits still produce a
                        // single join, not a repeated alias.
                        r2 = ", parametros3 as p3";
                    }
                    // Default for ordinal 30 is a constant true bit. Versions other than the three
                    // checked below therefore report abrircuentamapamesas as enabled whatever the
                    // tables hold.
                    string abrircuentamapamesas = " CAST(1 as bit)";
                    
                    //descargar con multiidiomas_menu_digital
                    string multiidiomas_menu_digital = "";
                    cmd.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='multiidiomas_menu_digital' and so.name='parametros3')  SELECT 1  ELSE  SELECT 0 ";
                    // multiidiomasmenu stays an int and is tested again in the read loop. Its
                    // fragment is appended right after r1, so its column follows the captain pair
                    // when both exist.
                    int multiidiomasmenu = (int)cmd.ExecuteScalar();
                    if (multiidiomasmenu == 1)
                    {
                        multiidiomas_menu_digital = ", p3.multiidiomas_menu_digital ";
                    }

                    //descargar con bloqueo pago
                    cmd.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='bloquearpagomonex' and so.name='parametros3') SELECT 1  ELSE  SELECT 0 ";

                    string bloquearpago = "";
                    // When bloquearpagomonex exists, the fragment assumes its two companion
                    // columns exist too and adds all three. The read loop takes them as bool,
                    // string and decimal.
                    int o1 = (int)cmd.ExecuteScalar();
                    if (o1 == 1)
                    {
                        bloquearpago = ", p3.bloquearpagomonex   , p3.bloquearpagoidmonex   , p3.bloquearpagocantidad ";
                        r2 = ", parametros3 as p3";
                    }
                    cmd.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='allowdisctoverdisct' and so.name='parametros3') SELECT 1  ELSE  SELECT 0 ";


                    string descuentosobredescuento = "";
                    int o3 = (int)cmd.ExecuteScalar();
                    if (o3 == 1)
                    {
                        descuentosobredescuento = ", p3.allowdisctoverdisct ";
                        r2 = ", parametros3 as p3";
                    }

                    //descargar con monitortablets
                    cmd.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='dev_monitor_tabletas' and so.name='parametros3') SELECT 1  ELSE  SELECT 0 ";

                    // The probe result is kept as a bool. It decides both the select fragment and,
                    // in the read loop, whether one more ordinal is consumed.
                    bool tieneMonitor = (int)cmd.ExecuteScalar() == 1;
                    string monitortablets = tieneMonitor ? ",p3.dev_monitor_tabletas " : "";
                    if (tieneMonitor)
                    {
                        r2 = ", parametros3 as p3";
                    }

                    cmd.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='dev_bloquearcaptura' and so.name='parametros3') SELECT 1  ELSE  SELECT 0 ";


                    string devbloqueocaptura = "";
                    int o4 = (int)cmd.ExecuteScalar();
                    if (o4 == 1)
                    {
                        devbloqueocaptura = ", p3.dev_bloquearcaptura ";
                        r2 = ", parametros3 as p3";
                    }

                    cmd.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='bloquearcapturacuentacondescuento' and so.name='parametros3') SELECT 1  ELSE  SELECT 0 ";


                    string bloquearcapturacuentacondescuento = "";
                    int o5 = (int)cmd.ExecuteScalar();
                    if (o5 == 1)
                    {
                        bloquearcapturacuentacondescuento = ", p3.bloquearcapturacuentacondescuento ";
                        r2 = ", parametros3 as p3";
                    }

                    // For these three exact version names, the stored parametros2 column replaces
                    // the constant, so ordinal 30 then reflects the database. Any other text,
                    // including different casing, keeps the constant true.
                    if (versionSR.Equals("SOFTRESTAURANT9.0PRO") || versionSR.Equals("SOFTRESTAURANT9.5PRO") || versionSR.Equals("SOFTRESTAURANT10"))
                    {
                        abrircuentamapamesas = "p2.abrircuentamapamesas";
                    }

                    string validamitad = "";
                    // validamitad, turnoxmesero and fondofijocaja are selected without a schema
                    // probe, and only for SOFTRESTAURANT10. They are appended last, in that order,
                    // and the read loop consumes them as bool, bool and decimal.
                    if (versionSR.Equals("SOFTRESTAURANT10"))
                    {
                        validamitad = ", p3.validamitad ";
                    }

                    string turnoxmesero = "";
                    string fondofijocaja = "";
                    // fondofijocaja comes from configuracion through the c alias. validamitad and
                    // turnoxmesero use the p3 alias.
                    if (versionSR.Equals("SOFTRESTAURANT10"))
                    {
                        turnoxmesero = ", p3.turnoxmesero ";
                        fondofijocaja = ",c.fondofijocaja ";
                    }

                    string turnoxmeseroApp = "";
                    
                    SqlDataReader r4 = null;
                    // Settings stored in app_settings are fetched one per query, filtered by
                    // app_id and a named parameter. Parameters are added to the shared cmd and
                    // never removed, so every later statement carries all of them. Each name must
                    // therefore be unique within this method, because a repeated name would be
                    // declared twice in the batch sent to the server.
                    cmd.Parameters.Add("@turnoxmesero_srm", System.Data.SqlDbType.NVarChar).Value = "turnoxmesero_srm";
                    string wsFilterturnoxmesero_srm = "  field=@turnoxmesero_srm";
                    string sqlturnoxmesero_srm = "SELECT field_value FROM app_settings WHERE app_id=2 AND " + wsFilterturnoxmesero_srm;
                    // Each app_settings read has its own try. A failing lookup is logged and
                    // leaves its variable at the default instead of aborting the whole
                    // configuration.
                    try {
                        cmd.CommandText = sqlturnoxmesero_srm;
                        r4 = cmd.ExecuteReader();
                        if (r4.Read()) {
                            // A missing row or a NULL value leaves turnoxmeseroApp empty. In the
                            // SOFTRESTAURANT10 branch both cases count as true, because only the
                            // exact text FALSE maps to false there.
                            turnoxmeseroApp = r4.IsDBNull(0) ? "" : r4.GetString(0);
                        }
                        r4.Close();
                    }
                    catch (Exception e1)
                    {
                        // The reader is closed on failure as well. A reader left open on this
                        // connection would make the next ExecuteReader throw and send the whole
                        // method to the outer catch.
                        if (r4 != null && !r4.IsClosed) r4.Close();

                        l.GuardaLog("No se consulto turnoxmesero_srm porque no existe la columna en app_settings", e1.Message);
                    }

                    // Starts at 1 for the case where parametros2 has no rows. A row holding NULL
                    // gives 0 instead. The value is copied into the result unchanged on every
                    // version.
                    int tipomanejoturno = 1;
                    string tipomanejotxt = "select tipomanejoturno from parametros2 ";
                    cmd.CommandText = tipomanejotxt;
                    SqlDataReader TMT = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                        
                    if (TMT.Read())
                    {
                        tipomanejoturno = TMT.IsDBNull(0) ? 0 : TMT.GetInt32(0);
                    }
                    TMT.Close();

                    #region eMenuQR_disabled_functions

                    // The eMenuQR lookup uses app_id 4 and has no local try, unlike its
                    // neighbours. A failure here ends the method through the outer catch, which
                    // returns an empty list.
                    string disabled_functions = "";

                    cmd.Parameters.Add("@eMenuQR_disabled_functions", System.Data.SqlDbType.NVarChar).Value = "eMenuQR_disabled_functions";
                    string wsFiltereMenuQR_disabled_functions = "  field=@eMenuQR_disabled_functions";
                    string sqleMenuQR_disabled_functions = "SELECT field_value FROM app_settings WHERE app_id=4 AND " + wsFiltereMenuQR_disabled_functions;

                    cmd.CommandText = sqleMenuQR_disabled_functions;
                    SqlDataReader e2 = cmd.ExecuteReader();
                    if (e2.Read())
                    {
                        disabled_functions = e2.IsDBNull(0) ? "" : e2.GetString(0);
                    }
                    e2.Close();

                    #endregion

                    bool service_palace = false;
                    // service_palace is read straight from parametros3 with no probe and no local
                    // try. A missing column therefore fails the whole call, while a NULL value or
                    // no row gives false.
                    string sqlServicePalace = "select service_palace from parametros3 ";
                    cmd.CommandText = sqlServicePalace;
                    SqlDataReader xServicePalace = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                        
                    if (xServicePalace.Read())
                    {
                        service_palace = !xServicePalace.IsDBNull(0) ? xServicePalace.GetBoolean(0) : false;
                    }
                    xServicePalace.Close();

                    #region SRPago

                    bool SRPago = false; string SRPagorecibirpagopor = ""; string SRPagoidformadepago = "";
                    // srpago is read first. The e-mail and payment id are fetched only when it is
                    // true. When it is false, the result later gets empty strings for both.
                    cmd.CommandText = "select srpago from parametros3"; SqlDataReader SRPagoreader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                    if (SRPagoreader.Read()) { SRPago = !SRPagoreader.IsDBNull(0) ? SRPagoreader.GetBoolean(0) : false; }
                    SRPagoreader.Close();
                    if (SRPago)
                    {
                        cmd.CommandText = "select emailsrpago,idformadepagosrpago from parametros3";
                        SqlDataReader SRPagoreader2 = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                        if (SRPagoreader2.Read())
                        {
                            SRPagorecibirpagopor = SRPagoreader2.IsDBNull(0) ? "" : SRPagoreader2.GetString(0);
                            SRPagoidformadepago = SRPagoreader2.IsDBNull(1) ? "" : SRPagoreader2.GetString(1);
                        }
                        SRPagoreader2.Close();
                    }

                    #endregion
                    
                    #region MercadoPago QR

                    bool mercadopago = false;
                    string idformapagomp = "";
                    // The probe returns the row count of MercadoPagoSettings, or 0 when the table
                    // does not exist. Only a count of exactly 1 enables the reads below. With 0
                    // rows, or with 2 or more, mercadopago stays false and the device registration
                    // after commit is skipped.
                    cmd.CommandText = "IF (EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES where TABLE_NAME = 'MercadoPagoSettings')) (select count(*) from MercadoPagoSettings) else select 0";
                    int tablemp = (int)cmd.ExecuteScalar();

                    if (tablemp == 1)
                    {
                        // With the single row guaranteed by the count, each of these two queries
                        // reads that row. A NULL flag gives false and a NULL payment id gives an
                        // empty string.
                        cmd.CommandText = "select UseMercadoPagoQRComandero from MercadoPagoSettings";
                        SqlDataReader readerMp = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                        if (readerMp.Read())
                        {
                            mercadopago = !readerMp.IsDBNull(0) ? readerMp.GetBoolean(0) : false;
                        }
                        readerMp.Close();

                        cmd.CommandText = "select DefaultSRPaymentMethod from MercadoPagoSettings";
                        SqlDataReader reader2 = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                        if (reader2.Read())
                        {
                            idformapagomp = reader2.IsDBNull(0) ? "" : reader2.GetString(0);
                        }
                        reader2.Close();
                    }
                    else
                    {
                        mercadopago = false;
                    }

                    #endregion

                    #region activar_codi_srm
                    
                    // activar_codi_srm ends up empty when the row is missing or the query fails,
                    // and as F when the stored value is NULL. The payment id below is queried only
                    // for a non-empty value, so a NULL flag still triggers that lookup while a
                    // missing row does not.
                    string activar_codi_srm = "";
                    SqlDataReader activarCodiReader = null;
                    cmd.Parameters.Add("@activar_codi_srm", System.Data.SqlDbType.NVarChar).Value = "activar_codi_srm";
                    string wsFilteractivar_codi_srm = "  field=@activar_codi_srm";
                    string sqlactivar_codi_srm = "SELECT field_value FROM app_settings WHERE app_id=1 AND " + wsFilteractivar_codi_srm;
                    try
                    {
                        cmd.CommandText = sqlactivar_codi_srm;
                        activarCodiReader = cmd.ExecuteReader();
                        if (activarCodiReader.Read())
                        {
                            activar_codi_srm = activarCodiReader.IsDBNull(0) ? F : activarCodiReader.GetString(0);
                        }
                        activarCodiReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (activarCodiReader != null && !activarCodiReader.IsClosed) activarCodiReader.Close();
                        l.GuardaLog("No se consulto CoDi porque no existe la columna en app_settings", ex.Message);
                    }
                    
                    #endregion

                    #region idformadepagocodi

                    string idformadepagocodi = "";
                    // The CoDi payment id is read from app_id 2, while its activation flag came
                    // from app_id 1.
                    if (!string.IsNullOrEmpty(activar_codi_srm))
                    {
                        SqlDataReader idFormaDePagoCodiReader = null;
                        cmd.Parameters.Add("@idformadepagocodi", System.Data.SqlDbType.NVarChar).Value = "idformadepagocodi";
                        string wsFilteridformadepagocodi = "  field=@idformadepagocodi";
                        string sqlidformadepagocodi = "SELECT field_value FROM app_settings WHERE app_id=2 AND " + wsFilteridformadepagocodi;
                        try
                        {
                            cmd.CommandText = sqlidformadepagocodi;
                            idFormaDePagoCodiReader = cmd.ExecuteReader();
                            if (idFormaDePagoCodiReader.Read())
                            {
                                idformadepagocodi = idFormaDePagoCodiReader.IsDBNull(0) ? "" : idFormaDePagoCodiReader.GetString(0);
                            }
                            idFormaDePagoCodiReader.Close();
                        }
                        catch (Exception ex)
                        {
                            if (idFormaDePagoCodiReader != null && !idFormaDePagoCodiReader.IsClosed) idFormaDePagoCodiReader.Close();
                            l.GuardaLog("No se consulto CoDi porque no existe la columna en app_settings", ex.Message);
                        }
                    }
                    
                    #endregion

                    #region netpay
                    
                    // This block reads the NetPay Mini activation flag from app_id 1. Only when it
                    // equals T exactly does it read the user name, password and payment id from
                    // app_id 2. All four readers share one try, so a failure in any of them skips
                    // the remaining reads and leaves those values empty.
                    string activar_netpaymini_srm = "";
                    string username_netpaymini = "";
                    string pass_netpaymini = "";
                    string idformapagonetpaymini = "";
                    SqlDataReader activarNetpayMiniReader = null, netpayUsernameReader = null, netpayPasswordReader = null, idFormaDePagoNetpayReader = null;
                    cmd.Parameters.Add("@activar_netpaymini_srm", System.Data.SqlDbType.NVarChar).Value = "activar_netpaymini_srm";
                    string wsFilteractivar_netpaymini_srm = "  field=@activar_netpaymini_srm";
                    string sqlactivar_netpaymini_srm = "SELECT field_value FROM app_settings WHERE app_id=1 AND " + wsFilteractivar_netpaymini_srm;
                    
                    try
                    {
                        cmd.CommandText = sqlactivar_netpaymini_srm;
                        activarNetpayMiniReader = cmd.ExecuteReader();
                        if (activarNetpayMiniReader.Read())
                        {
                            activar_netpaymini_srm = activarNetpayMiniReader.IsDBNull(0) ? F : activarNetpayMiniReader.GetString(0);
                        }
                        activarNetpayMiniReader.Close();
                        // Equals(T) is case-sensitive. A stored true or True does not unlock the
                        // credential reads, yet it still makes activar_netpaymini_srm true later,
                        // because it is not F.
                        if (activar_netpaymini_srm.Equals(T))
                        {
                            cmd.Parameters.Add("@netpay_username", System.Data.SqlDbType.NVarChar).Value = "netpay_username";
                            string wsFilternetpay_username = "  field=@netpay_username";
                            string sqlnetpay_username = "SELECT field_value FROM app_settings WHERE app_id=2 AND " + wsFilternetpay_username;
                            cmd.CommandText = sqlnetpay_username;
                            netpayUsernameReader = cmd.ExecuteReader();
                            if (netpayUsernameReader.Read())
                            {
                                username_netpaymini = netpayUsernameReader.IsDBNull(0) ? "" : netpayUsernameReader.GetString(0);
                            }
                            netpayUsernameReader.Close();
                            
                            cmd.Parameters.Add("@netpay_password", System.Data.SqlDbType.NVarChar).Value = "netpay_password";
                            string wsFilternetpay_password = "  field=@netpay_password";
                            string sqlnetpay_password = "SELECT field_value FROM app_settings WHERE app_id=2 AND " + wsFilternetpay_password;
                            cmd.CommandText = sqlnetpay_password;
                            netpayPasswordReader = cmd.ExecuteReader();
                            if (netpayPasswordReader.Read())
                            {
                                pass_netpaymini = netpayPasswordReader.IsDBNull(0) ? "" : netpayPasswordReader.GetString(0);
                            }
                            netpayPasswordReader.Close();
                            
                            cmd.Parameters.Add("@idformadepagonetpay", System.Data.SqlDbType.NVarChar).Value = "idformadepagonetpay";
                            string wsFilteridformadepagonetpay = "  field=@idformadepagonetpay";
                            string sqlidformadepagonetpay = "SELECT field_value FROM app_settings WHERE app_id=2 AND " + wsFilteridformadepagonetpay;
                            cmd.CommandText = sqlidformadepagonetpay;
                            idFormaDePagoNetpayReader = cmd.ExecuteReader();
                            if (idFormaDePagoNetpayReader.Read())
                            {
                                idformapagonetpaymini = idFormaDePagoNetpayReader.IsDBNull(0) ? "" : idFormaDePagoNetpayReader.GetString(0);
                            }
                            idFormaDePagoNetpayReader.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Closes whichever reader was open when the exception hit. The null checks
                        // cover readers that were never created.
                        if (activarNetpayMiniReader != null && !activarNetpayMiniReader.IsClosed) activarNetpayMiniReader.Close();
                        if (netpayUsernameReader != null && !netpayUsernameReader.IsClosed) netpayUsernameReader.Close();
                        if (netpayPasswordReader != null && !netpayPasswordReader.IsClosed) netpayPasswordReader.Close();
                        if (idFormaDePagoNetpayReader != null && !idFormaDePagoNetpayReader.IsClosed) idFormaDePagoNetpayReader.Close();
                        l.GuardaLog("No se consulto CoDi porque no existe la columna en app_settings", ex.Message);
                    }
                    
                    #endregion

                    #region apptotem

                    // The register-payment URL is read from app_id 2. A NULL value becomes F and a
                    // missing row or failure leaves it empty.
                    string urlPaymentRegister = "";
                    SqlDataReader urlServicePaymentsReader = null;
                    cmd.Parameters.Add("@urlService_payments", System.Data.SqlDbType.NVarChar).Value = "urlService_payments";
                    string wsFilterurlService_payments = "  field=@urlService_payments";
                    string sqlurlService_payments = "SELECT field_value FROM app_settings WHERE app_id=2 AND " + wsFilterurlService_payments;
                    try
                    {
                        cmd.CommandText = sqlurlService_payments;
                        urlServicePaymentsReader = cmd.ExecuteReader();
                        if (urlServicePaymentsReader.Read())
                        {
                            urlPaymentRegister = urlServicePaymentsReader.IsDBNull(0) ? F : urlServicePaymentsReader.GetString(0);
                        }
                        urlServicePaymentsReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (urlServicePaymentsReader != null && !urlServicePaymentsReader.IsClosed) urlServicePaymentsReader.Close();
                        l.GuardaLog("No se consulto UrlPayment porque no existe la columna en app_settings", ex.Message);
                    }

                    #endregion

                    #region dev_brazalete_solicitahuesped

                    // dev_brazalete_solicitahuesped is a plain parametros3 read with no probe and
                    // no local try. NULL or no row gives false.
                    bool dev_brazalete_solicitahuesped = false;
                    string sqlDevBrazaleteSolicitaHuesped = "select dev_brazalete_solicitahuesped from parametros3";
                    cmd.CommandText = sqlDevBrazaleteSolicitaHuesped;
                    SqlDataReader xDevBrazaleteSolicitaHuesped = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);

                    if (xDevBrazaleteSolicitaHuesped.Read())
                    {
                        dev_brazalete_solicitahuesped = !xDevBrazaleteSolicitaHuesped.IsDBNull(0) ? xDevBrazaleteSolicitaHuesped.GetBoolean(0) : false;
                    }

                    if (!xDevBrazaleteSolicitaHuesped.IsClosed)
                    {
                        xDevBrazaleteSolicitaHuesped.Close();
                    }

                    #endregion

                    #region credenciales Portal

                    // Every app_settings lookup from here through currency_MXN uses app_id 11.
                    // Each follows the same pattern: an empty string for a missing row, a NULL
                    // value or a failed query.
                    string api_key = "";
                    
                    SqlDataReader apiKeyReader = null;
                    cmd.Parameters.Add("@api_key", System.Data.SqlDbType.NVarChar).Value = "api_key";
                    string wsFilterapi_key = "  field=@api_key";
                    string sqlapi_key = "SELECT field_value FROM app_settings WHERE app_id=11 AND " + wsFilterapi_key;
                    
                    try
                    {
                        cmd.CommandText = sqlapi_key;
                        apiKeyReader = cmd.ExecuteReader();
                        if (apiKeyReader.Read())
                        {
                            api_key = apiKeyReader.IsDBNull(0) ? "" : apiKeyReader.GetString(0);
                        }
                        apiKeyReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (apiKeyReader != null && !apiKeyReader.IsClosed) apiKeyReader.Close();
                        l.GuardaLog("No se consulto apikey porque no existe la columna en app_settings", ex.Message);
                    }

                    #endregion

                    #region IP Portal
                    
                    // The urlservice value is held in ip_system and later published as
                    // items.urlservice.
                    string ip_system = "";

                    SqlDataReader urlServiceReader = null;
                    cmd.Parameters.Add("@urlservice", System.Data.SqlDbType.NVarChar).Value = "urlservice";
                    string wsFilterurlservice = "  field=@urlservice";
                    string sqlurlservice = "SELECT field_value FROM app_settings WHERE app_id=11 AND " + wsFilterurlservice;
                    
                    try
                    {
                        cmd.CommandText = sqlurlservice;
                        urlServiceReader = cmd.ExecuteReader();
                        if (urlServiceReader.Read())
                        {
                            ip_system = urlServiceReader.IsDBNull(0) ? "" : urlServiceReader.GetString(0);
                        }
                        urlServiceReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (urlServiceReader != null && !urlServiceReader.IsClosed) urlServiceReader.Close();
                        l.GuardaLog("No se consulto urlservice porque no existe la columna en app_settings", ex.Message);
                    }
                    
                    #endregion

                    #region withPark

                    // withPark stays text here. It becomes a bool only in the SOFTRESTAURANT10
                    // branch, where empty and F both mean false.
                    var withPark = "";

                    SqlDataReader withParkReader = null;
                    cmd.Parameters.Add("@withPark", System.Data.SqlDbType.NVarChar).Value = "withPark";
                    string wsFilterwithPark = "  field=@withPark";
                    string sqlwithPark = "SELECT field_value FROM app_settings WHERE app_id=11 AND " + wsFilterwithPark;

                    try
                    {
                        cmd.CommandText = sqlwithPark;
                        withParkReader = cmd.ExecuteReader();
                        if (withParkReader.Read())
                        {
                            withPark = withParkReader.IsDBNull(0) ? "" : withParkReader.GetString(0);
                        }
                        withParkReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (withParkReader != null && !withParkReader.IsClosed) withParkReader.Close();
                        l.GuardaLog("No se consulto withPark porque no existe la columna en app_settings", ex.Message);
                    }

                    #endregion

                    #region visitor_nomenclature

                    // visitor_nomenclature is passed to the client as stored. Both branches of the
                    // later empty check assign this same variable.
                    var visitor_nomenclature = "";

                    SqlDataReader visitorNomenclatureReader = null;
                    cmd.Parameters.Add("@visitor_nomenclature", System.Data.SqlDbType.NVarChar).Value = "visitor_nomenclature";
                    string wsFiltervisitor_nomenclature = "  field=@visitor_nomenclature";
                    string sqlvisitor_nomenclature = "SELECT field_value FROM app_settings WHERE app_id=11 AND " + wsFiltervisitor_nomenclature;

                    try
                    {
                        cmd.CommandText = sqlvisitor_nomenclature;
                        visitorNomenclatureReader = cmd.ExecuteReader();
                        if (visitorNomenclatureReader.Read())
                        {
                            visitor_nomenclature = visitorNomenclatureReader.IsDBNull(0) ? "" : visitorNomenclatureReader.GetString(0);
                        }
                        visitorNomenclatureReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (visitorNomenclatureReader != null && !visitorNomenclatureReader.IsClosed) visitorNomenclatureReader.Close();
                        l.GuardaLog("No se consulto visitor_nomenclature porque no existe la columna en app_settings", ex.Message);
                    }

                    #endregion

                    #region id_servicio_sr

                    // id_servicio_sr and facilityId are copied to the result as text, with empty
                    // standing for missing.
                    var id_servicio_sr = "";

                    SqlDataReader idServicioSrReader = null;
                    cmd.Parameters.Add("@id_servicio_sr", System.Data.SqlDbType.NVarChar).Value = "id_servicio_sr";
                    string wsFilterid_servicio_sr = "  field=@id_servicio_sr";
                    string sqlid_servicio_sr = "SELECT field_value FROM app_settings WHERE app_id=11 AND " + wsFilterid_servicio_sr;

                    try
                    {
                        cmd.CommandText = sqlid_servicio_sr;
                        idServicioSrReader = cmd.ExecuteReader();
                        if (idServicioSrReader.Read())
                        {
                            id_servicio_sr = idServicioSrReader.IsDBNull(0) ? "" : idServicioSrReader.GetString(0);
                        }
                        idServicioSrReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (idServicioSrReader != null && !idServicioSrReader.IsClosed) idServicioSrReader.Close();
                        l.GuardaLog("No se consulto id_servicio_sr porque no existe la columna en app_settings", ex.Message);
                    }

                    #endregion

                    #region facilityId

                    var facilityId = "";

                    SqlDataReader facilityIdReader = null;
                    cmd.Parameters.Add("@facilityId", System.Data.SqlDbType.NVarChar).Value = "facilityId";
                    string wsFilterfacilityId = "  field=@facilityId";
                    string sqlfacilityId = "SELECT field_value FROM app_settings WHERE app_id=11 AND " + wsFilterfacilityId;

                    try
                    {
                        cmd.CommandText = sqlfacilityId;
                        facilityIdReader = cmd.ExecuteReader();
                        if (facilityIdReader.Read())
                        {
                            facilityId = facilityIdReader.IsDBNull(0) ? "" : facilityIdReader.GetString(0);
                        }
                        facilityIdReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (facilityIdReader != null && !facilityIdReader.IsClosed) facilityIdReader.Close();
                        l.GuardaLog("No se consulto facilityId porque no existe la columna en app_settings", ex.Message);
                    }

                    #endregion

                    #region use_pricing_groups

                    // Like withPark, use_pricing_groups and request_tag_srm are converted later:
                    // empty or F gives false, and any other text gives true.
                    var use_pricing_groups = "";

                    SqlDataReader usePricingGroupsReader = null;
                    cmd.Parameters.Add("@use_pricing_groups", System.Data.SqlDbType.NVarChar).Value = "use_pricing_groups";
                    string wsFilteruse_pricing_groups = "  field=@use_pricing_groups";
                    string sqluse_pricing_groups = "SELECT field_value FROM app_settings WHERE app_id=11 AND " + wsFilteruse_pricing_groups;

                    try
                    {
                        cmd.CommandText = sqluse_pricing_groups;
                        usePricingGroupsReader = cmd.ExecuteReader();
                        if (usePricingGroupsReader.Read())
                        {
                            use_pricing_groups = usePricingGroupsReader.IsDBNull(0) ? "" : usePricingGroupsReader.GetString(0);
                        }
                        usePricingGroupsReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (usePricingGroupsReader != null && !usePricingGroupsReader.IsClosed) usePricingGroupsReader.Close();
                        l.GuardaLog("No se consulto use_pricing_groups porque no existe la columna en app_settings", ex.Message);
                    }

                    #endregion

                    #region request_tag_srm

                    var request_tag_srm = "";

                    SqlDataReader requestTagSrmReader = null;
                    cmd.Parameters.Add("@request_tag_srm", System.Data.SqlDbType.NVarChar).Value = "request_tag_srm";
                    string wsFilterrequest_tag_srm = "  field=@request_tag_srm";
                    string sqlrequest_tag_srm = "SELECT field_value FROM app_settings WHERE app_id=11 AND " + wsFilterrequest_tag_srm;

                    try
                    {
                        cmd.CommandText = sqlrequest_tag_srm;
                        requestTagSrmReader = cmd.ExecuteReader();
                        if (requestTagSrmReader.Read())
                        {
                            request_tag_srm = requestTagSrmReader.IsDBNull(0) ? "" : requestTagSrmReader.GetString(0);
                        }
                        requestTagSrmReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (requestTagSrmReader != null && !requestTagSrmReader.IsClosed) requestTagSrmReader.Close();
                        l.GuardaLog("No se consulto request_tag_srm porque no existe la columna en app_settings", ex.Message);
                    }

                    #endregion

                    #region MASTER ACCOUNT

                    // master_account comes from parametros3 with no probe and no local try. NULL
                    // gives an empty string, and a missing column ends the method through the
                    // outer catch.
                    var master_account = "";

                    string sqlMasterAccount = "SELECT master_account FROM parametros3 ";
                    cmd.CommandText = sqlMasterAccount;
                    SqlDataReader xMasterAccount = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);

                    if (xMasterAccount.Read())
                    {
                        master_account = xMasterAccount.IsDBNull(0) ? "" : xMasterAccount.GetString(0);
                    }
                    xMasterAccount.Close();

                    #endregion

                    #region brazalete

                    // dev_brazalete is a parametros3 read like service_palace. NULL or no row
                    // gives false.
                    bool dev_brazalete = false;

                    string sqlDevBrazalete = "SELECT dev_brazalete FROM parametros3 ";
                    cmd.CommandText = sqlDevBrazalete;
                    SqlDataReader xDevBrazalete = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);

                    if (xDevBrazalete.Read())
                    {
                        dev_brazalete = !xDevBrazalete.IsDBNull(0) ? xDevBrazalete.GetBoolean(0) : false;
                    }
                    xDevBrazalete.Close();

                    #endregion

                    #region message_nfc_required

                    // message_nfc_required is text shown to the client. It is copied as stored, or
                    // as empty.
                    var message_nfc_required = "";

                    SqlDataReader messageNfcRequiredReader = null;
                    cmd.Parameters.Add("@message_nfc_required", System.Data.SqlDbType.NVarChar).Value = "message_nfc_required";
                    string wsFiltermessage_nfc_required = "  field=@message_nfc_required";
                    string sqlmessage_nfc_required = "SELECT field_value FROM app_settings WHERE app_id=11 AND " + wsFiltermessage_nfc_required;

                    try
                    {
                        cmd.CommandText = sqlmessage_nfc_required;
                        messageNfcRequiredReader = cmd.ExecuteReader();
                        if (messageNfcRequiredReader.Read())
                        {
                            message_nfc_required = messageNfcRequiredReader.IsDBNull(0) ? "" : messageNfcRequiredReader.GetString(0);
                        }
                        messageNfcRequiredReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (messageNfcRequiredReader != null && !messageNfcRequiredReader.IsClosed) messageNfcRequiredReader.Close();
                        l.GuardaLog("No se consulto message_nfc_required porque no existe la columna en app_settings", ex.Message);
                    }

                    #endregion

                    #region isEP

                    // isEP follows the withPark rules when converted: empty or F gives false.
                    var isEP = "";

                    SqlDataReader isEpReader = null;
                    cmd.Parameters.Add("@isEP", System.Data.SqlDbType.NVarChar).Value = "isEP";
                    string wsFilterisEP = "  field=@isEP";
                    string sqlisEP = "SELECT field_value FROM app_settings WHERE app_id=11 AND " + wsFilterisEP;

                    try
                    {
                        cmd.CommandText = sqlisEP;
                        isEpReader = cmd.ExecuteReader();
                        if (isEpReader.Read())
                        {
                            isEP = isEpReader.IsDBNull(0) ? "" : isEpReader.GetString(0);
                        }
                        isEpReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (isEpReader != null && !isEpReader.IsClosed) isEpReader.Close();
                        l.GuardaLog("No se consulto isEP porque no existe la columna en app_settings", ex.Message);
                    }

                    #endregion

                    #region currency_mxn

                    // currency_MXN is copied to the result as text, with empty for missing.
                    var currency_MXN = "";

                    SqlDataReader currencyMxnReader = null;
                    cmd.Parameters.Add("@currency_MXN", System.Data.SqlDbType.NVarChar).Value = "currency_MXN";
                    string wsFiltercurrency_MXN = "  field=@currency_MXN";
                    string sqlcurrency_MXN = "SELECT field_value FROM app_settings WHERE app_id=11 AND " + wsFiltercurrency_MXN;

                    try
                    {
                        cmd.CommandText = sqlcurrency_MXN;
                        currencyMxnReader = cmd.ExecuteReader();
                        if (currencyMxnReader.Read())
                        {
                            currency_MXN = currencyMxnReader.IsDBNull(0) ? "" : currencyMxnReader.GetString(0);
                        }
                        currencyMxnReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (currencyMxnReader != null && !currencyMxnReader.IsClosed) currencyMxnReader.Close();
                        l.GuardaLog("No se consulto currency_MXN porque no existe la columna en app_settings", ex.Message);
                    }

                    #endregion

                    #region use_PL

                    // use_PL switches back to app_id 1. Unlike the flags above, it maps NULL to an
                    // empty string instead of F. Only F gives false later, so a NULL value or a
                    // missing use_PL row results in true.
                    var use_PL = "";

                    SqlDataReader usePlReader = null;
                    cmd.Parameters.Add("@use_PL", System.Data.SqlDbType.NVarChar).Value = "use_PL";
                    string wsFilteruse_PL = "  field=@use_PL";
                    string sqluse_PL = "SELECT field_value FROM app_settings WHERE app_id=1 AND " + wsFilteruse_PL;

                    try
                    {
                        cmd.CommandText = sqluse_PL;
                        usePlReader = cmd.ExecuteReader();
                        if (usePlReader.Read())
                        {
                            use_PL = usePlReader.IsDBNull(0) ? "" : usePlReader.GetString(0);
                        }
                        usePlReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (usePlReader != null && !usePlReader.IsClosed) usePlReader.Close();
                        l.GuardaLog("No se consulto use_PL porque no existe la columna en app_settings", ex.Message);
                    }

                    #endregion

                    #region activar_smartpayment_srm

                    // activar_smartpayment_srm follows the CoDi pattern: F for NULL, empty for a
                    // missing row or a failure. Any non-empty value unlocks the payment id and API
                    // key query below.
                    string activar_smartpayment_srm = "";
                    SqlDataReader activarSmartPaymentReader = null;
                    cmd.Parameters.Add("@activar_smartpayment_srm", System.Data.SqlDbType.NVarChar).Value = "activar_smartpayment_srm";
                    string wsFilteractivar_smartpayment_srm = "  field=@activar_smartpayment_srm";
                    string sqlactivar_smartpayment_srm = "SELECT field_value FROM app_settings WHERE app_id=1 AND " + wsFilteractivar_smartpayment_srm;
                    try
                    {
                        cmd.CommandText = sqlactivar_smartpayment_srm;
                        activarSmartPaymentReader = cmd.ExecuteReader();
                        if (activarSmartPaymentReader.Read())
                        {
                            activar_smartpayment_srm = activarSmartPaymentReader.IsDBNull(0) ? F : activarSmartPaymentReader.GetString(0);
                        }
                        activarSmartPaymentReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (activarSmartPaymentReader != null && !activarSmartPaymentReader.IsClosed) activarSmartPaymentReader.Close();
                        l.GuardaLog("No se consulto SmartPayment porque no existe la columna en app_settings", ex.Message);
                    }

                    #endregion

                    #region idformadepagosmartpayment
                    
                    var idformadepagosmartpayment = "";
                    var apikeysmartpayment = "";
                    if (!string.IsNullOrEmpty(activar_smartpayment_srm))
                    {
                        SqlDataReader smartPaymentReader = null;
                        cmd.Parameters.Add("@idformadepagosmart", System.Data.SqlDbType.NVarChar).Value = "idformadepagosmart";
                        cmd.Parameters.Add("@apikeysmart", System.Data.SqlDbType.NVarChar).Value = "apikeysmart";
                        // Both SmartPayment keys come back in one query through an IN filter.
                        // field is selected next to field_value so each row can be routed by name.
                        string wsFiltersmartpayment = "  field in (@idformadepagosmart,@apikeysmart)";
                        string sqlsmartpayment = "SELECT field_value,field FROM app_settings WHERE app_id=2 AND " + wsFiltersmartpayment;
                        try
                        {
                            cmd.CommandText = sqlsmartpayment;
                            smartPaymentReader = cmd.ExecuteReader();
                            while (smartPaymentReader.Read())
                            {
                                // The stored field name is lowercased before matching, so
                                // IdFormaDePagoSmart still lands in the right variable. If a field
                                // appears twice, the last row read wins.
                                var field = smartPaymentReader.IsDBNull(1) ? "" : smartPaymentReader.GetString(1);
                                if (field.ToLower().Equals("idformadepagosmart"))
                                {
                                    idformadepagosmartpayment = smartPaymentReader.IsDBNull(0) ? "" : smartPaymentReader.GetString(0);
                                }
                                else if (field.ToLower().Equals("apikeysmart"))
                                {
                                    apikeysmartpayment = smartPaymentReader.IsDBNull(0) ? "" : smartPaymentReader.GetString(0);
                                }
                            }
                            smartPaymentReader.Close();
                        }
                        catch (Exception ex)
                        {
                            if (smartPaymentReader != null && !smartPaymentReader.IsClosed) smartPaymentReader.Close();
                            l.GuardaLog("No se consulto SmartPayment porque no existe la columna en app_settings", ex.Message);
                        }
                    }
                    #endregion

                    #region idformadepagosmart_credito

                    // The credit payment id is read with its own parameter and the same
                    // row-routing loop. Of several matching rows, the last one wins.
                    var idformadepagosmart_credito = "";
                    if (!string.IsNullOrEmpty(activar_smartpayment_srm))
                    {
                        SqlDataReader idFormaDePagoSmartCreditoReader = null;
                        cmd.Parameters.Add("@idformadepagosmart_credito", System.Data.SqlDbType.NVarChar).Value = "idformadepagosmart_credito";
                        string wsFilteridformadepagosmart_credito = "  field=@idformadepagosmart_credito";
                        string sqlidformadepagosmart_credito = "SELECT field_value,field FROM app_settings WHERE app_id=2 AND " + wsFilteridformadepagosmart_credito;
                        try
                        {
                            cmd.CommandText = sqlidformadepagosmart_credito;
                            idFormaDePagoSmartCreditoReader = cmd.ExecuteReader();
                            while (idFormaDePagoSmartCreditoReader.Read())
                            {
                                var field = idFormaDePagoSmartCreditoReader.IsDBNull(1) ? "" : idFormaDePagoSmartCreditoReader.GetString(1);
                                if (field.ToLower().Equals("idformadepagosmart_credito"))
                                {
                                    idformadepagosmart_credito = idFormaDePagoSmartCreditoReader.IsDBNull(0) ? "" : idFormaDePagoSmartCreditoReader.GetString(0);
                                }                              
                            }
                            idFormaDePagoSmartCreditoReader.Close();
                        }
                        catch (Exception ex)
                        {
                            if (idFormaDePagoSmartCreditoReader != null && !idFormaDePagoSmartCreditoReader.IsClosed) idFormaDePagoSmartCreditoReader.Close();
                            l.GuardaLog("No se consulto SmartPayment porque no existe la columna en app_settings", ex.Message);
                        }
                    }
                    #endregion

                    #region autofactura

                    // autofactura_enabled comes from configuracion_ws with no local try. NULL or
                    // no row gives false, and the value reaches the result on every version.
                    bool autofactura_enabled = false;
                    string sqlAutofacturaEnabled = "select autofactura_enabled from configuracion_ws";
                    cmd.CommandText = sqlAutofacturaEnabled;
                    SqlDataReader xAutofacturaEnabled = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);

                    if (xAutofacturaEnabled.Read())
                    {
                        autofactura_enabled = !xAutofacturaEnabled.IsDBNull(0) ? xAutofacturaEnabled.GetBoolean(0) : false;
                    }
                    xAutofacturaEnabled.Close();
                    #endregion

                    #region getnet
                    // The getnet flag uses app_id 1 and the same F-for-NULL rule as CoDi and
                    // SmartPayment. A non-empty value unlocks the payment id and API key read
                    // below.
                    string activar_getnet_srm = "";
                    SqlDataReader activarGetnetReader = null;
                    cmd.Parameters.Add("@activar_getnet_srm", System.Data.SqlDbType.NVarChar).Value = "activar_getnet_srm";
                    string wsFilteractivar_getnet_srm = "  field=@activar_getnet_srm";
                    string sqlactivar_getnet_srm = "SELECT field_value FROM app_settings WHERE app_id=1 AND " + wsFilteractivar_getnet_srm;
                    try
                    {
                        cmd.CommandText = sqlactivar_getnet_srm;
                        activarGetnetReader = cmd.ExecuteReader();
                        if (activarGetnetReader.Read())
                        {
                            activar_getnet_srm = activarGetnetReader.IsDBNull(0) ? F : activarGetnetReader.GetString(0);
                        }
                        activarGetnetReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (activarGetnetReader != null && !activarGetnetReader.IsClosed) activarGetnetReader.Close();
                        l.GuardaLog("No se consulto Getnet porque no existe la columna en app_settings", ex.Message);
                    }

                    var idformadepagogetnet = "";
                    var apikeygetnet = "";

                    // The getnet id and key are fetched together and routed by lowercased field
                    // name, exactly like the SmartPayment pair.
                    if (!string.IsNullOrEmpty(activar_getnet_srm))
                    {
                        SqlDataReader getnetReader = null;
                        cmd.Parameters.Add("@idformadepagogetnet", System.Data.SqlDbType.NVarChar).Value = "idformadepagogetnet";
                        cmd.Parameters.Add("@apikeygetnet", System.Data.SqlDbType.NVarChar).Value = "apikeygetnet";
                        string wsFiltergetnet = "  field in (@idformadepagogetnet,@apikeygetnet)";
                        string sqlgetnet = "SELECT field_value,field FROM app_settings WHERE app_id=2 AND " + wsFiltergetnet;
                        try
                        {
                            cmd.CommandText = sqlgetnet;
                            getnetReader = cmd.ExecuteReader();
                            while (getnetReader.Read())
                            {
                                var field = getnetReader.IsDBNull(1) ? "" : getnetReader.GetString(1);
                                if (field.ToLower().Equals("idformadepagogetnet"))
                                {
                                    idformadepagogetnet = getnetReader.IsDBNull(0) ? "" : getnetReader.GetString(0);
                                }
                                else if (field.ToLower().Equals("apikeygetnet"))
                                {
                                    apikeygetnet = getnetReader.IsDBNull(0) ? "" : getnetReader.GetString(0);
                                }
                            }
                            getnetReader.Close();
                        }
                        catch (Exception ex)
                        {
                            if (getnetReader != null && !getnetReader.IsClosed) getnetReader.Close();
                            l.GuardaLog("No se consulto Getnet porque no existe la columna en app_settings", ex.Message);
                        }
                    }

                    #endregion

                    #region trxUrlApi

                    // trxUrlApi is read from app_id 2 and copied as text.
                    var trxUrlApi = "";

                    SqlDataReader trxUrlApiReader = null;
                    cmd.Parameters.Add("@trxUrlApi", System.Data.SqlDbType.NVarChar).Value = "trxUrlApi";
                    string wsFiltertrxUrlApi = "  field=@trxUrlApi";
                    string sqltrxUrlApi = "SELECT field_value FROM app_settings WHERE app_id=2 AND " + wsFiltertrxUrlApi;

                    try
                    {
                        cmd.CommandText = sqltrxUrlApi;
                        trxUrlApiReader = cmd.ExecuteReader();
                        if (trxUrlApiReader.Read())
                        {
                            trxUrlApi = trxUrlApiReader.IsDBNull(0) ? "" : trxUrlApiReader.GetString(0);
                        }
                        trxUrlApiReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (trxUrlApiReader != null && !trxUrlApiReader.IsClosed) trxUrlApiReader.Close();
                        l.GuardaLog("No se consulto Getnet porque no existe la columna en app_settings", ex.Message);
                    }
                    #endregion

                    #region formasdepago_area_app
                    // formasdepago_area_app uses app_id 1 and maps NULL to F. A missing row leaves
                    // empty text, which converts to true later.
                    string formasdepago_area_app = "";
                    SqlDataReader formasDePagoAreaAppReader = null;
                    cmd.Parameters.Add("@formasdepago_area_app", System.Data.SqlDbType.NVarChar).Value = "formasdepago_area_app";
                    string wsFilterformasdepago_area_app = "  field=@formasdepago_area_app";
                    string sqlformasdepago_area_app = "SELECT field_value FROM app_settings WHERE app_id=1 AND " + wsFilterformasdepago_area_app;
                    try
                    {
                        cmd.CommandText = sqlformasdepago_area_app;
                        formasDePagoAreaAppReader = cmd.ExecuteReader();
                        if (formasDePagoAreaAppReader.Read())
                        {
                            formasdepago_area_app = formasDePagoAreaAppReader.IsDBNull(0) ? F : formasDePagoAreaAppReader.GetString(0);
                        }
                        formasDePagoAreaAppReader.Close();
                    }
                    catch (Exception ex)
                    {
                        if (formasDePagoAreaAppReader != null && !formasDePagoAreaAppReader.IsClosed) formasDePagoAreaAppReader.Close();
                        l.GuardaLog("No se consulto Formas de pago por area y aplicacion porque no existe la columna en app_settings", ex.Message);
                    }
                    #endregion
                    // The fixed part selects 36 columns, ordinals 0 to 35, from configuracion c,
                    // parametros p and parametros2 p2, joined by commas with no condition. TOP 1
                    // keeps one row of that product. The optional fragments follow in a fixed
                    // order that the read loop mirrors: captain pair, multi-language menu,
                    // payment-block trio, discount over discount, tablet monitor, capture lock,
                    // discounted-account lock, then the three SOFTRESTAURANT10 columns. Changing
                    // either order without the other shifts every later ordinal.
                    cmd.CommandText = "select TOP 1 c.reabrir, c.descuentos, c.incluirpropina, c.reimprimir,p2.autorizacioncancelarproductos, c.comanderoimprimir, c.comanderopagar,c.pagarsinimprimir,p.reimpresionemaximas, p.cencelacionprodmax, p.reaperturactamax,p.descuentomax,p.descuentoprodmax,c.porcentajepropina, c.comanderoverventa, c.cambiovales, c.forzarmotivocancela,c.simbolomoneda, c.usarcomandas, c.solicitarcomanda, c.seguridadprecioabierto, c.juntarmesas, c.seguridaddividircuentas, p.juntarmesasmismomesero, c.cambiodemesa, c.autorizacioncambiarmesero, c.mitadesusarpreciomasalto, c.nombrepropina, c.vercambiomonex, ISNULL(c.vercambioclavemonex,'DLL')vercambioclavemonex," + abrircuentamapamesas + ", c.solicitarnotadeconsumo, c.autocapturarformadepago,isnull(c.autocapturaridformadepago,''), c.comanderopuedevermesas, c.nocantidaddecimalventa " + r1 + multiidiomas_menu_digital + bloquearpago + descuentosobredescuento + monitortablets + devbloqueocaptura + bloquearcapturacuentacondescuento + validamitad + turnoxmesero + fondofijocaja + " from configuracion as c,parametros as p,parametros2 as p2" + r2;

                    // Because of TOP 1 the loop below runs at most once, so the list holds zero or
                    // one item.
                    SqlDataReader reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);

                    while (reader.Read())
                    {
                        Configuracion items = new Configuracion();
                        // The fixed ordinals are read without IsDBNull checks, so a NULL in any of
                        // them throws. The outer catch then logs it and the method returns an
                        // empty list. Ordinals 29 and 33 are wrapped in ISNULL in the query and
                        // cannot fail that way.
                        items.reabrir = reader.GetBoolean(0);
                        items.descuentos = reader.GetBoolean(1);
                        items.propina = reader.GetBoolean(2);
                        items.reimprimir = reader.GetBoolean(3);
                        items.cancelarproductos = reader.GetBoolean(4);
                        items.comanderoimprimir = reader.GetBoolean(5);
                        items.comanderopagar = reader.GetBoolean(6);
                        items.pagarsinimprimir = reader.GetBoolean(7);
                        items.reimpresionesmax = reader.GetInt32(8);
                        items.cancelacionprodmax = reader.GetInt32(9);
                        items.reaperturactamax = reader.GetInt32(10);
                        items.descuentogralmax = reader.GetDecimal(11);
                        items.descuentoprodmax = reader.GetDecimal(12);
                        items.porcentajepropina = reader.GetDecimal(13);
                        items.comanderoverventa = reader.GetBoolean(14);
                        items.cambiovales = reader.GetBoolean(15);
                        items.forzarmotivocancela = reader.GetBoolean(16);
                        // simbolomoneda and nombrepropina are strings read with GetString, which
                        // also throws on NULL.
                        items.simbolomoneda = reader.GetString(17);
                        items.usarcomanda = reader.GetBoolean(18);
                        items.solicitarcomanda = reader.GetBoolean(19);
                        items.seguridadprecioabierto = reader.GetBoolean(20);
                        items.juntarmesas = reader.GetBoolean(21);
                        items.dividirmesas = reader.GetBoolean(22);
                        items.juntarmismomesero = reader.GetBoolean(23);
                        items.cambiomesa = reader.GetBoolean(24);
                        items.cambiomesero = reader.GetBoolean(25);
                        items.usarpreciomasalto = reader.GetBoolean(26);
                        items.nombrepropina = reader.GetString(27);
                        items.vercambiomonex = reader.GetBoolean(28);
                        items.vercambioclavemonex = reader.GetString(29);
                        // Ordinal 30 is either the constant true bit or p2.abrircuentamapamesas,
                        // depending on the version test above.
                        items.abrircuentamapamesas = reader.GetBoolean(30);
                        items.solicitarnotadeconsumo = reader.GetBoolean(31);
                        items.autocapturarformadepago = reader.GetBoolean(32);
                        items.autocapturaridformadepago = reader.GetString(33);
                        items.comanderopuedevermesas = reader.GetBoolean(34);
                        items.nocantidaddecimalventa = reader.GetBoolean(35);
                        // The optional columns follow ordinal 35 only when they were selected.
                        int col = 36;
                        // Worked example: only the captain probe and the bloquearpagomonex probe
                        // hit, and the version is SOFTRESTAURANT10. The captain flags then sit at
                        // 36 and 37 and the payment block at 38 to 40. validamitad is at 41,
                        // turnoxmesero at 42 and fondofijocaja at 43.
                        if (o == 1)
                        {
                            items.pagarcuentacapitan = reader.GetBoolean(col++);
                            items.imprimircuentacapitan = reader.GetBoolean(col++);
                        }
                        if (multiidiomasmenu == 1)
                        {
                            items.multiidiomas_menu = reader.GetBoolean(col++);
                        }
                        if (o1 == 1)
                        {
                            items.bloquearpago = reader.GetBoolean(col++);
                            // bloquearpagoid is read with GetString and no NULL check, and
                            // bloquearpagocantidad as decimal.
                            items.bloquearpagoid = reader.GetString(col++);
                            items.bloquearpagocantidad = reader.GetDecimal(col++);
                        }
                        if (o3 == 1)
                        {
                            items.descuentosobredescuento = reader.GetBoolean(col++);
                        }
                        if (tieneMonitor)
                        {
                            items.monitortablets = reader.GetBoolean(col++);
                        }
                        if (o4 == 1)
                        {
                            items.dev_bloquearcaptura = reader.GetBoolean(col++);
                        }
                        if (o5 == 1)
                        {
                            items.bloquearcapturacuentacondescuento = reader.GetBoolean(col++);
                        }

                        if (versionSR.Equals("SOFTRESTAURANT10"))
                        {
                            items.validamitad = reader.GetBoolean(col++);
                            items.turnoxmesero = reader.GetBoolean(col++);
                            // fondofijocaja is the last optional column, so col is read without
                            // the increment.
                            items.fondofijocaja = reader.GetDecimal(col);
                        }

                        // The MercadoPago payment id is passed on only when the flag is on.
                        // Otherwise it is blanked even if a value was read.
                        items.mercadopago = mercadopago;
                        if (mercadopago)
                        {
                            items.idformapagomp = idformapagomp;
                        }
                        else
                        {
                            items.idformapagomp = "";
                        }

                        //Tipo de manejo de turnos
                        items.tipomanejoturno = tipomanejoturno;

                        // The SRPago e-mail and payment id are published only when srpago is true.
                        // They were also fetched only in that case.
                        if (SRPago)
                        {
                            items.srpago = SRPago;
                            items.emailsrpago = SRPagorecibirpagopor;
                            items.idformadepagosrp = SRPagoidformadepago;
                        }
                        else
                        {
                            items.srpago = SRPago;
                            items.emailsrpago = "";
                            items.idformadepagosrp = "";
                        }

                        // An empty eMenuQR value stays empty. Both branches produce the same text
                        // for any non-null value.
                        if (!string.IsNullOrEmpty(disabled_functions)) { 
                            items.eMenuQR_disabled_functions = disabled_functions;
                        } else { 
                            items.eMenuQR_disabled_functions = ""; 
                        }

                        // service_palace is set for every version, before the version split.
                        items.service_palace = service_palace;
                        // For SOFTRESTAURANT10, the payment, portal and related fields below are
                        // filled from the gathered values. Other versions go to the else branch,
                        // which assigns fixed empty or false values to most of them.
                        if (versionSR.Equals("SOFTRESTAURANT10"))
                        {
                            // Only exact F gives false. Worked cases: a stored NULL maps to F and
                            // gives false. A missing row or failed query leaves empty text, which
                            // is not F and gives true. Stored text true also gives true.
                            if (activar_codi_srm.Equals(F))
                            {
                                items.activar_codi_srm = false;
                            }
                            else
                            {
                                items.activar_codi_srm = true;
                            }
                            // The CoDi payment id is copied as read: empty when the flag row was
                            // missing or the lookup failed.
                            items.idformadepagocodi = idformadepagocodi;

                            // NetPay Mini         
                            if (activar_netpaymini_srm.Equals(F))
                            {
                                items.activar_netpaymini_srm = false;
                            }
                            else
                            {
                                items.activar_netpaymini_srm = true;
                            }
                            // The user name and payment id stay empty unless the activation flag
                            // equalled T exactly, because only then were they queried.
                            items.username_netpaymini = username_netpaymini;
                            if (!string.IsNullOrEmpty(pass_netpaymini))
                            {
                                // The stored NetPay password is decrypted with
                                // CryptoWx.Cifrado.Desencripta using the key passed here. The
                                // plain text is then Base64-encoded as UTF-8 before it goes into
                                // the result, so clients receive Base64. An empty stored password
                                // skips decryption and yields an empty string.
                                var pass = CryptoWx.Cifrado.Desencripta(pass_netpaymini, "<CLAVE_DESCIFRADO>");
                                items.pass_netpaymini = Base64Encode(pass);
                            }
                            else
                            {
                                items.pass_netpaymini = "";
                            }
                            // The register-payment URL is copied when non-empty. A stored NULL
                            // arrives here as F.
                            items.idformapagonetpaymini = idformapagonetpaymini;
                            //APPTOTEM register payment table                      
                            if (!string.IsNullOrEmpty(urlPaymentRegister))
                            {
                                items.urlPaymentRegister = urlPaymentRegister;
                            }
                            else
                            {
                                items.urlPaymentRegister = "";
                            }

                            //SM Payment   
                            if (activar_smartpayment_srm.Equals(F))
                            {
                                // Same conversion as CoDi: only exact F gives false, so a missing
                                // row yields true.
                                items.activar_smartpayment_srm = false;
                            }
                            else
                            {
                                items.activar_smartpayment_srm = true;
                            }
                            // These three SmartPayment values stay empty when the activation row
                            // was missing, because the lookups above were skipped then.
                            items.idformadepagosmartpayment = idformadepagosmartpayment;
                            items.idformadepagosmart_credito = idformadepagosmart_credito;
                            items.apikeysmartpayment = apikeysmartpayment;

                            items.dev_brazalete_solicitahuesped = dev_brazalete_solicitahuesped;

                            //Api Key Portal
                            if (!string.IsNullOrEmpty(api_key))
                            {
                                items.api_key = api_key;
                            }
                            else
                            {
                                items.api_key = "";
                            }
                            //IP Portal
                            if (!string.IsNullOrEmpty(ip_system))
                            {
                                items.urlservice = ip_system;
                            }
                            else
                            {
                                items.urlservice = "";
                            }
                            //Park
                            if (!string.IsNullOrEmpty(withPark))
                            {
                                // Worked cases for withPark: empty gives false, FALSE gives false,
                                // and TRUE or any other text gives true.
                                if (withPark.Equals(F))
                                {
                                    items.withPark = false;
                                }
                                else
                                {
                                    items.withPark = true;
                                }
                            }
                            else
                            {
                                items.withPark = false;
                            }

                            // Both branches copy visitor_nomenclature, so the client gets the
                            // value as read, empty included.
                            if (!string.IsNullOrEmpty(visitor_nomenclature))
                            {
                                items.visitor_nomenclature = visitor_nomenclature;
                            } else
                            {
                                items.visitor_nomenclature = visitor_nomenclature;
                            }

                            if (!string.IsNullOrEmpty(id_servicio_sr))
                            {
                                items.id_servicio_sr = id_servicio_sr;
                            }
                            else
                            {
                                items.id_servicio_sr = "";
                            }

                            if (!string.IsNullOrEmpty(facilityId))
                            {
                                items.facilityId = facilityId;
                            }
                            else
                            {
                                items.facilityId = "";
                            }

                            // use_pricing_groups, request_tag_srm and isEP below all use the
                            // empty-or-F-is-false rule.
                            if (!string.IsNullOrEmpty(use_pricing_groups))
                            {
                                if (use_pricing_groups.Equals(F))
                                {
                                    items.use_pricing_groups = false;
                                }
                                else
                                {
                                    items.use_pricing_groups = true; 
                                }
                            }
                            else
                            {
                                items.use_pricing_groups = false;
                            }

                            if (!string.IsNullOrEmpty(request_tag_srm))
                            {
                                if (request_tag_srm.Equals(F))
                                {
                                    items.request_tag_srm = false;
                                }
                                else
                                {
                                    items.request_tag_srm = true; 
                                }
                            }
                            else
                            {
                                items.request_tag_srm = false;
                            }

                            items.master_account = master_account;


                            items.dev_brazalete = dev_brazalete;

                            if (!string.IsNullOrEmpty(message_nfc_required))
                            {
                                items.message_nfc_required = message_nfc_required;
                            }
                            else
                            {
                                items.message_nfc_required = "";
                            }

                            if (!string.IsNullOrEmpty(isEP))
                            {
                                if (isEP.Equals(F))
                                {
                                    items.isEP = false;
                                }
                                else
                                {
                                    items.isEP = true;
                                }
                            }
                            else
                            {
                                items.isEP = false;
                            }


                            // use_PL has no empty check. Only F gives false, and an empty value,
                            // from NULL, a missing row or a failed query, gives true.
                            if (use_PL.Equals(F))
                            {
                                items.use_PL = false;
                            }
                            else
                            {
                                items.use_PL = true;
                            }

                            if (!string.IsNullOrEmpty(currency_MXN))
                            {
                                items.currency_MXN = currency_MXN;
                            }
                            else
                            {
                                items.currency_MXN = "";
                            }

                            // autofactura_enabled is passed through here and in the else branch
                            // alike.
                            items.autofactura_enabled = autofactura_enabled;

                            //Getnet

                            if (activar_getnet_srm.Equals(F))
                            {
                                items.activar_getnet_srm = false;
                            }
                            else
                            {
                                items.activar_getnet_srm = true;
                            }

                            if (!string.IsNullOrEmpty(idformadepagogetnet))
                            {
                                items.idformadepagogetnet = idformadepagogetnet;
                            }
                            else
                            {
                                items.idformadepagogetnet = "";
                            }

                            if (!string.IsNullOrEmpty(apikeygetnet))
                            {
                                items.apikeygetnet = apikeygetnet;
                            }
                            else
                            {
                                items.apikeygetnet = "";
                            }

                            if (!string.IsNullOrEmpty(trxUrlApi))
                            {
                                items.trxUrlApi = trxUrlApi;
                            }
                            else
                            {
                                items.trxUrlApi = "";
                            }

                            // turnoxmesero_srm is true for any text other than F, including the
                            // empty text from a missing row.
                            if (turnoxmeseroApp.Equals(F))
                            {
                                items.turnoxmesero_srm = false;
                            }
                            else
                            {
                                items.turnoxmesero_srm = true;
                            }

                            if (formasdepago_area_app.Equals(F))
                            {
                                items.formasdepago_area_app = false;
                            }
                            else
                            {
                                items.formasdepago_area_app = true;
                            }
                        }
                        else
                        {
                            // Within this branch, autofactura_enabled is the one gathered value
                            // still passed through. The fields set here get fixed empty or false
                            // values whatever the settings hold.
                            items.activar_codi_srm = false;
                            items.idformadepagocodi = "";
                            items.urlservice = "";
                            items.api_key = "";
                            items.dev_brazalete_solicitahuesped = false;
                            items.withPark = false;
                            items.visitor_nomenclature = "";
                            items.id_servicio_sr = "";
                            items.facilityId = "";
                            items.use_pricing_groups = false;
                            items.request_tag_srm = false;
                            items.master_account = "";
                            items.dev_brazalete = false;
                            items.message_nfc_required = "";
                            items.urlPaymentRegister = "";
                            items.isEP = false;
                            items.use_PL = false;
                            items.currency_MXN = "";
                            items.autofactura_enabled = autofactura_enabled;
                            //Getnet
                            items.activar_getnet_srm = false;
                            items.idformadepagogetnet = "";
                            items.apikeygetnet = "";
                            items.trxUrlApi = "";
                            items.turnoxmesero_srm = false;
                            items.formasdepago_area_app = false;
                            idformadepagosmart_credito = "";
                        }
                        // The item is added only after every field is set. A row that throws
                        // midway is never added, and the method returns the list as built.
                        lit.Add(items);
                    }

                    // Closing the reader first lets Commit run. The transaction cannot complete
                    // while a reader is still open on the connection.
                    reader.Close();
                    // Commit happens before the MercadoPago registration. The HTTP calls below
                    // therefore run outside the transaction, and RegistrarCajaMercadoPago opens a
                    // connection of its own.
                    tran.Commit();
                    //Registramos la caja del dispositivo en mercadopago
                    if (mercadopago)
                    {
                        // Registration needs both deviceId and deviceName to be non-empty.
                        if (!string.IsNullOrEmpty(deviceId) && !string.IsNullOrEmpty(deviceName))
                        {
                            // An empty name from RegistrarCajaMercadoPago is logged as a failure.
                            // Exceptions it throws, for example from NewMercadoPagoPos, reach the
                            // outer catch. There Rollback meets an already committed transaction
                            // and fails, and the inner catch logs that second error. The list
                            // built above is still returned.
                            if (string.IsNullOrEmpty(RegistrarCajaMercadoPago(deviceName, deviceId)))
                            {
                                l.GuardaLog("Error al Registro caja mp", "No se registro el dispositivo en la caja mercadopago correctemente");
                            }
                            else
                            {
                                l.GuardaLog("Registro caja mercadopago", "Se registro corretamente la caja " + deviceName);
                            }
                        }
                        else
                        {
                            // This branch is taken whenever deviceId or deviceName is null or
                            // empty. No connectivity check is made.
                            l.GuardaLog("Sin conexion", "Se intento realizar el registro de caja del dispositivo " + deviceName + " pero el servidor no tiene conexion a Internet.");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure without a local catch lands here. The list is returned as built
                    // so far, which is empty if the failure came before or during the main read.
                    l.GuardaLog("Obtener Conf", ex.Message);
                    try
                    {
                        // Rollback is wrapped because it can throw too, for instance after Commit
                        // or on a broken connection.
                        tran.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Obtener Conf", ex2.Message);
                    }
                }
            }

            // Reached on every path, including the one where v.Disparador() was non-zero.
            cnn.Close();
            return lit;
        }


        /// <summary>
        /// Encodes the UTF-8 bytes of the text, so abc becomes YWJj. A null argument makes GetBytes
        /// throw ArgumentNullException.
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Reverses Base64Encode, so YWJj gives abc. Text that is not valid Base64 makes
        /// FromBase64String throw FormatException.
        /// </summary>
        public static string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }

        /// <summary>
        /// Builds the kiosk configuration in three steps. First it creates one item per
        /// ConfiguracionKiosco row. Then it copies the same app_settings values onto every item.
        /// When the first item has UsarMercadoPago set, it finally looks up or creates a box and
        /// writes its external id and QR image onto that first item. The parameters come in the
        /// order deviceName, deviceId, the reverse of Config. Everything runs on one transaction,
        /// committed after the HTTP calls.
        /// </summary>
        public List<ConfiguracionKiosco> ConfigKiosco(string deviceName, string deviceId)
        {

            // As in Config, the body runs only when v.Disparador() returns 0. Otherwise an empty
            // list is returned.
            ValidacionesBD v = new ValidacionesBD();
            int disparador = v.Disparador();
            List<ConfiguracionKiosco> listConfig = new List<ConfiguracionKiosco>();
            SqlConnection cnn = new SqlConnection(cadenaConexion);
            cnn.Open();
            SqlCommand cmd = cnn.CreateCommand();
            SqlTransaction tran = cnn.BeginTransaction();
            cmd.Connection = cnn;

            cmd.Transaction = tran;

            if (disparador == 0)
            {
                try
                {

                    // ISNULL supplies a default for each kiosk column, for example 5 seconds for
                    // both transitions and a white background with black text. Thanks to the left
                    // join, a kiosk row without MercadoPagoSettings for its idempresa still comes
                    // back, with the ISNULL fallbacks for the MercadoPago columns. MonedaNacional
                    // comes from a subquery on configuracion and has no ISNULL.
                    cmd.CommandText = "select ISNULL(UsarComerAqui,0) as UsarComerAqui,ISNULL(UsarParaLlevar,0) as UsarParaLlevar,ISNULL(UsarNumeroMesa,0) as UsarNumeroMesa,ISNULL(UsarPagarEnCaja,0) as UsarPagarEnCaja,ISNULL(UsarPagarAqui,0) as UsarPagarAqui,ISNULL(SegundosTransicionInicio,5) as SegundosTransicionInicio,ISNULL(SegundosTransicionPromocional,5) as SegundosTransicionPromocional,ISNULL(TipoFondoPantalla,1) as TipoFondoPantalla,ISNULL(ColorFondo,'#FFFFFF') as ColorFondo,ISNULL(ColorTexto,'#000000') as ColorTexto,ISNULL(DesglosarProductosTicketPagarCaja, 0) as DesglosarProductosTicketPagarCaja, ISNULL(UsarNumeroOrden,0) as UsarNumeroOrden, ISNULL(TipoTecladoNumeroMesa,1) as TipoTecladoNumeroMesa, ISNULL(TipoTecladoNumeroOrden,1) as TipoTecladoNumeroOrden,(select MonedaNacional from configuracion) as MonedaNacional, isnull(UseMercadoPagoQRKiosco,'0') as UseMercadoPagoQRKiosco,isnull(MercadoPagoStoreId,'') as MercadoPagoStoreId,isnull(DefaultSRPaymentMethod,'') as DefaultSRPaymentMethod from ConfiguracionKiosco ck left join mercadopagosettings mps on mps.idempresa = ck.idempresa";
                    SqlDataReader reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);

                    while (reader.Read())
                    {
                        // Ordinal 16 is MercadoPagoStoreId but is stored in MercadoPagoIdCaja. It
                        // serves as the store id when a box is created, and is then overwritten
                        // with the box external id.
                        ConfiguracionKiosco del = new ConfiguracionKiosco
                        {
                            UsarComerAqui = reader.GetBoolean(0),
                            UsarParaLlevar = reader.GetBoolean(1),
                            UsarNumeroMesa = reader.GetBoolean(2),
                            UsarPagarEnCaja = reader.GetBoolean(3),
                            UsarPagarAqui = reader.GetBoolean(4),
                            SegundosTransicionInicio = reader.GetInt32(5),
                            SegundosTransicionPromocional = reader.GetInt32(6),
                            TipoFondoPantalla = reader.GetInt32(7),
                            ColorFondo = reader.GetString(8),
                            ColorTexto = reader.GetString(9),
                            DesglosarProductosTicketCaja = reader.GetBoolean(10),
                            UsarNumeroOrden = reader.GetBoolean(11),
                            TipoTecladoNumeroMesa = reader.GetInt32(12),
                            TipoTecladoNumeroOrden = reader.GetInt32(13),
                            MonedaNacional = reader.GetString(14),
                            UsarMercadoPago = reader.GetBoolean(15),
                            MercadoPagoIdCaja = reader.GetString(16),
                            MercadoPagoSRFormaPago = reader.GetString(17)
                        };
                        listConfig.Add(del);
                    }
                    reader.Close();
                    // One query gathers all side settings across app_ids 2, 19 and 1 by field
                    // name. Settings absent from the table keep the defaults declared below: false
                    // for flags, empty for text.
                    cmd.CommandText = "select field,field_value from app_settings where (app_id='2' and field in ('netpay_username','netpay_password')) OR (app_id='19' and field in ('idformadepagonetpaykiosko','idformadepagocodikiosko')) OR (app_id='1' and field in ('activar_netpaymini_kiosko','activar_codi_kiosko'))OR (app_id='1' and field='use_PL')OR (app_id='1' and field='forceclientkiosko')OR (app_id='1' and field='use_city32')";
                    reader = cmd.ExecuteReader();
                    bool activar_netpaymini_kiosko = false;
                    bool activar_coDi_kiosko = false;
                    bool use_pl = false;
                    bool forceclientkiosko = false;
                    bool use_city32 = false;
                    string netpay_username = string.Empty;
                    string netpay_password = string.Empty;
                    string netpay_formapago = string.Empty;
                    string codi_formapago = string.Empty;
                    while (reader.Read())
                    {
                        // Rows are routed by lowercased field name, so use_PL arrives as the
                        // use_pl case. Field names not listed are ignored.
                        switch (reader.GetString(0).ToLower())
                        {
                            // bool.Parse accepts true or false in any casing. It throws on any
                            // other text, including empty text, and GetString throws on NULL.
                            // Either ends the method through the outer catch.
                            case "activar_netpaymini_kiosko": activar_netpaymini_kiosko = bool.Parse(reader.GetString(1).ToLower()); break;
                            case "netpay_username": netpay_username = reader.GetString(1); break;
                            // The password follows the same decrypt-then-Base64 path as in Config.
                            // Empty stays empty.
                            case "netpay_password":
                                netpay_password = reader.GetString(1);
                                if (!string.IsNullOrEmpty(netpay_password))
                                {
                                    netpay_password = Base64Encode(CryptoWx.Cifrado.Desencripta(netpay_password, "<CLAVE_DESCIFRADO>"));
                                }
                                else { netpay_password = ""; } break;
                            case "idformadepagonetpaykiosko": netpay_formapago = reader.GetString(1); break;
                            case "activar_codi_kiosko": activar_coDi_kiosko = bool.Parse(reader.GetString(1).ToLower()); break;
                            case "idformadepagocodikiosko": codi_formapago = reader.GetString(1); break;
                            case "use_pl": use_pl = bool.Parse(reader.GetString(1).ToLower()); break;
                            case "forceclientkiosko": forceclientkiosko = bool.Parse(reader.GetString(1).ToLower()); break;
                            case "use_city32": use_city32 = bool.Parse(reader.GetString(1).ToLower()); break;
                        }
                    }
                    reader.Close();
                    // Every kiosk item receives the same values, because these settings are not
                    // keyed by kiosk row.
                    if (listConfig != null && listConfig.Any())
                    {
                        foreach (ConfiguracionKiosco item in listConfig)
                        {
                            item.UsarNetPayMini = activar_netpaymini_kiosko;
                            item.UsuarioNetPayMini = netpay_username;
                            item.PasswordNetPayMini = netpay_password;
                            item.NetPayMiniSRFormaPago = netpay_formapago;
                            item.CoDiSRFormaPago = codi_formapago;
                            item.UsarCoDi = activar_coDi_kiosko;
                            item.UsarPriceList = use_pl;
                            item.Forzarclientekiosko = forceclientkiosko;
                            item.UsarCITY32 = use_city32;
                        }
                    }
                    // Only the first item's UsarMercadoPago decides whether the box lookup runs,
                    // and only that item is updated with the box data.
                    if (listConfig != null && listConfig.Any() && listConfig.FirstOrDefault().UsarMercadoPago)
                    {
                        //Obtenemos identificado de empresa
                        string idkeys = "";
                        ClassCript c = new ClassCript();
                        // The value read from empresas is passed through keyDecrypt. The result is
                        // the key that decrypts the licence control number below.
                        cmd.CommandText = "SELECT a86ed5f9d02ec5b3 FROM empresas";
                        reader = cmd.ExecuteReader();
                        if ((reader.HasRows) && (reader.Read()))
                        {
                            idkeys = encryptor.encryptor.keyDecrypt(reader.GetString(0));
                        }
                        reader.Close();

                        //el número de control
                        cmd.CommandText = "select numerocontrol from registro_licencias where tipomodulo=1 and nombre=@nombreLicencia";
                        // The licence row is picked by tipomodulo 1 and a name equal to the
                        // softrestaurant app setting, or empty text when the setting is missing.
                        // The decrypted numerocontrol becomes the companyId sent to the payment
                        // API.
                        cmd.Parameters.Add("@nombreLicencia", System.Data.SqlDbType.NVarChar).Value = ConfigurationManager.AppSettings["softrestaurant"] ?? "";
                        reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                        string claveLicencia = string.Empty;
                        if (reader.Read())
                        {
                            // claveLicencia stays empty when no licence row matches. The lookup
                            // below then runs with an empty companyId.
                            claveLicencia = encryptor.encryptor.dataDecrypt(reader.GetString(0), idkeys);
                        }
                        reader.Close();

                        //Obtenemos los datos de la caja
                        var mpPosObj = GetMercadoPagoPos(deviceId, claveLicencia);
                        //Si no existe la caja en registrada lo guardamos
                        if (mpPosObj == null)
                        {
                            // When no box exists for this device, one is created with the store id
                            // from ordinal 16. NewMercadoPagoPos throws on a non-Ok response,
                            // which aborts the configuration through the outer catch.
                            mpPosObj = NewMercadoPagoPos(deviceId, deviceName, listConfig.FirstOrDefault().MercadoPagoIdCaja, claveLicencia);
                        }
                        // From here on, MercadoPagoIdCaja holds the box external id, that is the
                        // device id cut to 40 characters, instead of the store id.
                        listConfig.FirstOrDefault().MercadoPagoIdCaja = mpPosObj.ExternalId;
                        // The QR image is downloaded from the URL the API returned and embedded as
                        // Base64 text.
                        listConfig.FirstOrDefault().MercadoPagoQr = ConvertImageURLToBase64(mpPosObj.QR.Image);
                    }
                    // Commit comes only after the HTTP calls, so the transaction stays open during
                    // them.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // The list is returned as it stands. A failure after the first read therefore
                    // yields items without the side settings or box data.
                    l.GuardaLog("Obtener Conf", ex.Message);
                    try
                    {
                        tran.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Obtener Conf", ex2.Message);
                    }
                }
            }

            cnn.Close();
            return listConfig;
        }

        /// <summary>
        /// Finds or creates the payment-API box for a device and returns its Name. Config uses that
        /// name only to tell success from failure. The method works on its own connection without a
        /// transaction. It gets the control number through RetornaNumeroDeControl and the store id
        /// from the first MercadoPagoSettings row, or empty text if there is none. Exceptions from
        /// NewMercadoPagoPos propagate to the caller.
        /// </summary>
        public string RegistrarCajaMercadoPago(string deviceName, string deviceId)
        {
            //Obtenemos los datos de la caja
            SqlConnection cnn = new SqlConnection(cadenaConexion);
            cnn.Open();
            SqlCommand cmd = cnn.CreateCommand();
            string claveLicencia;
            string storeId = "";
            // Runs before the store-id query on the same connection. The helper closes its readers
            // before returning, so cmd can open its own afterwards.
            claveLicencia = RetornaNumeroDeControl(cnn);
            // The table name is written in lowercase here. Config probes for MercadoPagoSettings.
            cmd.CommandText = "select MercadoPagoStoreId from mercadopagosettings";
            SqlDataReader reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
            if (reader.Read())
            {
                storeId = reader.IsDBNull(0) ? "" : reader.GetString(0); //si reader.getString(0) es null, le asignamos '', si no, le asignamos su valor
            }
            reader.Close();

            // GetMercadoPagoPos returns null both when the box does not exist and when the lookup
            // fails. Either case leads to a creation request.
            var mpPosObj = GetMercadoPagoPos(deviceId, claveLicencia);
            //Si no existe la caja en registrada lo guardamos
            if (mpPosObj == null)
            {
                mpPosObj = NewMercadoPagoPos(deviceId, deviceName, storeId, claveLicencia);
            }
            // Name comes from the found or newly created box. A box returned without a name would
            // make this call throw.
            return mpPosObj.Name.ToString();
        }
        /// <summary>
        /// Same two-step decryption as ConfigKiosco. The value read from empresas becomes a key
        /// through keyDecrypt, and the matching registro_licencias numerocontrol is decrypted with
        /// it. Returns empty text when no licence row matches. It creates a command on the given
        /// connection without a transaction, so the connection must not have a pending local
        /// transaction.
        /// </summary>
        public string RetornaNumeroDeControl(SqlConnection con)
        {
            SqlCommand cmd = con.CreateCommand();
            cmd.Connection = con;
            SqlDataReader reader;
            string idkeys = "";
            ClassCript c = new ClassCript();
            // Only the first empresas row is read. Without a row the key passed to dataDecrypt
            // below stays empty.
            cmd.CommandText = "SELECT a86ed5f9d02ec5b3 FROM empresas";
            reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
            if (reader.Read())
            {
                idkeys = encryptor.encryptor.keyDecrypt(reader.GetString(0));
            }
            reader.Close();

            //obtenemos el número de control
            cmd.CommandText = "select numerocontrol from registro_licencias where tipomodulo=1 and nombre=@nombreLicencia";
            // The license name comes from the same softrestaurant setting that sets versionSR.
            cmd.Parameters.Add("@nombreLicencia", System.Data.SqlDbType.NVarChar).Value = ConfigurationManager.AppSettings["softrestaurant"] ?? "";
            reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
            string claveLicencia = string.Empty;
            if (reader.Read())
            {
                // numerocontrol is read with GetString and no NULL check.
                claveLicencia = encryptor.encryptor.dataDecrypt(reader.GetString(0), idkeys);
            }
            reader.Close();
            return claveLicencia;

        }


        /// <summary>
        /// Lists the payment methods flagged both visible and visible_kiosco, one FormaPago per
        /// row. The query has no ORDER BY, so rows come in server order and the caller must sort by
        /// Prioridad if needed.
        /// </summary>
        public List<FormaPago> FormasPago()
        {
            ValidacionesBD v = new ValidacionesBD();
            int disparador = v.Disparador();
            List<FormaPago> listFormaPago = new List<FormaPago>();
            SqlConnection cnn = new SqlConnection(cadenaConexion);
            cnn.Open();
            SqlCommand cmd = cnn.CreateCommand();
            SqlTransaction tran = cnn.BeginTransaction();
            cmd.Connection = cnn;

            cmd.Transaction = tran;

            if (disparador == 0)
            {
                try
                {

                    // LabelDescripcion is built in SQL as fp plus the id, so id 01 gives fp01.
                    cmd.CommandText = "select idformadepago,descripcion,prioridadboton,'fp'+idformadepago as labeldescripcion from formasdepago where visible = 1 and visible_kiosco = 1";
                    SqlDataReader reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);

                    while (reader.Read())
                    {
                        // prioridadboton is read as decimal and cast to int, which drops the
                        // fraction: 2.7 becomes 2. The string columns have no NULL checks.
                        FormaPago del = new FormaPago
                        {
                            Descripcion = reader.GetString(1),
                            IdFormaPago = reader.GetString(0),
                            Prioridad = (int)reader.GetDecimal(2),
                            LabelDescripcion = reader.GetString(3)
                        };
                        listFormaPago.Add(del);
                    }
                    reader.Close();
                    // Nothing is written, but the transaction is still committed to close it. On
                    // failure, the list returned holds the rows read before the error.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Obtener Conf", ex.Message);
                    try
                    {
                        tran.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Obtener Conf", ex2.Message);
                    }
                }
            }

            cnn.Close();
            return listFormaPago;
        }

        /// <summary>
        /// Reads kiosk image schedules ordered by PriorityOrder. filtro is pasted into the WHERE
        /// clause directly before TipoImagen. A non-empty value must therefore end with a
        /// connector, as in AccionImagen = 1 AND.
        /// </summary>
        public List<ImagenKiosco> ConfiguracionImagenesKiosco(string tipoImagen, string filtro = "")
        {
            ValidacionesBD v = new ValidacionesBD();
            int disparador = v.Disparador();
            List<ImagenKiosco> listImagenesKiosko = new List<ImagenKiosco>();
            SqlConnection cnn = new SqlConnection(cadenaConexion);
            cnn.Open();
            SqlCommand cmd = cnn.CreateCommand();
            SqlTransaction tran = cnn.BeginTransaction();
            cmd.Connection = cnn;
            cmd.Transaction = tran;

            if (disparador == 0)
            {
                try
                {
                    // A blank tipoImagen selects every image whose TipoImagen is not 3. Otherwise
                    // only images of the given type are selected, passed as @tipoImagen. Rows with
                    // a NULL TipoImagen match neither form in SQL.
                    cmd.CommandText = @"select AccionImagen,PriorityOrder,AccionIdRelacionado,TipoImagen,TipoVisibilidad,AplicaLunes,AplicaMartes,AplicaMiercoles,AplicaJueves,AplicaViernes,AplicaSabado,AplicaDomingo,
                                            LunesInicio,LunesFin,MartesInicio,MartesFin,MiercolesInicio,MiercolesFin,JuevesInicio,JuevesFin,ViernesInicio,ViernesFin,SabadoInicio,SabadoFin,DomingoInicio,DomingoFin
                                            from ImagenesKiosco where " + filtro + " TipoImagen " + (string.IsNullOrWhiteSpace(tipoImagen) ? " != 3" : " = @tipoImagen") + " order by PriorityOrder";
                    // The parameter is added only when the query text references it, mirroring the
                    // condition in the SQL built above.
                    if (!string.IsNullOrWhiteSpace(tipoImagen))
                    {
                        cmd.Parameters.Add("@tipoImagen", System.Data.SqlDbType.NVarChar).Value = tipoImagen;
                    }
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // NULL columns fall back to defaults: action and priority 1, type 3,
                        // visibility 0, day flags false, and 00:00 for every start and end time.
                        ImagenKiosco imagenKioskConfig = new ImagenKiosco
                        {
                            AccionIdRelacionado = reader.IsDBNull(2) ? "" : reader.GetString(2),
                            AccionImagen = reader.IsDBNull(0) ? 1 : reader.GetInt32(0),
                            PriorityOrder = reader.IsDBNull(1) ? 1 : reader.GetInt32(1),
                            TipoImagen = reader.IsDBNull(3) ? 3 : reader.GetInt32(3),
                            TipoVisibilidad = reader.IsDBNull(4) ? 0 : reader.GetInt32(4),
                            AplicaLunes = !reader.IsDBNull(5) && reader.GetBoolean(5),
                            AplicaMartes = !reader.IsDBNull(6) && reader.GetBoolean(6),
                            AplicaMiercoles = !reader.IsDBNull(7) && reader.GetBoolean(7),
                            AplicaJueves = !reader.IsDBNull(8) && reader.GetBoolean(8),
                            AplicaViernes = !reader.IsDBNull(9) && reader.GetBoolean(9),
                            AplicaSabado = !reader.IsDBNull(10) && reader.GetBoolean(10),
                            AplicaDomingo = !reader.IsDBNull(11) && reader.GetBoolean(11),
                            LunesInicio = reader.IsDBNull(12) ? "00:00" : reader.GetString(12),
                            LunesFin = reader.IsDBNull(13) ? "00:00" : reader.GetString(13),
                            MartesInicio = reader.IsDBNull(14) ? "00:00" : reader.GetString(14),
                            MartesFin = reader.IsDBNull(15) ? "00:00" : reader.GetString(15),
                            MiercolesInicio = reader.IsDBNull(16) ? "00:00" : reader.GetString(16),
                            MiercolesFin = reader.IsDBNull(17) ? "00:00" : reader.GetString(17),
                            JuevesInicio = reader.IsDBNull(18) ? "00:00" : reader.GetString(18),
                            JuevesFin = reader.IsDBNull(19) ? "00:00" : reader.GetString(19),
                            ViernesInicio = reader.IsDBNull(20) ? "00:00" : reader.GetString(20),
                            ViernesFin = reader.IsDBNull(21) ? "00:00" : reader.GetString(21),
                            SabadoInicio = reader.IsDBNull(22) ? "00:00" : reader.GetString(22),
                            SabadoFin = reader.IsDBNull(23) ? "00:00" : reader.GetString(23),
                            DomingoInicio = reader.IsDBNull(24) ? "00:00" : reader.GetString(24),
                            DomingoFin = reader.IsDBNull(25) ? "00:00" : reader.GetString(25)
                        };
                        listImagenesKiosko.Add(imagenKioskConfig);
                    }
                    reader.Close();
                    cmd.ExecuteNonQuery();
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Obtener Imagenes Kiosco", ex.Message);
                    try
                    {
                        tran.Rollback();
                    }
                    catch (Exception r)
                    {
                        l.GuardaLog("Rollback Obtener Imagenes Kiosco", r.Message);
                    }
                }
            }

            cnn.Close();
            return listImagenesKiosko;
        }

        #region Pagos

        /// <summary>
        /// Crea una Caja en mercado pago
        /// </summary>
        /// <param name="posId">Identificador de caja comandera</param>
        /// <param name="posName">Nombre de la caja comandera</param>
        /// <param name="storeId">Identificador de sucursal para mercado pago</param>
        /// <param name="controlNumber">Número de control de licencia</param>
        /// <returns></returns>
        private MercadoPagoPosModel NewMercadoPagoPos(string posId, string posName, string storeId, string controlNumber)
        {
            // Sends the box definition to the PaymentApiUri service and returns the created box,
            // parsed from the response Object. A non-Ok status becomes an exception carrying the
            // API error message.
            var httpClient = new RequestHelper(ConfigurationManager.AppSettings["PaymentApiUri"]);
            // The name is cut to 45 characters and the id to 40 before sending, so a 50-character
            // device name keeps its first 45. GetMercadoPagoPos cuts ids to the same 40, so a
            // later lookup finds the box created here.
            if (posName.Length > 45) {
                posName = posName.Substring(0, 45);
            }
            if (posId.Length > 40) {
                posId = posId.Substring(0, 40);
            }
            // companyId is the control number and systemId is fixed to SR, matching the query
            // parameters that GetMercadoPagoPos sends. Category 5812 and FixedAmount true are the
            // same for every box.
            httpClient.Post("Pos/Post?companyId=" + controlNumber + "&systemId=SR",
                new MercadoPagoPosModel
                {
                    ExternalId = posId,
                    Category = 5812,
                    FixedAmount = true,
                    Name = posName,
                    StoreId = storeId
                });
            // The raw response text is parsed as ModelResult. On success its Object is turned back
            // into text and parsed again into the target model.
            var response = JsonConvert.DeserializeObject<ModelResult>(httpClient.GetResponse());
            // Status is compared with the shared CodeResponse.Ok value, and any other status
            // throws.
            if (response.Message.Status == CodeResponse.Ok)
            {
                return JsonConvert.DeserializeObject<MercadoPagoPosModel>(response.Object.ToString());
            }
            else
            {
                //si el status es diferente a ok retornamos el mensaje de error
                throw new Exception(response.Message.ErrorMessage);
            }
        }

        /// <summary>
        /// Queries the Pos endpoint by company, system and external id, and returns the first
        /// result, or null when the result list is empty or missing. Any failure, including a
        /// non-Ok status turned into an exception, is logged and also returns null. Callers cannot
        /// tell a missing box from a failed lookup.
        /// </summary>
        private MercadoPagoPosModel GetMercadoPagoPos(string posExternalId, string controlNumber)
        {
            try
            {
                var httpClient = new RequestHelper(ConfigurationManager.AppSettings["PaymentApiUri"]);
                // Same 40-character cut as NewMercadoPagoPos, so both use one external id per
                // device.
                if (posExternalId.Length > 40) {
                    posExternalId = posExternalId.Substring(0, 40);
                }
                // The three query parameters are added to the request before Get is called on the
                // Pos path.
                httpClient.AddParameter("companyId", controlNumber);
                httpClient.AddParameter("systemId", "SR");
                httpClient.AddParameter("externalPosId", posExternalId);
                httpClient.Get("Pos");
                var response = JsonConvert.DeserializeObject<ModelResult>(httpClient.GetResponse());
                if (response.Message.Status == CodeResponse.Ok)
                {
                    // Results holds the matches. If several boxes share the external id, the first
                    // one is used.
                    var pos = JsonConvert.DeserializeObject<MercadoPagoSearchModel<MercadoPagoPosModel>>(response.Object.ToString()).Results;
                    return pos == null ? null : pos.FirstOrDefault();
                }
                else
                {
                    //si el status es diferente a ok retornamos el mensaje de error
                    throw new Exception(response.Message.ErrorMessage);
                }
            }
            catch (Exception exception)
            {
                // Logged under a registration heading even though this is a lookup. The null
                // return then leads callers to create a box.
                l.GuardaLog("Error al registrar", exception.Message);
                return null;
            }
        }

        /// <summary>
        /// Convierte en un tipo Base64 la imagen 
        /// </summary>
        /// <param name="url">Url para obtener la imagen y convertirla en Base64</param>
        /// <returns></returns>
        private string ConvertImageURLToBase64(string url)
        {
            // Downloads the image through GetImage and returns its bytes as one Base64 string.
            StringBuilder _sb = new StringBuilder();

            Byte[] _byte = GetImage(url);

            // The whole byte array is encoded, from offset 0 to its length.
            _sb.Append(Convert.ToBase64String(_byte, 0, _byte.Length));

            return _sb.ToString();
        }

        /// <summary>
        /// Obtiene arreglo de bytes de una imagen mediante Url
        /// </summary>
        /// <param name="url">Ubicación de la imagen</param>
        /// <returns></returns>
        private byte[] GetImage(string url)
        {
            // Returns the downloaded bytes, or null when DownloadData throws for any reason, such
            // as a bad URL or a network error.
            byte[] buf;

            try
            {
                // The using block disposes the WebClient whether the download succeeds or throws.
                using (WebClient client = new WebClient())
                {
                    buf = client.DownloadData(url);
                }
            }
            catch (Exception)
            {
                buf = null;
            }

            return (buf);
        }

        #endregion


        /// <summary>
        /// Despite its name, it applies no user filter: it returns every shift whose cierre is
        /// NULL, oldest apertura first, with the cashier's user name attached. It has no
        /// transaction and no catch, so a query failure propagates to the caller.
        /// </summary>
        public List<Turnos> TurnosActivosPorUsuario()
        {
            SqlConnection cnn = new SqlConnection(cadenaConexion);
            cnn.Open();
            List<Turnos> listTurnos = new List<Turnos>();
            SqlCommand cmd = cnn.CreateCommand();
            cmd.Connection = cnn;
            // The left join keeps shifts whose cajero has no matching usuarios row. Their
            // descripcion comes back empty.
            string sql = "SELECT idturnointerno,idturno,fondo,apertura,cierre,idestacion,cajero,efectivo,tarjeta,vales,credito,procesadoweb,turnos.idempresa,enviadoacentral,fechaenviado,usuarioenvio,offline,enviadoaf,corte_enviado, eliminartemporalesencierre,idmesero,usuarios.nombre as descripcion FROM turnos LEFT JOIN usuarios ON turnos.cajero = usuarios.usuario WHERE turnos.cierre is null ORDER BY turnos.apertura";
            cmd.CommandText = sql;
            SqlDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                Turnos turno = new Turnos();
                // Each column has its own NULL default: 0 for numbers, empty text for strings and
                // dates, false for flags.
                turno.idturnointerno = reader.IsDBNull(0) ? 0 : reader.GetInt64(0);
                turno.idturno = reader.IsDBNull(1) ? 0 : reader.GetInt64(1);
                turno.fondo = reader.IsDBNull(2) ? 0 : reader.GetDecimal(2);
                // Dates become text in the server's current culture. The WHERE clause makes cierre
                // NULL on every row, so cierre is always empty here.
                turno.apertura = reader.IsDBNull(3) ? "" : reader.GetDateTime(3).ToString();
                turno.cierre = reader.IsDBNull(4) ? "" : reader.GetDateTime(4).ToString();
                turno.idestacion = reader.IsDBNull(5) ? "" : reader.GetString(5);
                turno.cajero = reader.IsDBNull(6) ? "" : reader.GetString(6);
                turno.efectivo = reader.IsDBNull(7) ? 0 : reader.GetDecimal(7);
                turno.tarjeta = reader.IsDBNull(8) ? 0 : reader.GetDecimal(8);
                turno.vales = reader.IsDBNull(9) ? 0 : reader.GetDecimal(9);
                turno.credito = reader.IsDBNull(10) ? 0 : reader.GetDecimal(10);
                turno.procesadoweb = !reader.IsDBNull(11) && reader.GetBoolean(11);
                // A NULL idempresa is reported as 1.
                turno.idempresa = reader.IsDBNull(12) ? "1" : reader.GetString(12);
                turno.enviadocentral = !reader.IsDBNull(13) && reader.GetBoolean(13);
                turno.fechaenviado = reader.IsDBNull(14) ? "" : reader.GetDateTime(14).ToString();
                turno.usuarioenvio = reader.IsDBNull(15) ? "" : reader.GetString(15);
                turno.offline = !reader.IsDBNull(16) && reader.GetBoolean(16);
                turno.enviadoaf = !reader.IsDBNull(17) && reader.GetBoolean(17);
                turno.corte_enviado = !reader.IsDBNull(18) && reader.GetBoolean(18);
                turno.eliminartemporalesencierre = !reader.IsDBNull(19) && reader.GetBoolean(19);
                turno.idmesero = reader.IsDBNull(20) ? "" : reader.GetString(20);
                turno.descripcion = reader.IsDBNull(21) ? "" : reader.GetString(21);
                listTurnos.Add(turno);
            }
            reader.Close();
            cnn.Close();
            return listTurnos;
        }

        /// <summary>
        /// Moves an account onto a shift only when parametros2.tipomanejoturno is 2. In that case
        /// every cuentas row whose clavemesa equals idcuenta gets idturno, inside its own
        /// transaction, and the method returns 1. Any other value returns 0 without writing; that
        /// includes the default 1 when there is no row and 0 for NULL. The result does not report
        /// how many rows changed, so 1 comes back even when no account matched.
        /// </summary>
        public int TurnoAsignadoCuenta(string idcuenta, long idturno)
        {
            SqlConnection cnn = new SqlConnection(cadenaConexion);
            cnn.Open();
            SqlCommand cmd = cnn.CreateCommand();
            cmd.Connection = cnn;
            // Same default rule as in Config: no row keeps 1, NULL gives 0.
            int tipomanejoturno = 1;
            string tipomanejotxt = "select tipomanejoturno from parametros2 ";
            cmd.CommandText = tipomanejotxt;
            SqlDataReader TMT = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);

            if (TMT.Read())
            {
                tipomanejoturno = TMT.IsDBNull(0) ? 0 : TMT.GetInt32(0);
            }
            TMT.Close();
            // The transaction is begun only on the writing path, after the reader is closed.
            if (tipomanejoturno == 2)
            {
                SqlTransaction tran = cnn.BeginTransaction();
                cmd.Connection = cnn;

                cmd.Transaction = tran;

                // idturno is a long and goes straight into the SQL text. idcuenta is bound as
                // @clavemesa, with null replaced by empty text.
                string sql = "update cuentas set idturno=" + idturno + " where clavemesa=@clavemesa";
                cmd.CommandText = sql;
                cmd.Parameters.Add("@clavemesa", System.Data.SqlDbType.NVarChar).Value = idcuenta ?? "";
                cmd.ExecuteNonQuery();
                tran.Commit();
                cnn.Close();
                // The connection is closed on both return paths.
                return 1;
            }
            else
            {
                cnn.Close();
                return 0;
            }
        }

        /// <summary>
        /// Returns the food-court settings from ConfiguracionKiosco, with ISNULL defaults: off, 5
        /// seconds, background type 1, white background and black text. If the table has several
        /// rows, the last one read wins. With no rows or on an error the result is null, so callers
        /// must check for null.
        /// </summary>
        public ConfiguracionFoodCourt ConfigFoodCourt()
        {
            ConfiguracionFoodCourt configFoodCourt = null;
            SqlConnection cnn = new SqlConnection(cadenaConexion);
            cnn.Open();
            SqlCommand cmd = cnn.CreateCommand();
            SqlTransaction tran = cnn.BeginTransaction();
            cmd.Connection = cnn;
            cmd.Transaction = tran;
            try
            {
                // SegundosTransicionInicio is shared with ConfigKiosco. The other columns are the
                // FoodCourt-prefixed variants.
                cmd.CommandText = "select ISNULL(UsarFoodCourt,0) as UsarFoodCourt,ISNULL(SegundosTransicionInicio,5) as SegundosTransicionInicio,ISNULL(FoodCourtTipoFondoPantalla,1) as FoodCourtTipoFondoPantalla,ISNULL(FoodCourtColorFondo,'#FFFFFF') as FoodCourtColorFondo,ISNULL(FoodCourtColorTexto,'#000000') as FoodCourtColorTexto from ConfiguracionKiosco";
                SqlDataReader reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                // Each row replaces configFoodCourt, so only the last row survives.
                while (reader.Read())
                {
                    configFoodCourt = new ConfiguracionFoodCourt()
                    {
                        UsarFoodCourt = reader.GetBoolean(0),
                        SegundosTransicionInicio = reader.GetInt32(1),
                        TipoFondoPantalla = reader.GetInt32(2),
                        ColorFondo = reader.GetString(3),
                        ColorTexto = reader.GetString(4)
                    };
                }
                reader.Close();
                tran.Commit();
            }
            catch (Exception ex)
            {
                l.GuardaLog("Configuración food court", ex.Message);
                try
                {
                    tran.Rollback();
                }
                catch (Exception ex2)
                {
                    l.GuardaLog("Rollback configuración food court", ex2.Message);
                }
            }
            cnn.Close();
            // null when no row was read or an error occurred before the first row.
            return configFoodCourt;
        }

        /// <summary>
        /// Lists every ConexionKiosko row with its weekly schedule. The query has no ORDER BY, so
        /// Orden carries PriorityOrder but the list keeps server order.
        /// </summary>
        public List<ConexionFoodCourt> ConexionesFoodCourt()
        {
            List<ConexionFoodCourt> listConexionesFoodCourt = new List<ConexionFoodCourt>();
            SqlConnection cnn = new SqlConnection(cadenaConexion);
            cnn.Open();
            SqlCommand cmd = cnn.CreateCommand();
            SqlTransaction tran = cnn.BeginTransaction();
            cmd.Connection = cnn;
            cmd.Transaction = tran;
            try
            {
                // All columns except IdConexion get NULL defaults below, like the image schedules:
                // order 1, empty text, flags false, times 00:00.
                cmd.CommandText = "SELECT IdConexion, PriorityOrder, Nombre, Servidor, Puerto, AplicaLunes, AplicaMartes, AplicaMiercoles, AplicaJueves, AplicaViernes, AplicaSabado, AplicaDomingo, LunesInicio, LunesFin, MartesInicio, MartesFin, MiercolesInicio, MiercolesFin, JuevesInicio, JuevesFin, ViernesInicio, ViernesFin, SabadoInicio, SabadoFin, DomingoInicio, DomingoFin FROM ConexionKiosko";
                SqlDataReader reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                while (reader.Read())
                {
                    // IdConexion is read with GetGuid and no NULL check. A NULL id throws, and the
                    // method returns the rows read before it.
                    ConexionFoodCourt conexionFoodCourt = new ConexionFoodCourt()
                    {
                        IdConexion = reader.GetGuid(0),
                        Orden = reader.IsDBNull(1) ? 1 : reader.GetInt32(1),
                        Nombre = reader.IsDBNull(2) ? "" : reader.GetString(2),
                        Servidor = reader.IsDBNull(3) ? "" : reader.GetString(3),
                        Puerto = reader.IsDBNull(4) ? "" : reader.GetString(4),
                        AplicaLunes = !reader.IsDBNull(5) && reader.GetBoolean(5),
                        AplicaMartes = !reader.IsDBNull(6) && reader.GetBoolean(6),
                        AplicaMiercoles = !reader.IsDBNull(7) && reader.GetBoolean(7),
                        AplicaJueves = !reader.IsDBNull(8) && reader.GetBoolean(8),
                        AplicaViernes = !reader.IsDBNull(9) && reader.GetBoolean(9),
                        AplicaSabado = !reader.IsDBNull(10) && reader.GetBoolean(10),
                        AplicaDomingo = !reader.IsDBNull(11) && reader.GetBoolean(11),
                        LunesInicio = reader.IsDBNull(12) ? "00:00" : reader.GetString(12),
                        LunesFin = reader.IsDBNull(13) ? "00:00" : reader.GetString(13),
                        MartesInicio = reader.IsDBNull(14) ? "00:00" : reader.GetString(14),
                        MartesFin = reader.IsDBNull(15) ? "00:00" : reader.GetString(15),
                        MiercolesInicio = reader.IsDBNull(16) ? "00:00" : reader.GetString(16),
                        MiercolesFin = reader.IsDBNull(17) ? "00:00" : reader.GetString(17),
                        JuevesInicio = reader.IsDBNull(18) ? "00:00" : reader.GetString(18),
                        JuevesFin = reader.IsDBNull(19) ? "00:00" : reader.GetString(19),
                        ViernesInicio = reader.IsDBNull(20) ? "00:00" : reader.GetString(20),
                        ViernesFin = reader.IsDBNull(21) ? "00:00" : reader.GetString(21),
                        SabadoInicio = reader.IsDBNull(22) ? "00:00" : reader.GetString(22),
                        SabadoFin = reader.IsDBNull(23) ? "00:00" : reader.GetString(23),
                        DomingoInicio = reader.IsDBNull(24) ? "00:00" : reader.GetString(24),
                        DomingoFin = reader.IsDBNull(25) ? "00:00" : reader.GetString(25)
                    };
                    listConexionesFoodCourt.Add(conexionFoodCourt);
                }
                reader.Close();
                tran.Commit();
            }
            catch (Exception ex)
            {
                l.GuardaLog("ConexionesFoodCourt", ex.Message);
                try
                {
                    tran.Rollback();
                }
                catch (Exception ex2)
                {
                    l.GuardaLog("ConexionesFoodCourt", ex2.Message);
                }
            }
            cnn.Close();
            return listConexionesFoodCourt;
        }
    }
}
