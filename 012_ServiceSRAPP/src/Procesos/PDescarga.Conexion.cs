/*
 * Pulls paid checks from the local restaurant database into Sales objects, checks whether the
 * internet can be reached, and fetches marketplace application records that it caches in the
 * workspace_apps table. All methods share one ContextDB in the db field. validateconexiondb builds
 * that context from cadenaSoftretaurant whenever it is null, so cadenaSoftretaurant has to be
 * assigned first. emenuObtenerCuentasPagadas clears db after any failure so that the next
 * validation builds a fresh context. GetApplicationApp reads the local table first and only calls
 * the marketplace when no row matches the encrypted key.
 */
using System;
using System.Collections.Generic;
using ServiceSRAPP.Model;
using System.Net;
using System.Net.NetworkInformation;
using System.Linq;
using Newtonsoft.Json;
using ServiceSRAPP.Entity;
using ServiceSRAPP.Enum;
using ServiceSRAPP.Parameters;
using ServiceSRAPP.Contexto;
using System.Text;
using System.Data.Entity;
using System.Configuration;
using TaldaRia.Cryptography;
using CadConexion;

namespace ServiceSRAPP.Procesos
{
    public partial class PDescarga
    {

        /// <summary>
        /// Copied onto every Sales built below; it stays empty unless other code sets it.
        /// </summary>
        string companyId = "";
        string accountId = "";
        string authorizedapp = "";

        /// <summary>
        /// Builds one Sales per paid check returned by the configured query, then runs a second
        /// query per check folio for its line items. On any failure it returns whatever sales were
        /// gathered up to that point, which can be a partial list.
        /// </summary>
        public List<Sales> emenuObtenerCuentasPagadas(int type)
        {
            List<Sales> sales = new List<Sales>();
            try
            {
                // Type 2 reads the closed tables cheques/cheqdet; any other value reads the temp
                // tables. The names are substituted into the {0} slot of the configured query
                // templates.
                var tablaMesas = type == 2 ? "cheques" : "tempcheques";
                var tablaPagos = type == 2 ? "cheqdet" : "tempcheqdet";

                var query = string.Format(ObtenerClaves.Setting("QueryEmenuTempPagados"), tablaMesas);
                var saleAux = db.Database.SqlQuery<VistaNuevosDetalles>(query).ToList();
                if (saleAux == null)
                {
                    throw new ArgumentException("Sin ventas pagadas pendientes");
                }
                string query_impuestos = ObtenerClaves.Setting("QueryGetGeneralTax");
                // FirstOrDefault gives null when the tax query returns no row.
                var impuesto = db.Database.SqlQuery<ParametrosModel>(query_impuestos)?.FirstOrDefault();
                foreach (var item in saleAux)
                {
                    var descuento = 0M;
                    if (item.descuento > 0)
                    {
                        // Turns the three tax percentages into a gross-up factor so the check
                        // discount includes tax. For example, taxes of 16, 0 and 0 give 1.16, and
                        // a descuentoimporte of 50 becomes a Disccount of 58.
                        decimal total = impuesto == null ? 1 : 1 + (impuesto.impuesto1 + impuesto.impuesto2 + impuesto.impuesto3) / 100;
                        descuento = (decimal)item.descuentoimporte * total;
                    }

                    var sale = new Sales()
                    {
                        CompanyId = companyId,
                        SaleDetail = new List<SaleDetail>(),
                        SaleRestaurantId = item.salerestaurantid,
                        Disccount = descuento
                    };

                    // The template takes the detail table in {0} and the check folio in {1}.
                    var query2 = string.Format(ObtenerClaves.Setting("QueryEmenuDetallesTemppagados"), tablaPagos, item.folio);
                    var detalleAux = db.Database.SqlQuery<VistaNuevosDetalles>(query2)?.ToList();
                    if (detalleAux != null)
                    {
                        foreach (var item2 in detalleAux)
                        {
                            // Only items with a non-empty workspaceid are sent. Others are logged
                            // as needing product sync and are left out of SaleDetail.
                            if (item2.workspaceid != null && item2.workspaceid != Guid.Empty)
                            {
                                decimal impuestoTotal = (item2.cantidad ?? 0) * (item2.preciocatalogo ?? 0);

                                decimal descuentoProducto = 0;
                                if (item2.descuentoproducto > 0)
                                {
                                    // descuentoproducto is a percentage of catalog price times
                                    // quantity. For example, 2 × 30 = 60 at 10 gives 6.
                                    descuentoProducto = impuestoTotal * (item2.descuentoproducto.Value / 100);
                                }

                                // Subtotal and Total are both cantidad × precio; the line discount
                                // is carried separately in Disccount. PriorityOrder comes from
                                // parsing the text form of movimiento.
                                sale.SaleDetail.Add(new SaleDetail
                                {
                                    SaleDetailsId = Guid.Parse(item2.saledetailid),
                                    Quantity = item2.cantidad,
                                    Price = item2.precio,
                                    Subtotal = item2.cantidad * item2.precio,
                                    Total = item2.cantidad * item2.precio,
                                    IsModifier = item2.modificador,
                                    Comments = item2.comentario,
                                    PriorityOrder = int.Parse(item2.movimiento.ToString()),
                                    Disccount = descuentoProducto,
                                });
                            }
                            else
                            {
                                logger.Log(NLog.LogLevel.Info, $"Se solicita realiazar la sicronizacion del siguiente producto codigo: {item2.idproducto}");
                            }
                        }
                    }

                    // A check is added even when none of its lines qualified, leaving an empty
                    // SaleDetail.
                    sales.Add(sale);
                }
            }
            catch (ArgumentException ex)
            {
                // Both catch branches drop the shared context so validateconexiondb recreates it
                // on the next call.
                db = null;
                var solvemypr = ex.Message;
                logger.Error(ex);
            }
            catch (Exception ex)
            {
                db = null;
                logger.Error(ex);
            }

            return sales;
        }

