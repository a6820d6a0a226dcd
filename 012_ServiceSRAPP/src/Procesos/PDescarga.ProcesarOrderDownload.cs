/*
 * Downloads pending online orders and writes each one into the point-of-sale tables as a check
 * (Tempcheques) with its customer, colonia, delivery address, payment, credit charge, table
 * assignment, kitchen lines and production entries. The method first reads and checks the cloud
 * credentials, pushes the QR menu and fetches the orders. A single loop then builds plain entity
 * objects for each order and passes them to ProcessSR.GuardarVentaSR in one call per order. Folio,
 * check-number, client-id and colonia counters are locals declared outside the loop and advance
 * from order to order, while the database context and several settings are shared instance fields.
 * At the end, the accepted, cancelled and paid-table order ids go to EnviarNotificaciones, and any
 * table checks locked during the run are released.
 */
using Newtonsoft.Json;
using CadConexion;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using ServiceSRAPP.Request;
using ServiceSRAPP.Model;
using ServiceSRAPP.Procesos;
using NLog;
using ServiceSRAPP.Entity;
using ServiceSRAPP.Consultas;
using ServiceSRAPP.Contexto;
using ServiceSRAPP.Enum;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace ServiceSRAPP.Procesos
{
    public partial class PDescarga
    {
        /// <summary>
        /// Runs one full download-and-store cycle. Because the method is async void, the caller
        /// cannot await it and never sees its exceptions. Every failure is caught at the bottom,
        /// logged, and ends the cycle, so the orders after a failing one are not processed in that
        /// call. When dbcontex is null, a fresh ContextDB is built from cadenaSoft.
        /// </summary>
        public async void ProcesarOrderDownload(ContextDB dbcontex, Cadena cadenaSoft, ModelResult pedidosdownloads)
        {
            // Every exception raised from here on ends up in the catch below, which rebuilds the
            // context and logs it. That includes the configuration checks and an error in any
            // single order, and the remaining orders of the cycle are then skipped.
            // usoCuenta is declared here so the catch can release the checks marked in use.
            List<long> usoCuenta = null;
            try
            {
                //verificar internet
                if (!validateInternetConnection())
                {
                    // With no connection nothing is fetched or written. The exception goes
                    // straight to the catch block and is only logged.
                    throw new Exception("Sin conexion a internet");
                }

                // pedidos is filled from the downloaded result by AsignarFolioPedidos, and the
                // whole processing loop walks it. result starts empty and is passed by ref to
                // ObtenerPedidosJson.
                List<Sales> pedidos = new List<Sales>();
                ModelResult result = new ModelResult();
                
                string estacion = "";
                // idturno is the open shift of the station. It stays 0 when no open shift is
                // found, and among the records built here it feeds only the credit
                // (Cuentasporcobrar) row; checks are always written with idturno 0 unless a stored
                // check supplies one.
                long idturno;
                // detallesHorarios is handed by ref to AsignarFolioPedidos. Later it is reused for
                // each order to hold that order's detail lines, sorted by Foliodet and then Order.
                List<SaleDetail> detallesHorarios = new List<SaleDetail>();

                //!!claves requeridas
                cadenaSoftretaurant = cadenaSoft;
                // ConsultaInformacion supplies the cloud credentials (company, account, app key)
                // together with the station and payment-form defaults read further down. The three
                // credentials are copied into instance fields before any cloud call below is made.
                Entity.Parametros3 Datos;
                Datos = ConsultaInformacion();
                companyId = Datos.CompanyId;
                accountId = Datos.AccountId;
                authorizedapp = Datos.AuthorizedApp;

                // Each of the three credentials must be non-empty. A missing one throws a message
                // naming the setting, and the catch only logs it, so nothing is downloaded or
                // written to the database.
                if (String.IsNullOrEmpty(accountId))
                {
                    throw new Exception("AccountId no valido. Revisar la configuración");
                }
                if (String.IsNullOrEmpty(companyId))
                {
                    throw new Exception("Empresa no valida. Revisar la configuración");
                }
                if (String.IsNullOrEmpty(authorizedapp))
                {
                    throw new Exception("Llave no valido. Revisar la configuración");
                }
                
                // The QR menu upload is awaited before orders are requested. Everything after this
                // line runs as the continuation of that await.
                await ProcesarEnvioMenuQR();

                //!!optenr pedidos en base a causa
                logger.Log(LogLevel.Info, "Buscando nuevos pedidos... ");

                // result is passed by ref so ObtenerPedidosJson can replace it. Processing below
                // continues only when it comes back with a message whose status is Ok.
                ObtenerPedidosJson(ref result);

                //provocar conexion
                pConsultas.setdata(dbcontex, cadenaSoft);
                string IDSHorario = "";
                string SQLUpdateFolioSrx = "UPDATE folios SET ultimofolioproduccion={0} WHERE serie=@SerieFolioMo{1}";
                string SQLUpdateOrder = "UPDATE folios SET ultimaorden={0} WHERE serie={1}";
                // When the caller supplies no context, pConsultas.createconection runs and a new
                // ContextDB is opened from the restaurant connection string; otherwise the
                // caller's context is reused. Either way, the shared db field is what every query
                // below uses, and both the catch block and a failed save replace it with a new
                // context.
                if (dbcontex == null)
                {
                    List<string> validacion = pConsultas.createconection(cadenaSoft);
                    string contextostring = cadenaSoft.getConnectionString();
                    db = new ContextDB(contextostring);
                    validacion = null;
                    contextostring = null;
                }
                else
                {
                    db = dbcontex;

                }
                estacion = "";

                //listadatos

                string seriefolio = "";
                string formaPagoDefaultCxc = "";
                string formaPagoDefaultEfectivo = "";
                int foliosHorariosProduccion = 0;
                List<Entity.FormasdePago> ListaFormasDepago = new List<Entity.FormasdePago>();

                // All payment forms are loaded once per cycle. The per-order payment lookups
                // search this in-memory list instead of querying again.
                ListaFormasDepago = db.formasdepago.ToList();

                // Three nested checks mean that a null response, a missing Message or a non-Ok
                // status skips all processing without logging; only the final cleanup runs.
                if (result != null)
                    if (result.Message != null)
                        if (result.Message.Status == Enum.CodeResponse.Ok)
                        {
                            // The NameOrderSR setting is read once per cycle. When its
                            // field_value, trimmed, equals "TRUE", a table order that is already
                            // loaded keeps the table stored on its existing check instead of
                            // taking the order's TableCode.
                            var AppSetting = db.Database.SqlQuery<ServiceSRAPP.Model.App_Setting>(ObtenerClaves.Setting("NameOrderSR")).FirstOrDefault();
                            //asignar folios a los pedidos tomando ultimo de sr
                            AsignarFolioPedidos(ref detallesHorarios, ref pedidos, result);

                            // The order list is passed by ref, so CancelOrdersApps can change or
                            // replace the set of orders before the loop sees it.
                            CancelOrdersApps(ref pedidos);

                            // This local shadows the instance field of the same name for the rest
                            // of the method. It is the counter that numbers new colonias across
                            // all orders of the cycle.
                            int cliente_count = -1;

                            idturno = 0;

                            // The last colonia id in the database is the starting point for
                            // numbering new colonias during this cycle.
                            string idultimacolonia = pConsultas.obtenerUltimoIdcolonia(null);

                            // Both QR flags are read once per cycle. Orders carrying a TableCode
                            // are processed only when both are true; otherwise they are logged and
                            // skipped.
                            var isactiveqr = ValidacionesSoftRestaurant.GetInstance(db, cadenaSoftretaurant, false).UsaMenuQR();
                            var issalesqr = ValidacionesSoftRestaurant.GetInstance(db, cadenaSoftretaurant, false).UploadSalesMenuQR();

                            // An empty last id becomes 1; any other value is parsed as an integer.
                            // With a last id of "57", the first new colonia of the cycle gets
                            // "58". A non-numeric value makes Convert.ToInt32 throw, and the cycle
                            // ends in the catch.
                            cliente_count = Convert.ToInt32(String.IsNullOrEmpty(idultimacolonia) ? "1" : idultimacolonia);

                            logger.Log(LogLevel.Info, "Procesando " + pedidos.Count + " nuevo(s) pedido(s) ");

                            // With no orders, the whole block is skipped, including notifications
                            // and the release of table checks.
                            if (pedidos.Any() && pedidos != null)
                            {
                                ApiPaymentMethod(1);

                                // The station is the configured estacionsrx, or the machine name
                                // when that is empty. It drives the open shift, the folio series,
                                // each detail line's idestacion and the stock check. A multi-area
                                // table order further down can switch it, both for itself and for
                                // every later order of the cycle.
                                estacion = string.IsNullOrEmpty(Datos.estacionsrx) ? Environment.MachineName : Datos.estacionsrx;
                                //obtener datos de tabla tunos

                                if (!string.IsNullOrEmpty(estacion))
                                {
                                    // The open shift is the first Turnos row for the station whose
                                    // cierre is null. When there is none, FirstOrDefault on the
                                    // long projection yields 0.
                                    idturno = db.Turnos.Where(x => x.idestacion == estacion && x.cierre == null).Select(x => x.idturno).FirstOrDefault();
                                }

                                // Fixed payment-form ids are used when the configuration leaves
                                // these two settings empty.
                                formaPagoDefaultCxc = string.IsNullOrEmpty(Datos.idformadepagosrx) ? "VISA" : Datos.idformadepagosrx;
                                formaPagoDefaultEfectivo = string.IsNullOrEmpty(Datos.idpagoefectivosrx) ? "EF" : Datos.idpagoefectivosrx;
                                // seriefolio is the folio series of the station. It is written on
                                // every check and seeds the production folio counter.
                                seriefolio = pConsultas.consultaDatos(estacion, 6, db);
                                //Metodos de pagos listados
                                LstpaymentMethodSRAPPs = JsonConvert.DeserializeObject<List<PaymentMethodSRAPP>>(JsonConvert.SerializeObject(pConsultas.ExecuteQuery(ObtenerClaves.Setting("SQLQueryPaymentMethodSRAPPINI"), "PaymentMethodSRAPP", cadenaSoftretaurant, db)));
                                // foliomaximosrx holds the folio of the check being built; -1
                                // means the next one must be queried from the database. It is set
                                // back to -1 after every order that builds or refreshes a check.
                                int foliomaximosrx = -1;
                                // idseriefolioproduccion is incremented before each check is built
                                // and stored as that check's orden. The first check of the cycle
                                // therefore gets 2, the next 3, and so on.
                                int idseriefolioproduccion = 1;
                                // numcheque starts at 1 and is incremented for each delivery or
                                // pickup order, so the first such order gets 2. A table order sets
                                // it to 0 or to the stored check number, and the next delivery
                                // order continues from that value plus 1.
                                int numcheque = 1;
                                Colonias datoscolonia = new Colonias();
                                // datoscliente, temp_pagos and temp_tarjetas are rebuilt for each
                                // order below, so no customer, payment or card of an earlier
                                // order reaches a later order's save.
                                Clientes datoscliente = new Clientes();
                                Cuentasporcobrar datoscxc = new Cuentasporcobrar();
                                Direccionesdomicilio datosdomicilio = new Direccionesdomicilio();
                                Tempcheques cheque = new Tempcheques();
                                Tempchequespagos temp_pagos = new Tempchequespagos();
                                Tempnumerostarjetas temp_tarjetas = new Tempnumerostarjetas();
                                List<bitacorasistema> bitacoras = new List<bitacorasistema>();
                                List<Tempcheqdet> datosdetalle = new List<Tempcheqdet>();
                                List<TempcheqdetAuthSrx> datosdetalleAuthSrx = new List<TempcheqdetAuthSrx>();
                                List<Tempcheqdet> datosdetallepublic = new List<Tempcheqdet>();
                                List<MesasAsignadas> mesasasignada = new List<MesasAsignadas>();
                                List<Mesas> mesas = new List<Mesas>();
                                // idclientedefault stays -1 until the first order, which asks
                                // obtenerIdClaveClienteInt64 for a base. Every later order adds 1,
                                // so a client id is generated for each order even when the diner
                                // already exists.
                                long idclientedefault = -1;
                                Colonias iddefaultcolonia = new Colonias();
                                List<Productosenproduccion> productosEnProduccion = new List<Productosenproduccion>();
                                // usoCuenta collects the folios of table checks marked in use
                                // during the loop. All of them are released together after the
                                // notifications are sent, or in the catch when the cycle fails.
                                usoCuenta = new List<long>();
                                // These three id lists feed EnviarNotificaciones.
                                // pedidosURLAceptados holds accepted or already-loaded orders,
                                // pedidosComedorAceptados holds orders whose status is Canceled,
                                // and pedidosMesasAceptadas holds saved table orders that are
                                // paid.
                                List<string> pedidosComedorAceptados = new List<string>();
                                List<string> pedidosURLAceptados = new List<string>();
                                List<string> pedidosMesasAceptadas = new List<string>();
                                Parametros2 paramsincronizacion = null;

                                foreach (var sale in pedidos)
                                {

                                    // Parametros2 is read fresh for each order, so its foliocxc
                                    // reflects what the previous successful save wrote back. A
                                    // credit order increments it in memory, and only a successful
                                    // save persists it.
                                    paramsincronizacion = db.Parametros2.FirstOrDefault();

                                    // These collections are rebuilt for each order so that rows
                                    // from one order never reach the next order's save.
                                    mesasasignada = new List<MesasAsignadas>();
                                    productosEnProduccion = new List<Productosenproduccion>();
                                    bitacoras = new List<bitacorasistema>();
                                    datoscxc = new Cuentasporcobrar();
                                    datoscliente = new Clientes();
                                    temp_pagos = new Tempchequespagos();
                                    temp_tarjetas = new Tempnumerostarjetas();
                                    datosdetalle = new List<Tempcheqdet>();
                                    datosdetallepublic = new List<Tempcheqdet>();
                                    datosdetalleAuthSrx = new List<TempcheqdetAuthSrx>();
                                    productosEnProduccion = new List<Productosenproduccion>();
                                    mesasasignada = new List<MesasAsignadas>();
                                    mesas = new List<Mesas>();
                                    // Orders without a DinerId are skipped before any client id is
                                    // generated. sale.Diner itself must already be non-null at
                                    // this point.
                                    if (sale.Diner.DinerId == null)
                                    {
                                        continue;
                                    }
                                    // Colonia and address start null for each order. They stay
                                    // null when the order carries no district or no
                                    // DinerAddressId, and GuardarVentaSR receives them as null.
                                    datoscolonia = null;
                                    datosdomicilio = null;
                                    var diner = sale.Diner;


                                    bool nuevocliente = true;
                                    bool nuevacolonia = true;
                                    bool nuevodomicilio = true;
                                    string generaAddresId = "";
                                    string generaidcliente = "";
                                    string idclientedirecciones = "";
                                    string idcolonia = "";

                                    // This sets the instance field, not the local counter declared
                                    // above. Colonia numbering therefore keeps running across
                                    // orders.
                                    this.cliente_count = 0;

                                    // AppIdFlow defaults to 1 and is replaced by the workspace app
                                    // id when GetApplicationApp returns Ok with an app for the order's
                                    // ApplicationKey. It selects the restaurant area and the
                                    // payment forms allowed for that app.
                                    int AppIdFlow = 1;

                                    var app = GetApplicationApp(sale.ApplicationKey, true);

                                    if (app.Message.Status == Enum.CodeResponse.Ok && app.Object != null)
                                    {
                                        var workspace_app = (Model.Workspace_Apps)app.Object;

                                        AppIdFlow = workspace_app.idapp;

                                    }


                                    //generar id cliente en sr si es nuevo
                                    if (idclientedefault == -1)
                                    {
                                        idclientedefault = obtenerIdClaveClienteInt64();
                                        generaidcliente = generarIdcliente(idclientedefault, 1);
                                    }
                                    else
                                    {
                                        idclientedefault++;
                                        generaidcliente = generarIdcliente(idclientedefault, 1);
                                    }
                                    //verificamos existencia del cliente
                                    if (diner.DinerId != null)
                                        nuevocliente = pConsultas.existeEnBd(diner.DinerId, 1, db);

                                    //verificamos existencia de colonia
                                    if (diner.Address.District != null)
                                        nuevacolonia = pConsultas.existeEnBd(diner.Address.District, 2, db);

                                    //verificamos la existencia del domicilio
                                    if (diner.Address.DinerAddressId != null)
                                        nuevodomicilio = pConsultas.existeEnBd(diner.Address.DinerAddressId, 4, db);                                   

                                    // Only "-", "(", ")" and "+" are removed, so "+52 (55)
                                    // 1234-5678" becomes "52 55 12345678" with its spaces kept.
                                    // The same cleanup is applied to sale.Phone further down.
                                    if (!string.IsNullOrWhiteSpace(diner.Mobile))
                                    {
                                        diner.Mobile = diner.Mobile.Replace("-", "").Replace("(", "").Replace(")", "").Replace("+", "");
                                    }

                                    //validar insercion cliente nuevo
                                    if (nuevacolonia)
                                    {
                                        // When the district lookup returned true, the existing
                                        // colonia id is fetched through consultaDatos with 2 and
                                        // the record is flagged IsNew = false. When it returned
                                        // false, the else branch numbers a new colonia from the
                                        // running counter and flags it IsNew = true.
                                        if (diner.Address.District != null)
                                        {
                                            datoscolonia = new Colonias();
                                            idcolonia = pConsultas.consultaDatos(diner.Address.District, 2, db);                                                                                        
                                            datoscolonia.IsNew = false;
                                        }
                                    }
                                    else
                                    {
                                        // The test passes whenever District is non-null.
                                        if ((diner.Address.District != null) || (!string.IsNullOrEmpty(diner.Address.District)))
                                        {
                                            datoscolonia = new Colonias();
                                            // The shared counter is incremented, so two orders in
                                            // one cycle with different new districts get
                                            // consecutive ids, for example "58" and "59". The
                                            // district text becomes the description, with tipo 1.
                                            cliente_count = cliente_count + 1;
                                            idcolonia = cliente_count.ToString();                                            
                                            datoscolonia.idcolonia = cliente_count.ToString();                                                                                        
                                            datoscolonia.descripcion = diner.Address.District;
                                            datoscolonia.tipo = 1;
                                            datoscolonia.IsNew = true;
                                        }
                                    }                                    

                                    // The name is FirstName and LastName joined by one space. It
                                    // is stored both as nombre and as contacto.
                                    string name = diner.FirstName + " " + diner.LastName;

                                    //cambio de validacion para clientes que ya existen y no tienen info completa de la orden pero si el dinerID
                                    if (nuevocliente)
                                    {
                                        // When the diner lookup returned true, the client fields
                                        // are refreshed and flagged IsNew = false only if
                                        // VerificaDatosClientes also returns true. Otherwise
                                        // datoscliente stays the empty object made for this
                                        // order, which GuardarVentaSR leaves alone.
                                        bool verificardatos = VerificaDatosClientes(diner.Birthday, diner.Email, name, diner.Mobile, name, diner.DinerId, db);

                                        if (verificardatos)
                                        {
                                            datoscliente.idcliente = generaidcliente;
                                            datoscliente.dinerid = diner.DinerId;
                                            datoscliente.cumpleaños = diner.Birthday;
                                            datoscliente.email = diner.Email;
                                            datoscliente.nombre = name;
                                            datoscliente.telefono1 = diner.Mobile;
                                            datoscliente.contacto = name;
                                            datoscliente.IsNew = false;
                                        }

                                    }
                                    else
                                    {
                                        // When the diner lookup returned false, a complete client
                                        // record is built with the generated id and fixed
                                        // defaults: no credit limit, no discount, credit type 1,
                                        // country MEXICO and the current time as fechaalta. It is
                                        // flagged IsNew = true.
                                        datoscliente.idcliente = generaidcliente;
                                        datoscliente.dinerid = diner.DinerId;
                                        datoscliente.cumpleaños = diner.Birthday;
                                        datoscliente.email = diner.Email;
                                        datoscliente.nombre = name;
                                        datoscliente.telefono1 = diner.Mobile;
                                        datoscliente.contacto = name;
                                        datoscliente.idtipocliente = "1";
                                        datoscliente.direccion = "";
                                        datoscliente.codigopostal = diner.Address.ZipCode;
                                        datoscliente.poblacion = diner.Address.Municipality;
                                        datoscliente.estado = "";
                                        datoscliente.pais = "MEXICO";
                                        datoscliente.idpais_SAT = "MEX";
                                        datoscliente.rfc = "";
                                        datoscliente.curp = "";
                                        datoscliente.limitedecredito = 0;
                                        datoscliente.limitecreditodiario = 0;
                                        datoscliente.descuento = 0;
                                        datoscliente.notas = "";
                                        //Valor por defecto
                                        datoscliente.foliofiscal = "";
                                        datoscliente.idtipodescuento = "";
                                        datoscliente.tipofacturacion = 0;
                                        datoscliente.procesadoweb = false;
                                        datoscliente.nocobrarimpuestos = false;
                                        datoscliente.femextipocliente = 0;
                                        datoscliente.tipocredito = 1;
                                        datoscliente.fechaalta = DateTime.Now;
                                        datoscliente.oblig_tributarias = "";
                                        datoscliente.IsNew = true;
                                    }
                                    //obtener el max id para padre
                                    int iddirecciondomicilio = pConsultas.obtenerIds(6, "", db);

                                    //obtner iddireccion
                                    string idcliente_direcciones = string.Empty;
                                    // Only orders with a DinerAddressId get an address key,
                                    // produced by cortarClave from that id with 13. The text built
                                    // into idclientedirecciones joins Identifier and Reference
                                    // with " - ".
                                    if (!string.IsNullOrEmpty(diner.Address.DinerAddressId))
                                    {
                                        idclientedirecciones = diner.Address.Identifier + " - " + diner.Address.Reference;
                                        generaAddresId = cortarClave(diner.Address.DinerAddressId, 13);
                                    }
                                    // The address owner is the stored client found through
                                    // consultaDatos with 7 when the diner lookup returned true.
                                    // Otherwise it is the freshly generated client id.
                                    if (nuevocliente)
                                    {
                                        idcliente_direcciones = pConsultas.consultaDatos(diner.DinerId, 7, db);
                                    }
                                    else
                                    {
                                        idcliente_direcciones = generaidcliente;
                                    }


                                    // The test passes whenever DinerAddressId is non-null. The
                                    // address record is built only in that case.
                                    if ((diner.Address.DinerAddressId != null) || (!string.IsNullOrEmpty(diner.Address.DinerAddressId)))
                                    {
                                        // When the address lookup returned true,
                                        // VerificaDatosDomicilio fills Domicilio, and its
                                        // Iddireccion becomes the key of the row. The row is
                                        // flagged IsNew = false and linked to the colonia id
                                        // chosen above.
                                        if (nuevodomicilio)
                                        {
                                            string iddireccion = diner.Address.DinerAddressId;
                                            string cruzamiento = diner.Address.Intersection;
                                            string referencia = diner.Address.Reference;
                                            string ciudad = diner.Address.City;
                                            string numerointerior = diner.Address.InternalNumber;
                                            string calle = diner.Address.Street;
                                            string numeroexterior = diner.Address.Number;
                                            string delegacion = diner.Address.Municipality;
                                            string identifier = diner.Address.Identifier;
                                            string codigopostal = diner.Address.ZipCode;

                                            Address Domicilio = new Address();

                                            bool resultadogenerador = VerificaDatosDomicilio(iddireccion, cruzamiento, referencia, ciudad, numerointerior, calle, numeroexterior, delegacion, identifier, codigopostal, ref Domicilio);
                                            diner.Address.Iddireccion = Domicilio.Identifier;

                                            datosdomicilio = new Direccionesdomicilio();
                                            datosdomicilio.idcolonia = idcolonia;
                                            datosdomicilio.dineraddressid = diner.Address.DinerAddressId;
                                            datosdomicilio.cruzamiento1 = diner.Address.Intersection;
                                            datosdomicilio.referencia = diner.Address.Reference;
                                            datosdomicilio.ciudad = diner.Address.City;
                                            datosdomicilio.numerointerior = diner.Address.InternalNumber;
                                            datosdomicilio.calle = diner.Address.Street;
                                            datosdomicilio.numeroexterior = diner.Address.Number;
                                            datosdomicilio.idcliente = idcliente_direcciones;
                                            datosdomicilio.iddireccion = Domicilio.Iddireccion;
                                            datosdomicilio.delegacion = diner.Address.Municipality;
                                            datosdomicilio.district = diner.Address.District;
                                            datosdomicilio.codigopostal = diner.Address.ZipCode;
                                            datosdomicilio.IsNew = false;

                                            Domicilio = null;
                                        }
                                        else
                                        {
                                            // For an address the lookup did not report, a
                                            // non-empty owner id replaces the generated client id.
                                            // The row is then keyed by the cortarClave result and
                                            // flagged IsNew = true.
                                            if (!string.IsNullOrEmpty(idcliente_direcciones))
                                            {
                                                generaidcliente = idcliente_direcciones;
                                            }
                                            if (!nuevodomicilio)
                                            {
                                                diner.Address.Iddireccion = generaAddresId;
                                                datosdomicilio = new Direccionesdomicilio();
                                                datosdomicilio.idcliente = generaidcliente;
                                                datosdomicilio.idcolonia = idcolonia;
                                                datosdomicilio.cruzamiento1 = diner.Address.Intersection;
                                                datosdomicilio.referencia = diner.Address.Reference;
                                                datosdomicilio.ciudad = diner.Address.City;
                                                datosdomicilio.numerointerior = diner.Address.InternalNumber;
                                                datosdomicilio.calle = diner.Address.Street;
                                                datosdomicilio.numeroexterior = diner.Address.Number;
                                                datosdomicilio.delegacion = diner.Address.Municipality;
                                                datosdomicilio.iddireccion = generaAddresId;
                                                datosdomicilio.codigopostal = diner.Address.ZipCode;
                                                datosdomicilio.district = diner.Address.District;
                                                datosdomicilio.dineraddressid = diner.Address.DinerAddressId;
                                                datosdomicilio.IsNew = true;
                                            }
                                        }
                                    }

                                    string estatusSaleRestaurantId = "";

                                    List<VistaNuevosDetalles> lstTempcheqdets = null;
                                    List<VistaNuevosDetalles> lstTempcheqdetsAuthsrx = null;

                                    // Orders with status Canceled, and orders without a diner,
                                    // skip building, saving and the notification lists. Only the
                                    // per-order references at the end of the loop are cleared for
                                    // them.
                                    if (sale.ESaleStatus != (int)ESaleStatus.Canceled && sale.Diner != null)
                                    {

                                        if (!string.IsNullOrWhiteSpace(sale.TableCode) && (!isactiveqr || !issalesqr))
                                        {
                                            logger.Info("User eMenu y/o SincronizarVentasEmenu esta deshabilitado y existen cuentas eMenu pendientes de descargar.");
                                            continue;
                                        }

                                        // tempcheque stays null for an order that is already
                                        // loaded and not rebuilt. That skips the save, and the
                                        // order is only reported as accepted.
                                        lstTempcheqdets = null;
                                        Tempcheques tempcheque = null;

                                        estatusSaleRestaurantId = sale.SaleRestaurantId;

                                        if(!string.IsNullOrWhiteSpace(sale.Phone)){
                                            sale.Phone = sale.Phone.Replace("-", "").Replace("(", "").Replace(")", "").Replace("+", "");
                                        }


                                        //Comprobar si la orden ya esta cargada
                                        bool read = false;
                                        bool existsEnBd = false;
                                        // An order counts as read when a Tempcheques row with its
                                        // SaleRestaurantId exists. For such orders, existeEnBd
                                        // with 5 gives a second test that decides whether a table
                                        // order is processed again.
                                        var tempchequeEnBd = db.Tempcheques.Where(x => x.salerestaurantid == sale.SaleRestaurantId).FirstOrDefault();
                                        read = tempchequeEnBd != null;
                                        if (read)
                                        {
                                            existsEnBd = pConsultas.existeEnBd(sale.SaleRestaurantId, 5, db);
                                        }

                                        // A check is built for a new order, or for an
                                        // already-loaded table order whose second lookup returned
                                        // false. Any other read order only goes to the accepted
                                        // list.
                                        if (!read || (!string.IsNullOrWhiteSpace(sale.TableCode) && !existsEnBd)) { 

                                            string TipoPagoSrx = "";

                                            tempcheque = new Tempcheques();
                                            if (read)
                                            {
                                                // A re-read table order reuses the entity found
                                                // above and takes its folio from obtenerIds with 7.
                                                // The table-status and pending-movement checks run
                                                // before UsarCuenta, so an order skipped by them is
                                                // never marked in use.
                                                tempcheque = tempchequeEnBd;
                                                foliomaximosrx = pConsultas.obtenerIds(7, sale.SaleRestaurantId, db);//obtener folio buscando por salerestaurant
                                                if (!string.IsNullOrWhiteSpace(sale.TableCode))
                                                {
                                                    var table_status = pConsultas.consultaDatos(foliomaximosrx.ToString(), 14, db);
                                                    // Status "1" from consultaDatos with 14 means, as
                                                    // the log text states, that the check is blocked in
                                                    // the dining room. The order is skipped for this
                                                    // cycle.
                                                    if (table_status == "1")
                                                    {
                                                        logger.Log(LogLevel.Info, "Cuenta " + foliomaximosrx.ToString() + " bloqueada en comedor, no se procesará en este momento ");
                                                        continue;
                                                    }

                                                    if (validaMovtosPendientes(sale.SaleRestaurantId))
                                                    {
                                                        logger.Log(LogLevel.Info, "Cuenta " + foliomaximosrx.ToString() + " con movimientos pendientes por subir, no se procesará en este momento ");
                                                        continue;
                                                    }

                                                    // UsarCuenta with true marks the check as in use
                                                    // while it is rewritten. Its folio is recorded in
                                                    // usoCuenta so the same call with false can release
                                                    // it after the loop.
                                                    OperacionesSoftRestaurant.GetInstance(db, cadenaSoftretaurant, false).UsarCuenta(new List<long> { foliomaximosrx }, true);
                                                    usoCuenta.Add(foliomaximosrx);
                                                }
                                            }
                                            else
                                            {
                                                // A new table order is skipped when existeEnBd with
                                                // 6 reports its table, which the log describes as
                                                // occupied.
                                                if (!string.IsNullOrWhiteSpace(sale.TableCode) && pConsultas.existeEnBd(sale.TableCode, 6, db))
                                                {
                                                    logger.Log(LogLevel.Info, "Cuenta " + sale.SaleRestaurantId + " con mesa " + sale.TableCode + " ocupada, no se procesará en este momento ");
                                                    continue;
                                                }
                                                // With foliomaximosrx at -1, the folio comes from
                                                // obtenerIds with 1. The plus-one branch is taken
                                                // only when a skipped re-read order left its folio
                                                // here before the reset; for example, a leftover 120
                                                // gives the next new order folio 121.
                                                if (foliomaximosrx == -1)
                                                    foliomaximosrx = pConsultas.obtenerIds(1, "", db);
                                                else
                                                    foliomaximosrx = foliomaximosrx + 1;
                                            }

                                            string idcliente = "";
                                            string idarearestaurant = "";
                                            string xidempresa = "";
                                            string iddireccion = "";
                                            string estacion_desde = "";
                                            string tipoDescuento = "";
                                            string comentariodescuento = "";

                                            // The incremented value becomes this check's orden.
                                            idseriefolioproduccion++;

                                            // An existing check keeps its stored client. A new one
                                            // takes the client found by DinerId, or the client id
                                            // built for this order when that lookup returns "".
                                            if (tempchequeEnBd != null)
                                            {
                                                idcliente = tempchequeEnBd.idcliente;
                                            }
                                            else
                                            {
                                                idcliente = pConsultas.consultaDatos(sale.Diner.DinerId, 3, db);
                                                if (idcliente == "")
                                                {
                                                    idcliente = datoscliente.idcliente;
                                                }
                                            }
                                            // Delivery and pickup orders look up their area by a
                                            // key of service code, app id and application name. A
                                            // pickup order from app id 4 named "Web" gives
                                            // "3,4,Web", and the same order for delivery gives
                                            // "2,4,Web". Table orders use the area bound to the
                                            // table through lookup 9.
                                            if (string.IsNullOrWhiteSpace(sale.TableCode))
                                            {   
                                                if (sale.IsToGoOrder)
                                                    estacion_desde = "3,"+ AppIdFlow + "," + sale.Application;
                                                else
                                                    estacion_desde = "2," + AppIdFlow + "," + sale.Application;

                                                idarearestaurant = pConsultas.consultaDatos(estacion_desde, 4, db);
                                            }
                                            else
                                            {
                                                idarearestaurant = pConsultas.consultaDatos(sale.TableCode, 9, db);
                                            }

                                            // The company id comes from consultaDatos with 5 and
                                            // an empty key. It is written on the check, the credit
                                            // row and the stock check.
                                            xidempresa = pConsultas.consultaDatos("", 5, db);

                                            // Delivery and pickup orders take the next running
                                            // check number. A table order gets 0 when new, or its
                                            // stored number from obtenerIds with 8 when re-read.
                                            if (string.IsNullOrWhiteSpace(sale.TableCode))
                                            {
                                                if (numcheque == -1)
                                                    numcheque = pConsultas.obtenerIds(3, "", db);
                                                else
                                                    numcheque = numcheque + 1;
                                            }
                                            else
                                            {
                                                numcheque = 0;
                                                if (read)
                                                {
                                                    numcheque = pConsultas.obtenerIds(8, sale.SaleRestaurantId, db);
                                                }
                                            }

                                            // iddireccion is taken from the address row built for
                                            // this order. That row exists only when the address
                                            // carried a DinerAddressId; without it iddireccion stays
                                            // empty.
                                            if (sale.Diner.Address.Identifier != null && datosdomicilio != null)
                                            {
                                                iddireccion = datosdomicilio.iddireccion;
                                            }

                                            // A missing FoodOrder becomes 0, so the stock check
                                            // below receives "0" for it. A missing discount becomes
                                            // 0 as well, as for a sale whose JSON leaves it out.
                                            if(sale.FoodOrder == null) sale.FoodOrder = 0;
                                            if(sale.Disccount == null) sale.Disccount = 0;

                                            // With a discount, the type comes from
                                            // asignarTipodeDescuento and the criterion is set to
                                            // percentage, because the sale's discount amount is
                                            // converted to a percent further down.
                                            if (sale.Disccount > 0)
                                            {
                                                //Guardamos los valores de los enumeradores, son dos tipos de descuento pueden ser o 1 descuento en $ o bien 2 descuento en %
                                                tipoDescuento = asignarTipodeDescuento();
                                                comentariodescuento = "Descuento en " + sale.Application;
                                                tempcheque.descuentocriterio = (int)CriterioDescuento.DescuentoEnPorcentaje;
                                            }
                                            else
                                            {
                                                tipoDescuento = "";
                                                comentariodescuento = "";
                                            }

                                            tempcheque.salerestaurantid = sale.SaleRestaurantId;

                                            tempcheque.foodorder = sale.FoodOrder;

                                            tempcheque.telefonousadodomicilio = sale.Phone;
                                            tempcheque.timemarktoconfirmed = sale.TimeMarkToConfirmed;
                                            tempcheque.timemarktodelivery = sale.TimeMarkToDelivery;
                                            tempcheque.timemarktodeliveryarrive = sale.TimeMarkToDeliveryArrive;
                                            tempcheque.esalestatus = sale.ESaleStatus;
                                            tempcheque.numerotarjeta = string.Empty;
                                            TipoPagoSrx = string.Empty;
                                            FormasdePago fp = new FormasdePago();
                                            if (tempchequeEnBd != null && !string.IsNullOrWhiteSpace(sale.TableCode))
                                            {
                                                tempcheque.observaciones = tempchequeEnBd.observaciones;
                                            }


                                            //validar si el pedido tiene forma de pago asignada
                                            //cargar forma de pago asignada por el cliente

                                            if (sale.PaymentMethod != null)
                                            {
                                                // The area-to-payment-form table is optional. The
                                                // sysobjects query with type 'U' tests whether that
                                                // user table exists before it is read.
                                                var sale_Area = this.db.Database.SqlQuery<object>("SELECT * FROM sysobjects WHERE name='formasdepago_app_area' and type='U'").FirstOrDefault();

                                                if (sale_Area != null)
                                                {
                                                    // Only an unambiguous mapping is used: exactly one
                                                    // payment form for this area and app. Zero or
                                                    // several leave TipoPagoSrx empty, so the provider
                                                    // mapping below is tried instead.
                                                    var ListIdFormaDePagos = db.Database.SqlQuery<string>("SELECT FKidformadepago FROM formasdepago_app_area WHERE FKidarearestaurant = @idarearestaurant AND FKapp_id = @idapp",
                                                        new SqlParameter("@idarearestaurant", idarearestaurant ?? string.Empty),
                                                        new SqlParameter("@idapp", AppIdFlow)).ToList();

                                                    if (ListIdFormaDePagos != null)
                                                    {
                                                        if (ListIdFormaDePagos.Count == 1)
                                                        {
                                                            TipoPagoSrx = ListIdFormaDePagos.FirstOrDefault();

                                                            fp = ListaFormasDepago.Where(x => x.idformadepago == TipoPagoSrx).FirstOrDefault();

                                                        }
                                                    }
                                                }

                                                // Only the first payment method of the order is
                                                // considered. Its PaymentReferenceID is matched
                                                // against APIid in LstpaymentMethodSRAPPs and must
                                                // be numeric for Convert.ToInt32. A match sets both
                                                // the form id and the FormasdePago used for the
                                                // credit tests.
                                                PaymentMethod datapaymenthod = sale.PaymentMethod.FirstOrDefault();
                                                if (!String.IsNullOrEmpty(datapaymenthod?.PaymentReferenceID) && string.IsNullOrEmpty(TipoPagoSrx))
                                                {
                                                    PaymentMethodSRAPP formadepago = LstpaymentMethodSRAPPs.Where(x => x.APIid == Convert.ToInt32(datapaymenthod.PaymentReferenceID)).FirstOrDefault();

                                                    if (formadepago != null)
                                                    {
                                                        TipoPagoSrx = formadepago.idformadepago;
                                                        fp = ListaFormasDepago.Where(x => x.idformadepago == formadepago.idformadepago).FirstOrDefault();
                                                    }


                                                }

                                                // The payment note is appended with carriage returns
                                                // and line feeds removed, so observaciones stays on
                                                // one line. Paid and unpaid orders get different
                                                // prefixes.
                                                if (sale.IsPaid)
                                                {
                                                    tempcheque.observaciones += "CUENTA PAGADA - FORMA DE PAGO: " + sale.PaymentMethod?.FirstOrDefault()?.PaymentReference?.Replace("\r", string.Empty).Replace("\n", string.Empty);
                                                }
                                                else
                                                {
                                                    tempcheque.observaciones += "FORMA DE PAGO ELEGIDA POR EL CLIENTE: " + sale.PaymentMethod?.FirstOrDefault()?.PaymentReference?.Replace("\r", string.Empty).Replace("\n", string.Empty);
                                                }
                                            }

                                            // fecha is the order's own date, while DateDownload
                                            // records the local time of this download.
                                            tempcheque.fecha = sale.Date;
                                            tempcheque.DateDownload = DateTime.Now;

                                            // The same folio is written on the check and back onto
                                            // sale.Folio.
                                            tempcheque.folio = (long)foliomaximosrx;

                                            sale.Folio = (long)foliomaximosrx;

                                            tempcheque.pagado = sale.IsPaid;

                                            // The reference is the sale's PaymentReference, else
                                            // the first payment method's Reference, else an empty
                                            // string.
                                            tempcheque.paymentreference = sale.PaymentReference ?? sale.PaymentMethod?.FirstOrDefault()?.Reference ?? string.Empty;

                                            // For example, Subtotal 90 and Disccount 10 give
                                            // subtotalsinDesc 100, calcularPorc 1000 and desempe
                                            // 10, meaning 10 percent. Without a discount, the
                                            // check's existing descuento, or 0, is kept.
                                            decimal? desempe = tempcheque.descuento ?? 0;

                                            if (sale.Disccount > 0)
                                            {
                                                decimal? subtotalsinDesc = sale.Subtotal + sale.Disccount;
                                                decimal? calcularPorc = sale.Disccount * 100;
                                                desempe = calcularPorc / subtotalsinDesc;
                                            }

                                            tempcheque.descuento = desempe.Value;
                                            // The stored subtotal is the pre-discount amount, 100
                                            // in the example above. subtotalcondescuento, set
                                            // further down, is Subtotal minus Disccount, which
                                            // gives 80.
                                            tempcheque.subtotal = sale.Disccount + sale.Subtotal;
                                            tempcheque.totalimpuesto1 = sale.Tax;
                                            tempcheque.propina = sale.Tips;
                                            tempcheque.cancelado = sale.IsCanceled;
                                            tempcheque.total = sale.Total;
                                            tempcheque.propinatarjeta = 0;
                                            // Convert.ToInt32 on a null string returns 0, so
                                            // orders without a payment method store 0 here.
                                            tempcheque.paymentmethod_id = Convert.ToInt32(sale.PaymentMethod?.FirstOrDefault()?.PaymentReferenceID);
                                            datoscxc = null;

                                            // For traditional credit, the next foliocxc is taken
                                            // in memory and a Cuentasporcobrar row is built. The
                                            // row holds the total as a negative amount (Total 250
                                            // gives importe -250) and is tied to the check folio,
                                            // the open shift and the client. On the check, the
                                            // total is booked under otros and the tip as a card
                                            // tip.
                                            if (fp.tipo == (int)TipoFormaPago.CREDITO && fp.subtipo == (int)SubTipoFormaPago.CREDITOTRADICIONAL)
                                            {
                                                paramsincronizacion.foliocxc =  paramsincronizacion.foliocxc + 1;
                                                datoscxc = new Cuentasporcobrar();
                                                datoscxc.fecha = DateTime.Now;
                                                datoscxc.cancelado = false;
                                                datoscxc.pagada = false;
                                                datoscxc.foliocuenta = foliomaximosrx.ToString();
                                                datoscxc.idturno = Convert.ToInt32(idturno);
                                                datoscxc.idcliente = idcliente;
                                                datoscxc.importe = -1 * sale.Total.Value;
                                                datoscxc.folio = paramsincronizacion.foliocxc;
                                                datoscxc.idsecundario = "";
                                                datoscxc.nota = "";
                                                datoscxc.usuariocancelo = "";
                                                datoscxc.propina = 0;
                                                datoscxc.idempresa = xidempresa;
                                                datoscxc.salerestauranId = sale.SaleRestaurantId;
                                                datoscxc.IsNew = true;
                                                tempcheque.otros = sale.Total;
                                                tempcheque.efectivo = 0;
                                                tempcheque.tarjeta = 0;
                                                tempcheque.propina = 0;
                                                tempcheque.propinatarjeta = sale.Tips;
                                            }
                                            // Credit subtypes above the traditional one also book
                                            // the total under otros and the tip as a card tip, but
                                            // no credit row is created.
                                            else if (fp.tipo == (int)TipoFormaPago.CREDITO && fp.subtipo > (int)SubTipoFormaPago.CREDITOTRADICIONAL)
                                            {
                                                tempcheque.otros = sale.Total;
                                                tempcheque.efectivo = 0;
                                                tempcheque.tarjeta = 0;
                                                tempcheque.propina = 0;
                                                tempcheque.propinatarjeta = sale.Tips;
                                            }
                                            else if (sale.PaymentMethod != null && string.IsNullOrWhiteSpace(sale.TableCode))
                                            {   
                                                if(Convert.ToInt32(sale.PaymentMethod?.FirstOrDefault()?.PaymentReferenceID) != 2
                                                && Convert.ToInt32(sale.PaymentMethod?.FirstOrDefault()?.PaymentReferenceID) != 6)
                                                {
                                                    tempcheque.tarjeta = sale.Total;
                                                    tempcheque.efectivo = 0;
                                                    tempcheque.propina = 0;
                                                    tempcheque.otros = 0;
                                                    tempcheque.propinatarjeta = sale.Tips;
                                                }else{
                                                    tempcheque.tarjeta = 0;
                                                    tempcheque.efectivo = sale.Total;
                                                    tempcheque.propina = sale.Tips;
                                                    tempcheque.otros = 0;
                                                    tempcheque.propinatarjeta = 0;
                                                }    
                                            }
                                            else
                                            {
                                                tempcheque.tarjeta = 0;
                                                tempcheque.efectivo = 0;
                                                tempcheque.otros = 0;
                                                tempcheque.propina = 0;
                                                tempcheque.propinatarjeta = 0;
                                            }

                                            tempcheque.razoncancelado = sale.Reason;

                                            tempcheque.idcliente = idcliente;
                                            tempcheque.statusSR = 0;

                                            tempcheque.propinafoliomovtocaja = 0;
                                            tempcheque.impresiones = 0;
                                            tempcheque.reabiertas = 0;
                                            tempcheque.folionotadeconsumo = 0;


                                            // Delivery and pickup checks start unprinted and
                                            // unsent, with every flag false. Pickup orders get the
                                            // carry-out service type and a note that says whether
                                            // they are paid.
                                            if (string.IsNullOrWhiteSpace(sale.TableCode))
                                            {
                                                tempcheque.impreso = false;
                                                tempcheque.facturado = false;
                                                tempcheque.notadeconsumo = false;
                                                tempcheque.propinapagada = false;
                                                tempcheque.propinamanual = false;
                                                tempcheque.cuentaenuso = false;
                                                tempcheque.comisionpagada = false;
                                                tempcheque.callcenter = false;
                                                tempcheque.enviado = false;
                                                tempcheque.EnviadoRW = false;
                                                tempcheque.comandaimpresacancelada = false;

                                                if (sale.IsToGoOrder)
                                                {
                                                    tempcheque.tipodeservicio = (int)ETipoDeServicio.Llevar;
                                                    tempcheque.tipoventarapida = (int)ETipoVentaRapida.PagarSeRecoge;
                                                    tempcheque.idclientedomicilio = "";
                                                    if (!sale.IsPaid)
                                                    {
                                                        tempcheque.observaciones += " -  POR PAGAR SE RECOGE EN SITIO";
                                                    }
                                                    else
                                                    {
                                                        tempcheque.observaciones += " - PAGADO SE RECOGE EN SITIO";
                                                    }
                                                    tempcheque.cambiorepartidor = 0;
                                                }
                                                else
                                                {
                                                    // The driver's change is the cash the customer pays
                                                    // with minus the total: 200 against a total of 150
                                                    // gives 50. If either value is null, the result is
                                                    // null.
                                                    decimal? cambioRep = sale.CashPaymentWith - sale.Total;
                                                    tempcheque.cambiorepartidor = cambioRep;
                                                    tempcheque.tipodeservicio = (int)ETipoDeServicio.Domicilio;
                                                }
                                            }
                                            else
                                            {
                                                // Table orders become open-table checks. A check
                                                // without a waiter gets the table's waiter from
                                                // lookup 12, and any payment method marks it printed
                                                // and closed now.
                                                tempcheque.tipoventarapida = (int)ETipoVentaRapida.AbiertosMesas;
                                                tempcheque.tipodeservicio = (int)ETipoDeServicio.RestauranteMesas;

                                                tempcheque.impreso = false;
                                                tempcheque.impresiones = 0;

                                                if (string.IsNullOrEmpty(tempcheque.idmesero))
                                                {
                                                    tempcheque.idmesero = pConsultas.consultaDatos(sale.TableCode, 12, db);
                                                }
                                                if (sale.PaymentMethod != null)
                                                {
                                                    tempcheque.impreso = true;
                                                    tempcheque.cierre = DateTime.Now;
                                                }

                                            }

                                            tempcheque.pedidovistosrx = false;
                                            tempcheque.idarearestaurant = idarearestaurant;

                                            // The production order number, station series, check
                                            // number, address, station and company are written
                                            // here. The shift is set to 0 and may be restored from
                                            // a stored paid check further down.
                                            tempcheque.orden = idseriefolioproduccion;
                                            tempcheque.seriefolio = seriefolio;
                                            tempcheque.numcheque = numcheque;
                                            tempcheque.iddireccion = iddireccion;
                                            tempcheque.estacion = estacion;
                                            tempcheque.comandaimpresa = false;
                                            tempcheque.idturno = 0;
                                            tempcheque.idempresa = xidempresa;

                                            // When the NameOrderSR setting is "TRUE", a re-read
                                            // table order keeps its stored table. Every other
                                            // order takes TableCode, or an empty string when it is
                                            // null.
                                            if ((AppSetting != null && AppSetting.field_value.Trim() == "TRUE") && read && !string.IsNullOrEmpty(sale.TableCode))
                                            {
                                                tempcheque.mesa = tempchequeEnBd.mesa;
                                            }
                                            else
                                            {
                                                tempcheque.mesa = sale.TableCode ?? string.Empty;
                                            }

                                            tempcheque.idformadepagoDescuento = "";
                                            tempcheque.titulartarjetamonederodescuento = "";
                                            tempcheque.intentoEnvioAF = 0;
                                            tempcheque.surveycode = "";
                                            tempcheque.impresoenbitacorasrm = false;
                                            tempcheque.c_iddispositivo = (int)Dispositivos.SinDefinir;
                                            tempcheque.cambio = 0;
                                            tempcheque.nopersonas = 1;
                                            // totalconpropina is the total plus tips. The delivery
                                            // charge goes to cargo, while both totals with charge
                                            // equal the sale total.
                                            tempcheque.totalconpropina = sale.Total + sale.Tips;
                                            tempcheque.cargo = sale.DeliveryCharge;
                                            tempcheque.totalconcargo = sale.Total;
                                            tempcheque.totalconpropinacargo = sale.Total;
                                            // The discount amounts are filled only when the sale
                                            // has a discount. Otherwise they keep whatever the
                                            // entity already held.
                                            if (sale.Disccount > 0)
                                            {
                                                tempcheque.descuentoimporte = sale.Disccount;
                                                tempcheque.totaldescuentos = sale.Disccount;
                                                tempcheque.totaldescuentoycortesia = sale.Disccount;
                                            }
                                            tempcheque.salidarepartidor = null;
                                            tempcheque.subtotalsinimpuestos = 0;
                                            tempcheque.subtotalcondescuento = sale.Subtotal - sale.Disccount;

                                            // Table checks never carry driver change.
                                            if (!string.IsNullOrWhiteSpace(sale.TableCode))
                                            {
                                                tempcheque.cambiorepartidor = 0;
                                            }

                                            tempcheque.cashpaymentwith = sale.CashPaymentWith;
                                            tempcheque.cuentapagadaprocesada = false;
                                            tempcheque.idtipodescuento = tipoDescuento;
                                            tempcheque.comentariodescuento = comentariodescuento;
                                            tempcheque.orderreference = sale.OrderReference;
                                            tempcheque.appname = sale.Application == null ? "Sin Aplicacion" : sale.Application;
                                            tempcheque.paymentproviderid = sale.PaymentMethod?.FirstOrDefault()?.PaymentReferenceID ?? string.Empty;
                                            tempcheque.paymentprovider = sale.PaymentMethod?.FirstOrDefault()?.PaymentReference ?? string.Empty;
                                            // ChangeStatusSRX is true only when the
                                            // ChangeStatusSRX setting parses to the numeric value
                                            // of EnableStatusSRX.Activado. A non-numeric setting
                                            // throws.
                                            tempcheque.ChangeStatusSRX = (Convert.ToInt32(ObtenerClaves.Setting("ChangeStatusSRX")) == Convert.ToInt32(EnableStatusSRX.Activado));
                                                
                                            tempcheque.usuarioapertura = "";
                                            tempcheque.vales = 0;
                                            // propina is set to 0 here for every check, after the
                                            // payment branches above have assigned it.
                                            // propinatarjeta and totalconpropina keep their
                                            // values.
                                            tempcheque.propina = 0;
                                            tempcheque.totalcortesias = 0;
                                            tempcheque.totalcortesiaalimentos = 0;
                                            tempcheque.totalcortesiabebidas = 0;
                                            tempcheque.totalcortesiaotros = 0;
                                            // The order's comments are appended after one space.
                                            // Existing text on a re-read check is kept in front of
                                            // them.
                                            tempcheque.observaciones += " " + sale.Comments;

                                            if (tempcheque.observaciones != null)
                                            {
                                                // Text longer than 250 characters keeps only its
                                                // first 249, so a 300-character note is stored as
                                                // 249 characters.
                                                if (tempcheque.observaciones.Length > 250)
                                                {
                                                    tempcheque.observaciones = tempcheque.observaciones.Substring(0, 249);
                                                }
                                            }
                                            

                                            tempcheque.sistema_envio = (int)Sistema_Envio.COMER;

                                            // Details are sorted by Foliodet and then Order.
                                            // GetTotalesClasificacion splits the amounts into
                                            // drinks, food and others, with and without discount,
                                            // using both the sale's discount amount and the
                                            // percent computed above.
                                            var detalle = sale.SaleDetail.OrderBy(x => x.Foliodet).ThenBy(x => x.Order).ToList();

                                            //Obtenemos totales
                                            var totales = GetTotalesClasificacion(detalle, db, sale.Disccount.Value, desempe.Value);

                                            tempcheque.totalbebidas = totales.totalbebidas;
                                            tempcheque.totalalimentos = totales.totalalimentos;
                                            tempcheque.totalotros = totales.totalotros;

                                            tempcheque.totalbebidassindescuentos = totales.totalbebidasSindescuento;
                                            tempcheque.totalalimentossindescuentos = totales.totalalimentosSindescuento;
                                            tempcheque.totalotrossindescuentos = totales.totalotrosSindescuento;

                                            tempcheque.totalimpuestod1 = totales.totalImpuestos1;
                                            tempcheque.totalimpuestod2 = totales.totalImpuestos2;
                                            tempcheque.totalimpuestod3 = totales.totalImpuestos3;

                                            tempcheque.totalarticulos = totales.totalarticulos;

                                            // The undiscounted total is the sum of the three class
                                            // totals.
                                            tempcheque.totalsindescuento = totales.totalbebidas + totales.totalalimentos + totales.totalotros;

                                            tempcheque.totaldescuentoalimentos = totales.totaldescuentoalimentos;
                                            tempcheque.totaldescuentobebidas = totales.totaldescuentobebidas;
                                            tempcheque.totaldescuentootros = totales.totaldescuentootros;

                                            Tempcheques tcheque = null;
                                            List<Tempchequespagos> lstChequePagos2 = null;

                                            // For a check already in the database, the stored row
                                            // is read again with plain SQL. A paid check keeps its
                                            // payment figures, shift and order-printed flag, and
                                            // its stored payments are loaded. A printed check
                                            // keeps its print state and check number, and a
                                            // non-zero statusSR is preserved.
                                            if (read)
                                            {
                                                tcheque = db.Database.SqlQuery<Tempcheques>("select * from tempcheques where salerestaurantid = @salerestaurantid",
                                                    new SqlParameter("@salerestaurantid", sale.SaleRestaurantId ?? string.Empty)).FirstOrDefault();

                                                if (tcheque != null)
                                                    if (tcheque.pagado == true)
                                                    {
                                                        tempcheque.pagado = tcheque.pagado;
                                                        tempcheque.totalconpropina = tcheque.totalconpropina;
                                                        tempcheque.cargo = tcheque.cargo;
                                                        tempcheque.totalconcargo = tcheque.totalconcargo;
                                                        tempcheque.totalconpropinacargo = tcheque.totalconpropinacargo;
                                                        tempcheque.idturno = tcheque.idturno;
                                                        tempcheque.comandaimpresa = tcheque.comandaimpresa;

                                                        // A non-empty list here stops a second payment row
                                                        // from being created below.
                                                        lstChequePagos2 = db.Database.SqlQuery<Tempchequespagos>("select * from tempchequespagos where folio = @folio",
                                                            new SqlParameter("@folio", tcheque.folio)).ToList();
                                                    }
                                                if (tcheque != null && tcheque.impreso == true)
                                                {
                                                    tempcheque.impreso = tcheque.impreso;
                                                    tempcheque.numcheque = tcheque.numcheque;
                                                    tempcheque.cierre = tcheque.cierre;
                                                    tempcheque.comandaimpresa = tcheque.comandaimpresa;
                                                }
                                                if (tcheque != null && tcheque.statusSR.GetValueOrDefault() != 0)
                                                {
                                                    tempcheque.statusSR = tcheque.statusSR;
                                                }

                                                // IsNew is false for a check read from the database
                                                // and true for a new one, and GuardarVentaSR
                                                // receives it with the check.
                                                tempcheque.IsNew = false;
                                            }
                                            else
                                            {
                                                tempcheque.IsNew = true;
                                            }

                                            if (!string.IsNullOrWhiteSpace(sale.TableCode))
                                            {
                                                // With Use_MultiArea set to "1", the station comes
                                                // from the table through QueryEstacionId. Station,
                                                // shift and series are replaced, and because they
                                                // are outer variables, later orders of this cycle
                                                // keep the new values.
                                                var appSetting = db.Database.SqlQuery<ServiceSRAPP.Model.App_Setting>(ObtenerClaves.Setting("Use_MultiArea")).FirstOrDefault();

                                                if (appSetting != null && appSetting.field_value == "1")
                                                {
                                                    // Single quotes in the table code are doubled before
                                                    // it is embedded in the formatted query, so "A'1" is
                                                    // passed as "A''1".
                                                    var estacion_sr = db.Database.SqlQuery<ServiceSRAPP.Model.Estaciones>(String.Format(ObtenerClaves.Setting("QueryEstacionId"), sale.TableCode.Replace("'", "''"))).FirstOrDefault();

                                                    if (estacion_sr != null)
                                                    {
                                                        estacion = estacion_sr.idestacion;
                                                        tempcheque.estacion = estacion;

                                                        if (!string.IsNullOrEmpty(estacion))
                                                        {
                                                            idturno = db.Turnos.Where(x => x.idestacion == estacion && x.cierre == null).Select(x => x.idturno).FirstOrDefault();
                                                        }

                                                        seriefolio = pConsultas.consultaDatos(estacion, 6, db);
                                                        tempcheque.seriefolio = seriefolio;
                                                    }
                                                }

                                                // The table assignment is closed when the order is
                                                // paid and open otherwise. Its id comes from lookup
                                                // 11 and is read with int.Parse, which throws on a
                                                // non-numeric value.
                                                mesasasignada.Add(
                                                    new ServiceSRAPP.Model.MesasAsignadas()
                                                    {
                                                        idmesa = sale.TableCode,
                                                        folio = foliomaximosrx,
                                                        activo = Convert.ToInt16(sale.IsPaid ? StatusMesaAsignada.Cerrada : StatusMesaAsignada.Abierta),
                                                        idmesaasignada = int.Parse(pConsultas.consultaDatos(sale.TableCode, 11, db)),
                                                    }
                                                );

                                                // The table is marked free when the order is paid
                                                // and occupied otherwise.
                                                mesas.Add(
                                                    new ServiceSRAPP.Model.Mesas()
                                                    {
                                                        idmesa = sale.TableCode,
                                                        estatus_ocupacion = Convert.ToInt16(sale.IsPaid ? StatusMesa.Libre : StatusMesa.Ocupada),
                                                    }
                                                );
                                            }

                                            // A payment row is built only for paid orders that
                                            // have no stored payments. The exchange rate comes
                                            // from the matched payment form, or is 1 when none
                                            // matches.
                                            if (sale.IsPaid && (lstChequePagos2 == null || !lstChequePagos2.Any()))
                                            {
                                                var formaDepago = db.Database.SqlQuery<FormasdePago>("select * from formasdepago where idformadepago = @idformadepago",
                                                    new SqlParameter("@idformadepago", TipoPagoSrx ?? string.Empty)).FirstOrDefault();

                                                temp_pagos.folio = cheque.folio;
                                                temp_pagos.idformadepago = TipoPagoSrx;

                                                temp_pagos.importe = sale.Total.Value;
                                                temp_pagos.propina = sale.Tips;
                                                temp_pagos.tipodecambio = formaDepago != null ? formaDepago.tipodecambio : 1;

                                                temp_pagos.referencia = sale.PaymentReference ?? sale.PaymentMethod?.FirstOrDefault()?.Reference ?? string.Empty;
                                                temp_pagos.IsNew = true;

                                                // A paid table check is closed at the current time
                                                // with shift 0.
                                                if (tempcheque.tipodeservicio == (int)ETipoDeServicio.RestauranteMesas)
                                                {
                                                    tempcheque.cierre = DateTime.Now;
                                                    tempcheque.idturno = 0;
                                                }

                                                // Card or wallet data is recorded only when the
                                                // first payment method has both a CardNumber and a
                                                // PreviusBalance. The card takes the matched payment
                                                // form, or TipoPagoSrx like the payment row when none
                                                // matched.
                                                if (!string.IsNullOrEmpty(sale.PaymentMethod?.FirstOrDefault()?.CardNumber) && sale.PaymentMethod?.FirstOrDefault()?.PreviusBalance != null)
                                                {
                                                    temp_tarjetas.IsNew = true;
                                                    temp_tarjetas.foliocuenta = cheque.folio;
                                                    temp_tarjetas.idformadepago = formaDepago != null ? formaDepago.idformadepago : TipoPagoSrx;
                                                    temp_tarjetas.importe = sale.Total.Value;
                                                    temp_tarjetas.numerotarjeta = sale.PaymentMethod?.FirstOrDefault()?.CardNumber;
                                                    temp_tarjetas.saldoanteriormonedero = sale.PaymentMethod?.FirstOrDefault()?.PreviusBalance;
                                                    temp_tarjetas.sistema = 1;
                                                    temp_tarjetas.titulartarjetamonedero = datoscliente.nombre;
                                                    temp_tarjetas.usuarioautorizo = null;
                                                }

                                                formaDepago = null;
                                            }

                                            // The order's detail lines are taken again in the same
                                            // Foliodet-then-Order sequence. Modifiers therefore
                                            // follow the main product they belong to.
                                            detallesHorarios = sale.SaleDetail.OrderBy(x => x.Foliodet).ThenBy(x => x.Order).ToList();

                                            // Formatting to seconds and parsing back drops the
                                            // milliseconds, so 12:30:45.678 becomes 12:30:45. The
                                            // result stamps new lines and production entries.
                                            DateTime hora = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));


                                            // For a re-read table check, the lines already stored
                                            // in tempcheqdet and tempcheqdetauthsrx are loaded so
                                            // that the detail loop can recognize them and not
                                            // insert them again.
                                            if (read && tempcheque.tipodeservicio == (int)ETipoDeServicio.RestauranteMesas)
                                            {
                                                if (this.db == null)
                                                {
                                                    var contextostring = cadenaSoftretaurant.getConnectionString();
                                                    this.db = new ContextDB(contextostring);
                                                }

                                                lstTempcheqdets = db.Database.SqlQuery<VistaNuevosDetalles>("select * from tempcheqdet where foliodet=" + foliomaximosrx).ToList();
                                                lstTempcheqdetsAuthsrx = db.Database.SqlQuery<VistaNuevosDetalles>("select * from tempcheqdetauthsrx where foliodet=" + foliomaximosrx).ToList();

                                            }

                                            if ((detallesHorarios != null && detallesHorarios.Any()))
                                            {
                                                // idModificador, respuesta and idunidadmedida carry
                                                // from a main product line to the modifier lines
                                                // that follow it.
                                                string idModificador = string.Empty;
                                                List<string> respuesta = new List<string>();
                                                int cont = 0;
                                                string idunidadmedida = "0";
                                                foreach (var sale_detail in detallesHorarios)
                                                {
                                                    // A line counts as already stored when its
                                                    // SaleDetailsId, as a string, equals a stored
                                                    // saledetailid.
                                                    Func<VistaNuevosDetalles, bool> verificarorden = x => x.saledetailid == sale_detail.SaleDetailsId.ToString();
                                                    List<string> lstCamposRequeridosProduccion = new List<string>();

                                                    cont++;

                                                    // Comments longer than 254 characters keep only
                                                    // their first 253.
                                                    if (!String.IsNullOrEmpty(sale_detail.Comments))
                                                    {
                                                        if (sale_detail.Comments.Length > 254)
                                                        {
                                                            sale_detail.Comments = sale_detail.Comments.Substring(0, 253);
                                                        }
                                                    }
                                                    
                                                    // A main product line starts a new group. Its
                                                    // production monitors come from lookup 8 as a JSON
                                                    // list of ids, and when lookup 15 returns "1", that
                                                    // list is kept in respuesta so that the following
                                                    // modifiers reuse it.
                                                    if (!sale_detail.IsModifier)
                                                    {
                                                        respuesta = new List<string>();
                                                        idunidadmedida = "0";

                                                        // The group key is "_" followed by the first 9 hex
                                                        // digits of a new GUID, 10 characters in all. Every
                                                        // modifier after this line shares it.
                                                        idModificador = "_" + Guid.NewGuid().ToString().Replace("-", "").Substring(0, 9);

                                                        string strListaCategorias = pConsultas.consultaDatos(sale_detail.ProductSyncIdSr, 8, db);
                                                        lstCamposRequeridosProduccion = JsonConvert.DeserializeObject<List<string>>(strListaCategorias);

                                                        if (lstCamposRequeridosProduccion.Any())
                                                        {
                                                            idunidadmedida = pConsultas.consultaDatos(sale_detail.ProductSyncIdSr, 15, db);

                                                            if(idunidadmedida == "1")
                                                            {
                                                                respuesta = lstCamposRequeridosProduccion;
                                                            }
                                                        }

                                                    }else{

                                                        // A modifier reuses the cached monitor list when the
                                                        // group's unit is "1", and otherwise looks up its
                                                        // own list.
                                                        if(idunidadmedida == "1")
                                                        {
                                                            lstCamposRequeridosProduccion = respuesta;
                                                        }else{
                                                            string strListaCategorias = pConsultas.consultaDatos(sale_detail.ProductSyncIdSr, 8, db);
                                                            lstCamposRequeridosProduccion = JsonConvert.DeserializeObject<List<string>>(strListaCategorias);
                                                        }  
                                                    }

                                                    // IsModifiersParent is true for main product lines
                                                    // and false for modifiers.
                                                    sale_detail.IsModifiersParent = !sale_detail.IsModifier;

                                                    sale_detail.IdModifier = idModificador;
                                                    // Every line is tied to this check's folio.
                                                    sale_detail.Foliodet = (int)tempcheque.folio;

                                                    VistaNuevosDetalles tempcheqdetAuthSrx = null;

                                                    // Stored tempcheqdet lines are searched first, then
                                                    // the tempcheqdetauthsrx lines.
                                                    if (lstTempcheqdets != null && lstTempcheqdets.Any())
                                                    {
                                                        tempcheqdetAuthSrx = lstTempcheqdets.FirstOrDefault(verificarorden);
                                                    }
                                                    if (tempcheqdetAuthSrx == null && (lstTempcheqdetsAuthsrx != null && lstTempcheqdetsAuthsrx.Any()))
                                                    {
                                                        tempcheqdetAuthSrx = lstTempcheqdetsAuthsrx.FirstOrDefault(verificarorden);
                                                    }

                                                    // Foliodet was just set from the check folio, which
                                                    // equals foliomaximosrx, so this test mainly
                                                    // requires that the line is not already stored.
                                                    if (foliomaximosrx == sale_detail.Foliodet && tempcheqdetAuthSrx == null)
                                                    {
                                                        bool programadoauth = false;

                                                        if (sale_detail.Order == null)
                                                        {
                                                            //el campo en sr es NOT NULL
                                                            sale_detail.Order = 0;
                                                        }

                                                        // The production folio counter is shared across
                                                        // orders and advances for Movimiento 1 lines. Its
                                                        // first use queries obtenerIds with 5 for the
                                                        // series: a result of 0 becomes 1, and a result of
                                                        // 41 becomes 42.
                                                        if (sale_detail.Movimiento == 1)
                                                        {
                                                            if (foliosHorariosProduccion == 0)
                                                            {
                                                                foliosHorariosProduccion = pConsultas.obtenerIds(5, seriefolio, db);

                                                            }
                                                            if (foliosHorariosProduccion == 0)
                                                            {
                                                                foliosHorariosProduccion = 1;
                                                            }
                                                            else
                                                            {
                                                                foliosHorariosProduccion = foliosHorariosProduccion + 1;
                                                            }
                                                        }

                                                        // Alert and kitchen preparation minutes are looked
                                                        // up per product and copied to each production
                                                        // entry.
                                                        decimal minutosalerta = pConsultas.ConsultaMinutos(sale_detail.ProductSyncIdSr, 1, db);
                                                        decimal minutoscocina = pConsultas.ConsultaMinutos(sale_detail.ProductSyncIdSr, 2, db);

                                                        // A line with at least one monitor is scheduled for
                                                        // production.
                                                        if (lstCamposRequeridosProduccion.Any())
                                                        {
                                                            programadoauth = true;
                                                        }

                                                        bitacorasistema registro = new bitacorasistema();

                                                        //validacion de existencia
                                                        int tservicio = sale.IsToGoOrder ? (int)ETipoDeServicio.Llevar : (int)ETipoDeServicio.Domicilio;

                                                        bool costoexistencia = pConsultas.validaExistenciaProductos(sale_detail.ProductSyncIdSr, foliomaximosrx, sale.FoodOrder.ToString(), estacion, sale.Date, xidempresa, tservicio, ref registro, db);

                                                        // When validaExistenciaProductos returns false, the
                                                        // log entry it filled is kept with the check number,
                                                        // and the line is not added to the check.
                                                        if (!costoexistencia)
                                                        {
                                                            registro.numcheque = numcheque;
                                                            bitacoras.Add(registro);
                                                        }

                                                        if (costoexistencia)
                                                        {
                                                            tempcheque.comandaimpresa = false;
                                                            Tempcheqdet tempcheqdet = new Tempcheqdet();
                                                           
                                                            tempcheqdet.comentario = string.IsNullOrEmpty(sale_detail.Comments) ? string.Empty : sale_detail.Comments;
                                                            tempcheqdet.modificador = sale_detail.IsModifier;
                                                            tempcheqdet.nivel = sale_detail.IsModifier ? 1 : 0;
                                                            tempcheqdet.mitad = sale_detail.IsModifier ? 1 : 0;
                                                            tempcheqdet.saledetailid = sale_detail.SaleDetailsId.ToString();
                                                            tempcheqdet.procesadosrx = true;
                                                            tempcheqdet.productocompuestoprincipal = sale_detail.IsModifiersParent;
                                                            tempcheqdet.idproductocompuesto = sale_detail.IdModifier;
                                                            tempcheqdet.precio = sale_detail.Price;
                                                            tempcheqdet.cantidad = sale_detail.Quantity;
                                                            tempcheqdet.impuesto1 = sale_detail.TaxValue1;
                                                            tempcheqdet.foliodet = sale_detail.Foliodet;
                                                            tempcheqdet.idproducto = sale_detail.ProductSyncIdSr;
                                                            tempcheqdet.movimiento = sale_detail.Movimiento;
                                                            // The line discount is the percent sent by the
                                                            // platform, or 0. Its comment names the application
                                                            // only when a percent is present.
                                                            tempcheqdet.descuento = sale_detail.DisccountPercent ?? 0; //Porcentaje del descuento
                                                            tempcheqdet.comentariodescuento = !sale_detail.DisccountPercent.HasValue ? string.Empty : "Descuento en " + sale.Application;
                                                            tempcheqdet.mesa = tempcheque.mesa;
                                                            
                                                            // The unit price without tax is the line subtotal
                                                            // divided by the quantity: a subtotal of 90 for 3
                                                            // units gives 30. A zero or negative quantity stores
                                                            // the subtotal itself.
                                                            if (sale_detail.Quantity > 0)
                                                            {
                                                                tempcheqdet.preciosinimpuestos = sale_detail.Subtotal / sale_detail.Quantity;
                                                            }
                                                            else
                                                            {
                                                                tempcheqdet.preciosinimpuestos = sale_detail.Subtotal;
                                                            }

                                                            tempcheqdet.idestacion = estacion;
                                                            // Lines added to a re-read table check are stamped
                                                            // with the current time. Other lines get the order
                                                            // date as production time and the truncated download
                                                            // time as hora.
                                                            if (read && tempcheque.tipodeservicio == (int)ETipoDeServicio.RestauranteMesas)
                                                            {
                                                                tempcheqdet.horaproduccion = DateTime.Now;
                                                                tempcheqdet.hora = tempcheqdet.horaproduccion;
                                                            }
                                                            else
                                                            {
                                                                tempcheqdet.horaproduccion = sale.Date;
                                                                tempcheqdet.hora = hora;
                                                            }

                                                            tempcheqdet.folioproduccion = 0;
                                                            tempcheqdet.sistema_envio = (int)Sistema_Envio.COMER;
                                                            tempcheqdet.idmeseroproducto = tempcheque.idmesero;
                                                            tempcheqdet.comanda = String.Empty;
                                                            tempcheqdet.impuesto2 = sale_detail.TaxValue2;
                                                            tempcheqdet.impuesto3 = sale_detail.TaxValue3;
                                                            tempcheqdet.tiempo = String.Empty;
                                                            tempcheqdet.usuariodescuento = String.Empty;
                                                            tempcheqdet.idtipodescuento = String.Empty;
                                                            tempcheqdet.preciocatalogo = sale_detail.Price;
                                                            tempcheqdet.idcortesia = string.Empty;
                                                            tempcheqdet.numerotarjeta = String.Empty;

                                                            // Kitchen-bound lines of a table order go to
                                                            // tempcheqdetauthsrx when they are not stored yet.
                                                            // All other lines go to the regular detail list.
                                                            if (!string.IsNullOrWhiteSpace(sale.TableCode) && sale_detail.DetailStatus == (int)ESaleDetailStatus.ForKitchen)
                                                            {
                                                                if (tempcheqdetAuthSrx == null)
                                                                {
                                                                    datosdetalleAuthSrx.Add(new ServiceSRAPP.Model.TempcheqdetAuthSrx(tempcheqdet));
                                                                }
                                                            }
                                                            else
                                                            {
                                                                datosdetalle.Add(tempcheqdet);
                                                            }

                                                            // One production entry is created per monitor id,
                                                            // except for kitchen-bound lines. Main products and
                                                            // modifiers share the group key.
                                                            if (programadoauth && !(sale_detail.DetailStatus == (int)ESaleDetailStatus.ForKitchen))
                                                            {
                                                                foreach (var item in lstCamposRequeridosProduccion)
                                                                {
                                                                    Productosenproduccion productosenproduccion = new Productosenproduccion();

                                                                    productosenproduccion.estadomonitor = 0;
                                                                    productosenproduccion.enviadomonitor = false;
                                                                    productosenproduccion.idmonitor = item;
                                                                    productosenproduccion.minutosalerta = minutosalerta;
                                                                    productosenproduccion.minutospreparacion = minutoscocina;
                                                                    productosenproduccion.idproducto = sale_detail.ProductSyncIdSr;
                                                                    productosenproduccion.folio = sale_detail.Foliodet;
                                                                    productosenproduccion.cantidad = sale_detail.Quantity;
                                                                    productosenproduccion.comentario = string.IsNullOrEmpty(sale_detail.Comments) ? string.Empty : sale_detail.Comments;
                                                                    productosenproduccion.hora = hora;
                                                                    productosenproduccion.modificador = sale_detail.IsModifier;
                                                                    productosenproduccion.idproductocompuesto = sale_detail.IdModifier;
                                                                    productosenproduccion.productocompuestoprincipal = !sale_detail.IsModifier;
                                                                    productosenproduccion.movimiento = sale_detail.Movimiento;

                                                                    productosEnProduccion.Add(productosenproduccion);
                                                                    productosenproduccion = null;
                                                                }
                                                            }
                                                            tempcheqdet = null;
                                                        }
                                                        registro = null;

                                                    }else if(tempcheqdetAuthSrx != null && !(sale_detail.DetailStatus == (int)ESaleDetailStatus.ForKitchen))
                                                    {
                                                        datosdetallepublic.Add(new Tempcheqdet() { saledetailid = tempcheqdetAuthSrx.saledetailid, movimiento = tempcheqdetAuthSrx.movimiento});
                                                    }
                                                }
                                            }

                                            // The reset makes the next new order query its folio
                                            // again.
                                            foliomaximosrx = -1;                                            
                                        }
                                        else 
                                        {
                                            // An order that is already loaded is still reported as
                                            // accepted.
                                            pedidosURLAceptados.Add(sale.SaleRestaurantId);
                                        }

                                        // Orders that are no longer in process are added to a
                                        // notification list according to their status.
                                        if (sale.ESaleStatus != (int)ESaleStatus.InProcess)
                                        {
                                            if (sale.ESaleStatus == (int)ESaleStatus.Canceled)
                                            {
                                                pedidosComedorAceptados.Add(sale.SaleRestaurantId);
                                            }
                                            else
                                            {
                                                pedidosURLAceptados.Add(sale.SaleRestaurantId);
                                            }
                                        }

                                        if (tempcheque != null)
                                        {
                                            // All rows built for this order, together with the
                                            // objects shared across orders, are saved in one call.
                                            // The call returns whether the save succeeded.
                                            bool valorborrar = ServiceSRAPP.Consultas.ProcessSR.GuardarVentaSR(datoscolonia, datoscliente, datosdomicilio, tempcheque, temp_pagos, temp_tarjetas, bitacoras, datosdetalle, datosdetallepublic, datosdetalleAuthSrx, productosEnProduccion, mesasasignada, mesas, seriefolio, datoscxc, estacion, cadenaSoftretaurant);

                                            if (valorborrar)
                                            {
                                                // Saved paid table orders are reported separately
                                                // from all other accepted orders.
                                                if (tempcheque.pagado == true && !string.IsNullOrWhiteSpace(tempcheque.mesa))
                                                {
                                                    pedidosMesasAceptadas.Add(tempcheque.salerestaurantid);
                                                }
                                                else
                                                {
                                                    pedidosURLAceptados.Add(tempcheque.salerestaurantid);
                                                }
                                                // foliocxc is written back through the
                                                // SQLUpdateParametros2 format only after a
                                                // successful save. The next order then reads the new
                                                // value.
                                                string SQLUpdateParametros2 = String.Format(ObtenerClaves.Setting("SQLUpdateParametros2"), paramsincronizacion.foliocxc);
                                                db.Database.ExecuteSqlCommand(SQLUpdateParametros2);
                                                SQLUpdateParametros2 = null;
                                            }
                                            else
                                            {
                                                // After a failed save, the order's id is removed
                                                // from the accepted list, and a new context replaces
                                                // db so that nothing tracked by the old one reaches
                                                // the next order.
                                                pedidosURLAceptados.Remove(tempcheque.salerestaurantid);
                                                db = null;
                                                db = new ContextDB(cadenaSoftretaurant.getConnectionString());
                                            }
                                        }

                                        // These references are cleared so the next order starts
                                        // from null.
                                        tempcheque = null;
                                        tempchequeEnBd = null;
                                    }

                                    diner = null;
                                    generaidcliente = null;
                                    generaAddresId = null;
                                    lstTempcheqdets = null;
                                    lstTempcheqdetsAuthsrx = null;
                                } /////pedidos
                            

                                //Enviar notificaciones
                                EnviarNotificaciones(pedidosURLAceptados, pedidosComedorAceptados, pedidosMesasAceptadas);

                                // Every table check marked in use during the loop is released in
                                // one call.
                                if (usoCuenta.Any())
                                {
                                    OperacionesSoftRestaurant.GetInstance(db, cadenaSoftretaurant, false).UsarCuenta(usoCuenta, false);
                                }

                                // Local references are cleared when the loop finishes.
                                datoscolonia = null;
                                datoscliente = null;
                                datoscxc = null;
                                datosdomicilio = null;
                                cheque = null;
                                temp_pagos = null;
                                temp_tarjetas = null;
                                bitacoras = null;
                                datosdetalle = null;
                                datosdetallepublic = null;
                                datosdetalleAuthSrx = null;
                                mesasasignada = null;
                                mesas = null;
                                iddefaultcolonia = null;
                                productosEnProduccion = null;
                                usoCuenta = null;
                                pedidosURLAceptados = null;
                                pedidosComedorAceptados = null;
                                pedidosMesasAceptadas = null;
                                paramsincronizacion = null;
                            } /////pedidos != null
                            
                            AppSetting = null;
                            idultimacolonia = null;
                        }

                estacion = null;

                pedidos = null;
                result = null;
                detallesHorarios = null;
                Datos = null;
                IDSHorario = null;
                SQLUpdateFolioSrx = null;
                SQLUpdateOrder = null;
                seriefolio = null;
                formaPagoDefaultCxc = null;
                formaPagoDefaultEfectivo = null;
                ListaFormasDepago = null;
            }
            catch (Exception ex)
            {
                // The shared context is discarded and rebuilt whenever a connection string is
                // known, so the next cycle does not reuse a context left in a failed state. The
                // serialized exception is logged at Info level and not rethrown.
                db = null;
                if (cadenaSoftretaurant != null)
                {
                    db = new ContextDB(cadenaSoftretaurant.getConnectionString());
                }
                logger.Log(LogLevel.Info, "Excepcion al procesar ProcesarPedidosDownload " + JsonConvert.SerializeObject(ex));

                // The table checks marked in use before the failure are released as the normal
                // path does; a failed release is logged, so no exception leaves the cycle.
                if (usoCuenta != null && usoCuenta.Any())
                {
                    try
                    {
                        OperacionesSoftRestaurant.GetInstance(db, cadenaSoftretaurant, false).UsarCuenta(usoCuenta, false);
                    }
                    catch (Exception exUso)
                    {
                        logger.Log(LogLevel.Info, "Excepcion al liberar cuentas en uso " + JsonConvert.SerializeObject(exUso));
                    }
                }
            }
        }


    }
}
