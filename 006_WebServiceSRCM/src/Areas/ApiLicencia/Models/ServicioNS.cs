/*
 * Holds four string fields, estado, mensaje, fecha_ultima_validacion and datos, with no logic of
 * its own.
 */
using System.Web;

namespace WebServiceSRCM.Areas.ApiLicencia.Models
{
    public class ServicioNS
    {
        public string estado { get; set; }
        public string mensaje { get; set; }
        public string fecha_ultima_validacion { get; set; }
        public string datos { get; set; }
    }
}