        /// <summary>
        /// Builds the context only when db is null, so an existing context is reused. It first
        /// parses the connection string through createconection, which throws if the string has
        /// fewer than six segments.
        /// </summary>
        private void validateconexiondb()
        {
            var listdata = createconection();
            string connexionsql = cadenaSoftretaurant.getConnectionString();

            if (db is null)
            {
                db = new ContextDB(connexionsql);
            }
        }



        /// <summary>
        /// Splits the connection string on ';' and returns the value after '=' in segments 0, 1, 4
        /// and 5. For example, "a=x;b=y;c=1;d=2;e=z;f=w" gives [x, y, z, w]. A shorter string or a
        /// segment without '=' throws, which is logged and rethrown.
        /// </summary>
        private List<string> createconection()
        {
            var lr = new List<string>();
            try
            {
                var lrresult = cadenaSoftretaurant.getConnectionString();
                var data = lrresult.Split(';');
                lr.Add(data[0].Split('=')[1]);
                lr.Add(data[1].Split('=')[1]);

                lr.Add(data[4].Split('=')[1]);
                lr.Add(data[5].Split('=')[1]);
            }
            catch (Exception ex)
            {
                logger.Log(NLog.LogLevel.Info, "Error en el metodo createconection()" + ex.Message);
                throw;
            }
            return lr;

        }

        /// <summary>
        /// Succeeds only when a local network interface is up and an HTTP GET to the address in the
        /// UrlValidaConexion setting returns a response. GetResponse throws for error status codes and timeouts, so every
        /// such case lands in the catch and yields false.
        /// </summary>
        public bool validateInternetConnection()
        {
            bool isok = false;
            try
            {
                Uri baseAddress = new Uri(ObtenerClaves.Setting("UrlValidaConexion"));
                bool isNetworkAvailable = NetworkInterface.GetIsNetworkAvailable();
                if (!isNetworkAvailable)
                {
                    throw new Exception("No se esta conectado a la red local");
                }
                var http = (HttpWebRequest)WebRequest.Create(baseAddress);
                var response = http.GetResponse();
                isok = true;
                response.Close();
            }
            catch (Exception ex)
            {
                logger.Info("Sin conexión a Internet. " + ex.Message);
                isok = false;
            }
            return isok;
        }

