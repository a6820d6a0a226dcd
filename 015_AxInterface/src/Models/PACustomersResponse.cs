/*
 * Customer catalog reply that returns the PACatalogRequestBody requests, the ClientModel data and
 * an error string.
 */
using System.Collections.Generic;

namespace AxInterface.Models
{
    public class PACustomersResponse
    {
        public IEnumerable<PACatalogRequestBody> request { get; set; }
        public IEnumerable<ClientModel> data { get; set; }
        public string error { get; set; }
    }
}
