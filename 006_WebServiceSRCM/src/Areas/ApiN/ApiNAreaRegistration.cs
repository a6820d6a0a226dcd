/*
 * Registers the area "ApiFavoritos". The route Servicio/Favoritos/{id},{existe},{activado} goes to
 * FavoritoController.Favorito, and a default route covers ApiN/{controller}/{action}/{id}.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiN
{
    public class ApiNAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "ApiFavoritos";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // The three values share one path segment separated by commas. For example,
            // Servicio/Favoritos/abc,false,true gives id "abc", existe "false" and activado
            // "true".
            context.MapRoute(
                "FavObt",                                           // Nombre de la ruta
                "Servicio/Favoritos/{id},{existe},{activado}",          // U Const
                new { controller = "Favorito", action = "Favorito", id = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional }  //Defaults
            );
            context.MapRoute(
                "ApiN_default",
                "ApiN/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
