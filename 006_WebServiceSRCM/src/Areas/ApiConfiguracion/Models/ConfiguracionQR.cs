/*
 * Carries a server and a port, both kept as strings.
 */
using System.Web;

namespace WebServiceSRCM.Areas.ApiConfiguracion.Models
{
    public class ConfiguracionQR
    {
        public string servidor { get; set; }
        public string puerto { get; set; }
    }
}
