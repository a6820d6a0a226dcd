/*
 * Registers the MVC area named "ApiFacturacion": "Servicio/Facturas/{id},{existe},{activado}" maps
 * to the Empresa action of the Empresa controller, and the generic "ApiFacturacion_default" route
 * is added after it so the specific pattern is tried first.
 */
using System;
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiFacturacion
{
    public class ApiFacturacionAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "ApiFacturacion";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "CuentasFacturar",
                "Servicio/Facturas/{id},{existe},{activado}",
                new { controller = "Empresa", action = "Empresa",id=UrlParameter.Optional , existe = UrlParameter.Optional, activado = UrlParameter.Optional  }
            );

            context.MapRoute(
                "ApiFacturacion_default",
                "ApiFacturacion/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
