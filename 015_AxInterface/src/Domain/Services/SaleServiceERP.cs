/*
 * Sends point-of-sale sales and cancellations to the ERP web API and records each outcome through
 * LogRepositoryERP. Each public call opens its own database context and rebuilds the shared
 * _saleRepository field on it. It then configures an HttpServiceAgentERP with query parameters and
 * headers read from ERP_settings, and posts through ProcessRequest or ProcessRequestcancel. A
 * successful post marks the order as sent in the repository and saves an event. Failures are
 * logged with status 4, and the Set*Pending methods queue retries with status 3. Sales use
 * configuration catalogue 3 and cancellations catalogue 9, both for the settings rows and for the
 * pending inserts.
 */
using AxInterface.Core;
using AxInterface.Data;
using AxInterface.Domain.Contracts;
using AxInterface.Domain.Repositories;
using AxInterface.WebConnection;
using AxInterface.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AxInterface.Domain.Services
{
    /// <summary>
    /// Only an instance built with the ERPConfigModel constructor can send anything, because the
    /// posting methods read _settings and _settingscancel, which the other constructor leaves null.
    /// </summary>
    public class SaleServiceERP : ISaleServiceERP
    {
        private readonly IDbContextFactory _dbContextFactory;
        private readonly ERPConfigModel _settings;
        /// <summary>
        /// This field is not injected. Every public method assigns it from its own new context
        /// before GetRequestData, UpdateSaleOrder or UpdatecancelSaleOrder run, so those helpers
        /// always work against the context of the call in progress.
        /// </summary>
        private ISaleRepositoryERP _saleRepository;
        private readonly ERPCONFIGPARAME _tasas;
        private readonly ERPConfigModel _settingscancel;
        public IEnumerable<ERPCONFIGPARAME> Settingstasas { get; private set; }


        /// <summary>
        /// Picks the settings row with Id 3 for sales and the row with Id 9 for cancellations.
        /// FirstOrDefault leaves a field null when its row is absent. The later BaseUri access then
        /// throws inside the caller's try, where it is logged as a general error and rethrown.
        /// </summary>
        public SaleServiceERP(IDbContextFactory contextFactory, IEnumerable<ERPConfigModel> settings)
        {
            _dbContextFactory = contextFactory;
            _settings = settings.FirstOrDefault(x => x.Id == 3);
            _settingscancel = settings.FirstOrDefault(x => x.Id == 9);
        }
        /// <summary>
        /// Sets only _tasas, so _settings and _settingscancel stay null on instances built this
        /// way.
        /// </summary>
        public SaleServiceERP(IDbContextFactory contextFactory, IEnumerable<ERPCONFIGPARAME> tasas)
        {
            _dbContextFactory = contextFactory;
            _tasas = tasas.FirstOrDefault();
        }

        /// <summary>
        /// Posts a cancellation for orderId, using Folio as the order number. Nothing is sent when
        /// orderId is 0 or negative, and Completed is then never set to true.
        /// </summary>
        public ServiceResponse CancelSaleOrder(int orderId, int idturno, int Folio)
        {
            // Check if the order should be sent or not
            var response = new ServiceResponse
            {
                Proceed = true
            };

            using (var context = _dbContextFactory.CreateDbContext())
            {
                ILogRepositoryERP log = new LogRepositoryERP(context);
                try
                {
                    _saleRepository = new SaleRepositoryERP(context);
                    using (var erpConnection = new HttpServiceAgentERP(_settingscancel.BaseUri))
                    {
                        erpConnection.TimeOut = 5;
                        // Catalogue 9 rows with tipoconfiguracion 1 become query parameters; the
                        // tipoconfiguracion 2 rows read below become headers.
                        var headerquery = @"select Id,Idcatalogo,keyconfig,valueconfig,tipoconfiguracion from ERP_settings where Idcatalogo=@idcatalogo and tipoconfiguracion=@tipoconfiguracion";
                        var param = new Parameter[]
                        {
                            Parameter.Set("idcatalogo",9),
                             Parameter.Set("tipoconfiguracion",1),
                        };

                        var request = context.GetWithQuery<ERPparam_headers>(headerquery, param);
                        foreach (var temp in request)
                        {
                            // The stored NumeroOrden value is replaced by the folio, so the order
                            // being cancelled travels as this parameter. For Folio 1520 the
                            // parameter is sent as "1520".
                            if (temp.keyconfig == "NumeroOrden")
                            {
                                temp.valueconfig = Convert.ToString(Folio);

                            }
                            erpConnection.SetParameter(temp.keyconfig, temp.valueconfig);
                        }



                        var query = @"select id,idcatalogo,descripcion,keyconfig,valueconfig,tipoconfiguracion from ERP_settings where tipoconfiguracion=2 and idcatalogo=9";
                        var headers = context.GetWithQuery<ERPparam_headers>(query);
                        foreach (var rows in headers)
                        {
                            erpConnection.SetHeader(rows.keyconfig, rows.valueconfig);
                        }

                        if (orderId > 0)
                        {

                            try
                            {
                                // The folio string is passed as ProcessRequestcancel's orderId
                                // argument while the body stays null. ProcessRequestcancel returns
                                // that same string, so the response_content logged below is the
                                // folio, not the API reply.
                                var requestbody = Convert.ToString(Folio);
                                string response_content = ProcessRequestcancel(erpConnection, null, _settingscancel._resource, requestbody);

                                //Here we are updating idturno if everything goes right
                                response.Completed = true;
                                // Runs only after the post returned without throwing. The event is
                                // saved with status 1 and the order id as foliointerno.
                                UpdatecancelSaleOrder(orderId, EApplication.SoftRestaurant, idturno);
                                log.SaveEvent(EServiceTypeerp.CancelOrder, $"Orden de venta con id {orderId} cancelada correctamente.", 0, idturno, true, 1, orderId, "", response_content);
                            }
                            catch (InvalidOperationException ex)
                            {
                                // API rejections and host failures from ProcessRequestcancel
                                // arrive as InvalidOperationException. They are rethrown to the
                                // outer catch, which logs them as a general error with the order
                                // id, so SaveError tracks a pending retry.
                                throw ex;
                            }
                            catch (NotSupportedException nse)
                            {
                                response.Message = nse.Message;
                                // Logged without an id argument, so SaveError writes a plain AxLog
                                // row and creates no AxPendientes entry.
                                log.SaveError(EServiceTypeerp.CancelOrder, nse.Message, nse, 0, Convert.ToString(Folio), orderId, 4);
                            }
                            catch (Exception ex)
                            {
                                response.Message = ex.Message;
                                // Passing orderId as id makes SaveError find or create the
                                // AxPendientes entry for this order.
                                log.SaveError(EServiceTypeerp.CancelOrder, "Se detectó un problema en el envío de cancelacion de ventas.", ex, idturno, Convert.ToString(Folio), orderId, 4, orderId, EApplication.SoftRestaurant);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures from the settings queries, the connection setup and the
                    // rethrown InvalidOperationExceptions. After logging, the exception still
                    // propagates to the caller.
                    log.SaveError(EServiceTypeerp.CancelOrder, "Ocurrió un error general al procesar la solicitud.", ex, idturno, Convert.ToString(Folio), orderId, 4, orderId, EApplication.SoftRestaurant);
                    throw ex;
                }
            }
            return response;
        }
        /// <summary>
        /// Sends one sale when orderId is positive; otherwise it retries every pending order from
        /// the repository. The request out value holds the serialized JSON body in the single-order
        /// path and stays null in the retry path.
        /// </summary>
        public ServiceResponse CreateSaleOrder(int orderId, EApplication application, int folio, out string request, int idturno)
        {
            // Check if the order should be sent or not
            var response = new ServiceResponse
            {
                Proceed = true
            };

            // request and orden are assigned before the try so the outer catch can read them.
            // orden stays empty when the failure happens before the body is built.
            request = null;
            var response_content = "";
            var orden = "";
            using (var context = _dbContextFactory.CreateDbContext())
            {
                ILogRepositoryERP log = new LogRepositoryERP(context);
                try
                {
                    _saleRepository = new SaleRepositoryERP(context);

                    using (var erpConnection = new HttpServiceAgentERP(_settings.BaseUri))
                    {
                        erpConnection.TimeOut = 5;

                        // Catalogue 3 rows with tipoconfiguracion 1 become query parameters and
                        // rows with 2 become headers. They are set once and reused for every order
                        // posted through this connection.
                        var parameterquery = @"select id,idcatalogo,descripcion,keyconfig,valueconfig,tipoconfiguracion from ERP_settings where tipoconfiguracion=1 and idcatalogo=3";
                        var parameters = context.GetWithQuery<ERPparam_headers>(parameterquery);
                        foreach (var rows in parameters)
                        {
                            erpConnection.SetParameter(rows.keyconfig, rows.valueconfig);
                        }
                        var headerquery = @"select id,idcatalogo,descripcion,keyconfig,valueconfig,tipoconfiguracion from ERP_settings where tipoconfiguracion=2 and idcatalogo=3";
                        var query = context.GetWithQuery<ERPparam_headers>(headerquery);
                        foreach (var rows in query)
                        {
                            erpConnection.SetHeader(rows.keyconfig, rows.valueconfig);
                        }
                        if (orderId > 0)
                        {
                            try
                            {
                                var requestbody = GetRequestData(orderId, application, folio, idturno);
                                // GetRequestData returns null when the application is not
                                // SoftRestaurant or the repository finds no sale. In that case
                                // nothing is sent, logged or updated, and Completed is never set
                                // to true.
                                if (requestbody != null)
                                {
                                    // The order number is the NumeroOrden of the single sale that
                                    // GetRequestData always places in Ventas.
                                    orden = requestbody.Ventas.FirstOrDefault().NumeroOrden;
                                    request = JsonConvert.SerializeObject(requestbody);
                                    response.RequestBody = request;
                                    // ProcessRequest returns the orden it was given, so
                                    // response_content holds the order number, which later goes
                                    // into the log body.
                                    response_content = ProcessRequest(erpConnection, requestbody, _settings._resource, orden);
                                    response.Completed = true;
                                    UpdateSaleOrder(orderId, application, idturno);
                                    log.SaveEvent(EServiceTypeerp.SaleOrder, $"Orden de venta con id {orderId} procesada correctamente.", 0, idturno, true, 0, orderId, request, response_content);
                                }
                            }
                            catch (InvalidOperationException ex)
                            {
                                // Rejections reach the outer catch, which can treat a
                                // duplicate-order reply as a success.
                                throw ex;
                            }
                            catch (NotSupportedException nse)
                            {
                                response.Message = nse.Message;
                                log.SaveError(EServiceTypeerp.SaleOrder, nse.Message, nse, idturno, response_content, orderId, 4);
                            }
                            catch (Exception ex)
                            {
                                response.Message = ex.Message;
                                log.SaveError(EServiceTypeerp.SaleOrder, "Se detectó un problema en el envío de ventas.", ex, idturno, response_content, orderId, 4, orderId, application);
                            }
                        }
                        else
                        {
                            // Retry path: each pending order is rebuilt with folio 0 and posted
                            // through the same configured connection.
                            var pendingSaleOrders = _saleRepository.GetPendingSaleOrders();
                            var count = 0;

                            foreach (var order in pendingSaleOrders)
                            {
                                // A catch per order lets one failure be logged and counted without
                                // stopping the remaining orders. InvalidOperationException is not
                                // rethrown here, unlike the single-order path.
                                try
                                {
                                    var requestbody = GetRequestData(order.Id, application, 0, idturno);
                                    if (requestbody != null)
                                    {
                                        response_content = ProcessRequest(erpConnection, requestbody, _settings._resource, requestbody.Ventas.FirstOrDefault().NumeroOrden);
                                        UpdateSaleOrder(order.Id, application, idturno);
                                        log.SaveEvent(EServiceTypeerp.SaleOrder, $"Orden de venta con id {order.Id} procesada correctamente.", 0, idturno, true, 0, order.Id, request, response_content);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    log.SaveError(EServiceTypeerp.SaleOrder, "Se detectó un problema en el envío de ventas.", ex, idturno, response_content, order.Id, 4, order.Id, application);
                                    count++;
                                }
                            }
                            // Completed is true only when no order failed. With three pending
                            // orders and one failure, count is 1 and Completed is false. An empty
                            // pending list gives true.
                            response.Completed = count < 1;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // ProcessRequest puts the API reply text into the exception message. A reply
                    // saying the order number already exists therefore marks the order as sent and
                    // saves a success event, with the folio as the body instead of an error.
                    if (ex.Message.Contains("Ya existe una venta con este numero de orden"))
                    {
                        response.Completed = true;
                        UpdateSaleOrder(orderId, application, idturno);
                        log.SaveEvent(EServiceTypeerp.SaleOrder, $"Orden de venta con id {orderId} procesada correctamente.", 0, idturno, true, 0, orderId, request, Convert.ToString(folio));

                    }
                    else
                    {
                        log.SaveError(EServiceTypeerp.SaleOrder, "Ocurrió un error general al procesar la solicitud.", ex, idturno, orden, orderId, 4, orderId, application);
                        // Only other failures are rethrown; a duplicate-order reply returns the
                        // completed response.
                        throw ex;
                    }
                }
            }

            return response;
        }
        /// <summary>
        /// Returns null for any application other than SoftRestaurant.
        /// </summary>
        public IEnumerable<SalePendingResponseerp> GetAllPendingSaleOrders(EApplication application, DateTime fechaInicio, DateTime fechaFin)
        {
            try
            {
                using (var context = _dbContextFactory.CreateDbContext())
                {
                    _saleRepository = new SaleRepositoryERP(context);
                    IEnumerable<SalePendingResponseerp> orders = null;

                    if (application == EApplication.SoftRestaurant) { orders = _saleRepository.GetAllPendingSoftRestaurant(fechaInicio, fechaFin); }

                    //Funcion para retornar ordenes pendientes de nuestra bd
                    return orders;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Status 3 with the order id makes SaveError queue a pending entry for this order. When an
        /// entry already exists, it only raises the attempt count and adds no log row.
        /// </summary>
        public void SetSaleOrderPending(int orderId, EApplication application, int Idturno, int folio)
        {
            using (var context = _dbContextFactory.CreateDbContext())
            {

                ILogRepositoryERP log = new LogRepositoryERP(context);
                log.SaveError(EServiceTypeerp.SaleOrder, "Se registró un envío pendiente de órden de venta.", null, Idturno, Convert.ToString(folio), orderId, 3, orderId, application);

            }
        }
        /// <summary>
        /// Same as SetSaleOrderPending, but recorded under the CancelOrder service. SaveError
        /// filters pending entries by service, so sales and cancellations of one order are tracked
        /// apart.
        /// </summary>
        public void SetcancelSaleOrderPending(int orderId, EApplication application, int Idturno, int folio)
        {
            using (var context = _dbContextFactory.CreateDbContext())
            {

                ILogRepositoryERP log = new LogRepositoryERP(context);
                log.SaveError(EServiceTypeerp.CancelOrder, "Se registró una cancelacion  pendiente de órden de venta.", null, Idturno, Convert.ToString(folio), orderId, 3, orderId, application);

            }
        }
        /// <summary>
        /// Queues a pending sale by folio in the repository with catalogue 3. Any application other
        /// than SoftRestaurant throws NotImplementedException.
        /// </summary>
        public void SetSaleOrderPendingWithFolio(int folio, EApplication application, int Idturno)
        {
            using (var context = _dbContextFactory.CreateDbContext())
            {
                _saleRepository = new SaleRepositoryERP(context);
                if (application == EApplication.SoftRestaurant) { _saleRepository.InsertSaleOrderPendingSoftRestaurant(folio, Idturno, 3); }
                else { throw new NotImplementedException("Actualmente no es posible registrar una venta pendiente de NS Hoteles."); }
            }
        }
        /// <summary>
        /// Cancellation counterpart of SetSaleOrderPendingWithFolio; it passes catalogue 9 instead
        /// of 3.
        /// </summary>
        public void SetcancelSaleOrderPendingWithFolio(int folio, EApplication application, int Idturno)
        {
            using (var context = _dbContextFactory.CreateDbContext())
            {
                _saleRepository = new SaleRepositoryERP(context);
                if (application == EApplication.SoftRestaurant) { _saleRepository.InsertSaleOrderPendingSoftRestaurant(folio, Idturno, 9); }
                else { throw new NotImplementedException("Actualmente no es posible registrar una venta pendiente de NS Hoteles."); }
            }
        }
        /// <summary>
        /// Wraps the SoftRestaurant sale in a request body whose IdEmpresa comes from the sales
        /// settings. It relies on _saleRepository having been assigned by the calling method.
        /// </summary>
        private PAVentaRequestBodyERP GetRequestData(int orderId, EApplication application, int folio, int idturno)
        {
            var body = new PAVentaRequestBodyERP();

            saleventasPaymentModel venta = null;

            if (application == EApplication.SoftRestaurant) { venta = _saleRepository.GetSaleOrderSoftRestaurant(orderId, folio, idturno); }


            if (venta == null) return null;

            body.IdEmpresa = _settings.Compania;
            body.Ventas = new saleventasPaymentModel[] { venta };

            return body;
        }
        /// <summary>
        /// Applications other than SoftRestaurant are ignored, leaving the order unmarked.
        /// </summary>
        private void UpdateSaleOrder(int orderId, EApplication application, int idturno)
        {
            if (application == EApplication.SoftRestaurant) { _saleRepository.UpdateSaleOrderSoftRestaurant(orderId, idturno); }
        }
        private void UpdatecancelSaleOrder(int orderId, EApplication application, int idturno)
        {
            if (application == EApplication.SoftRestaurant) { _saleRepository.UpdatecancelSaleOrderSoftRestaurant(orderId, idturno); }
        }
        /// <summary>
        /// Posts the body to the cancellation resource using the cancellation settings' Content_Type. A
        /// non-successful HTTP result, or a reply whose error field is set, becomes an
        /// InvalidOperationException. With empty content, Trim turns the message "[response error]
        /// " into "[response error]".
        /// </summary>
        private string ProcessRequestcancel(HttpServiceAgentERP httpServiceAgenterp, PACancelacionRequestBodyERP body, string _resource, string orderId)
        {

            try
            {
                var result = httpServiceAgenterp.Post(_resource, body, _settingscancel.Content_Type);
                if (result.Successful == false)
                {

                    throw new InvalidOperationException(string.Join(" ", new string[] { "[response error]", result.Content }).Trim());
                }
                var response = JsonConvert.DeserializeObject<PASendingResponse>(result.Content);
                if (response.error != null)
                {
                    throw new InvalidOperationException(string.Join(" ", new string[] { "[response error]", result.Content }).Trim());
                }

                return orderId;
            }
            catch (System.Net.Http.HttpRequestException)
            {
                // Any HttpRequestException is reported as a host resolution failure, whatever its
                // actual cause.
                throw new InvalidOperationException($"Error al enviar la solicitud: no se puede resolver el host: '{httpServiceAgenterp.HostAddress}'");
            }
        }
        /// <summary>
        /// Applies the same checks as ProcessRequestcancel. The returned string is the orderId
        /// argument, not the reply content; the content is read only to look for an error.
        /// </summary>
        private string ProcessRequest(HttpServiceAgentERP httpServiceAgenterp, PAVentaRequestBodyERP body, string _resource, string orderId)
        {
            var folio = "";
            folio = orderId;
            try
            {
                var result = httpServiceAgenterp.Post(_resource, body, _settings.Content_Type);
                if (result.Successful == false)
                {

                    throw new InvalidOperationException(string.Join(" ", new string[] { "[response error]", result.Content }).Trim());
                }
                var response = JsonConvert.DeserializeObject<PASendingResponse>(result.Content);
                if (response.error != null)
                {
                    throw new InvalidOperationException(string.Join(" ", new string[] { "[response error]", result.Content }).Trim());
                }

                return folio;
            }
            catch (System.Net.Http.HttpRequestException)
            {
                throw new InvalidOperationException($"Error al enviar la solicitud: no se puede resolver el host: '{httpServiceAgenterp.HostAddress}'");
            }
        }


    }
}
