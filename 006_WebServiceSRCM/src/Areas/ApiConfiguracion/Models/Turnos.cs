/*
 * Plain property bag for one shift record: two numeric ids, opening float, opening and closing
 * times kept as strings, station, cashier, per-payment-type totals, and several status flags. It
 * holds no logic and sets no defaults, so unset strings stay null and numbers zero.
 */
using System.Web;

namespace WebServiceSRCM.Areas.ApiConfiguracion.Models
{
    public class Turnos
    {

        public long idturnointerno { get; set; }
        public long idturno { get; set; }
        /// <summary>
        /// fondo and the four payment totals are decimal, so amounts keep exact base-10 values.
        /// </summary>
        public decimal fondo { get; set; }
        public string apertura { get; set; }
        public string cierre { get; set; }
        public string idestacion { get; set; }
        public string cajero { get; set; }
        public decimal efectivo { get; set; }
        public decimal tarjeta { get; set; }
        public decimal vales { get; set; }
        public decimal credito { get; set; }
        public bool procesadoweb { get; set; }
        public string idempresa { get; set; }
        public bool enviadocentral { get; set; }
        public string fechaenviado { get; set; }
        public string usuarioenvio { get; set; }
        public bool offline { get; set; }
        public bool enviadoaf { get; set; }
        public bool corte_enviado { get; set; }
        public bool eliminartemporalesencierre { get; set; }
        public string idmesero { get; set; }
        public string descripcion { get; set; }
    }
}
