/*
 * A plain property bag of fourteen auto-properties with no constructor, so its strings start null
 * and its numbers start at zero. It groups price, quantity, discount and cancellation values with
 * their related users and comments.
 */
using System;
using System.Web;

namespace WebServiceSRCM.Areas.ApiDetalles.Models
{
    public class ActualizaDetalle
    {
        public String clavemesa { get; set; }
        public String clave { get; set; }
        public Int32 movimiento { get; set; }
        public Decimal precio { get; set; }
        public Decimal cantidad { get; set; }
        public Decimal descuento { get; set; }
        public String idtipodescuento { get; set; }
        public String comentariodescuento { get; set; }
        public String usuariodescuento { get; set; }
        public String motivocancelado { get; set; }
        public Decimal cantidadcancelado { get; set; }
        public String usuariocancelar { get; set; }
        public Int32 procesado { get; set; }
        public String saledetailid { get; set; }
    }
}
