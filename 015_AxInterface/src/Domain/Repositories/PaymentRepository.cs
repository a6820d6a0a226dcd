/*
 * Builds payment documents for transfer by running SQL through the shared SqlDbContext. Each Get
 * method reads a header row (user, description, document) and then fills its Lineas with payment
 * lines. Advances and point-of-sale payments are keyed by the AxAnticipos Id, and tips by guest
 * folio together with the tip service from configuracion. GetPendingPayments supplies the queued
 * ids per service. UpdatePayment then flags the source movements as sent, which also keeps the tip
 * query from returning the same lines on its next call.
 */
using AxInterface.Core;
using AxInterface.Data;
using AxInterface.Domain.Contracts;
using AxInterface.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AxInterface.Domain.Repositories
{
    public class PaymentRepository : IPaymentRepository
    {
        private readonly SqlDbContext _dbContext;

        public PaymentRepository(SqlDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        /// <summary>
        /// Returns the advance header with its reservation payment lines. It throws
        /// ArgumentException when no AxAnticipos row has the id, and InvalidOperationException when
        /// no reservacionesabonos row links to it.
        /// </summary>
        public PaymentModel GetAdvancePaymentNSHoteles(int paymentId)
        {
            // Al integrar la tabla AxAnticipos se eliminó la columna idreservacion y
            // se integro con la tabla axanticipos, estas tablas se relacionan por id
            string sqlMaster = @"SELECT u.login AS Usuario, ax.Descripcion, ax.Documento FROM AxAnticipos AS ax LEFT JOIN reservacionesabonos AS ra ON ax.Id=ra.IdAxAnticipos LEFT JOIN usuarios AS u ON ra.idusuario=u.idusuario WHERE ax.Id=@IdAbono";
            var lstMaster = _dbContext.GetWithQuery<PaymentModel>(sqlMaster, Parameter.Set("IdAbono", paymentId));

            // The LEFT JOINs give one row per linked reservation payment, so only the first row's
            // user is kept.
            var advanceModel = lstMaster.FirstOrDefault();
            if (advanceModel == null)
            {
                throw new ArgumentException("No se encontró un registro de anticipo con la clave proporcionada.", nameof(paymentId));
            }

            // Al integrar la tabla AxAnticipos se eliminó la columna idreservaabonosanticipos y
            // se integro con la tabla axanticipos, estas tablas se relacionan por id
            string sqlLineas = @"SELECT CONCAT('NSH-', ra.IdAxAnticipos) AS NumeroDocumento, h.idcliente AS Cliente, ra.referenciaabono AS Descripcion, ra.importe AS Importe, c.idcuentacontable AS ClaveFormaPago, c.descripcion AS FormaPago, (CASE c.tipoforma WHEN 4 THEN 1 ELSE 0 END) AS CuentaPorCobrar FROM reservacionesabonos AS ra INNER JOIN reservaciones AS r ON ra.idreservacion=r.idreservacion INNER JOIN huespedes AS h ON r.idhuesped=h.idhuesped LEFT JOIN cuentascontables AS c ON ra.idcuentacontable=c.idcuentacontable WHERE ra.IdAxAnticipos=@IdAbono";
            // CuentaPorCobrar is 1 only when tipoforma is 4. A payment without a matching
            // cuentascontables row gets NULL from the LEFT JOIN, so its CASE yields 0.
            // NumeroDocumento is NSH- followed by the id, so id 57 gives NSH-57.
            advanceModel.Lineas = _dbContext.GetWithQuery<AdvanceLineModel>(sqlLineas, Parameter.Set("IdAbono", paymentId));

            if (advanceModel.Lineas.Count() < 1)
            {
                throw new InvalidOperationException("La consulta no devolvió elementos con formas de pago.");
            }

            return advanceModel;
        }

        /// <summary>
        /// Same shape as the advance lookup, but the lines come from movtoshotel and reach the
        /// guest through foliohuespedes. It throws the same two exceptions.
        /// </summary>
        public PaymentModel GetPOSPaymentNSHoteles(int paymentId)
        {
            // Al integrar la tabla AxAnticipos se eliminó la columna idmovtopago y
            // se integro con la tabla axanticipos, estas tablas se relacionan por id
            string sqlMaster = @"SELECT u.login AS Usuario, ax.Descripcion, ax.Documento FROM AxAnticipos AS ax LEFT JOIN movtoshotel AS m ON ax.Id=m.IdAxAnticipos LEFT JOIN usuarios AS u ON m.idusuario=u.idusuario WHERE ax.Id=@IdPago";
            var lstMaster = _dbContext.GetWithQuery<PaymentModel>(sqlMaster, Parameter.Set("IdPago", paymentId));

            var paymentModel = lstMaster.FirstOrDefault();
            if (paymentModel == null)
            {
                throw new ArgumentException("No se encontró un registro de pago con la clave proporcionada.", nameof(paymentId));
            }

            // Al integrar la tabla AxAnticipos se eliminó la columna idreservaabonosanticipos y
            // se integro con la tabla axanticipos, estas tablas se relacionan por id
            string sqlLineas = @"SELECT CONCAT('NSH-', m.IdAxAnticipos) AS NumeroDocumento, h.idcliente AS Cliente, m.referenciapago AS Descripcion, m.precio AS Importe, c.idcuentacontable AS ClaveFormaPago, c.descripcion AS FormaPago, (CASE c.tipoforma WHEN 4 THEN 1 ELSE 0 END) AS CuentaPorCobrar FROM movtoshotel AS m INNER JOIN foliohuespedes AS f ON m.idfoliohuespedes=f.idfoliohuespedes INNER JOIN huespedes AS h ON f.idhuesped=h.idhuesped LEFT JOIN cuentascontables AS c ON m.idcuentacontable=c.idcuentacontable WHERE m.IdAxAnticipos=@IdPago";
            paymentModel.Lineas = _dbContext.GetWithQuery<AdvanceLineModel>(sqlLineas, Parameter.Set("IdPago", paymentId));

            if (paymentModel.Lineas.Count() < 1)
            {
                throw new InvalidOperationException("La consulta no devolvió elementos con formas de pago.");
            }

            return paymentModel;
        }

        /// <summary>
        /// Unlike the other two lookups, this returns null instead of throwing when the folio has
        /// no active, unsent tip movements.
        /// </summary>
        public PaymentModel GetTipPaymentNSHoteles(int orderId)
        {
            string sqlMaster = @"SELECT u.login AS Usuario, RTRIM(CONCAT('Diario de propinas Hotel ', h.nombres, ' ', h.apellidopaterno)) AS Descripcion, CONCAT('NSHP-', idfoliohuespedes) AS Documento FROM foliohuespedes AS fh INNER JOIN usuarios AS u on fh.usuario=u.idusuario LEFT JOIN huespedes AS h ON fh.idhuesped=h.idhuesped WHERE fh.idfoliohuespedes=@IdOrden";
            var paymentModel = _dbContext.GetWithQuery<PaymentModel>(sqlMaster, Parameter.Set("IdOrden", orderId)).FirstOrDefault();
            if (paymentModel == null)
            {
                return null;
            }
            // The tip service key is read on every call and matched against
            // movtoshotel.idservicio.
            string ctaPropina = _dbContext.GetScalar<string>("SELECT ctapropina FROM configuracion");

            string sqlLineas = @"SELECT CONCAT('', m.clavemovi) AS NumeroDocumento, h.idcliente AS Cliente, m.referenciapago AS Descripcion, m.precio AS Importe, '' AS ClaveFormaPago, '' AS FormaPago, 1 AS CuentaPorCobrar FROM movtoshotel AS m INNER JOIN foliohuespedes AS f ON m.idfoliohuespedes=f.idfoliohuespedes INNER JOIN huespedes AS h ON f.idhuesped=h.idhuesped LEFT JOIN cuentascontables AS c ON m.idcuentacontable=c.idcuentacontable WHERE m.idfoliohuespedes=@IdOrden AND m.idservicio=@CtaPropina AND m.estatus=1 AND m.Enviado=0";
            // Lines are limited to estatus 1 and Enviado 0, so tips already flagged by
            // UpdatePayment are excluded.
            paymentModel.Lineas = _dbContext.GetWithQuery<AdvanceLineModel>(sqlLineas, Parameter.Set("IdOrden", orderId), Parameter.Set("CtaPropina", ctaPropina));

            if (paymentModel.Lineas.Count() < 1)
            {
                return null;
            }

            // The document number is made unique per batch from the last line. For example, folio
            // 120 with a last clavemovi of 9 gives NSHP-120-9.
            paymentModel.Documento += "-" + paymentModel.Lineas.Last().NumeroDocumento;
            // This runs after the suffix on the previous line is taken, so the suffix keeps the
            // bare clavemovi. Each line then gets the header description and a PROP- prefix, for
            // example 9 becomes PROP-9.
            foreach (var line in paymentModel.Lineas)
            {
                line.Descripcion = paymentModel.Descripcion;
                line.NumeroDocumento = "PROP-" + line.NumeroDocumento;
            }

            return paymentModel;
        }

        #region INTEGRACIÓN
        /// <summary>
        /// Pending ids are stored as NsId and cast to int. The AxLog join filters them by the
        /// numeric value of the service type.
        /// </summary>
        public IEnumerable<IntegerKeyRow> GetPendingPayments(EServiceType serviceType)
        {
            string sql = $@"SELECT CAST(ap.NsId AS int) AS Id FROM AxPendientes AS ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id WHERE al.Servicio=@Servicio";
            return _dbContext.GetWithQuery<IntegerKeyRow>(sql, Parameter.Set("Servicio", (int)serviceType));
        }

        /// <summary>
        /// Marks the movements behind a transferred document as sent, and for non-tip services also
        /// removes the id from AxPendientes.
        /// </summary>
        public void UpdatePayment(EServiceType serviceType, int parentId)
        {
            switch (serviceType)
            {
                case EServiceType.TipPayment:
                    // Uses the same filters as the tip line query, so only the lines just returned
                    // by GetTipPaymentNSHoteles are flagged.
                    string ctaPropina = _dbContext.GetScalar<string>("SELECT ctapropina FROM configuracion");

                    string sqlTipPayment = $@"UPDATE movtoshotel SET Enviado=1 WHERE idfoliohuespedes=@IdOrden AND idservicio=@CtaPropina AND estatus=1 AND Enviado=0";
                    _dbContext.ExcecuteQuery(sqlTipPayment, Parameter.Set("IdOrden", parentId), Parameter.Set("CtaPropina", ctaPropina));
                    // Returning here means the AxPendientes delete below runs only for non-tip
                    // services.
                    return;
                default:
                    // Only movements with tipocuentacontable 2 are flagged. The id is passed as
                    // text.
                    string sqlPayment = $@"UPDATE movtoshotel SET Enviado=1 WHERE IdAxAnticipos=@Id AND tipocuentacontable=2 AND estatus=1 AND Enviado=0";
                    _dbContext.ExcecuteQuery(sqlPayment, Parameter.Set("Id", parentId.ToString()));
                    break;
            }

            // Deletes the queue rows through the AxLog join, so entries with the same NsId that
            // belong to another service are kept.
            string sql = $@"DELETE FROM ap FROM AxPendientes As ap INNER JOIN AxLog AS al ON ap.IdLog=al.Id WHERE al.Servicio=@Servicio AND ap.NsId=@Id";
            _dbContext.ExcecuteQuery(sql, Parameter.Set("Servicio", (int)serviceType), Parameter.Set("Id", parentId.ToString()));
        }
        #endregion
    }
}
