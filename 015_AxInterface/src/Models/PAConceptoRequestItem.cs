/*
 * One product line with a movement number, and decimal quantity, unit price, pre-tax amount and
 * discount; saleConceptosModel has these fields plus its taxes.
 */
namespace AxInterface.Models
{
    public class PAConceptoRequestItem
    {
        public string IdProducto { get; set; }
        public string Descripcion { get; set; }
        public int Movimiento { get; set; }
        public decimal Cantidad { get; set; }
        public decimal PrecioUnitario { get; set; }
        public decimal ImporteSinImpuestos { get; set; }
        public decimal Descuento { get; set; }
    }
}
