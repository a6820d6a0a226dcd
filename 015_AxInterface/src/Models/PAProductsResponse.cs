/*
 * Product catalog reply that returns the PACatalogRequestBody requests, the ProductModel data and
 * an error string.
 */
using System.Collections.Generic;

namespace AxInterface.Models
{
    public class PAProductsResponse
    {
        public IEnumerable<PACatalogRequestBody> request { get; set; }
        public IEnumerable<ProductModel> data { get; set; }
        public string error { get; set; }
    }
}
