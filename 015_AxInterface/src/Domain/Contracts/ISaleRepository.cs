/*
 * Sale order data access for both applications. NSHoteles orders load by order id and
 * SoftRestaurant orders by order id and folio, each with its own update and dated pending listing.
 * It also has a custom charge insert for NSHoteles and a pending insert by folio for
 * SoftRestaurant.
 */
using System;
using System.Collections.Generic;
using AxInterface.Core;
using AxInterface.Models;

namespace AxInterface.Domain.Contracts
{
    public interface ISaleRepository
    {
        SaleOrderModel GetSaleOrderNSHoteles(int orderId);

        SaleOrderModel GetSaleOrderSoftRestaurant(int orderId, int folio);

        /// <summary>
        /// This method takes no application or dates and returns only IntegerKeyRow keys.
        /// </summary>
        IEnumerable<IntegerKeyRow> GetPendingSaleOrders();

        void UpdateSaleOrderNSHoteles(int orderId);

        void UpdateSaleOrderSoftRestaurant(int orderId);

        void InsertCustomChargeNSHoteles(int orderId, decimal amount);

        IEnumerable<SalePendingResponse> GetAllPendingNSHoteles(DateTime fechainicio, DateTime fechaFin);

        IEnumerable<SalePendingResponse> GetAllPendingSoftRestaurant(DateTime fechainicio, DateTime fechaFin);
        void InsertSaleOrderPendingSoftRestaurant(int folio);
    }
}
