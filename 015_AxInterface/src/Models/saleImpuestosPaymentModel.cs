/*
 * One tax on a line: its name, a double rate and a decimal amount.
 */
namespace AxInterface.Models
{
    public class saleImpuestosPaymentModel
    {
        public string Impuesto { get; set; }
        public double Tasa { get; set; }
        public decimal Importe { get; set; }
    }
}
