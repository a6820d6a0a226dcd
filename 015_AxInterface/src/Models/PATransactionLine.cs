/*
 * One transaction with order, status, invoice and posting profile as strings; the date is text and
 * only importe is a decimal.
 */
namespace AxInterface.Models
{
    public class PATransactionLine
    {
        public string ordenVenta { get; set; }
        public string estado { get; set; }
        public string fecha { get; set; }
        public decimal importe { get; set; }
        public string factura { get; set; }
        public string perfilAsiento { get; set; }
    }
}
