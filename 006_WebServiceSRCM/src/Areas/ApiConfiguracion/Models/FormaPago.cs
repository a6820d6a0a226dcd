// A payment form offered at the kiosk.
using System;

namespace WebServiceSRCM.Areas.ApiConfiguracion.Models
{
    public class FormaPago
    {
        public string IdFormaPago { get; set; }
        public string Descripcion { get; set; }
        public string LabelDescripcion { get; set; }
        public int Prioridad { get; set; }
    }
}
