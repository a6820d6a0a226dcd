/*
 * Wraps a sequence of saleventasPaymentModel sales and has no other fields.
 */
using System.Collections.Generic;

namespace AxInterface.Models
{
    public class SaleOrderModelERP //Ventas
    {
        public IEnumerable<saleventasPaymentModel> Ventas { get; set; }
    }
}
