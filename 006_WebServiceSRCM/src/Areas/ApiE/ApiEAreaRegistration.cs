/*
 * Registers the MVC area named "ApiGrupos", mapping two comma-separated patterns under "Servicio/"
 * to actions of the Grupos controller, with the generic "ApiE_default" route added last so it is
 * tried only after them.
 */
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiE 
{
    public class ApiEAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "ApiGrupos";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "GrupoObt",
                "Servicio/Grupos/{id},{existe},{activado}",
                new { controller = "Grupos", action = "Grupos", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional  }
            );
             // The URL says GruposMenu but the action is GruposMenuElectronico; renaming either
             // side changes which requests reach it.
             context.MapRoute(
                "GruposMenuElectronico",
                "Servicio/GruposMenu/{id},{existe},{activado}",
                new { controller = "Grupos", action = "GruposMenuElectronico", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional }
            );

            context.MapRoute(
                "ApiE_default",
                "ApiE/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
