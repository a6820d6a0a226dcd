/*
 * Five auto-properties with no logic: a decimal cantidad, three string ids and an Int32
 * capturados.
 */
using System;

namespace WebServiceSRCM.Areas.ApiDetalles.Models
{

    public class DetallesPendientes
    {
        public Decimal cantidad { get; set; }
        public String idproducto { get; set; }
        public String idproductocompuesto { get; set; }
        public string idgruposmodificadores { get; set; }
        public Int32 capturados { get; set; }
    }
}
