/*
 * One payment of a SaleOrderModel: key, form, a decimal amount and tip, and a receivable flag.
 */
namespace AxInterface.Models
{
    public class SalePaymentModel
    {
        public string ClaveFormaPago { get; set; }
        public string FormaPago { get; set; }
        public decimal Importe { get; set; }
        public decimal Propina { get; set; }
        public bool CuentaPorCobrar { get; set; }
    }
}
