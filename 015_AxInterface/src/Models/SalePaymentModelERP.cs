/*
 * One payment with its form, a decimal amount and a decimal tip; it has the same fields as
 * PAPagoRequestItemERP.
 */
namespace AxInterface.Models
{
    public class SalePaymentModelERP
    {
        public string FormaPago { get; set; }
        public decimal Importe { get; set; }
        public decimal Propina { get; set; }
    }
}
