/*
 * Customer operations: fetch customers for a string date range for a chosen EApplication, read one
 * customer's balance or transactions by string id, and UpdateSettings, which takes only the
 * EApplication.
 */
using AxInterface.Core;
using AxInterface.Models;

namespace AxInterface.Domain.Contracts
{
    public interface ICustomerService
    {
        int GetCustomers(string startDate, string endDate, EApplication application);

        CustomerBalanceResponse GetCustomerBalance(string customerId);

        CustomerTransactionsResponse GetCustomerTransactions(string customerId);

        void UpdateSettings(EApplication application);
    }
}
