/*
 * Result shapes for service calls: a customer's credit limit and balances, a customer's
 * transaction balance, and a general outcome with flags, a message and the request body as text.
 */
namespace AxInterface.Models
{
    public class CustomerBalanceResponse
    {
        public bool Successful { get; set; }
        public decimal CreditLimit { get; set; }
        public decimal Balance { get; set; }
        public decimal AvailableBalance { get; set; }
        public string Message { get; set; }
    }

    public class CustomerTransactionsResponse
    {
        public bool Successful { get; set; }
        public string Message { get; set; }
        public decimal Balance { get; set; }
    }

    public class ServiceResponse
    {
        /// <summary>
        /// Proceed and Completed are separate flags, so a result can set one without the other.
        /// </summary>
        public bool Proceed { get; set; }
        public bool Completed { get; set; }
        public string Message { get; set; }
        public string RequestBody { get; set; }
    }
}
