/*
 * Sale order operations across both applications: create, list pending by date range, mark pending
 * and add a custom charge.
 */
using AxInterface.Core;
using AxInterface.Models;
using System;
using System.Collections.Generic;

namespace AxInterface.Domain.Contracts
{
    public interface ISaleService
    {
        /// <summary>
        /// request is an out parameter, so an implementation must assign it on every normal return,
        /// including returns that report a failure.
        /// </summary>
        ServiceResponse CreateSaleOrder(int orderId, EApplication application , int folio , out string request);

        IEnumerable<SalePendingResponse> GetAllPendingSaleOrders(EApplication application, DateTime fechaInicio, DateTime fechaFin);

        void SetSaleOrderPending(int orderId, EApplication application);

        void SetSaleOrderPendingWithFolio(int folio, EApplication application);

        void InsertCustomCharge(int orderId, decimal amount);


    }
}
