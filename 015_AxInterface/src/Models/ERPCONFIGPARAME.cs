/*
 * Holds up to three taxes, each pairing a name string with a decimal value in the same numbered
 * slot.
 */
namespace AxInterface.Models
{
    public class ERPCONFIGPARAME
    {
        public string Nombreimpuesto1 { get; set; }
        public decimal Impuesto1 { get; set; }

        public string Nombreimpuesto2 { get; set; }
        public decimal Impuesto2 { get; set; }

        public string Nombreimpuesto3 { get; set; }
        public decimal Impuesto3 { get; set; } 
    }
}