        /// <summary>
        /// Normalises the input into both a Guid and its encrypted key, then looks up the local row
        /// by that key. If no row exists, it asks the marketplace, then updates or inserts the row
        /// keyed by the app Code and re-reads it. Any exception yields Danger with the message.
        /// </summary>
        public ModelResult GetApplicationApp(string ApplicationIdEncrypt, bool isEncrypted = true)
        {
            ModelResult objResult = new ModelResult { Message = new Model.Message { Status = CodeResponse.Warning } };
            try
            {
                Guid? ApplicationId = null;
                if (!isEncrypted)
                {
                    // Parsing before encrypting means a malformed plain id throws into the catch
                    // rather than being sent on.
                    ApplicationId = Guid.Parse(ApplicationIdEncrypt);
                    ApplicationIdEncrypt = Workspace_Apps.Encrypt(ApplicationIdEncrypt);
                }
                else
                {
                    string ApplicationIdAux = Workspace_Apps.Decrypt(ApplicationIdEncrypt);
                    ApplicationId = Guid.Parse(ApplicationIdAux);
                }

                //DATOS

                var dataConsulta = new Workspace_Apps { ApplicationKey = ApplicationIdEncrypt };
                // The lookup matches on the encrypted form, so stored keys must come from the same
                // Workspace_Apps.Encrypt.
                var resultApp = pConsultas.GetWorkspace_Apps(dataConsulta, db);

                //HACEMOS PETICION SI NO EXISTE INFO
                if (resultApp == null)
                {
                    string privateKey = ObtenerClaves.Setting("PrivateKey");

                    TaldaRia.Cryptography.Encoding en = new TaldaRia.Cryptography.Encoding();
                    CriptographyAes caesar = new CriptographyAes();

                    List<Guid> request = new List<Guid>() { ApplicationId.GetValueOrDefault() };

                    var privateKeyDecode = en.DecodeBase64(privateKey);
                    var resultListadoApp = JsonConvert.SerializeObject(request);
                    // The request is JSON, then base64, then AES with the base64-decoded private
                    // key. The response is unwrapped in the reverse order further down.
                    var resultListadoDataEncrypter = caesar.Encrypt(en.EncodeBase64(resultListadoApp), privateKeyDecode);

                    string url = ObtenerClaves.Setting("urlMarketPlace") + ObtenerClaves.Setting("ApiGetApplication");

                    // The encrypted payload is appended directly to the configured base URL plus
                    // API path.
                    HttpWebRequest requestFromOneServer = (HttpWebRequest)WebRequest.Create(url + resultListadoDataEncrypter);
                    requestFromOneServer.Method = "GET";
                    requestFromOneServer.ContentType = "application/json";
                    requestFromOneServer.Headers.Add("AuthorizedApp", ObtenerClaves.Setting("UrlapiNotificationApikey"));
                    WebResponse responseFromOneServer = requestFromOneServer.GetResponse();
                    using (System.IO.Stream s = responseFromOneServer.GetResponseStream())
                    {
                        if (responseFromOneServer != null)
                            using (System.IO.StreamReader sr = new System.IO.StreamReader(s))
                            {

                                var str = sr.ReadToEnd();
                                // The whole result is replaced by the server reply, including its
                                // Message.
                                objResult = JsonConvert.DeserializeObject<ModelResult>(str);
                            }
                    }
                    // When the server status is not Ok, nothing is stored and the server reply is
                    // returned with its own status.
                    if (objResult.Message.Status != CodeResponse.Ok)
                    {
                        return objResult;
                    }
                    if (objResult.Message.Status == CodeResponse.Ok)
                    {
                        var resultApplicationDecode = en.DecodeBase64(caesar.Decrypt(objResult.Object.ToString(), privateKeyDecode));
                        var resultApplication = JsonConvert.DeserializeObject<List<MarketplaceApp>>(resultApplicationDecode);

                        // Only the first application in the reply is used; its Code is parsed as
                        // the integer idapp.
                        var resultAppConsulta = new Workspace_Apps { idapp = int.Parse(resultApplication.FirstOrDefault().Code) };
                        resultApp = pConsultas.GetWorkspace_Apps(resultAppConsulta, db);
                        //positivo
                        if (resultApp != null)
                        {
                            // The @p0 to @p2 placeholders bind positionally to the arguments that
                            // follow. nombreapp is left unchanged on update.
                            var queryUpdate = @"UPDATE workspace_apps SET ApplicationId = @p0, ApplicationKey = @p1, status = 1 WHERE idapp = @p2";
                            int resultQuery3 = db.Database.ExecuteSqlCommand(queryUpdate,
                                resultApplication.FirstOrDefault().ApplicationId.GetValueOrDefault().ToString(),
                                Workspace_Apps.Encrypt(resultApplication.FirstOrDefault().ApplicationKey.GetValueOrDefault().ToString()),
                                resultApplication.FirstOrDefault().Code);
                        }
                        else {
                            string query4 = @"INSERT INTO workspace_apps(idapp, nombreapp, status, ApplicationId, ApplicationKey) VALUES(@p0, @p1, @p2, @p3, @p4)";
                            int resultQuery5 = db.Database.ExecuteSqlCommand(query4,
                                int.Parse(resultApplication.FirstOrDefault().Code),
                                resultApplication.FirstOrDefault().Name,
                                1,
                                resultApplication.FirstOrDefault().ApplicationId.GetValueOrDefault().ToString(),
                                Workspace_Apps.Encrypt(resultApplication.FirstOrDefault().ApplicationKey.GetValueOrDefault().ToString()));
                            // The row is re-read only when the insert affected a row, so the
                            // returned Object is the stored entity.
                            if (resultQuery5 > 0)
                            {
                                resultApp = pConsultas.GetWorkspace_Apps(resultAppConsulta, db);
                            }
                        }
                    }
                }

                // Reached on every path that did not throw or return a non-Ok server reply,
                // whether or not the marketplace was called.
                objResult.Message.Status = CodeResponse.Ok;
                objResult.Object = resultApp;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                objResult.Message.Status = CodeResponse.Danger;
                objResult.Message.ErrorMessage = ex.Message;
            }
            return objResult;
        }
        public List<ServiceSRAPP.Entity.FormasdePago> dataformasdepago = new List<ServiceSRAPP.Entity.FormasdePago>();
        /// <summary>
        /// Shared context for all queries here; it is null until validateconexiondb runs and is
        /// reset to null after a sales-read failure.
        /// </summary>
        public ContextDB db = null;

        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private List<Diner> listaDiner = new List<Diner>();
        private List<Address> listaAddres = new List<Address>();

        /// <summary>
        /// Lookup helper that is handed db on each call rather than holding its own context.
        /// </summary>
        PConsultas pConsultas = new PConsultas();

        public List<PaymentMethodSRAPP> LstpaymentMethodSRAPPs = new List<PaymentMethodSRAPP>();

        public int cliente_count = 0;
        /// <summary>
        /// Source of the connection string; it must be set before validateconexiondb or
        /// createconection is called.
        /// </summary>
        public Cadena cadenaSoftretaurant = null;
    }

}
