/*
 * Customer catalog request: the company and date range of PACatalogRequestBody, plus an imagen
 * flag.
 */
namespace AxInterface.Models
{
    public class PAGetCustomersRequestBody : PACatalogRequestBody
    {
        public bool imagen { get; set; }
    }
}
