/*
 * Serves the visible discount types as a string. The manager's list is serialized to JSON with
 * JavaScriptSerializer, then passed through Encripta, and its output becomes the response body.
 */
using System;
using System.Web;
using System.Web.Mvc;
using baseConv;
using System.Web.Script.Serialization;
using WebServiceSRCM.Areas.ApiU.Models;

namespace WebServiceSRCM.Areas.ApiU.Controllers
{
    public class DescuentosController : Controller
    {
        private DescuentosManager manager = new DescuentosManager();

        [HttpGet]
        public String Descuentos(string id)
        {

            baseConv.Accion a = new baseConv.Accion();

            var serializer = new JavaScriptSerializer();
            string json = serializer.Serialize(this.Json(manager.obtenerDescuentos(), JsonRequestBehavior.AllowGet).Data);

            json = a.Encripta(json);

            return json;


        }
    }
}
