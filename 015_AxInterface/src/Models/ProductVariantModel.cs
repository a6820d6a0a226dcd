/*
 * One variant of a product, with presentation number, description, type, size and brand, all as
 * strings.
 */
namespace AxInterface.Models
{
    public class ProductVariantModel
    {
        public string numeroPresentacion { get; set; }
        public string descripcion { get; set; }
        public string tipo { get; set; }
        public string tamanno { get; set; }
        public string marca { get; set; }
    }
}
