/*
 * One product line of a sale, with quantity, unit price, pre-tax amount and discount as decimals,
 * plus the taxes applied to it as saleImpuestosPaymentModel entries.
 */
using System.Collections.Generic;

namespace AxInterface.Models
{
    public class saleConceptosModel
    {
        public string IdProducto { get; set; }
        public string Descripcion { get; set; }
        public int Movimiento { get; set; }
        public decimal Cantidad { get; set; }
        public decimal PrecioUnitario { get; set; }
        public decimal ImporteSinImpuestos { get; set; }
        public decimal Descuento { get; set; }
        public IEnumerable<saleImpuestosPaymentModel> Impuestos { get; set; }
    }
}
