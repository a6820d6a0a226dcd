/*
 * Registers a fixed Servicio/Subgruposproductos route taking id, existe and activado as
 * comma-separated values in one segment, and an ApiJ-prefixed fallback route.
 */
using System;
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiJ
{
    public class ApiJAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "ApiSubgruposProductos";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {

            // Lower-case controller and action names still reach
            // SubgruposproductosController.Subgruposproductos. For example,
            // Servicio/Subgruposproductos/9,true,false binds id 9, existe true and activado false.
            context.MapRoute("SubgruposproductoObt",
                String.Concat("Servicio/Subgruposproductos/{id},{existe},{activado}"),
                new { controller = "subgruposproductos", action = "subgruposproductos", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional });

            context.MapRoute(
                "ApiJ_default",
                "ApiJ/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
