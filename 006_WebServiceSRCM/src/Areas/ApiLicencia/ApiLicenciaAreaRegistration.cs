/*
 * Registers the routes of the licence area: five fixed URLs under Servicio/ that map to actions of
 * the Licencia controller, followed by the area's generic default route. Routes are tried in the
 * order they are registered and the first match wins, so the specific routes must stay ahead of
 * ApiLicencia_default.
 */
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiLicencia
{
    public class ApiLicenciaAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "ApiLicencia";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // This route takes no parameters and no verb constraint; insertaLicencia checks the
            // HTTP method itself.
            context.MapRoute(
                "InsertarClave",
                "Servicio/Licencia/",
                new { controller = "Licencia", action = "insertaLicencia" }
            );

            context.MapRoute(
                "obtenerControl",
                "Servicio/Licencia/Control/{id}",
                new { controller = "Licencia", action = "obtControl", id = UrlParameter.Optional }
            );

            context.MapRoute(
                "obtenerControlKiosco",
                "Servicio/Licencia/ControlKiosco/",
                new { controller = "Licencia", action = "obtControlKiosco"}
            );

            // Both values share one URL segment, split at a literal comma:
            // Servicio/Licencia/ControlActualizado/ABC123,2 binds id = ABC123 and sistema = 2.
            context.MapRoute(
                "obtenerControlActualizado",
                "Servicio/Licencia/ControlActualizado/{id},{sistema}",
                new { controller = "Licencia", action = "obtControl2", id = UrlParameter.Optional, sistema = UrlParameter.Optional }
            );

            // Example: Servicio/Vigencia/DEV01,SER99,1 gives dispositivo = DEV01, serie = SER99
            // and sistema = 1. validaVigencia takes sistema as an int, so the last part has to be
            // numeric.
            context.MapRoute(
                "validaVigencia",
                "Servicio/Vigencia/{dispositivo},{serie},{sistema}",
                new { controller = "Licencia", action = "validaVigencia", dispositivo=UrlParameter.Optional, serie = UrlParameter.Optional, sistema = UrlParameter.Optional }
            );

            context.MapRoute(
                "ApiLicencia_default",
                "ApiLicencia/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
