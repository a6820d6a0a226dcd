/*
 * Notification record that the model binder fills from requests and that NotificacionController
 * passes to NotificacionManager.
 */
using System.Web;
using System.Data.SqlClient;

namespace WebServiceSRCM.Areas.ApiNotificacion.Models
{
    public class Notificacion
    {
        public int id_notificacion { set; get; }
        public bool estatus_notificacion { set; get; }
        public long foliocuenta { set; get; }
        public string idcuenta { set; get; }
        public string idmesero { set; get; }
        public string mensaje { set; get; }
        public string hora { set; get; }
        public int tipo_notificacion { set; get; }
        public string hora_leido  { set; get; }
        public string sistema_leido { set; get; }


        /// <summary>
        /// Required by the MVC model binder and JSON serializers, which create the instance before
        /// setting properties.
        /// </summary>
        public Notificacion() 
        {
        }

        /// <summary>
        /// Sets eight of the ten properties; hora_leido and sistema_leido stay null.
        /// </summary>
        public Notificacion(int id_notificacion,
                            bool estatus_notificacion,
                            long foliocuenta,
                            string idcuenta,
                            string idmesero, 
                            string mensaje, 
                            string hora,
                            int tipo_notificacion)
        {
            this.id_notificacion = id_notificacion;
            this.estatus_notificacion = estatus_notificacion;
            this.foliocuenta = foliocuenta;
            this.idcuenta = idcuenta;
            this.idmesero = idmesero;
            this.mensaje = mensaje;
            this.hora = hora;
            this.tipo_notificacion = tipo_notificacion;
        }
    }
}
