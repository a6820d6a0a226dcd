/*
 * Registers the ApiRescard area routes. They map /Servicio/RC/ URLs onto the Restcard controller's
 * actions, plus a generic ApiRescard/{controller}/{action} route.
 */
namespace WebServiceSRCM.Areas.ApiRescard
{
    using System.Web.Mvc;

    public class ApiRestcardRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "ApiRescard";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {

            // Routes are matched in registration order, so these fixed Servicio/RC paths are tried
            // before the generic default at the end.
            context.MapRoute(
                "ObtenerRescard",
                "Servicio/RC/getRestcard/",
                new { controller = "Restcard", action = "Restcardconfconex" });

            // All six values share one path segment split on literal commas, so none of them can
            // contain a slash.
            context.MapRoute(
                "Existetarjeta",
                "Servicio/RC/Existetarjeta/{ip},{bd},{username},{password},{numerotarjeta},{clavclimone}",
                new { controller = "Restcard", action = "Existetarjeta", ip = UrlParameter.Optional, bd= UrlParameter.Optional, username = UrlParameter.Optional, password = UrlParameter.Optional, numerotarjeta = UrlParameter.Optional, clavclimone = UrlParameter.Optional });

            // Sixteen comma-separated values are taken by position from one segment and handed to
            // the pagapuntos action by name.
            context.MapRoute(
                "realizarpago",
                "Servicio/RC/pagar/{ip},{bd},{username},{password},{numerotarjeta},{clavclimone},{sucursal},{total},{descuentousado},{Vencimiento},{Vencesaldo},{PuntosVencidos},{TipoPuntos},{payments},{account_holder},{resultbalan}",
                new { controller = "Restcard", action = "pagapuntos", ip = UrlParameter.Optional, bd = UrlParameter.Optional, username = UrlParameter.Optional, password = UrlParameter.Optional, numerotarjeta = UrlParameter.Optional, clavclimone = UrlParameter.Optional, sucursal=UrlParameter.Optional, total=UrlParameter.Optional, descuentousado= UrlParameter.Optional,   Vencimiento= UrlParameter.Optional, Vencesaldo= UrlParameter.Optional, PuntosVencidos= UrlParameter.Optional, TipoPuntos= UrlParameter.Optional,  payments = UrlParameter.Optional, account_holder = UrlParameter.Optional, resultbalan = UrlParameter.Optional });



            // This route has no {id}, so only the controller and action can be taken from the URL.
            context.MapRoute(
                "ApiRescard_default",
                "ApiRescard/{controller}/{action}",
                new { action = "Index" }
            );
        }
    }
}
