/*
 * Registers the notification area's routes with MVC: one generic
 * ApiNotificacion/{controller}/{action}/{id} route and three fixed Servicio/Notificacion URLs.
 * These map to NotificacionController's insert, query and update actions. Routes are tried in
 * registration order, and the Inserta and Actualizar paths contain no comma, so they never match
 * the comma-separated waiter route.
 */
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiNotificacion
{
    public class ApiNotificacionAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                // The area name is ApiNotificaciones, while the URL prefix below is
                // ApiNotificacion.
                return "ApiNotificaciones";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "ApiNotificacion_default",
                "ApiNotificacion/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );

            //route para inserta/registra la notificacion
            context.MapRoute(
                "Notificacioninserta",
                "Servicio/Notificacion/Inserta",
                new { controller = "Notificacion", action = "insertNotificacion" }
            );

            //route para obtener las notificaciones de un mesero
            context.MapRoute(
                "NotificacionMesero",
                "Servicio/Notificacion/{idmesero},{ultimanotificacion}",
                new { controller = "Notificacion", action = "getNotificacion", idmesero = UrlParameter.Optional, ultimanotificacion = UrlParameter.Optional }
            );

            //route para hacer el update
            context.MapRoute(
                 "ActualizarNotificaciones",
                 "Servicio/Notificacion/Actualizar",
                 new { controller = "Notificacion", action = "updateNotificacion" }
            );
        }
    }
}
