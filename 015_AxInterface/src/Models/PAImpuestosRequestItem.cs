/*
 * One tax entry; unlike in saleImpuestosPaymentModel, Tasa is a string here, not a double.
 */
namespace AxInterface.Models
{
    public class PAImpuestosRequestItem
    {
        public string Impuesto { get; set; }
        public string Tasa { get; set; }
        public decimal Importe { get; set; }
    }
}
