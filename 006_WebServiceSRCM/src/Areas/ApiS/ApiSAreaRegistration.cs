/*
 * Registers the URL routes of the area named ApiModificadores. Three fixed Servicio paths go to
 * actions of the modificador controller, and any other path under ApiS/{controller}/{action}/{id}
 * falls to the default route. The fixed routes are added first, and MVC tries routes in the order
 * they were added, so they win over the generic one.
 */
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace WebServiceSRCM.Areas.ApiS
{
    public class ApiSAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "ApiModificadores";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // The values travel comma-separated inside one path segment:
            // Servicio/Modificadores/7,1,0 gives id 7, existe 1 and activado 0.
            context.MapRoute("modObt",
                "Servicio/Modificadores/{id},{existe},{activado}",
                new { controller = "modificador", action = "Modificador", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional });

            context.MapRoute("ObtenerModificadoreskiosko",
                "Servicio/Modificadoreskiosko/{id},{existe},{activado},{iskiosko},{areafkpricelist}",
                new { controller = "modificador", action = "Modificadoreskiosko", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional, iskiosko = UrlParameter.Optional, areafkpricelist = UrlParameter.Optional });


            context.MapRoute("ObtenerModificadoresMenu",
                "Servicio/ModificadoresMenu/{id},{existe},{activado}",
                new { controller = "modificador", action = "ModificadoresMenu", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional });


            context.MapRoute(
                "ApiS_default",
                "ApiS/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
