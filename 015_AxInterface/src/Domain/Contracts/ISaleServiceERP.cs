/*
 * ERP sale order service: create, cancel, list pending, and mark orders or cancellations pending,
 * with an idturno and a folio passed through.
 */
using AxInterface.Core;
using AxInterface.Models;
using System;
using System.Collections.Generic;

namespace AxInterface.Domain.Contracts
{
    public interface ISaleServiceERP
    {
        /// <summary>
        /// Here idturno comes after the out parameter, and request must be assigned on every normal
        /// return.
        /// </summary>
        ServiceResponse CreateSaleOrder(int orderId, EApplication application , int folio , out string request , int idturno);

        IEnumerable<SalePendingResponseerp> GetAllPendingSaleOrders(EApplication application, DateTime fechaInicio, DateTime fechaFin);

        void SetSaleOrderPending(int orderId, EApplication application, int idturno, int folio);

        void SetSaleOrderPendingWithFolio(int folio, EApplication application, int Idturno);
        /// <summary>
        /// Unlike the other methods, this one takes no EApplication.
        /// </summary>
        ServiceResponse CancelSaleOrder(int orderId, int idturno , int Folio);
        void SetcancelSaleOrderPending(int orderId, EApplication application, int idturno, int folio);
        void SetcancelSaleOrderPendingWithFolio(int folio, EApplication application, int Idturno);
    }
}
