/*
 * Contract a host calls to drive the integration: configure, check the connection, pull customers
 * and products for a date range, send sale orders and payments, query balances and list pending
 * orders. SetInitConfiguration is the only member that receives the application and ini path.
 */
using System;
using System.Collections.Generic;
using AxInterface.Core;
using AxInterface.Models;

namespace AxInterface
{
    public interface IAxProxy
    {
        /// <summary>
        /// application is a plain int rather than EApplication, so any integer compiles.
        /// </summary>
        void SetInitConfiguration(int application, string iniPath);

        bool ValidateConnection();

        bool GetClients(string startDate, string endDate);

        bool GetProducts(string startDate, string endDate);

        ServiceResponse CreateAdvancePayment(int paymentId);

        ServiceResponse CreateSaleOrder(int orderId);

        ServiceResponse CreateSaleOrderWithFolio(int orderId, int folio);

        void SetSaleOrderPending(int orderId);

        void SetSaleOrderPendingWithFolio(int folio);

        bool InsertCustomCharge(int orderId, decimal amount);

        CustomerBalanceResponse GetCustomerBalance(string customerId);

        CustomerTransactionsResponse GetCustomerTransactions(string customerId);

        ServiceResponse CreatePOSPayment(int paymentId);

        ServiceResponse CreateTipPayment(int orderId);

        IEnumerable<SalePendingResponse> GetAllPendingSaleOrders(DateTime fechaInicio, DateTime fechaFin);
    }
}
