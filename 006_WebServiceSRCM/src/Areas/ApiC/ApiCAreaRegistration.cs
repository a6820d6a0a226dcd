/*
 * Registers the routes of the area named ApiMeseros: three Servicio/... URLs go to
 * MeserosController actions, and a generic ApiC/{controller}/{action}/{id} route is added last.
 * Routes are tried in the order they are added.
 */
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiC
{
    public class ApiCAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "ApiMeseros";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {   
            context.MapRoute("MeseroObtPerf", "Servicio/Usuarios/Perfiles/",
                new { controller = "Meseros", action = "usuariosPerfiles"});

            // One URL segment carries three values split by commas. For example,
            // Servicio/Meseros/5,false,true gives id 5, existe false and activado true.
            context.MapRoute("MeseroObt", "Servicio/Meseros/{id},{existe},{activado}",
                new { controller = "Meseros", action = "Meseros", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional });

            context.MapRoute("TurnoxMesero", "Servicio/TurnoxMesero/{id}",
             new { controller = "Meseros", action = "obtenerEstadoTurno", id = UrlParameter.Optional });

            // Added last. It matches any ApiC/controller/action URL, with action defaulting to
            // Index and id optional.
            context.MapRoute(
                "ApiC_default",
                "ApiC/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
