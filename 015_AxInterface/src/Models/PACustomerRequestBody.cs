/*
 * Request body that names a company and one customer, both as strings.
 */
namespace AxInterface.Models
{
    public class PACustomerRequestBody
    {
        public string compannia { get; set; }
        public string cliente { get; set; }
    }
}
