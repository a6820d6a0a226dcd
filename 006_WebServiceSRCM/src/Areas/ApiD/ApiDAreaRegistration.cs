/*
 * Registers the routes of the MVC area named "ApiProductos", sending paths under "Servicio/" to
 * actions of the "productos" controller. Several values share one path segment, separated by
 * commas, so "Servicio/Productos/7,false,true" binds id "7", existe "false" and activado "true".
 * Routes are tried in the order they are added, so the specific patterns come before the generic
 * "ApiD_default" pattern.
 */
using System;
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiD 
{
    public class ApiDAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                // The area is registered under this string, not under the ApiD folder name, so any
                // area lookup or link generation must use "ApiProductos".
                return "ApiProductos";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "ProductoObt",
                "Servicio/Productos/{id},{existe},{activado}",
                new { controller = "productos", action = "productos", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional  }
            );

            context.MapRoute(
                "ProductosMenu",
                "Servicio/ProductosMenu/{id},{existe},{activado}",
                new { controller = "productos", action = "productosMenu", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional }
            );


            // Takes five comma-separated values; the last two bind to iskiosko and areafkpricelist
            // on the ProductosKiosko action.
            context.MapRoute(
                "ProductosKiosko",
                "Servicio/ProductosKiosko/{id},{existe},{activado},{iskiosko},{areafkpricelist}",
                new { controller = "productos", action = "ProductosKiosko", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional, iskiosko = UrlParameter.Optional, areafkpricelist=UrlParameter.Optional }
            );

            context.MapRoute(
                "ProductoBloqueado",
                "Servicio/ProductoBloqueado/{id},{existe},{activado}",
                new { controller = "productos", action = "ValidaBloqueado", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional }
            );

            // Unlike the single-product route above, this pattern has no id segment: its two
            // values bind to existe and activado.
            context.MapRoute(
                "ProductosBloqueados",
                "Servicio/ProductosBloqueados/{existe},{activado}",
                new { controller = "productos", action = "ValidaBloqueados", existe = UrlParameter.Optional, activado = UrlParameter.Optional }
            );

            context.MapRoute(
                "ApiD_default",
                "ApiD/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
