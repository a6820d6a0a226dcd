/*
 * Sends advance, point-of-sale and tip payments from NSHoteles to the ERP as journal documents,
 * either for one parent record or for every pending record of a service type. CreatePayment opens
 * a database context, stores a PaymentRepository in the _paymentRepository field that
 * GetRequestData reads, and sets the HTTP agent's query parameters. For each record it then builds
 * the body, posts it with ProcessRequest, marks the record as sent and logs the result. The
 * service type decides the document name, the repository query and whether a line credits a bank
 * or debits a supplier account. All errors are logged against NSHoteles.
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
    /// <summary>
    /// Servicio de pagos.
    /// </summary>
    public class PaymentService : IPaymentService
    {
        #region - Miembros -

        /// <summary>
        /// Compared with the trimmed, upper-cased payment key, so that credit-card lines go to the
        /// Amex account instead of Visa.
        /// </summary>
        private const string ClavePagoAmex = "TAMEX";

        private readonly IDbContextFactory _dbContextFactory;
        private readonly AxConfigModel _settings;
        /// <summary>
        /// Replaced in every CreatePayment call with a repository bound to that call's context.
        /// GetRequestData depends on it being set.
        /// </summary>
        private IPaymentRepository _paymentRepository;

        #endregion - Miembros -

        #region - Constructor -

        public PaymentService(
        IDbContextFactory contextFactory,
        IEnumerable<AxConfigModel> settings)
        {
            _dbContextFactory = contextFactory;
            // Uses the configuration entry with Id 4. If there is none, _settings is null and
            // CreatePayment throws when it reads BaseUri; the outer catch logs that error and
            // rethrows it.
            _settings = settings.FirstOrDefault(x => x.Id == 4);
        }

        #endregion - Constructor -

        #region - Metodos públicos -

        /// <summary>
        /// Ejecuta la solicitud de creación de pagos.
        /// </summary>
        /// <param name="serviceType">Tipo de servicio.</param>
        /// <param name="parentId">Id del padre del pago.</param>
        /// <returns>Objeto con datos de respuesta de la ejecución.</returns>
        public ServiceResponse CreatePayment(EServiceType serviceType, int parentId)
        {
            // Proceed is always true. Completed becomes true only after a successful single send,
            // or when no pending record fails in batch mode.
            var response = new ServiceResponse
            {
                Proceed = true
            };

            using (var context = (SqlDbContext)_dbContextFactory.CreateDbContext())
            {
                ILogRepository logRepository = new LogRepository(context);

                try
                {
                    _paymentRepository = new PaymentRepository(context);

                    using (var httpAgent = new HttpServiceAgent(_settings.BaseUri))
                    {
                        #pragma warning disable CS0162
                        // The signature is chosen by environment and sent as the sig query
                        // parameter. The parameters are set once and reused for every post in this
                        // call.
                        String sig;
                        if (GlobalSettings.Environment == EEnvironment.Production)
                        {
                            sig = "<payment-production-signature>";
                        }
                        else if (GlobalSettings.Environment == EEnvironment.Sandbox)
                        {
                            sig = "<payment-sandbox-signature>";
                        }
                        else
                        {
                            sig = "<payment-development-signature>";
                        }
                        #pragma warning restore CS0162

                        httpAgent.TimeOut = 5;
                        httpAgent
                            .SetParameter("api-version", _settings.ApiVersion)
                            .SetParameter("sp", "%2Ftriggers%2Fmanual%2Frun")
                            .SetParameter("sv", "1.0")
                            .SetParameter("sig", sig);

                        // A positive parentId sends that one record. Otherwise every pending
                        // record of serviceType is sent.
                        if (parentId > 0)
                        {
                            try
                            {
                                // A null body means either no record was found or every line was
                                // skipped. Nothing is then sent, Completed stays false and nothing
                                // is logged.
                                var body = GetRequestData(serviceType, parentId);

                                if (body != null)
                                {
                                    var evento = ProcessRequest(httpAgent, body);

                                    // Set before the update and the logging, so a failure in
                                    // either of them still leaves Completed true.
                                    response.Completed = true;

                                    // The record is marked as sent only after the ERP has accepted
                                    // it; a failed post leaves it pending for the batch path.
                                    _paymentRepository.UpdatePayment(serviceType, parentId);
                                    logRepository.SaveEvent(
                                        serviceType,
                                        $"Pago con id {parentId} procesado correctamente.",
                                        0, evento);
                                }
                            }
                            catch (InvalidOperationException)
                            {
                                // Data, HTTP and ERP errors arrive as InvalidOperationException.
                                // They are not logged here; the outer catch logs them as a general
                                // error and rethrows them.
                                throw;
                            }
                            catch (Exception ex)
                            {
                                // Other errors are logged with the parent id, and the call returns
                                // normally with Completed false.
                                logRepository.SaveError(
                                    serviceType,
                                    "Se detectó un problema en el envío de pagos.",
                                    ex, parentId, EApplication.NSHoteles);
                            }
                        }
                        else
                        {
                            var pendingSales = _paymentRepository.GetPendingPayments(serviceType);
                            int errores = 0;

                            // Each record gets its own try, so one failure is logged and counted
                            // while the rest are still sent.
                            foreach (var row in pendingSales)
                            {
                                try
                                {
                                    var body = GetRequestData(serviceType, row.Id);

                                    if (body != null)
                                    {
                                        var evento = ProcessRequest(httpAgent, body);

                                        _paymentRepository.UpdatePayment(serviceType, row.Id);
                                        logRepository.SaveEvent(
                                            serviceType,
                                            $"Pago con id {row.Id} procesado correctamente.",
                                            0, evento);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    logRepository.SaveError(
                                        serviceType,
                                        "Se detectó un problema en el envío de pagos.",
                                        ex, row.Id, EApplication.NSHoteles);
                                    errores++;
                                }
                            }

                            // True only when no record failed; an empty pending list also gives
                            // true. For example, two failures out of five records give Completed
                            // false.
                            response.Completed = errores < 1;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logs failures from outside the per-record handlers, including an
                    // InvalidOperationException rethrown in single mode, and rethrows them.
                    logRepository.SaveError(
                        serviceType, 
                        "Ocurrió un error general al procesar la solicitud.", 
                        ex);
                    throw;
                }
            }

            return response;
        }

        /// <summary>
        /// Registra un pago pendiente de envio.
        /// </summary>
        /// <param name="serviceType">Tipo de servicio.</param>
        /// <param name="parentId">Id del padre del pago.</param>
        public void SetPaymentPending(EServiceType serviceType, int parentId)
        {
            using (var context = (SqlDbContext)_dbContextFactory.CreateDbContext())
            {
                ILogRepository logRepository = new LogRepository(context);
                // The pending send is recorded through SaveError with a null exception. The
                // message mentions an advance (anticipo) whatever the service type is.
                logRepository.SaveError(
                    serviceType, 
                    $"Se registró un envío pendiente de anticipo.", 
                    null,
                    parentId, EApplication.NSHoteles);
            }
        }

        #endregion - Metodos públicos -

        #region - Metodos privados -

        /// <summary>
        /// Builds the journal document for one parent record. The service type picks the document
        /// name and type, the repository query, and the debit or credit side of each line.
        /// CuentaPorCobrar lines are skipped for advances and POS charges. Returns null when no
        /// record is found, when the service type is not handled, or when no line remains.
        /// </summary>
        private PAFacturaRequestBody GetRequestData(EServiceType serviceType, int parentId)
        {
            // Read once, so fechaCarga and each line's fecha and vencimiento all carry the same
            // day in dd/MM/yyyy form.
            var fecha = DateTime.Now;
            var body = new PAFacturaRequestBody
            {
                compannia = _settings.Compannia,
                tipoCambio = "1.00",
                moneda = "MXN",
                fuente = "NShoteles",
                fechaCarga = fecha.ToString("dd/MM/yyyy"),
                predial = String.Empty,
                addenda = String.Empty,
            };
                        
            PaymentModel result = null;

            // Any other service type leaves result null, so the method returns null.
            switch (serviceType)
            {
                case EServiceType.AdvancePayment:
                    body.nombre = "ANTCL";
                    body.tipoDocumento = "Anticipo";
                    result = _paymentRepository.GetAdvancePaymentNSHoteles(parentId);

                    break;

                case EServiceType.POSPayment:
                    body.nombre = "DCOBS";
                    body.tipoDocumento = "Cobro";
                    result = _paymentRepository.GetPOSPaymentNSHoteles(parentId);

                    break;

                case EServiceType.TipPayment:
                    body.nombre = "DPROPS";
                    body.tipoDocumento = "NONE";
                    result = _paymentRepository.GetTipPaymentNSHoteles(parentId);

                    break;
            }

            if (result == null)
            {
                return null;
            }

            body.descripcion = result.Descripcion;
            body.documento = result.Documento;
            body.usuarioSistema = result.Usuario;
            body.lineas = new List<PAFacturaRequestItem>();

            // Every line starts with the same fixed dimensions, both for the line and for its
            // counterpart. The switch below then sets the amounts and profiles.
            foreach (var payment in result.Lineas)
            {
                PAFacturaRequestItem linea = new PAFacturaRequestItem
                {
                    fecha = fecha.ToString("dd/MM/yyyy"),
                    tipoCuenta = "Cliente",
                    dimensionPry = "2090",
                    dimensionUn = "560",
                    dimensionGiro = "1161",
                    dimensionDep = "0424",
                    factura = String.Empty,
                    debito = "0",
                    grupoImpuesto = "GEN",
                    dimensionContrapartidaPry = "2090",
                    dimensionContrapartidaUn = "560",
                    dimensionContrapartidaGiro = "1161",
                    dimensionContrapartidaDep = "0424",
                    especificacionPago = String.Empty,
                    vencimiento = fecha.ToString("dd/MM/yyyy"),
                    numeroCheque = String.Empty,
                };

                // Advance and POS lines credit Importe against a bank counterpart, with debit "0".
                // Tip lines debit Importe against a supplier counterpart, with credit "0". Only
                // advances use tax group IHANT and profile ANCLTER; the others use CXCTVA.
                switch (serviceType)
                {
                    case EServiceType.AdvancePayment:
                        linea.grupoImpuestoArt = "IHANT";
                        linea.perfilAsientoContable = "ANCLTER";
                        linea.tipoCuentaContrapartida = "Banco";
                        linea.debito = "0";
                        linea.credito = payment.Importe.ToString();

                        break;

                    case EServiceType.POSPayment:
                        linea.grupoImpuestoArt = String.Empty;
                        linea.perfilAsientoContable = "CXCTVA";
                        linea.tipoCuentaContrapartida = "Banco";
                        linea.debito = "0";
                        linea.credito = payment.Importe.ToString();

                        break;

                    case EServiceType.TipPayment:
                        linea.grupoImpuestoArt = String.Empty;
                        linea.perfilAsientoContable = "CXCTVA";
                        linea.tipoCuentaContrapartida = "Proveedor";
                        linea.debito = payment.Importe.ToString();
                        linea.credito = "0";

                        break;
                }

                linea.numDocumento = payment.NumeroDocumento;
                linea.cuenta = payment.Cliente;
                linea.descripcion = payment.Descripcion;
                // Lines flagged CuentaPorCobrar get PorDefinir; all other lines get the trimmed
                // FormaPago.
                linea.formaPago = payment.CuentaPorCobrar ? EnumHelper.GetDescription(EPaymentMethod.PorDefinir) : payment.FormaPago?.Trim();

                // For advances and POS charges, CuentaPorCobrar lines are dropped, and the other
                // lines get a bank counterpart by the same mapping used for sale payments. Tip
                // lines are never dropped and always use counterpart P20428, the same code
                // SaleService sends as proveedorPropina.
                if (serviceType != EServiceType.TipPayment)
                {
                    if (payment.CuentaPorCobrar)
                    {
                        continue;
                    }
                    else if (linea.formaPago == EnumHelper.GetDescription(EPaymentMethod.Efectivo))
                    {
                        linea.cuentaContrapartida = EnumHelper.GetDescription(EBankAccount.Efectivo);
                    }
                    else if (linea.formaPago == EnumHelper.GetDescription(EPaymentMethod.TCredito))
                    {
                        // The key is trimmed and upper-cased first. A null ClaveFormaPago throws
                        // NullReferenceException here.
                        if (payment.ClaveFormaPago.Trim().ToUpper() == ClavePagoAmex)
                        {
                            linea.cuentaContrapartida = EnumHelper.GetDescription(EBankAccount.Amex);
                        }
                        else
                        {
                            linea.cuentaContrapartida = EnumHelper.GetDescription(EBankAccount.Visa);
                        }
                    }
                    else if (linea.formaPago == EnumHelper.GetDescription(EPaymentMethod.TDebito))
                    {
                        linea.cuentaContrapartida = EnumHelper.GetDescription(EBankAccount.Visa);
                    }
                    else
                    {
                        // Any other form of payment, including a null one, goes to Bbva9342.
                        linea.cuentaContrapartida = EnumHelper.GetDescription(EBankAccount.Bbva9342);
                    }
                }
                else
                {
                    linea.cuentaContrapartida = "P20428";
                }

                body.lineas.Add(linea);
            }

            // When every line was skipped or there were no lines, the method returns null, so
            // nothing is posted and the record stays pending.
            if (body.lineas.Count < 1)
            {
                return null;
            }

            return body;
        }

        /// <summary>
        /// Posts to factura/{Token} in Sandbox and to Anticipo/{Token} in every other environment,
        /// for all service types. It throws InvalidOperationException on a failed HTTP result, on
        /// an error field other than "false", or on an HttpRequestException, which is reported as a
        /// host-resolution failure.
        /// </summary>
        private string ProcessRequest(HttpServiceAgent httpServiceAgent, PAFacturaRequestBody body)
        {
            try
            {
                #pragma warning disable CS0162
                String parameter;
                if (GlobalSettings.Environment == EEnvironment.Sandbox)
                {
                    parameter = "factura/";
                }
                else
                {
                    parameter = "Anticipo/";
                }
                #pragma warning restore CS0162
                var httpResult = httpServiceAgent.Post($"{parameter}{_settings.Token}", body);

                if (!httpResult.Successful)
                {
                    throw new InvalidOperationException(String.Join(" ", new[] { "[response error]", httpResult.Content }).Trim());
                }

                var result = JsonConvert.DeserializeObject<PASendingResponse>(httpResult.Content);

                if (result.error != "false")
                {
                    throw new InvalidOperationException(String.Join(" ", new[] { "[response error]", httpResult.Content }).Trim());
                }

                // Returns the text after the last space of mensaje, or the whole message when it
                // has no space.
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
