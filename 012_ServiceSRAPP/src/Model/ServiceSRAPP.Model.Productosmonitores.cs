/*
 * Pairs a product with a monitor and gives the preparation and alert minutes for that pairing.
 */
namespace ServiceSRAPP.Model
{
    public class Productosmonitores
    {
        public string idproducto { get; set; }
        public string idmonitor { get; set; }
        public decimal minutosalerta { get; set; }
        public decimal minutospreparacion { get; set; }
    }
}
