/*
 * Three tax name strings in numbered slots 1 to 3.
 */
namespace AxInterface.Models.SoftRestaurant
{
    public class ParametrosImpuesto
    {
        public string Impuesto1 { get; set; }
        public string Impuesto2 { get; set; }
        public string Impuesto3 { get; set; }
    }
}
