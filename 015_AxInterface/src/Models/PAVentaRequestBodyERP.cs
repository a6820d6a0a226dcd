/*
 * Sales request body: a company id and a sequence of saleventasPaymentModel entries.
 */
using System.Collections.Generic;
namespace AxInterface.Models
{
    public class PAVentaRequestBodyERP
    {
        public string IdEmpresa { get; set; }
        public IEnumerable<saleventasPaymentModel> Ventas { get; set; }
    }
}
