/*
 * SoftRestaurant-only sale data access for the ERP path. Every read, update and pending insert
 * carries an idturno, and orders load as saleventasPaymentModel.
 */
using System;
using System.Collections.Generic;
using AxInterface.Core;
using AxInterface.Models;

namespace AxInterface.Domain.Contracts
{
    public interface ISaleRepositoryERP
    {
        saleventasPaymentModel GetSaleOrderSoftRestaurant(int orderId, int folio , int idturno);

        IEnumerable<IntegerKeyRow> GetPendingSaleOrders();

        void UpdateSaleOrderSoftRestaurant(int orderId, int idturno);

        void UpdatecancelSaleOrderSoftRestaurant(int orderId, int idturno);      

        IEnumerable<SalePendingResponseerp> GetAllPendingSoftRestaurant(DateTime fechainicio, DateTime fechaFin);
        /// <summary>
        /// service is a plain int here rather than an EServiceTypeerp.
        /// </summary>
        void InsertSaleOrderPendingSoftRestaurant(int folio , int idturno, int service);
    }
}
