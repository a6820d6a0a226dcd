/*
 * A plain property bag with no logic. Every property starts at its type default: null, 0 or false.
 */
using System;

namespace WebServiceSRCM.Areas.ApiCuentas.Models
{
    public class Autofactura
    {
        public String folio { get; set; }
        public String urlbase { get; set; }
        public String codigo_unico_af { get; set; }
        public Int32 vigencia { get; set; }
        public String urlFacturacion { get; set; }
        public  Boolean imprimirQR { get; set; }
       
    }
}
