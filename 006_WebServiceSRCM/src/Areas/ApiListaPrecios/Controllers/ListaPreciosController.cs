/*
 * Exposes the price-list queries of ListaPreciosManager as GET actions for the devices. Each
 * action except the last calls one manager method and wraps the returned list in a JsonResult,
 * only to take its Data back out. It then serializes that list with JavaScriptSerializer and
 * passes the text through baseConv.Accion.Encripta. Because the actions return a string, MVC sends
 * it as plain content. The manager swallows database errors, so a failure reaches the client as an
 * encrypted empty or partial array rather than as an error status.
 */
using System;
using System.Web.Mvc;
using WebServiceSRCM.Areas.ApiListaPrecios.Models;


namespace WebServiceSRCM.Areas.ApiListaPrecios.Controllers
{
    public class ListaPreciosController : Controller
    {
        /// <summary>
        /// MVC creates a controller per request by default, so each request gets its own manager
        /// and Logs object.
        /// </summary>
        private ListaPreciosManager listaPreciosManager;

        /// <summary>
        /// Constructor al cual le añadiremos la lógica de listaPreciosManager
        /// </summary>
        public ListaPreciosController()
        {
            listaPreciosManager = new ListaPreciosManager();
        }

        /// <summary>
        /// Método que devuelve la lista de precios.
        /// URL = /Servicio/listapreciossr/getPriceList
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public string getPriceList()
        {
            baseConv.Accion accion = new baseConv.Accion();
            string json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Json(listaPreciosManager.ObtenerListas(), JsonRequestBehavior.AllowGet).Data);
            json = accion.Encripta(json);
            return json;
        }

        /// <summary>
        /// Metodo que devulve la lista de precios para consumo de kiosko 
        /// URL =/Servicio/listapreciossr/getPriceListkiosko
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public string getPriceListkiosko()
        {

            baseConv.Accion accion = new baseConv.Accion();
            string json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Json(listaPreciosManager.ObtenerListaskiosko(), JsonRequestBehavior.AllowGet).Data);
            json = accion.Encripta(json);
            return json;
        }

        /// <summary>
        /// Metodo que devuelve el precio por cliente de SR
        /// URL= /Servicio/listapreciossr/getPriceListkioskoclient
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public string getPriceListkioskoclient(string id)
        {
            baseConv.Accion accion = new baseConv.Accion();
            // id is the card number; when it is missing it reaches the manager as null and is
            // queried as an empty card number.
            string json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Json(listaPreciosManager.ObtenerListaskioskoclient(id), JsonRequestBehavior.AllowGet).Data);
            json = accion.Encripta(json);
            return json;
        }

        /// <summary>
        /// Metodo que devuelve los productos de una lista de precios
        /// URL =/Servicio/listapreciossr/getProductsFK
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public string getProductsFK(string id)
        {
            baseConv.Accion accion = new baseConv.Accion();
            // Guid.Parse accepts the usual GUID text forms; a missing or malformed id throws here,
            // before any query runs, and this action does not catch the exception.
            Guid gd = Guid.Parse(id);
            string json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Json(listaPreciosManager.ObtenerProductosPorFKPrice(gd), JsonRequestBehavior.AllowGet).Data);
            json = accion.Encripta(json);
            return json;
        }

        [HttpGet]
        public string getProductPriceListkiosko()
        {
            baseConv.Accion accion = new baseConv.Accion();
            // Products of all lists in one response, with the tax-inclusive newPrice, ordered by
            // FKPriceList and then idproducto.
            string json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Json(listaPreciosManager.ObtenerProductosPricelist(), JsonRequestBehavior.AllowGet).Data);
            json = accion.Encripta(json);
            return json;
        }

        /// <summary>
        /// Metodo que devulve TODOS los productos en sus listas de precio, incluyenado el (Precio) de cada uno.
        /// URL =/Servicio/listapreciossr/getAllProducts
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public string getAllProducts()
        {
            baseConv.Accion accion = new baseConv.Accion();
            string json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Json(listaPreciosManager.ObtenerProductos(), JsonRequestBehavior.AllowGet).Data);
            json = accion.Encripta(json);
            return json;
        }

        [HttpGet]
        public string getAllModifier()
        {
            baseConv.Accion accion = new baseConv.Accion();
            // Modifier prices of all lists in one response; each row carries FKPriceList and a
            // trimmed idproducto, which can be matched against the rows of getAllProducts.
            string json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Json(listaPreciosManager.ObtenerModificadorPriceList(), JsonRequestBehavior.AllowGet).Data);
            json = accion.Encripta(json);
            return json;
        }

        [HttpGet]
        public string getFkPriceList(string id)
        {
            // The only action here whose output is neither serialized nor encrypted: the area id
            // goes straight in, and the upper-case GUID text or an empty string comes straight
            // out.
            return listaPreciosManager.obternetFkPriceList(id);
        }


    }
}
