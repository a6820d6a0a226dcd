/*
 * Registers routes for the area named "ApiGruposModifProd": one comma-separated pattern mapped to
 * the GMP action of the GMP controller, added before the generic ApiR/{controller}/{action}/{id}
 * fallback so it is tried first.
 */
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiR
{
    public class ApiRAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "ApiGruposModifProd";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "gmpObt",              
                "Servicio/GrupoModificadorProducto/{id},{existe},{activado}",   
                new { controller = "GMP", action = "GMP", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional }
            );

            context.MapRoute(
                "ApiR_default",
                "ApiR/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
