/*
 * ERP counterpart of IAxProxy, limited to sale orders and their cancellation. Each call also
 * carries an idturno and usually a folio. It adds methods that mark orders or cancellations
 * pending and a listing that returns SalePendingResponseerp.
 */
using System;
using System.Collections.Generic;
using AxInterface.Core;
using AxInterface.Models;

namespace AxInterface
{
    public interface IAxProxyERP
    {
        void SetInitConfiguration(int application, string iniPath);

        /// <summary>
        /// The order here is orderId, idturno, folio, while CreatecancelSaleOrderWithFolio takes
        /// orderId, folio, idturno, so callers must match each signature.
        /// </summary>
        ServiceResponse CancelSaleOrder(int orderId, int idturno, int folio);

        ServiceResponse CreateSaleOrder(int orderId, int idturno);

        ServiceResponse CreateSaleOrderWithFolio(int orderId, int folio, int idturno);

        void SetSaleOrderPending(int orderId, int Idturno, int folio);

        void SetSaleOrderPendingWithFolio(int folio, int Idturno);

        void SetcancelSaleOrderPendingWithFolio(int folio, int Idturno);

        ServiceResponse CreatecancelSaleOrderWithFolio(int orderId, int folio, int idturno);

        void iniciarconwindows(string temppath, int iniciar);

        IEnumerable<SalePendingResponseerp> GetAllPendingSaleOrders(DateTime fechaInicio, DateTime fechaFin);

    }
}
