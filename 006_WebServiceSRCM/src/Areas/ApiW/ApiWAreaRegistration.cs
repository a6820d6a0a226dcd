/*
 * Registers the URL routes for the area named ApiConfiguracion, mapping Servicio/... paths to
 * actions on ConfigController. Most routes pack several values into one segment separated by
 * literal commas, so a client must send exactly that many comma-separated values for a route to
 * match. Routes are tried in the order they are added.
 */
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiW
{
    public class ApiWAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "ApiConfiguracion";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // A request must contain all four commas to match here. Servicio/Configuracion/a,b,c
            // has only two, so it skips this route and is caught by getConfigOld below, where
            // deviceId and deviceName are absent and bind as null.
            context.MapRoute(
                "getConfig",
                "Servicio/Configuracion/{id},{existe},{activado},{deviceId},{deviceName}",
                new { controller = "Config", action = "Configuracion", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional, deviceId = UrlParameter.Optional, deviceName = UrlParameter.Optional }
            );

            // Se queda por compatibilidad hacia atras
            context.MapRoute(
                "getConfigOld",
                "Servicio/Configuracion/{id},{existe},{activado}",
                new { controller = "Config", action = "Configuracion", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional }
            );

            // Here the fourth value is deviceName and the fifth is deviceId, the reverse of
            // getConfig. For .../ConfiguracionKiosco/a,b,c,T1,X the action gets deviceName T1 and
            // deviceId X.
            context.MapRoute(
             "getConfigKiosco",
             "Servicio/ConfiguracionKiosco/{id},{existe},{activado},{deviceName},{deviceId}",
             new { controller = "Config", action = "ConfiguracionKiosco", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional, deviceName = UrlParameter.Optional, deviceId = UrlParameter.Optional }
            );

            context.MapRoute(
                "getConfigTurnosUsuario",
                "Servicio/ConfigTurnoActivoUsuario/",
                new { controller = "Config", action = "ConfiguracionTurnoUsuario" }
            );

            // idturno binds to the long parameter of AsignarTurno, so the second value must be
            // numeric.
            context.MapRoute(
                 "getConfigIdturnoUsuario",
                 "Servicio/ProcesarIdturno/{id},{idturno}",
                 new { controller = "Config", action = "AsignarTurno", id = UrlParameter.Optional, idturno = UrlParameter.Optional }
             );

            // The URL name differs from the action name. ConfiguracionPromocionales reaches
            // ConfiguracionImagenKiosco, while ConfiguracionImagenes below reaches
            // ConfiguracionImagenesKiosco.
            context.MapRoute(
                "getConfigImgKiosco",
                "Servicio/ConfiguracionPromocionales/{id},{existe},{activado}",
                new { controller = "Config", action = "ConfiguracionImagenKiosco", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional }
            );

            context.MapRoute(
                 "getConfigImgsKiosco",
                 "Servicio/ConfiguracionImagenes/{id},{existe},{activado}",
                 new { controller = "Config", action = "ConfiguracionImagenesKiosco", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional }
             );

            // This route and the next two take no parameters and map a fixed path straight to one
            // action.
            context.MapRoute(
                "getConfigImgsFoodCourt",
                "Servicio/ConfiguracionImagenesFoodCourt",
                new { controller = "Config", action = "ConfiguracionImagenesFoodCourt" }
            );

            context.MapRoute(
                 "getMetodosPago",
                 "Servicio/FormasPagoCaja/{id},{existe},{activado}",
                 new { controller = "Config", action = "FormasPagoCaja", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional }
             );

            context.MapRoute(
                "UsarFoodCourt",
                "Servicio/UsarFoodCourt",
                new { controller = "Config", action = "UsarFoodCourt" }
            );

            context.MapRoute(
                "ConexionFoodCourt",
                "Servicio/ConexionesFoodCourt",
                new { controller = "Config", action = "ConexionFoodCourt" }
            );

            // Fallback for any other ApiW/{controller}/{action} URL, with the action defaulting to
            // Index.
            context.MapRoute(
                "ApiW_default",
                "ApiW/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
