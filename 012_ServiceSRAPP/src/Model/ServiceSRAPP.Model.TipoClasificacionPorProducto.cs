/*
 * Pairs a product id with its numeric classification type.
 */
namespace ServiceSRAPP.Model
{
    public class TipoClasificacionPorProducto
    {
        public string Idproducto { get; set; }
        public decimal TipoClasificacion { get; set; }
    }
}
