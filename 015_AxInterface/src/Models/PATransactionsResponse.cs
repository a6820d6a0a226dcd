/*
 * A customer's transactions grouped into sales, payments and general journal lists of
 * PATransactionLine, with the customer id, the name and an error string.
 */
using System.Collections.Generic;

namespace AxInterface.Models
{
    public class PATransactionsResponse
    {
        public string cliente { get; set; }
        public string nombre { get; set; }
        public IEnumerable<PATransactionLine> ventas { get; set; }
        public IEnumerable<PATransactionLine> pagos { get; set; }
        public IEnumerable<PATransactionLine> diarioGeneral { get; set; }
        public string error { get; set; }
    }
}
