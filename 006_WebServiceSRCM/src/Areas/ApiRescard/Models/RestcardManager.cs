/*
 * Bridges the web service to the Restcard wallet server and the local restaurant database. Each
 * RestcardManager creates its own wallet object through CrearMonedero. existetarjeta and
 * pagapuntos connect it with caller-supplied credentials, call it, and disconnect after a
 * successful connect. A card lookup comes back as an XML file path, which is read and deserialized
 * into VFPData before a price list is looked up in SQL Server. obtenerconfiguracion reads only the
 * local database and returns the wallet connection settings stored there.
 */
namespace WebServiceSRCM.Areas.ApiRescard.Models
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Web;
    using clasemonederonational;
    using System.IO;
    using System.Text;
    using CadConexion;
    using WebServiceSRCM.Areas.ApiRestcard.Models;

    public class RestcardManager
    {
        Logs l = new Logs();
        /// <summary>
        /// This is created with every RestcardManager, so a failure to find or instantiate the
        /// class surfaces from the constructor.
        /// </summary>
        public monederonational monedero = CrearMonedero(new Guid("126F48B1-9EC1-441B-B137-9C9AF8C8BBD9"));

        /// <summary>
        /// The Restcard server registered under the CLSID: through COM on Windows; where COM is absent,
        /// the class that carries that CLSID among the loaded assemblies.
        /// </summary>
        static monederonational CrearMonedero(Guid clsid)
        {
            // A class of the server implements its interface, so only assemblies that reference the interface's are searched.
            string interfaz = typeof(monederonational).Assembly.FullName;
            // Off Windows, First throws InvalidOperationException when no loaded class implements
            // monederonational with that GUID. On Windows, GetTypeFromCLSID does not validate the
            // CLSID, so an unregistered one fails only at CreateInstance.
            Type tipo = Environment.OSVersion.Platform == PlatformID.Win32NT ? Type.GetTypeFromCLSID(clsid)
                : AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a.FullName == interfaz || a.GetReferencedAssemblies().Any(r => r.FullName == interfaz))
                    .SelectMany(a => a.GetTypes())
                    .First(t => t.IsClass && typeof(monederonational).IsAssignableFrom(t) && t.GUID == clsid);
            return (monederonational)Activator.CreateInstance(tipo);
        }

        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        private static string cadenaConexion = cc.getConnectionString();

        /// <summary>
        /// Builds the one-element placeholder answer used when no card data is available. Text
        /// fields are "0", amounts 0, FKPriceList Guid.Empty and Pin null; only the two flags vary,
        /// for example (false, false) when the server could not be reached.
        /// </summary>
        public List<Restcardinfotarjeta> tarjteadefault(bool conexion, bool existetarjeta)
        {
            List<Restcardinfotarjeta> rci = new List<Restcardinfotarjeta>();

            Restcardinfotarjeta info = new Restcardinfotarjeta();
            info.Numerotarjeta = "0";
            info.Estado = 0;
            info.monedero = 0.00;
            info.mensaje = "0";
            info.conexion = conexion;
            info.existetarjeta = existetarjeta;
            info.Titular = "0";
            info.Clasificacion = "0";
            rci.Add(info);
            return rci;
        }

        /// <summary>
        /// Returns a list holding the card's details, a placeholder from tarjteadefault, or
        /// nothing. A failed connect gives conexion=false; a connect followed by the answer "0"
        /// gives conexion=true, existetarjeta=false; a found card whose estado is not 1 gives an
        /// empty list. All six string arguments are trimmed, so none may be null.
        /// </summary>
        public List<Restcardinfotarjeta> existetarjeta(string ip, string bd, string username, string password, string tempnumerotarjeta, string tempclavclimone)
        {
            List<Restcardinfotarjeta> respuesta = new List<Restcardinfotarjeta>();
            Guid FkPriceList = Guid.Empty;
            ip = ip.Trim();
            bd = bd.Trim();
            username = username.Trim();
            password = password.Trim();

            if (monedero.conectaraservidor(ip, bd, username, password))
            {

                string numerotarjeta = tempnumerotarjeta.Trim();
                string clavclimone = tempclavclimone.Trim();

                // Any answer other than "0" is treated as the path of a file to read.
                string rutaarchivo = monedero.existetarjeta(numerotarjeta, clavclimone);
              
                if (!rutaarchivo.Equals("0"))
                {
                    // The file is read as code page 1252. It must hold a VFPData root with a
                    // curinformacion element, or deserialization throws.
                    string contents = File.ReadAllText(rutaarchivo, Encoding.GetEncoding(1252));

                    VFPData data = new Serializer().Deserialize<VFPData>(contents);

                    int estado = (int)data.Curinformacion.Estado;
                    string clasificacion = data.Curinformacion.Clasificacion;

                    SqlDataReader reader = null;

                    // A failure here is logged by ManejaErrores and FkPriceList stays Guid.Empty,
                    // so the card answer is still built.
                    using (SqlConnection Sqlconnection = new SqlConnection(cadenaConexion))
                    {
                        try
                        {
                            Sqlconnection.Open();
                            SqlCommand cmd = Sqlconnection.CreateCommand();

                            cmd.Connection = Sqlconnection;
                            cmd.CommandText = "select FKPriceList from  tipoclientesPriceList AS TP  where fkidtipocliente=@clasificacion";
                            // A null classification is sent as "", so the parameter always carries
                            // a value and simply matches no row.
                            cmd.Parameters.AddWithValue("@clasificacion", clasificacion ?? "");

                            // as Guid? yields null when there is no row, when the value is DBNull
                            // or when it is not a Guid; each of those ends as Guid.Empty.
                            Guid? resultado = cmd.ExecuteScalar() as Guid?;
                            FkPriceList = resultado ?? Guid.Empty;
                        }
                        catch (Exception e)
                        {
                            ManejaErrores("obternetFkPriceList", e, reader, Sqlconnection);
                        }
                    }

                    if (estado == 1)
                    {
                        Restcardinfotarjeta info = new Restcardinfotarjeta();
                        info.Numerotarjeta = data.Curinformacion.Numerotarjeta;
                        info.Estado = (int)data.Curinformacion.Estado;
                        info.monedero = (double)data.Curinformacion.Monedero;
                        info.mensaje = data.Curinformacion.Mensaje;
                        info.Clasificacion = data.Curinformacion.Clasificacion;
                        info.conexion = true;
                        info.existetarjeta = true;
                        // Concatenation treats a null part as empty, so a missing surname leaves
                        // extra spaces: "A", null, "B" gives "A  B".
                        info.Titular = data.Curinformacion.Nombres + " " + data.Curinformacion.Apaterno + " " + data.Curinformacion.Amaterno;
                        info.Pin = data.Curinformacion.Pin;
                        info.FKPriceList = FkPriceList;
                        respuesta.Add(info);
                    }

                }
                else
                {
                    respuesta = this.tarjteadefault(true, false);
                }

                monedero.desconectaservidor();
            }
            else
            {
                respuesta = this.tarjteadefault(false, false);
            }

            return respuesta;
        }

        /// <summary>
        /// Logs the message, then closes the connection and any reader still open. It does not
        /// rethrow, so callers carry on afterwards.
        /// </summary>
        public void ManejaErrores(string titulo, Exception e, SqlDataReader reader, SqlConnection con)
        {
            l.GuardaLog(titulo, e.Message);
            con.Close();

            if (reader != null && !reader.IsClosed)
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Returns what the wallet's pagapuntos reported, or false when connecting or begintrans
        /// fails or an exception is caught. Only ip, bd, username, password and sucursal are
        /// trimmed; the other values are forwarded unchanged.
        /// </summary>
        public bool pagapuntos(string ip, string bd, string username, string password, string numerotarjeta, string tempclavclimone, string sucursal, string total, string Descuentousado, string Vencimiento, string Vencesaldo, string PuntosVencidos, string TipoPuntos, string payments, string account_holder, string resultbalan)
        {
            bool respuesta = false;
            ip = ip.Trim();
            bd = bd.Trim();
            username = username.Trim();
            password = password.Trim();
            sucursal = sucursal.Trim();

            if (monedero.conectaraservidor(ip, bd, username, password))
            {
                if (monedero.begintrans())
                {
                    try
                    {                      
                      // The date and time strings are built here, with the time as hours, minutes
                      // and seconds joined by hyphens, e.g. 14-05-09. The branch is upper-cased,
                      // and the fixed values describe a kiosk charge.
                      respuesta = monedero.pagapuntos(tempclavclimone, numerotarjeta, sucursal.ToUpper(), "KIOSK", DateTime.Now.ToString("yyyy-MM-dd"), DateTime.Now.ToString("HH-mm-ss"), total, Descuentousado, "00000", Vencimiento,Vencesaldo,DateTime.Now.ToString("yyyy-MM-dd"),PuntosVencidos,TipoPuntos, "CARGO POR PAGO DE CUENTA", "", "");
                    
                        // The commit runs whenever pagapuntos returns without throwing, whether it
                        // returned true or false.
                        monedero.committrans();
                        
                    }
                    catch (Exception e)
                    {
                        monedero.rollbacktrans();
                        l.GuardaLog("Las transacciones no se pudieron realizar de restcard", e.Message);
                    }
                }

                monedero.desconectaservidor();
            }
            return respuesta;

        }
        /// <summary>
        /// Returns one Restcardconexion per row of configuracion, each carrying the same kiosk flag
        /// and payment id. When a SQL error occurs, it is logged and the rows read so far are
        /// returned.
        /// </summary>
        public List<Restcardconexion> obtenerconfiguracion()
        {
            string idformadepago = "";
            string activado = "TRUE";
            List<Restcardconexion> rctor= new List<Restcardconexion>();

            using (SqlConnection connection = new SqlConnection(cadenaConexion))
            {
                try
                {
                    connection.Open();
                    SqlCommand cmd = connection.CreateCommand();

                    bool rcactivo = false;

                    cmd.CommandText = "IF Exists(select * from formasdepago where subtipo=4 and tipo=4)  SELECT 1  ELSE  SELECT 0 ";
                    int parametrosdisparador = (int)cmd.ExecuteScalar();

                    // The kiosk flag and the payment id are read only when a form of payment with
                    // tipo 4 and subtipo 4 exists. Otherwise UseRestcard stays false and payment
                    // stays "".
                    if (parametrosdisparador == 1)
                    {
                        SqlDataReader read = null;

                        cmd.Parameters.Add("@use_Restcard_kiosko", System.Data.SqlDbType.NVarChar).Value = "use_Restcard_kiosko";
                        string condicion4 = "  field=@use_Restcard_kiosko";
                        string consulta4 = "SELECT field_value FROM app_settings WHERE app_id=1 AND " + condicion4;

                        try
                        {
                            cmd.CommandText = consulta4;
                            read = cmd.ExecuteReader();

                            if (read.Read())
                            {
                                // Only the exact text "TRUE" sets the flag; NULL, "true" or any
                                // other text leaves it false.
                                if (read.IsDBNull(0) ? "FALSE" == activado : read.GetString(0) == activado)
                                {
                                    rcactivo = true;
                                }
                            }

                            read.Close();
                        }
                        catch (Exception e)
                        {
                            if (read != null && !read.IsClosed)
                            {
                                read.Close();
                            }

                            // A failure to read the setting is logged, and the method carries on
                            // with the flag false.
                            l.GuardaLog("No se consulto use_Restcard_kiosko porque no existe la columna en app_settings", e.Message);
                        }

                     
                         cmd.CommandText = "select top 1 idformadepago from formasdepago where subtipo=4 and tipo=4";
                         // A matching row is known to exist here. A NULL idformadepago would come
                         // back as DBNull and fail the string cast, which ends in the outer catch.
                         idformadepago = (string)cmd.ExecuteScalar();
                         
                    }

                    
                    cmd.CommandText = "SELECT tipopuntoselectronicos,ipmonedero,bdmonedero,contrasenamonedero,usuariomonedero,clavemonederocliente,idsucursalmonedero FROM configuracion";

                    
                    using (SqlDataReader readerr = cmd.ExecuteReader())
                    {
                      while (readerr.Read())
                      {
                            Restcardconexion rcc = new Restcardconexion();

                            // GetDecimal and GetString throw on NULL columns, which ends the loop
                            // in the outer catch.
                            rcc.tipopuntoselectronicos = readerr.GetDecimal(0);
                            rcc.ipmonedero = readerr.GetString(1);
                            rcc.bdmonedero = readerr.GetString(2);
                            rcc.contrasenabdmonedero = readerr.GetString(3);
                            rcc.usuariomonedero = readerr.GetString(4);
                            rcc.clavemonederocliente = readerr.GetString(5);
                            rcc.branch_office = readerr.GetString(6);
                            rcc.UseRestcard = (rcactivo);
                            rcc.payment = idformadepago;
                            
                            rctor.Add(rcc);
                        }

                        readerr.Close();                   
                    
                    }   
                            
                }
                catch (Exception e)
                {
                    l.GuardaLog("Obtener Configuracion de conexion del sistema Restcard", e.Message);

                }
                finally
                {
                    connection.Close();
                }
            }

            return rctor;
        }
    }
}
