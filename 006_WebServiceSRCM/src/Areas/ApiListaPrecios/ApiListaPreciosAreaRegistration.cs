/*
 * Registers the ApiListaPrecios area. Its routes under Servicio/LP/ send restaurant apps, kiosk
 * apps and the kiosk manager to fixed actions of ListaPreciosController. Routes with an {id}
 * segment leave it optional.
 */
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiListaPrecios
{
    public class ApiListaPreciosAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "ApiListaPrecios";
            }
        }

        /// <summary>
        /// Route names must be unique across the application, because MapRoute adds them to the
        /// shared route table.
        /// </summary>
        public override void RegisterArea(AreaRegistrationContext context)
        {
            //Para los clientes-Apps Restaurant
            context.MapRoute("ObtenerLPComedor", "Servicio/LP/getPriceList/",
                new { controller = "ListaPrecios", action = "getPriceList"});

            // For example, Servicio/LP/getProductByFKPriceList/42 calls getProductsFK with id
            // "42". Without the last segment, id is omitted.
            context.MapRoute("ObtenerProductosxPriceList", "Servicio/LP/getProductByFKPriceList/{id}",
                new { controller = "ListaPrecios", action = "getProductsFK", id = UrlParameter.Optional });

            // Same optional-id pattern as the route above, but it targets getFkPriceList.
            context.MapRoute("ObtenerFKPriceList", "Servicio/LP/getFKPriceList/{id}",
                new { controller = "ListaPrecios", action = "getFkPriceList", id = UrlParameter.Optional });

            //Para los clientes-Apps Kioskos
            context.MapRoute("ObtenerLPRapido", "Servicio/LP/getPriceListkiosko/",
                new { controller = "ListaPrecios", action = "getPriceListkiosko" });

            // Takes no id from the URL, unlike the restaurant variant getProductsFK.
            context.MapRoute("ObtenerProductosPriceList", "Servicio/LP/getProductPriceListkiosko/",
                new { controller = "ListaPrecios", action = "getProductPriceListkiosko" });

            //Para los clientes-Apps Kioskos SP
            context.MapRoute("ObtenerLPRapidoclient", "Servicio/LP/getPriceListkioskoclient/{id}",
                new { controller = "ListaPrecios", action = "getPriceListkioskoclient", id = UrlParameter.Optional });


            //Para el Manager Kiosko
            context.MapRoute("ObtenerTodoslosProductos", "Servicio/LP/getAllProducts/",
                new { controller = "ListaPrecios", action = "getAllProducts" });

            // Paired with getAllProducts above for the kiosk manager. Neither takes a URL
            // parameter.
            context.MapRoute("ObtenerTodoslosModificadores", "Servicio/LP/getAllModifier/",
                new { controller = "ListaPrecios", action = "getAllModifier" });
        }
    }
}
