/*
 * Registers this MVC area's URL routes. Three fixed Servicio/Estaciones patterns go to actions of
 * the Estaciones controller, and a generic ApiB controller/action/id pattern covers the rest.
 */
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiB
{
    public class ApiBAreaRegistration : AreaRegistration 
    {
        /// <summary>
        /// MVC uses this name to tag the routes registered below as belonging to this area.
        /// </summary>
        public override string AreaName {
            get {
                return "ApiEstaciones";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // The three values share one segment, split on commas. For example,
            // Servicio/Estaciones/5,true,false binds id=5, existe=true and activado=false.
            context.MapRoute(
                "EstacionObt",
                "Servicio/Estaciones/{id},{existe},{activado}",
                new { controller = "Estaciones", action = "Estaciones", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional }
            );

            context.MapRoute(
                  "VerificarTurnoEstacionUsuario",
                  "Servicio/Estaciones/Turno/{id}",
                  new { controller = "Estaciones", action = "TurnoAbierto", id = UrlParameter.Optional }
             );

            context.MapRoute(
                  "VerificarTurnoEstacion",
                  "Servicio/Estaciones/Turnoskiosko/{id}",
                  new { controller = "Estaciones", action = "TurnoAbiertokiosko", id = UrlParameter.Optional }
             );

            // Routes are tried in the order added. This generic pattern defaults the action to
            // Index.
            context.MapRoute(
                "ApiB_default",
                "ApiB/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
