/*
 * Three auto-properties with no logic or explicit defaults.
 */
using System;

namespace WebServiceSRCM.Areas.ApiDetalles.Models
{
    public class Comanda
    {
        public string idmesero { get; set; }
        public String folio { get; set; }
        public Int32 usado { get; set; }

    }
}
