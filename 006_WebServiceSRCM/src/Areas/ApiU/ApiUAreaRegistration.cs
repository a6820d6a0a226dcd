/*
 * Maps the area named ApiDescuentos. Servicio/Descuentos goes to the Descuentos action of
 * DescuentosController, and other paths under ApiU fall to the controller/action/id default.
 */
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace WebServiceSRCM.Areas.ApiU
{
    public class ApiUAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "ApiDescuentos";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            context.MapRoute("descObt","Servicio/Descuentos", new {controller = "Descuentos", action = "Descuentos" }

           );

            context.MapRoute(
                "ApiU_default",
                "ApiU/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
