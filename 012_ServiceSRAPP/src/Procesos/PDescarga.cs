/*
 * Each method works against one shared Entity Framework context held in the field db, creating it
 * from the connection string of cadenaSoftretaurant when it is null, and several methods swap in a
 * new context after a failure. Downloaded orders flow from AsignarFolioPedidos, which numbers them
 * and collects their diners and addresses into shared lists, to CancelOrdersApps, which removes
 * cancelled orders from the same list. ApiPaymentMethod fills the shared dataformasdepago list
 * before InsertUpdatePaymentMethod reads its first entry. Most methods log and rethrow, while the
 * two payment-method methods log and stop so a failed sync does not interrupt the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using Newtonsoft.Json;
using ServiceSRAPP.Contexto;
using System.Data.SqlClient;
using ServiceSRAPP.Entity;
using ServiceSRAPP.Model;
using CadConexion;
using System.Net;
using System.Net.Http;
using System.Configuration;
using System.Net.Http.Headers;
using System.IO;
using System.Data.Entity;
using System.Data.SqlTypes;
using System.Security.AccessControl;

namespace ServiceSRAPP.Procesos
{
    public partial class PDescarga
    {
        private void  AsignarFolioPedidos(ref List<SaleDetail> listdetalles, ref List<Sales> listaObjetos,ModelResult pedidosdownload)
        {
            // Sentinel meaning no folio has been taken yet: the first order asks
            // pConsultas.obtenerIds for its starting value and every later order adds one to the
            // previous folio.
            int folio = -1;
            // Line counter within one order; it restarts at 1 for every order.
            int movimiento = 1;
            // Scratch list for one order's lines, cleared after each order so lines never carry
            // into the next folio.
            List<SaleDetail> lithelper = new List<SaleDetail>();
            try
            {
                // The payload is turned back into text and parsed as a list of Sales; a payload
                // that does not parse throws and reaches the handler below.
                var data = JsonConvert.DeserializeObject<List<Sales>>(pedidosdownload.Object.ToString());
                foreach (Sales f in data)
                {
                    // Every order is kept here, cancelled ones included, so cancelled orders also
                    // use up a folio; CancelOrdersApps later drops them from this list.
                    listaObjetos.Add(f);
                    // Example: if obtenerIds returns 10, three orders get folios 10, 11 and 12.
                    if (folio == -1) folio = pConsultas.obtenerIds(1, "", db); else folio++;
                    // A folio of 0 is never assigned: a starting value of 0 becomes 1, so the
                    // orders above would be 1, 2 and 3.
                    if (folio == 0) folio++;
                    // Lines are sorted by their Order value, so the movement numbers follow the
                    // order in which the app listed them.
                    lithelper.AddRange(f.SaleDetail.OrderBy(b => b.Order));
                    // Every line of the order gets the order's folio and a movement number; an
                    // order with lines ordered 3, 1, 2 gets movements 1, 2, 3 in the sorted order
                    // 1, 2, 3.
                    for (int i = 0; i < lithelper.Count(); i++)
                    {
                        lithelper[i].Foliodet = folio;
                        lithelper[i].Movimiento = movimiento;
                        movimiento++;
                    }
                    listdetalles.AddRange(lithelper);
                    lithelper.Clear();
                    movimiento = 1;
                    // Only orders with status 1 add their diner and the diner's address to the
                    // shared lists used for customer data.
                    if (f.ESaleStatus == 1)
                    {
                        listaDiner.Add(f.Diner);
                        listaAddres.Add(f.Diner.Address);
                    }
                }
            }catch(Exception ex)
            {
                logger.Error(ex,"Excepcion al devolver lista. Verifica devuelveListas()");
                // The exception is logged and then rethrown, so the caller still sees the failure.
                throw;
            }

        }

        private void CancelOrdersApps(ref List<Sales> listaObjetos)
        {
            try
            {
                List<string> cadsplit = pConsultas.createconection();
                string cadcon = pConsultas.cadenaSoftretaurant.getConnectionString();
                if (db == null)
                {
                    db = new ContextDB(cadcon);
                }
                // Orders with status 5 are the ones treated as cancelled; Distinct keeps an id
                // that appears twice from being sent twice.
                List<string> lstcancelados = listaObjetos.Where(datarow => datarow.ESaleStatus == 5).Select(datarow => datarow.SaleRestaurantId).Distinct().ToList();
                if (lstcancelados.Count > 0)
                {
                    // Quoted, comma-joined list of the ids, used only in the log message below.
                    string setCa = "'" + string.Join("','", lstcancelados) + "'";
                    // One parameter per id, named by position; a null id is sent as an empty
                    // string.
                    SqlParameter[] parametros = lstcancelados.Select((id, i) => new SqlParameter("@p" + i, id ?? "")).ToArray();
                    // The configured SqlCancel statement holds the placeholder param1, which is
                    // replaced by the parameter names; for two ids it becomes @p0,@p1.
                    string sqlcancel = ObtenerClaves.Setting("SqlCancel").ToString().Replace("param1", string.Join(",", parametros.Select(p => p.ParameterName)));
                    int count = db.Database.ExecuteSqlCommand(sqlcancel, parametros);
                    var resultJson = new
                    {
                        AccountId = accountId,
                        salesIds = lstcancelados
                    };
                    // The app's API is told which sales were cancelled, using the account id and
                    // the id list serialized as JSON.
                    GetCancelSale(ObtenerClaves.Setting("HostApiSale") + ObtenerClaves.Setting("ApiCancelado"), JsonConvert.SerializeObject(resultJson));
                    // Orders are filtered by id, so any order sharing a restaurant id with a
                    // cancelled one is dropped as well.
                    var lstnewsale = listaObjetos.Where(sale => !lstcancelados.Contains(sale.SaleRestaurantId)).Select(sale => sale.SaleRestaurantId).ToList();
                    var lstobjfinal = listaObjetos.Where(sale => lstnewsale.Contains(sale.SaleRestaurantId)).ToList();
                    // Because the list is passed by ref, the caller's variable now points to the
                    // filtered list.
                    listaObjetos = lstobjfinal;
                    logger.Log(LogLevel.Info, "Los siguientes pedidos fueron cancelados" + setCa);
                }
            }
            catch(Exception ex)
            {
                // Logged at Info level, then rethrown.
                logger.Log(LogLevel.Info,"Error al cancelar pedidos "+ ex.Message);
                throw;
            }
        }

        private void ApiPaymentMethod(int type)
        {
            // This local logger hides the class field within this method.
            var logger = LogManager.GetCurrentClassLogger();
            // The URL is the configured API host and path followed by the company id.
            var setting = ObtenerClaves.Setting("ApiRestaurantHost") + ObtenerClaves.Setting("UrlapiPaymethodAppRestaurant")+companyId;
            String responseFromServer = "";
            try
            {
                // Type 1 downloads the company's payment methods from the API; any other value
                // only seeds defaults through InsertUpdatePaymentMethod.
                if (type == 1)
                {
                    // The local payment forms are loaded first because InsertUpdatePaymentMethod
                    // assigns the first of them to every row it inserts.
                    dataformasdepago = JsonConvert.DeserializeObject<List<FormasdePago>>(JsonConvert.SerializeObject(pConsultas.ExecuteQuery(ObtenerClaves.Setting("SQLQueryFormasdePagos"), "FormasdePagos", cadenaSoftretaurant, db)));
                    if (!setting.Equals("") || setting != null)
                    {
                        // The bitwise OR adds TLS 1.2 to the protocols already enabled instead of
                        // replacing them.
                        ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                        var request = (HttpWebRequest)WebRequest.Create(setting);
                        request.Method = "GET";
                        request.ContentType = "application/json";
                        // The API key from configuration travels in the AuthorizedApp header.
                        request.Headers.Add("AuthorizedApp", ObtenerClaves.Setting("UrlapiNotificationApikey"));
                        var response = request.GetResponse();
                        using (Stream dataStream = response.GetResponseStream())
                        {
                            if (response != null)
                            {
                                using (var sr = new StreamReader(dataStream))
                                {
                                    responseFromServer = sr.ReadToEnd();
                                }
                            }
                        }
                        // The raw response body is passed on; InsertUpdatePaymentMethod parses it
                        // as a ModelResult.
                        InsertUpdatePaymentMethod(responseFromServer, 1, db);
                    }
                }
                else
                {
                    InsertUpdatePaymentMethod("", 0, db);
                }
                
            }
            catch(Exception ex)
            {
                // The error is logged and not rethrown, so a failed sync leaves the caller
                // running.
                logger.Error(ex,"Excepcion al descargar metodos de pago por compañia. Verifique: ApiPaymentMethod()");
            }
        }


        private void InsertUpdatePaymentMethod(string datarequest, int type, ContextDB db)
        {
            List<string> cadsplit = pConsultas.createconection(cadenaSoftretaurant);
            string connenctionString = cadenaSoftretaurant.getConnectionString();
            // Here db is the parameter, which hides the field of the same name, so a context
            // created here is not kept for other methods.
            if (db == null)
            {
                db = new ContextDB(connenctionString);
            }
            try
            {
                List<PaymentMethodRequest> LstPaymentMethod = new List<PaymentMethodRequest>();
                List<PaymentMethodSRAPP> LstPossave = null;
                // Rows already in the PaymentMethodSRAPP table; a PaymentMethodId found here is
                // updated, any other is inserted.
                List<PaymentMethodSRAPP> lstdbpaymethod = JsonConvert.DeserializeObject<List<PaymentMethodSRAPP>>(JsonConvert.SerializeObject(pConsultas.ExecuteQuery(ObtenerClaves.Setting("SQLQueryPaymentMethodSRAPPINI"), "PaymentMethodSRAPP", cadenaSoftretaurant, db)));
                // Default payment methods read as JSON from the PayMethodRappi setting.
                List<PaymentMethodSRAPP> LstPaymethodini = JsonConvert.DeserializeObject<List<PaymentMethodSRAPP>>(ObtenerClaves.Setting("PayMethodRappi"));
                if (type == 1)
                {
                    ModelResult datainicial = JsonConvert.DeserializeObject<ModelResult>(datarequest);
                    // The Object part of the API response is turned back into JSON and read as the
                    // list of payment methods.
                    LstPaymentMethod = JsonConvert.DeserializeObject<List<PaymentMethodRequest>>(JsonConvert.SerializeObject(datainicial.Object));


                    // Each default method missing from the API list, matched by PaymentMethodId,
                    // is added and marked as selected, so defaults are always part of a type 1
                    // save.
                    LstPaymethodini.ForEach(row => {
                        var existe = LstPaymentMethod.Where(x => x.PaymentMethodId == row.PaymentMethodId).FirstOrDefault();
                        if (existe == null) {
                            LstPaymentMethod.Add(new PaymentMethodRequest() { id = row.id,Name = row.Name,PaymentMethodId=row.PaymentMethodId,IsSelected = true});
                        }
                    });

                     
                }
                else
                {
                    // Type 0 only seeds defaults when the table is empty; with existing rows
                    // LstPossave stays null and nothing changes.
                    if(lstdbpaymethod == null || !lstdbpaymethod.Any())
                    {
                        LstPossave = LstPaymethodini;
                        dataformasdepago = JsonConvert.DeserializeObject<List<FormasdePago>>(JsonConvert.SerializeObject(pConsultas.ExecuteQuery(ObtenerClaves.Setting("SQLQueryFormasdePagos"), "FormasdePagos", cadenaSoftretaurant, db)));
                    }
                }

                if (LstPaymentMethod.Any())
                {
                    // The API list wins over the defaults: IsSelected becomes StatusPayment on
                    // each row to save.
                    LstPossave = LstPaymentMethod.ToList().Select(data => new PaymentMethodSRAPP {id = data.id, Name = data.Name,PaymentMethodId = data.PaymentMethodId,StatusPayment = data.IsSelected }).ToList();
                }
                if (LstPossave != null)
                {
                    foreach (PaymentMethodSRAPP item in LstPossave)
                    {
                        // With stored rows, each method is matched by PaymentMethodId; with none,
                        // every method is inserted.
                        if (lstdbpaymethod.Count > 0)
                        {
                            PaymentMethodSRAPP DataUpdate = lstdbpaymethod.Where(datapay => datapay.PaymentMethodId == item.PaymentMethodId).FirstOrDefault();
                            if (DataUpdate != null)
                            {
                                // The tracked entity is loaded again from the context so that
                                // changing StatusPayment is picked up by SaveChanges; name and id
                                // stay as stored.
                                PaymentMethodSRAPP ObjUpdate = db.PaymentMethodSRAPP.Where(x => x.PaymentMethodId == DataUpdate.PaymentMethodId).FirstOrDefault();
                                ObjUpdate.StatusPayment = item.StatusPayment;
                                db.Entry(ObjUpdate).CurrentValues.SetValues(ObjUpdate);
                                // Each row is saved on its own, so rows saved before an exception
                                // stay saved.
                                db.SaveChanges();
                            }
                            else
                            {
                                // New rows are linked to the first local payment form; this needs
                                // dataformasdepago to hold at least one entry, otherwise the
                                // exception goes to the handler below.
                                item.idformadepago = dataformasdepago.FirstOrDefault().idformadepago;
                                db.PaymentMethodSRAPP.Add(item);
                                db.SaveChanges();
                            }
                        }
                        else
                        {
                            item.idformadepago = dataformasdepago.FirstOrDefault().idformadepago;
                            db.PaymentMethodSRAPP.Add(item);
                            db.SaveChanges();
                        }

                    }
                }
                else
                {
                    // Reached when there was nothing to save from the API or from type 0 seeding;
                    // defaults are inserted only into an empty table.
                    if (!lstdbpaymethod.Any())
                    {
                        foreach (PaymentMethodSRAPP item in LstPaymethodini)
                        {
                            item.idformadepago = dataformasdepago.FirstOrDefault().idformadepago;
                            db.PaymentMethodSRAPP.Add(item);
                            db.SaveChanges();
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                db = null;
                db = this.db = new ContextDB(connenctionString);
                logger.Error(ex,"Excepcion al insertar metodos de pagos ServiciosSRX metodo InsertUpdatePaymentMethod()");
            }
        }

        private Parametros3 ConsultaInformacion()
        {
            Parametros3 info = new Parametros3();
            if (db == null)
            {
                List<string> responsecnn = pConsultas.createconection(cadenaSoftretaurant);
                var cadena = cadenaSoftretaurant.getConnectionString();
                db = new ContextDB(cadena);
            }
            try
            {
                // Returns the first row of Parametros3, or null when the table is empty.
                info = (db.Database.SqlQuery<Parametros3>("Select * from Parametros3").FirstOrDefault());
            }
            catch (Exception ex)
            {
                // After a failure the shared context is replaced, so later calls start with a new
                // context rather than the one that failed.
                db = null;
                db = new ContextDB(cadenaSoftretaurant.getConnectionString());
                logger.Log(LogLevel.Error, ex.Message);
                throw;
            }
            return info;
        }

        private long obtenerIdClaveClienteInt64()
        {
            long id = 0;
            List<string> responsecnn = pConsultas.createconection(cadenaSoftretaurant);
            var connenctionString = cadenaSoftretaurant.getConnectionString();
            if (db == null)
            {
                db = new ContextDB(connenctionString);
            }
            try
            {
                // ISNUMERIC also accepts forms that CAST to bigint rejects, such as decimal
                // points, thousand separators and exponent letters, so ids containing them are
                // left out before MAX is taken.
                string sql = "SELECT MAX(CAST(idnumerico AS bigint)) from (select idcliente as idnumerico from clientes WHERE idcliente NOT LIKE ('%.%') AND idcliente not like ('%e%') and idcliente not like ('%E%') and idcliente not like ('%d%') and idcliente not like ('%D%')and idcliente NOT LIKE ('%,%') and ISNUMERIC(idcliente)= 1)tmptabla ";
                var datatipo = db.Database.SqlQuery<long?>(sql)?.FirstOrDefault();
                // MAX returns NULL when no id qualifies, and 0 is returned in that case.
                if (datatipo.HasValue)
                {
                    id = Convert.ToInt64(datatipo);
                }
                else
                {
                    id = 0;
                }
            }
            catch (Exception ex)
            {
                db = null;
                db = new ContextDB(cadenaSoftretaurant.getConnectionString());
                logger.Error(ex,"Se produjo una excepcion al obtener id cliente. Metodo: obtenerIdClaveClienteInt64()");
                throw;
            }
            return id;
        }

        private string generarIdcliente(long valor, int tipo)
        {
            string devolver = "";
            // valor is the highest existing number: 0 gives 1 and any other value gives the next
            // one, so 41 becomes 42.
            if (valor == 0)
            {
                valor = 1;
            }
            else
            {
                valor++;
            }
            int size = valor.ToString().Length;
            devolver = valor.ToString();
            // Type 1 pads to six digits: 1 gives "000001" and 42 gives "000042".
            if (tipo == 1)
            {
                switch (size)
                {
                    case 1:
                        devolver = "00000" + devolver;
                        break;
                    case 2:
                        devolver = "0000" + devolver;
                        break;
                    case 3:
                        devolver = "000" + devolver;
                        break;
                    case 4:
                        devolver = "00" + devolver;
                        break;
                    case 5:
                        devolver = "0" + devolver;
                        break;
                }
            }
            else
            {
                // Other types put as many zeros in front as the number has digits: 5 gives "05"
                // and 42 gives "0042".
                switch (size)
                {
                    case 1:
                        devolver = "0" + devolver;
                        break;
                    case 2:
                        devolver = "00" + devolver;
                        break;
                    case 3:
                        devolver = "000" + devolver;
                        break;
                    case 4:
                        devolver = "0000" + devolver;
                        break;
                    case 5:
                        devolver = "00000" + devolver;
                        break;
                }
            }
            // Numbers of six or more digits match no case and come back without padding, for
            // example "123457".
            return devolver;
        }

        private bool VerificaDatosClientes(DateTime? birthday, string email, string name, string mobile, string contact, string clienteid,ContextDB db=null)
        {
            bool tienecambios = false;
            if (db == null)
            {
                string connenctionString = cadenaSoftretaurant.getConnectionString();
                db = new ContextDB(connenctionString);
            }
            try
            {
                // The customer is found by dinerid; when no row matches, the method returns false
                // as if nothing had changed.
                var data = db.Database.SqlQuery<Model.Clientes>("select * from clientes where dinerid = @dinerid", new SqlParameter("@dinerid", clienteid ?? "")).FirstOrDefault();
                if (data != null)
                {
                    Diner info = new Diner();
                    // Stored nulls become empty strings, except the birthday, which stays
                    // nullable.
                    info.Birthday = (data.cumpleaños != null ? data.cumpleaños : null);
                    info.Email = (data.email == null ? "" : data.email);
                    string name_ = (data.nombre == null ? "" : data.nombre);
                    info.Mobile = (data.telefono1 == null ? "" : data.telefono1);
                    string contact_ = (data.contacto == null ? "" : data.contacto);

                    // Incoming nulls also become empty strings so that a null on one side and an
                    // empty value on the other count as equal.
                    if (string.IsNullOrEmpty(email)) email = "";
                    if (string.IsNullOrEmpty(name)) name = "";
                    if (string.IsNullOrEmpty(mobile)) mobile = "";
                    if (string.IsNullOrEmpty(contact)) contact = "";
                    if (string.IsNullOrEmpty(clienteid)) clienteid = "";

                    // The checks stop at the first difference, and any difference gives true; the
                    // string comparisons are ordinal and case-sensitive, so "Ana" and "ANA" count
                    // as a change.
                    if ((birthday != info.Birthday))
                    {
                        tienecambios = true;
                    }
                    else if (!email.Equals(info.Email))
                    {
                        tienecambios = true;
                    }
                    else if (!name.Equals(name_))
                    {
                        tienecambios = true;
                    }
                    else if (!mobile.Equals(info.Mobile))
                    {
                        tienecambios = true;
                    }
                    else if (!contact.Equals(contact_))
                    {
                        tienecambios = true;
                    }

                }

            }
            catch(Exception ex) 
            { 
                // The new context is assigned to the parameter, not to the field, before the error
                // is rethrown.
                db = null;
                db = new ContextDB(cadenaSoftretaurant.getConnectionString());
                logger.Error(ex,"Error al verificar datos de los clientes. Metodo: VerificaDatosClientes()");
                throw;
            }

            return tienecambios;
        }

        private string cortarClave(string valor,int maxCaracteres)
        {
            // Cuts the value to at most maxCaracteres characters: "ABCDEFGHIJKLMNOPQ" with 15
            // gives "ABCDEFGHIJKLMNO"; a null value throws.
            if (valor.Length <= maxCaracteres)
                return valor;
            else
                return valor.Substring(0, maxCaracteres);
        }

        private bool VerificaDatosDomicilio(string dinerAddressid, string interseccion, string referencia, string ciudad, string numeroInterno, string calle, string numero, string municipio, string identificador, string cp, ref Address address)
        {
            //Se verifica que enviarle a softrestaurant que están nuevos datos
            bool dataView = false;
            List<string> responsecnn = pConsultas.createconection(cadenaSoftretaurant);
            var connenctionString = cadenaSoftretaurant.getConnectionString();
            if (db == null)
            {
                db = new ContextDB(connenctionString);
            }
            Address addressrepaso = new Address();
            try
            {
                // The stored address is found by dineraddressid, and each null or empty column
                // becomes an empty string.
                var data = db.Database.SqlQuery<Direccionesdomicilio>("select * from direccionesdomicilio where dineraddressid = @dineraddressid", new SqlParameter("@dineraddressid", dinerAddressid ?? "")).FirstOrDefault();
                if (data != null)
                {
                    addressrepaso.Intersection = string.IsNullOrEmpty(data.cruzamiento1) ? "" : data.cruzamiento1;
                    addressrepaso.Reference = string.IsNullOrEmpty(data.referencia) ? "" : data.referencia;
                    addressrepaso.City = string.IsNullOrEmpty(data.ciudad) ? "" : data.ciudad;
                    addressrepaso.InternalNumber = string.IsNullOrEmpty(data.numerointerior)?"":data.numerointerior;
                    addressrepaso.Street = string.IsNullOrEmpty(data.calle) ? "" :data.calle;
                    addressrepaso.Number = string.IsNullOrEmpty(data.numeroexterior) ? "" :data.numeroexterior;
                    addressrepaso.Municipality = string.IsNullOrEmpty(data.delegacion) ? "" :data.delegacion;
                    addressrepaso.Identifier = string.IsNullOrEmpty(data.iddireccion) ? "" : data.iddireccion;
                    // When the row has no iddireccion, the first 13 characters of dineraddressid
                    // stand in for it.
                    addressrepaso.Iddireccion = string.IsNullOrEmpty(data.iddireccion) ? cortarClave(data.dineraddressid, 13):data.iddireccion;
                    addressrepaso.ZipCode = string.IsNullOrEmpty(data.codigopostal) ? "" :data.codigopostal;
                    addressrepaso.DinerAddressId = string.IsNullOrEmpty(data.dineraddressid)?"":data.dineraddressid;
                }

                // Incoming values are set to empty strings, so both sides compare the same way.
                if (string.IsNullOrEmpty(dinerAddressid)) dinerAddressid = "";
                if (string.IsNullOrEmpty(interseccion)) interseccion = "";
                if (string.IsNullOrEmpty(referencia)) referencia = "";
                if (string.IsNullOrEmpty(ciudad)) ciudad = "";
                if (string.IsNullOrEmpty(numeroInterno)) numeroInterno = "";
                if (string.IsNullOrEmpty(calle)) calle = "";
                if (string.IsNullOrEmpty(numero)) numero = "";
                if (string.IsNullOrEmpty(municipio)) municipio = "";
                if (string.IsNullOrEmpty(identificador)) identificador = "";
                if (string.IsNullOrEmpty(cp)) cp = "";
                // The caller always gets an Address back through the ref parameter, holding the
                // stored values or empty when no row was found.
                address = addressrepaso;
            }
            catch(Exception ex)
            {
                logger.Error(ex,"Error al verificar datos domicilio. Revisar metodo: VerificaDatosDomicilio()");
                throw;
            }
            
            
            
            // Fields are compared in this order and the first difference gives true; Iddireccion
            // and DinerAddressId are not compared, and identificador is compared with the stored
            // iddireccion.
            if (!interseccion.Equals(addressrepaso.Intersection))
            {
                dataView = true;
            }
            else if (!referencia.Equals(addressrepaso.Reference))
            {
                dataView = true;
            }
            else if (!ciudad.Equals(addressrepaso.City))
            {
                dataView = true;
            }
            else if (!numeroInterno.Equals(addressrepaso.InternalNumber))
            {
                dataView = true;
            }
            else if (!calle.Equals(addressrepaso.Street))
            {
                dataView = true;
            }
            else if (!numero.Equals(addressrepaso.Number))
            {
                dataView = true;
            }
            else if (!municipio.Equals(addressrepaso.Municipality))
            {
                dataView = true;
            }
            else if (!identificador.Equals(addressrepaso.Identifier))
            {
                dataView = true;
            }
            else if (!cp.Equals(addressrepaso.ZipCode))
            {
                dataView = true;
            }
            return dataView;
        }

        private bool validaMovtosPendientes(string salerestaurantId)
        {
            bool estaprocesada = false;
            try
            {
                int cuentacancelaciones, cuentacheqdet;
                if (db == null)
                {
                    string connenctionString = cadenaSoftretaurant.getConnectionString();
                    db = new ContextDB(connenctionString);
                }
                // Counts cancellations for this sale's folio in tempcancela that still have
                // procesadosrx equal to 0.
                cuentacancelaciones = db.Database.SqlQuery<int>("select count(*) from tempcancela tcan inner join tempcheques tc on tc.folio=tcan.foliocheque where tc.salerestaurantid = @salerestaurantid and procesadosrx=0", new SqlParameter("@salerestaurantid", salerestaurantId ?? "")).FirstOrDefault();

                // Counts detail lines for the sale's folio whose product appears in
                // WorkspaceControl as type Productos and in ProductosDelivery for idapp 1, and
                // that still have procesadosrx equal to 0.
                cuentacheqdet = db.Database.SqlQuery<int>("select count(*) from tempcheqdet tcd inner join tempcheques tc on tc.folio = tcd.foliodet inner join WorkspaceControl wc on wc.idsoftrestaurant = tcd.idproducto and type = 'Productos' inner join ProductosDelivery pdw on pdw.idproducto=tcd.idproducto and idapp=1 where procesadosrx = 0 and tc.salerestaurantid = @salerestaurantid", new SqlParameter("@salerestaurantid", salerestaurantId ?? "")).FirstOrDefault();
                // True when either count is above zero.
                estaprocesada = cuentacancelaciones > 0 || cuentacheqdet > 0;
            }
            catch(Exception ex)
            {
                logger.Error(ex);
                throw;
            }           
            return estaprocesada;
        }

        private string asignarTipodeDescuento()
        {
            string desc_tipodescuento = "SOFT RESTAURANT APP";
            string idtipodescuento = "";
            bool exists = false;
            try
            {
                var connenctionString = cadenaSoftretaurant.getConnectionString();
                if (db == null)
                {
                    db = new ContextDB(connenctionString);
                }
                // Looks for the discount type by its fixed description; with no match the result
                // is null and a new type is created below.
                var count = db.Database.SqlQuery<Model.Tipodescuento>("select * from tipodescuento where desc_tipodescuento = '" + desc_tipodescuento + "'")?.FirstOrDefault();
                if (count != null)
                {
                    exists = true;
                    idtipodescuento = count.idtipodescuento;
                    // Keeps the first match and deletes any other row with the same description,
                    // so a single discount type with this description remains.
                    var deletecmd = db.Database.ExecuteSqlCommand("delete from tipodescuento where idtipodescuento != @idtipodescuento AND desc_tipodescuento = '" + desc_tipodescuento + "'", new SqlParameter("@idtipodescuento", count.idtipodescuento));
                    logger.Info("Tipos de descuento eliminados: " + deletecmd.ToString());
                }
                if (!exists)
                {
                    // A key of "0" from pConsultas.obtenerIdClaveCliente becomes "01" before it is
                    // checked against the database.
                    string ultimo = pConsultas.obtenerIdClaveCliente(1,null);
                    if (ultimo.Equals("0"))
                    {
                        ultimo = "01";
                    }
                    ultimo = pConsultas.validarSilaClaveyaExisteEnDb(ultimo,db );
                    Model.Tipodescuento t = new Model.Tipodescuento();
                    t.idtipodescuento = ultimo;
                    t.desc_tipodescuento = desc_tipodescuento;
                    // The new type has a zero discount and is hidden.
                    t.descuento = 0M;
                    t.Visible = false;
                    var insertarvariable = db.Tipodescuento.Add(t);
                    db.SaveChanges();
                    idtipodescuento = ultimo;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex,"Error al asignar tipodescuento");
                throw;
            }
            // Returns the kept or newly created key; failures are logged and rethrown.
            return idtipodescuento;
        }
        
    }
}
