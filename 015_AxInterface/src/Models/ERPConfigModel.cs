/*
 * Connection settings for the ERP service: base URI, company, an integer service type, resource
 * and content type, keyed by Id.
 */
namespace AxInterface.Models
{
    public class ERPConfigModel
    {
        public int Id { get; set; }
        public string BaseUri { get; set; }
        public string Compania { get; set; }
        public int Tiposervicio { get; set; }
        public string _resource { get; set; }
        public string Content_Type { get; set; }
    }
}
