/*
 * Exposes product queries as GET actions. Each one fetches a list from ProductosManager,
 * serializes it to JSON, encrypts the text with baseConv.Accion.Encripta, and returns either that
 * string or the literal "errorsql". The list is always fetched and encrypted before the gate is
 * checked, and the gate only decides whether the result is sent. Four actions gate on
 * ValidacionesBD.Registro(id, 1) or the existe/activado flags, while ValidaBloqueados gates on the
 * flags alone.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using WebServiceSRCM.Areas.ApiD.Models;
using WebServiceSRCM.Security;

namespace WebServiceSRCM.Areas.ApiD.Controllers
{
    public class ProductosController : Controller
    {
        private ProductosManager productosManager;

        public ProductosController()
        {
            // MVC's default factory creates a controller per request, so each request gets its own
            // manager. The manager's connection string is static and shared anyway.
            productosManager = new ProductosManager();
        }

        [HttpGet]
        public string Productos(string id, string existe, string activado)
        {
            baseConv.Accion a = new baseConv.Accion();
            ValidacionesBD vbd = new ValidacionesBD();
            // Raises the serializer's length limit above its default so that a large product list
            // is not rejected.
            JavaScriptSerializer js = new JavaScriptSerializer() { MaxJsonLength = 86753090 };
            // Json(...).Data hands back the same object passed in, so the serialized payload is
            // the bare list of Productos.
            string res = js.Serialize(Json(productosManager.ObtenerProductos(), JsonRequestBehavior.AllowGet).Data);
            res = a.Encripta(res);
            // Registro runs first, and the flags are compared only when it returns false. The
            // comparisons are exact and case-sensitive, so "False" or "TRUE" do not open the gate.
            if (vbd.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return res;
            }
            return "errorsql";
        }

        [HttpGet]
        public string ProductosMenu(string id, string existe, string activado)
        {
            baseConv.Accion a = new baseConv.Accion();
            ValidacionesBD vbd = new ValidacionesBD();
            JavaScriptSerializer js = new JavaScriptSerializer() { MaxJsonLength = 86753090 };
            // false, false, "0" keeps the plain detail description and skips the kiosk price-list
            // lookup.
            string res = js.Serialize(Json(productosManager.obtenerProductosMenuElectronico(false, false, "0"), JsonRequestBehavior.AllowGet).Data);
            res = a.Encripta(res);
            if (vbd.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return res;
            }
            return "errorsql";
        }

        [HttpGet]
        public string ProductosKiosko(string id, string existe, string activado, bool iskiosko = false, string areafkpricelist = "0")
        {
            baseConv.Accion a = new baseConv.Accion();
            ValidacionesBD vbd = new ValidacionesBD();
            JavaScriptSerializer js = new JavaScriptSerializer() { MaxJsonLength = 86753090 };
            // usarDescripcionDelivery is forced to true here, so the delivery description can fill
            // in an empty detail description. iskiosko and areafkpricelist reach the price-list
            // logic unchanged.
            string res = js.Serialize(Json(productosManager.obtenerProductosMenuElectronico(true, iskiosko, areafkpricelist), JsonRequestBehavior.AllowGet).Data);
            res = a.Encripta(res);
            if (vbd.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return res;
            }
            return "errorsql";
        }

        [HttpGet]
        public string ValidaBloqueado(string id, string existe, string activado)
        {
            baseConv.Accion a = new baseConv.Accion();
            ValidacionesBD vbd = new ValidacionesBD();
            JavaScriptSerializer js = new JavaScriptSerializer() { MaxJsonLength = 86753090 };
            // id is used twice: as the product to check here and as the key passed to Registro
            // below.
            string res = js.Serialize(Json(productosManager.validaBloqueado(id), JsonRequestBehavior.AllowGet).Data);
            res = a.Encripta(res);
            if (vbd.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return res;
            }
            return "errorsql";
        }

        [HttpGet]
        public string ValidaBloqueados(string existe, string activado)
        {
            baseConv.Accion a = new baseConv.Accion();
            new ValidacionesBD();
            JavaScriptSerializer js = new JavaScriptSerializer() { MaxJsonLength = 86753090 };
            // A null id makes the manager list every blocked product.
            string res = js.Serialize(Json(productosManager.validaBloqueado(null), JsonRequestBehavior.AllowGet).Data);
            res = a.Encripta(res);
            // There is no Registro call here, so the response depends only on the two flags.
            if (existe.Equals("false") || activado.Equals("true"))
            {
                return res;
            }
            return "errorsql";
        }
    }
}
