/*
 * Registers URL routes for the area named "ApiMesas", sending table requests under Servicio/ to
 * actions of the Mesa controller and keeping a generic ApiQ/{controller}/{action}/{id} fallback.
 * Routes are tried in the order they are added, so the specific Servicio patterns are checked
 * before the fallback.
 */
using System.Web.Mvc;


namespace WebServiceSRCM.Areas.ApiQ
{
    public class ApiQAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "ApiMesas";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // The three values share one path segment separated by literal commas, so
            // Servicio/Mesas/5,true,false binds id=5, existe=true and activado=false.
            context.MapRoute(
                "MesasObt",              
                "Servicio/Mesas/{id},{existe},{activado}",   
                new { controller = "Mesa", action = "Mesa", id = UrlParameter.Optional,existe = UrlParameter.Optional, activado = UrlParameter.Optional }
            );

            context.MapRoute(
                "ObtenerMesasMesero",              
                "Servicio/ObtenerMesas/{idmesero}",   
                new { controller = "Mesa", action = "ObtenerMesasDeMeseros",  idmesero= UrlParameter.Optional }
            );

            context.MapRoute(
                "MesaAct",
                "Servicio/Mesas/Mesa/{id}",
                new { controller = "Mesa", action = "MesaIn", id = UrlParameter.Optional }
            );

            context.MapRoute(
                "MapaMesas",
                "Servicio/MapaMesas/{id},{existe},{activado}",
                new { controller = "Mesa", action = "obtenerMapaMesas", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional }
            );

            context.MapRoute(
                "ApiQ_default",
                "ApiQ/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
