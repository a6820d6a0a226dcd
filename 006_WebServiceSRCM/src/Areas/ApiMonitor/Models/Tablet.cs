/*
 * Data shapes for the tablet monitor. Tablet summarizes each device's latest activity and
 * TabletDetalle is one captured product line; TabletsManager fills both.
 */
using System.Web;

namespace WebServiceSRCM.Areas.ApiMonitor.Models
{
    public class Tablet
    {
        public int id_tablet { get; set; }
        /// <summary>
        /// Date and time text formatted with the server's current culture.
        /// </summary>
        public string ultimaconsulta { get; set; }
        public string tiempo_transcurrido { get; set; }
        public bool estatus { get; set; }
        public string idmesero { get; set; }
    }

    public class TabletDetalle
    {
        public int iddispositivo { get; set; }
        public string idmesero { get; set; }
        public string hora { get; set; }
        public string idcuenta { get; set; }
        public string idproducto { get; set; }
        public string descripcion { get; set; }
    }
}
