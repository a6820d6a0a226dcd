/*
 * Holds three decimal tax values, impuesto1 to impuesto3, each 0 until set.
 */
namespace ServiceSRAPP.Model
{
    public class ParametrosModel
    {

        public decimal impuesto1 { get; set; }

        public decimal impuesto2 { get; set; }

        public decimal impuesto3 { get; set; }
    }
}
