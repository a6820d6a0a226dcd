/*
 * Registers this area's routes: a fixed Servicio/Gclas route that passes three comma-separated
 * values in one segment to the gclas action, and an ApiH-prefixed fallback.
 */
using System;
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiH
{
    public class ApiHAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "ApiGruposClasif";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {

            // Controller and action names match without regard to case, so gclas reaches
            // GclasController.Gclas. For example, Servicio/Gclas/7,true,false binds id 7, existe
            // true and activado false.
            context.MapRoute("GclasObt",
                String.Concat("Servicio/Gclas/{id},{existe},{activado}"),
                new { controller = "gclas", action = "gclas", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional });

            context.MapRoute(
                "ApiH_default",
                "ApiH/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
