/*
 * Registers a fixed Servicio/Grupossubgrupos route that carries id, existe and activado as
 * comma-separated values in one segment, plus an ApiI-prefixed fallback.
 */
using System;
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiI
{
    public class ApiIAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "ApiGruposSubgrupos";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {

            // Matching is case-insensitive, so grupossubgrupos resolves to
            // GrupossubgruposController. For example, Servicio/Grupossubgrupos/4,false,true binds
            // id 4, existe false and activado true.
            context.MapRoute("GruposubObt",
                String.Concat("Servicio/Grupossubgrupos/{id},{existe},{activado}"),
                new { controller = "grupossubgrupos", action = "grupossubgrupos", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional });

            context.MapRoute(
                "ApiI_default",
                "ApiI/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
