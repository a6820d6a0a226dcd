/*
 * Sends the Servicio/Detalles and Servicio/Comandas URLs of this area to actions of the Detalles
 * controller, plus one fallback route under the ApiG prefix. Routes are tried in the order they
 * are added, and the first match wins. The fixed routes therefore have to stay ahead of
 * ApiG_default. Controller lookup is limited to this registration's namespace.
 */
using System;
using System.Web.Mvc;


namespace WebServiceSRCM.Areas.ApiG
{
    public class ApiGAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "ApiDetalles";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // Several values share one path segment, separated by commas, and each has an optional
            // default. For example, Servicio/Detalles/Detalle/5,abc,true,false binds id 5,
            // idandroid abc, existe true and activado false.
            context.MapRoute("AccesoDetalle",
                String.Concat("Servicio/Detalles/Detalle/{id},{idandroid},{existe},{activado}"),
                new { controller = "Detalles", action = "Detalles", id = UrlParameter.Optional, idandroid = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional });

            context.MapRoute("ObtenerDetalles",
                String.Concat("Servicio/Detalles/DetallesObt/{id},{idandroid},{existe},{activado}"),
                new { controller = "Detalles", action = "ObtenerDetalles", id = UrlParameter.Optional, idandroid = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional });

            context.MapRoute("ObtenerDetallesCuenta",
                String.Concat("Servicio/Detalles/DetallesCuenta/{id},{idandroid},{existe},{activado}"),
                new { controller = "Detalles", action = "ObtenerDetallesCuenta", id = UrlParameter.Optional, idandroid = UrlParameter.Optional, existe = UrlParameter.Optional, activado = UrlParameter.Optional });

            // No values are bound from the path here, so the action gets its input from the
            // request itself.
            context.MapRoute("ObtenerDetallesCuentaPost",
                String.Concat("Servicio/Detalles/DetallesCuentaPost/"),
                new { controller = "Detalles", action = "ObtenerDetallesCuentaPost"} );

            context.MapRoute("InsertaDetalles",
                String.Concat("Servicio/Detalles/DetalleIns"),
                new { controller = "Detalles", action = "InsertaDetalles" });

            context.MapRoute("ActualizaDetalle",
                String.Concat("Servicio/Detalles/Actualizar"),
                new { controller = "Detalles", action = "ActualizaDetalles" });

            // These last three routes also point to Detalles but sit under their own paths. The
            // placeholder names id, mesa and idmesero must match the action parameter names for
            // model binding to fill them.
            context.MapRoute("ObtenerComandas",
                String.Concat("Servicio/Comandas/ComandasDisp/{id}"),
                new {controller = "Detalles", action = "obtenerComandas", id = UrlParameter.Optional});

            context.MapRoute("obtenerPendientes",
                String.Concat("Servicio/Detalles/Pendientes/{mesa}"),
                new { controller = "Detalles", action = "Pendientes", mesa = UrlParameter.Optional});

            context.MapRoute("getComandas",
                String.Concat("Servicio/Comandas/ComandasMesero/{idmesero}"),
                new { controller = "Detalles", action = "getComandas", idmesero = UrlParameter.Optional });

        
            // Fallback route. The controller has no default, so it must appear in the URL; the
            // action defaults to Index.
            context.MapRoute(
                "ApiG_default",
                "ApiG/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
