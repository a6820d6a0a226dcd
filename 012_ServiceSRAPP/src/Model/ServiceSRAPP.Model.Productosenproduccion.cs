/*
 * Record of one item line sent to kitchen production. It holds the product, the monitor it goes
 * to, quantity, course, timing and alert minutes, and flags for modifiers, composite products,
 * cancellation and whether the line was sent to the monitor. It carries data only and has no
 * behaviour.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ServiceSRAPP.Model
{
    public class Productosenproduccion
    {
        /// <summary>
        /// Entity Framework treats folio as the primary key through [Key], so each folio value must
        /// be unique among these records.
        /// </summary>
        [Key]
        public Nullable<decimal> folio { get; set; }
        public string idproducto { get; set; }
        public string idmonitor { get; set; }
        public Nullable<decimal> movimiento { get; set; }
        public Nullable<decimal> cantidad { get; set; }
        public string comentario { get; set; }
        public string tiempo { get; set; }
        public Nullable<System.DateTime> hora { get; set; }
        public bool modificador { get; set; }
        public Nullable<decimal> estadomonitor { get; set; }
        public string idproductocompuesto { get; set; }
        public bool productocompuestoprincipal { get; set; }
        public Nullable<decimal> minutospreparacion { get; set; }
        public Nullable<decimal> minutosalerta { get; set; }
        public Nullable<System.DateTime> horaproduccion { get; set; }
        public Nullable<bool> cancelado { get; set; }
        public string prioridad { get; set; }
        public Nullable<bool> enviadomonitor { get; set; }
    }
}
