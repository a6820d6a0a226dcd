/*
 * Catalog request by company and date range, with both dates held as strings.
 */
namespace AxInterface.Models
{
    public class PACatalogRequestBody
    {
        public string compannia { get; set; }
        public string desdeFecha { get; set; }
        public string hastaFecha { get; set; }
    }
}
