/*
 * Shapes a transaction request from an amount, a cash register number and a ticket number nested
 * under Refence.
 */
namespace WalletRenraVel.Models
{
    class RequestTransactionViewModel
    {
        public decimal Amount { get; set; }
        public int CashRegister { get; set; }
        public TicketReference Refence { get; set; }
    }
    class TicketReference
    {
        public string TicketNumber { get; set; }
    }
}
