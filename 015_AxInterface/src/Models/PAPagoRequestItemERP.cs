/*
 * One payment with its form, a decimal amount and a decimal tip; it has the same fields as
 * SalePaymentModelERP.
 */
namespace AxInterface.Models
{
    public class PAPagoRequestItemERP
    {
        public string FormaPago { get; set; }
        public decimal Importe { get; set; }
        public decimal Propina { get; set; }
    }
}
