/*
 * Taxes of one product line, identified by product and movement, with up to three double rates and
 * their decimal amounts in matching numbered slots.
 */
namespace AxInterface.Models.SoftRestaurant
{
    public class InfoImpuestos
    {
        public string IdProducto { get; set; }
        public int Movimiento { get; set; }
        public double Tasa1 { get; set; }
        public double Tasa2 { get; set; }
        public double Tasa3 { get; set; }
        public decimal Importe1 { get; set; }
        public decimal Importe2 { get; set; }
        public decimal Importe3 { get; set; }
    }
}
