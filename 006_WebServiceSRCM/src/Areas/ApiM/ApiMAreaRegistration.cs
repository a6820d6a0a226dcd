using System;
using System.Web;
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiM
{
    public class ApiMAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "ApiVerifica";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                  "Verificafecha",                                           // Nombre de la ruta
                  "Servicio/fecha",          // U Const
                    new { controller = "verifica", action = "fecha" }  //Defaults 
            );
            context.MapRoute(
                  "VerificaCon",                                           // Nombre de la ruta
                  "Servicio/Verifica/veri/{id}",          // U Const
                    new { controller = "verifica", action = "verifica", id = UrlParameter.Optional }  //Defaults 
            );
            context.MapRoute(
                "VerificarObt",                                           // Nombre de la ruta
                "Servicio/Verifica",          // U Const
                  new { controller = "verifica", action = "verifica" }  //Defaults 
            );
            context.MapRoute(
                "VerificarKiosco",                                           // Nombre de la ruta
                "Servicio/Verifica/{deviceId},{name}",          // U Const
                new { controller = "verifica", action = "VerificaKiosco" }  //Defaults
            );
            context.MapRoute(
                "VerificarVersion",                                           // Nombre de la ruta
                "Servicio/Version",          // U Const
                new { controller = "verifica", action = "VersionServicios" }  //Defaults
            );
            context.MapRoute(
                "VerificarRevision",                                           // Nombre de la ruta
                "Servicio/Revision/{id}",          // U Const
                new { controller = "verifica", action = "VerificaRevision", id = UrlParameter.Optional }  //Defaults
            );
            context.MapRoute(
                "VerificarVersion2",                                           // Nombre de la ruta
                "Servicio/Version2",          // U Const
                new { controller = "verifica", action = "VersionServicios2" }  //Defaults
            );
            context.MapRoute(
                  "VideosApp",                                           // Nombre de la ruta
                  "Servicio/VideosHelp",          // U Const
                    new { controller = "verifica", action = "mostrarvideo" }  //Defaults 
            );
            context.MapRoute(
                  "VersionApp",                                           // Nombre de la ruta
                  "Servicio/VersionApp",          // U Const
                    new { controller = "verifica", action = "obtenerVersionApp" }  //Defaults 
            );
            context.MapRoute(
                  "Imprimir",                                           // Nombre de la ruta
                  "Servicio/Imprimir/{texto}",          // U Const
                    new { controller = "verifica", action = "imprimir", texto = UrlParameter.Optional }  //Defaults 
            );
            context.MapRoute(
                "ActualizarCatalogos",                                           // Nombre de la ruta
                "Servicio/ActualizarCatalogos/{deviceId}",          // U Const
                new { controller = "verifica", action = "VerificaCatalogos", deviceId = UrlParameter.Optional }  //Defaults
            );
            context.MapRoute(
                "MarcarActualizado",                                           // Nombre de la ruta
                "Servicio/CatalogosActualizados/{deviceId}",          // U Const
                new { controller = "verifica", action = "MarcarActualizadoCatalogos", deviceId = UrlParameter.Optional }  //Defaults
            );
            context.MapRoute(
                "ApiM_default",
                "ApiM/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
            context.MapRoute(
                "HotelesElreRix",                                           // Nombre de la ruta
                "Servicio/ObtenerHotelesElrerix",          // U Const
                new { controller = "verifica", action = "Obtenerhoteles" }  //Defaults
            );
        }
    }
}
