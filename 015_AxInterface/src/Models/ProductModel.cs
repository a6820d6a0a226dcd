/*
 * Product catalog entry with name, code, supplier, commission set, unit, dimension and tax groups,
 * and its ProductVariantModel presentations.
 */
using System.Collections.Generic;

namespace AxInterface.Models
{
    public class ProductModel
    {
        public string nombre { get; set; }
        public string codigo { get; set; }
        public string nombreProveedor { get; set; }
        public string idProveedor { get; set; }
        public string conjuntoComision { get; set; }
        /// <summary>
        /// precio and precioVenta are strings, so prices are not parsed into numbers in this model.
        /// </summary>
        public string precio { get; set; }
        public string precioVenta { get; set; }
        public string unidad { get; set; }
        public IEnumerable<ProductVariantModel> variantes { get; set; }
        public string grupoDimension { get; set; }
        public string grupoImpuesto { get; set; }
        public string conjuntoArt { get; set; }
    }
}
