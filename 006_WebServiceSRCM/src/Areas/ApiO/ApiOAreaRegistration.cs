/*
 * Registers this MVC area's routes: two fixed Servicio routes to Grupovisible actions that take
 * three comma-separated values in the last segment, then a default controller/action/id route.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiO
{
    public class ApiOAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                // The area name is ApiGruposVisibles, which differs from the ApiO namespace.
                return "ApiGruposVisibles";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // MVC takes the first route that matches, so these come before the default;
            // Servicio/Grupovisible/5,true,false gives id=5, existe=true, activado=false.
            context.MapRoute(
                "GrupovisibleObt",
                "Servicio/Grupovisible/{id},{existe},{activado}",
                new { controller = "Grupovisible", action = "Grupovisible", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional }
            );
            context.MapRoute(
                "GrupovisibleMenuObt",
                "Servicio/Grupovisiblemenu/{id},{existe},{activado}",
                new { controller = "Grupovisible", action = "Grupovisiblemenu", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional }
            );
            // The default route needs the ApiO prefix and takes Index when no action is given.
            context.MapRoute(
                "ApiO_default",
                "ApiO/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
