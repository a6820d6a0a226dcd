/*
 * Builds sales-order requests from hotel or restaurant records and posts them to the ERP's
 * OrdenVenta endpoint, either for one order or for every pending order. CreateSaleOrder opens a
 * database context, stores a repository for it in the _saleRepository field that the private
 * helpers read, and sets the HTTP agent's query parameters. For each order it then calls
 * GetRequestData, ProcessRequest and UpdateSaleOrder in that order and logs the outcome. The
 * helpers only work after a public method has set _saleRepository for the current context. The
 * other public methods list pending orders, queue a restaurant order by folio and record a custom
 * charge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AxInterface.Core;
using AxInterface.Data;
using AxInterface.Domain.Contracts;
using AxInterface.Domain.Repositories;
using AxInterface.Models;
using AxInterface.Utilities;
using AxInterface.WebConnection;
using Newtonsoft.Json;

namespace AxInterface.Domain.Services
{
    public class SaleService : ISaleService
    {
        #region - Miembros -

        /// <summary>
        /// Default tax group for a line whose own GrupoImpuestos is null or empty.
        /// </summary>
        private const string GrupoImpuestos = "IVA16%TRAS";
        /// <summary>
        /// Compared with the trimmed, upper-cased payment key, so that credit-card payments go to
        /// the Amex account instead of Visa.
        /// </summary>
        private const string ClavePagoAmex = "TAMEX";
        /// <summary>
        /// Customer codes handled as general public. With payment entries, their sale status is
        /// "facturado". Without any entries, GetRequestData throws for them.
        /// </summary>
        private readonly string[] ClientesGeneral = { "C00024", "S4044" };

        private readonly IDbContextFactory _dbContextFactory;
        private readonly AxConfigModel _settings;
        /// <summary>
        /// Maps an upper-cased warehouse code to the ERP site name. GetRequestData rejects any
        /// warehouse that is not in this map.
        /// </summary>
        private readonly IDictionary<string, string> _sitiosAlmacenes;
        /// <summary>
        /// Not readonly: each public method replaces it with a repository bound to its own context,
        /// so it is only valid while that context is open.
        /// </summary>
        private ISaleRepository _saleRepository;

        #endregion - Miembros -

        #region - Constructor -

        public SaleService(
        IDbContextFactory contextFactory,
        IEnumerable<AxConfigModel> settings)
        {
            _dbContextFactory = contextFactory;
            // Picks the configuration entry with Id 3. If there is none, _settings is null and
            // CreateSaleOrder throws when it reads BaseUri; the outer catch logs that error and
            // rethrows it.
            _settings = settings.FirstOrDefault(x => x.Id == 3);
            // Keys are upper case because GetRequestData looks up model.Almacen.ToUpper(). Several
            // codes can share one site; for example, CELEV and SNAPV both map to Celeste.
            _sitiosAlmacenes = new Dictionary<string, string>
            {
                { "SYV", "AYB" },
                { "CELEV", "Celeste" },
                { "SNAPV", "Celeste" },
                { "BERMV", "Bermuda" },
                { "BANQV", "Banquetes" },
                { "PALMV", "La Palmas" },
            };
        }

        #endregion - Constructor -

        #region - Metodos públicos -

        /// <summary>
        /// Ejecuta la solicitud de creación de órden de venta.
        /// </summary>
        /// <param name="orderId">Id de la órden a procesar.</param>
        /// <param name="application">Sistema de operación.</param>
        /// <param name="folio">Folio de la venta.</param>
        /// <param name="request">Propiedad de salida con el contenido de la solicitud.</param>
        /// <returns>Respuesta del servicio.</returns>
        public ServiceResponse CreateSaleOrder(int orderId, EApplication application, int folio, out string request)
        {
            // Proceed is always true. Completed stays false unless a single order is actually
            // sent, or, in batch mode, no pending order fails.
            var response = new ServiceResponse
            {
                Proceed = true
            };

            // Assigned first because an out parameter must be set on every return path. It stays
            // null when no body is built.
            request = null;

            // One context backs both the log repository and the sale repository for the whole
            // call.
            using (var context = (SqlDbContext)_dbContextFactory.CreateDbContext())
            {
                // Created outside the try so the outer catch can still log a failure before
                // rethrowing.
                ILogRepository logRepository = new LogRepository(context);

                try
                {
                    _saleRepository = new SaleRepository(context);

                    using (var httpAgent = new HttpServiceAgent(_settings.BaseUri))
                    {
                        #pragma warning disable CS0162
                        // The signature is chosen by GlobalSettings.Environment and sent as the
                        // sig query parameter. Any environment other than Production or Sandbox
                        // gets the development value.
                        String sig;
                        if (GlobalSettings.Environment == EEnvironment.Production)
                        {
                            sig = "<sale-production-signature>";
                        }
                        else if (GlobalSettings.Environment == EEnvironment.Sandbox)
                        {
                            sig = "<sale-sandbox-signature>";
                        }
                        else
                        {
                            sig = "<sale-development-signature>";
                        }
                        #pragma warning restore CS0162
                        httpAgent.TimeOut = 5;
                        // These parameters are set once, before any order is processed, on the
                        // agent that every ProcessRequest call in this method uses.
                        httpAgent
                            .SetParameter("api-version", _settings.ApiVersion)
                            .SetParameter("sp", "%2Ftriggers%2Fmanual%2Frun")
                            .SetParameter("sv", "1.0")
                            .SetParameter("sig", sig);

                        // A positive orderId sends that single order. Zero or a negative id
                        // switches to batch mode over the repository's pending list, and the folio
                        // argument is then ignored.
                        if (orderId > 0)
                        {
                            try
                            {
                                // Returns null when no matching record exists. In that case
                                // nothing is sent, Completed stays false and no event is logged.
                                var body = GetRequestData(orderId, application, folio);

                                if (body != null)
                                {
                                    // Serialized before sending, so the caller gets the exact JSON
                                    // through the out parameter and RequestBody even if the post
                                    // fails afterwards.
                                    request = JsonConvert.SerializeObject(body);
                                    response.RequestBody = request;

                                    // The returned value is the last word of the ERP message, and
                                    // it is stored with the logged event.
                                    var evento = ProcessRequest(httpAgent, body);

                                    // Set before the local update and the logging. If either of
                                    // them throws, Completed stays true while Message carries the
                                    // error.
                                    response.Completed = true;

                                    // The source record is marked as sent only after the ERP has
                                    // accepted it, so a failed post leaves it pending for the
                                    // batch path.
                                    UpdateSaleOrder(orderId, application);
                                    logRepository.SaveEvent(
                                        EServiceType.SaleOrder,
                                        $"Orden de venta con id {orderId} procesada correctamente.",
                                        0, evento);
                                }
                            }
                            catch (InvalidOperationException)
                            {
                                // InvalidOperationException comes from GetRequestData for data
                                // errors and from ProcessRequest for HTTP or ERP errors. It is not
                                // logged here; the outer catch logs it as a general error and
                                // rethrows it to the caller.
                                throw;
                            }
                            catch (NotSupportedException ex)
                            {
                                // NotSupportedException is logged without the order id or
                                // application. The call then returns normally with the message
                                // set.
                                response.Message = ex.Message;
                                logRepository.SaveError(EServiceType.SaleOrder, ex.Message, ex);
                            }
                            catch (Exception ex)
                            {
                                // Any other error is logged with the order id and application. The
                                // call returns normally with Completed false.
                                response.Message = ex.Message;
                                logRepository.SaveError(
                                    EServiceType.SaleOrder,
                                    "Se detectó un problema en el envío de ventas.",
                                    ex, orderId, application);
                            }
                        }
                        else
                        {

                            // Each pending order is rebuilt by GetRequestData from its Id with
                            // folio 0.
                            var pendingSales = _saleRepository.GetPendingSaleOrders();
                            int errores = 0;

                            // Each order gets its own try, so one failure is logged and counted
                            // without stopping the rest. Unlike single mode, an
                            // InvalidOperationException is caught here too.
                            foreach (var row in pendingSales)
                            {
                                try
                                {
                                    var body = GetRequestData(row.Id, application, 0);

                                    if (body != null)
                                    {
                                        var evento = ProcessRequest(httpAgent, body);

                                        UpdateSaleOrder(row.Id, application);
                                        logRepository.SaveEvent(
                                            EServiceType.SaleOrder,
                                            $"Orden de venta con id {row.Id} procesada correctamente.",
                                            0, evento);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    logRepository.SaveError(
                                        EServiceType.SaleOrder,
                                        "Se detectó un problema en el envío de ventas.",
                                        ex, row.Id, application);
                                    errores++;
                                }
                            }

                            // True only when no order failed. An empty pending list, or orders
                            // whose body is null, also give true. For example, three pending
                            // orders with one failure give errores = 1 and Completed false.
                            response.Completed = errores < 1;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches everything the inner handlers let through, such as missing settings,
                    // agent setup errors or an InvalidOperationException rethrown in single mode.
                    // It logs the error and rethrows it.
                    logRepository.SaveError(EServiceType.SaleOrder, "Ocurrió un error general al procesar la solicitud.", ex);
                    throw;
                }
            }

            return response;
        }

        /// <summary>
        /// Obtiene la lista de órdenes de venta pendientes.
        /// </summary>
        /// <param name="application">Sistema de operación.</param>
        /// <param name="fechaInicio">Fecha de inicio de las órdenes por recuperar.</param>
        /// <param name="fechaFin">Fecha final de las órdenes por recuperar.</param>
        /// <returns>Lista de órdenes de venta.</returns>
        public IEnumerable<SalePendingResponse> GetAllPendingSaleOrders(EApplication application, DateTime fechaInicio, DateTime fechaFin)
        {
            try
            {
                using (var context = (SqlDbContext)_dbContextFactory.CreateDbContext())
                {
                    _saleRepository = new SaleRepository(context);

                    // Stays null for any application other than the two handled cases, so callers
                    // can receive null instead of an empty list.
                    IEnumerable<SalePendingResponse> result = null;

                    switch (application)
                    {
                        case EApplication.NSHoteles:
                            result = _saleRepository.GetAllPendingNSHoteles(fechaInicio, fechaFin);
                            break;

                        case EApplication.SoftRestaurant:
                            result = _saleRepository.GetAllPendingSoftRestaurant(fechaInicio, fechaFin);
                            break;
                    }

                    return result;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Registra una venta pendiente de envio.
        /// </summary>
        /// <param name="orderId">Id de la orden de venta.</param>
        /// <param name="application">Sistema de operación.</param>
        public void SetSaleOrderPending(int orderId, EApplication application)
        {
            using (var context = (SqlDbContext)_dbContextFactory.CreateDbContext())
            {
                ILogRepository logRepository = new LogRepository(context);
                // The pending send is recorded through SaveError with a null exception plus the
                // order id and application. It does not go through the sale repository.
                logRepository.SaveError(EServiceType.SaleOrder, "Se registró un envío pendiente de órden de venta.", null, orderId, application);
            }
        }

        /// <summary>
        /// Registra una venta pendiente de envio.
        /// </summary>
        /// <param name="folio">Folio de la órden de venta.</param>
        /// <param name="application">Sistema de operación.</param>
        public void SetSaleOrderPendingWithFolio(int folio, EApplication application)
        {
            using (var context = (SqlDbContext)_dbContextFactory.CreateDbContext())
            {
                _saleRepository = new SaleRepository(context);

                // Only SoftRestaurant folios can be queued. Any other application throws
                // NotImplementedException before anything is written.
                if (application == EApplication.SoftRestaurant)
                {
                    _saleRepository.InsertSaleOrderPendingSoftRestaurant(folio);
                }
                else
                {
                    throw new NotImplementedException("Actualmente no es posible registrar una venta pendiente de NS Hoteles.");
                }
            }
        }

        /// <summary>
        /// Registra un registro de cargo en NS Hoteles.
        /// </summary>
        /// <param name="orderId">Id del registro.</param>
        /// <param name="amount">Monto del cargo.</param>
        public void InsertCustomCharge(int orderId, decimal amount)
        {
            using (var context = (SqlDbContext)_dbContextFactory.CreateDbContext())
            {
                ILogRepository logRepository = new LogRepository(context);

                try
                {
                    _saleRepository = new SaleRepository(context);
                    // The NSHoteles repository call performs the insert. Any failure is logged
                    // without the order id and rethrown.
                    _saleRepository.InsertCustomChargeNSHoteles(orderId, amount);
                }
                catch (Exception ex)
                {
                    logRepository.SaveError(EServiceType.SaleOrder, $"Ocurrió un error al intentar registrar el cargo.", ex);
                    throw;
                }
            }
        }

        #endregion - Metodos públicos -

        #region - Metodos privados -

        /// <summary>
        /// Builds the ERP body for one order: fixed header values, application-specific dimensions,
        /// payment entries mapped to bank accounts, sale status and payment type, site and
        /// warehouse, and item lines. It returns null when the repository finds no order. It throws
        /// InvalidOperationException for a general-public customer without payment entries or for a
        /// warehouse missing from the map. It reads _saleRepository, so it must run after a public
        /// method has set that field.
        /// </summary>
        private PAVentaRequestBody GetRequestData(int orderId, EApplication application, int folio)
        {
            // almacen starts empty so the body still has a value when the order has no warehouse
            // and the application is not NSHoteles.
            var body = new PAVentaRequestBody
            {
                compannia = _settings.Compannia,
                almacen = String.Empty,
                moneda = "MXN",
                dimensionPry = "2090",
                dimensionUn = "560",
                perfilContable = "CXCTVA",
                proveedorPropina = "P20428",
            };

            SaleOrderModel model = null;

            // Any other application leaves model null, so the method returns null and nothing is
            // sent.
            switch (application)
            {
                case EApplication.NSHoteles:
                    body.dimensionDep = "0424";
                    body.dimensionGiro = "1161";
                    model = _saleRepository.GetSaleOrderNSHoteles(orderId);

                    break;

                case EApplication.SoftRestaurant:
                    body.dimensionDep = "0421";
                    body.dimensionGiro = "1160";
                    model = _saleRepository.GetSaleOrderSoftRestaurant(orderId, folio);

                    break;
            }

            if (model == null)
            {
                return null;
            }

            // Sums the tip of every payment, including payments that produce no entry below, and
            // the total is sent as the body's propina.
            decimal propina = 0;
            // Stays true only when no payment produces an entry, either because there are no
            // payments or because every payment has CuentaPorCobrar set. The first payment that
            // does produce an entry sets it to false.
            bool contado = true;

            body.pagos = new List<PAPagoRequestItem>();

            if (model.Pagos.Any())
            {
                foreach (var payment in model.Pagos)
                {
                    propina += payment.Propina;

                    // Only payments with CuentaPorCobrar false become payment entries.
                    if (!payment.CuentaPorCobrar)
                    {
                        contado = false;

                        PAPagoRequestItem pago = new PAPagoRequestItem
                        {
                            formaPago = payment.CuentaPorCobrar ? EnumHelper.GetDescription(EPaymentMethod.PorDefinir) : payment.FormaPago?.Trim(),
                            monto = (payment.Importe + payment.Propina).ToString(),
                        };

                        // The bank account is chosen by comparing formaPago with the enum
                        // descriptions. Cash goes to Efectivo. Credit card goes to Amex when the
                        // key is TAMEX and to Visa otherwise. Debit card goes to Visa. Anything
                        // else, including a null formaPago, goes to Bbva9342.
                        if (pago.formaPago == EnumHelper.GetDescription(EPaymentMethod.Efectivo))
                        {
                            pago.cuentaBancaria = EnumHelper.GetDescription(EBankAccount.Efectivo);
                        }
                        else if (pago.formaPago == EnumHelper.GetDescription(EPaymentMethod.TCredito))
                        {
                            // The key is trimmed and upper-cased first, so " tamex " also matches.
                            // A null ClaveFormaPago throws NullReferenceException here.
                            if (payment.ClaveFormaPago.Trim().ToUpper() == ClavePagoAmex)
                            {
                                pago.cuentaBancaria = EnumHelper.GetDescription(EBankAccount.Amex);
                            }
                            else
                            {
                                pago.cuentaBancaria = EnumHelper.GetDescription(EBankAccount.Visa);
                            }
                        }
                        else if (pago.formaPago == EnumHelper.GetDescription(EPaymentMethod.TDebito))
                        {
                            pago.cuentaBancaria = EnumHelper.GetDescription(EBankAccount.Visa);
                        }
                        else
                        {
                            pago.cuentaBancaria = EnumHelper.GetDescription(EBankAccount.Bbva9342);
                        }

                        // The header formaPago comes from the first entry added; later entries
                        // never change it.
                        if (body.pagos.Count < 1)
                        {
                            body.formaPago = pago.formaPago;
                        }

                        body.pagos.Add(pago);
                    }
                }
            }

            // When there is at least one entry, the payment type is PUE. The status is facturado
            // for general-public customers and entregadopagado for everyone else.
            if (!contado)
            {
                body.estadoVenta = ClientesGeneral.Contains(model.Cliente.Trim()) ? "facturado" : "entregadopagado";
                body.tipoPago = EPaymentType.PUE.ToString();
            }
            else
            {
                // A general-public customer needs a payment method, so a sale without entries
                // throws. Single mode rethrows this error; batch mode counts it as a failure.
                if (ClientesGeneral.Contains(model.Cliente.Trim()))
                {
                    throw new InvalidOperationException("Es necesario indicar la forma de pago a público en general.");
                }

                // Other customers without entries are sent as PPD, with form of payment PorDefinir
                // and status entregado.
                body.formaPago = EnumHelper.GetDescription(EPaymentMethod.PorDefinir);
                body.estadoVenta = "entregado";
                body.tipoPago = EPaymentType.PPD.ToString();
            }

            // The total tip is sent separately, even though each monto already includes its own
            // payment's tip.
            body.propina = propina.ToString();

            if (model.Almacen != null)
            {
                // The lookup uses the upper-cased warehouse, but the original spelling is sent as
                // almacen. For example, "Celev" finds the site Celeste and is sent as "Celev".
                if (!_sitiosAlmacenes.TryGetValue(model.Almacen.ToUpper(), out string sitio))
                {
                    throw new InvalidOperationException($"El almacén '{model.Almacen}' asignado a la venta '{orderId}' no se encuentra en el listado.");
                }

                body.sitio = sitio;
                body.almacen = model.Almacen;
            }
            else if (application == EApplication.NSHoteles)
            {
                body.sitio = "AYB";
                body.almacen = "SyV";
            }

            // Cliente is trimmed here just as in the ClientesGeneral checks above, which already
            // dereference it.
            body.cliente = model.Cliente.Trim();
            body.numeroOrden = model.NumeroOrden;
            body.lineas = new List<PAVentaRequestItem>();

            foreach (var line in model.Lineas)
            {
                // Dimensions and presentacion are sent empty on every line; only the header
                // carries dimension values.
                PAVentaRequestItem linea = new PAVentaRequestItem
                {
                    presentacion = String.Empty,
                    dimensionDep = String.Empty,
                    dimensionGiro = String.Empty,
                    dimensionPry = String.Empty,
                    dimensionUn = String.Empty
                };
                linea.articulo = line.Articulo;
                linea.unidad = line.Unidad;
                linea.cantidad = line.Cantidad.ToString();
                // The unit price is sent without tax, and the tax group is sent separately on the
                // line.
                linea.precioUnitario = line.PrecioSinImpuesto.ToString();
                linea.grupoImpuesto = String.IsNullOrEmpty(line.GrupoImpuestos) ? GrupoImpuestos : line.GrupoImpuestos;

                body.lineas.Add(linea);
            }

            return body;
        }

        /// <summary>
        /// Marks the order as sent in the matching source system. Any other application does
        /// nothing.
        /// </summary>
        private void UpdateSaleOrder(int orderId, EApplication application)
        {
            switch (application)
            {
                case EApplication.NSHoteles:
                    _saleRepository.UpdateSaleOrderNSHoteles(orderId);
                    break;

                case EApplication.SoftRestaurant:
                    _saleRepository.UpdateSaleOrderSoftRestaurant(orderId);
                    break;
            }
        }

        /// <summary>
        /// Posts to OrdenVenta/{Token}. Both a failed HTTP result and an error field other than the
        /// string "false" become an InvalidOperationException carrying the raw response. An
        /// HttpRequestException is replaced by a host-resolution message that keeps only the host
        /// address. Other exceptions, such as JSON errors, propagate unchanged.
        /// </summary>
        private string ProcessRequest(HttpServiceAgent httpServiceAgent, PAVentaRequestBody body)
        {
            try
            {
                var httpResult = httpServiceAgent.Post($"OrdenVenta/{_settings.Token}", body);

                if (!httpResult.Successful)
                {
                    throw new InvalidOperationException(String.Join(" ", new[] { "[response error]", httpResult.Content }).Trim());
                }

                var result = JsonConvert.DeserializeObject<PASendingResponse>(httpResult.Content);

                if (result.error != "false")
                {
                    throw new InvalidOperationException(String.Join(" ", new[] { "[response error]", httpResult.Content }).Trim());
                }

                // Returns the text after the last space, so "Orden creada SO-1" gives "SO-1". If
                // the message has no space, LastIndexOf returns -1 and the whole message is
                // returned.
                return result.mensaje.Substring(result.mensaje.LastIndexOf(' ') + 1);
            }
            catch (System.Net.Http.HttpRequestException)
            {
                throw new InvalidOperationException($"Error al enviar la solicitud: no se puede resolver el host: '{httpServiceAgent.HostAddress}'");
            }
        }

        #endregion - Metodos privados -
    }
}
