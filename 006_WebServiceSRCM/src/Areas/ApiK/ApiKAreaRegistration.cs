/*
 * Registers the company routes: a parameterised Servicio/Empresas route for company data, two
 * fixed logo routes, and an ApiK-prefixed fallback.
 */
using System;
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiK
{
    public class ApiKAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "ApiEmpresa";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {

            // Takes id, existe and activado as comma-separated values in one segment, for example
            // Servicio/Empresas/1,true,false.
            context.MapRoute("EmpresaObt",
                String.Concat("Servicio/Empresas/{id},{existe},{activado}"),
                new { controller = "Empresa", action = "Empresa", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional });

            // Fixed paths with no parameters. The URL segment and the action name differ, as in
            // Logo9 mapping to ObtenerLogos9, so both must change together.
            context.MapRoute("LogoEmpresa",
                String.Concat("Servicio/Empresas/Logo"),
                new { controller = "Empresa", action = "ObtenerLogo" });

            context.MapRoute("LogoEmpresa9",
                String.Concat("Servicio/Empresas/Logo9"),
                new { controller = "Empresa", action = "ObtenerLogos9" });

            // Fallback route; the controller must be given in the URL and the action defaults to
            // Index.
            context.MapRoute(
                "ApiK_default",
                "ApiK/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
