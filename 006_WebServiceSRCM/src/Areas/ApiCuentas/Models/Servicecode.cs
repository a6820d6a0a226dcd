/*
 * Holds a service code with its amount and percentage as plain settable properties.
 */
using WebServiceSRCM.Models;

namespace WebServiceSRCM.Areas.ApiCuentas.Models
{
    public class Servicecode
    {
        public string servicecode { get; set; }
        public decimal importe { get; set; }
        public decimal porcentaje { get; set; }
    }
}
