/*
 * Exposes GET actions that forward their query values to RestcardManager and return the result.
 * Restcardconfconex and Existetarjeta serialize the result and return it encrypted by
 * Accion.Encripta as a plain string; pagapuntos returns the manager's result unencrypted as a
 * JsonResult allowed over GET. The server address, database, user and password used by
 * existetarjeta and pagapuntos come from each request's parameters and reach the manager
 * unchanged.
 */
using CadConexion;
using WebServiceSRCM.Areas.ApiRescard.Models;
using WebServiceSRCM.Security;
using System.Web;
using System.Web.Mvc;
using baseConv;
using System.Web.Script.Serialization;

namespace WebServiceSRCM.Areas.ApiRescard.Controllers
{
    public class RestcardController : Controller
    {
        private readonly Cadena cc;
        private readonly string cadenaConexion;
        RestcardManager restcardmanager;

        public RestcardController()
        {
            restcardmanager = new RestcardManager();
        }

        [HttpGet]
        public string Restcardconfconex()
        {

            Accion accion = new Accion();
            ValidacionesBD cn = new ValidacionesBD();
            var jsondata = Json(restcardmanager.obtenerconfiguracion(), JsonRequestBehavior.AllowGet).Data;
            // MaxJsonLength is set above the JavaScriptSerializer default so a large result
            // serializes instead of throwing for length.
            var json = new JavaScriptSerializer { MaxJsonLength = 86753090 }.Serialize(jsondata);
            var cifrado = accion.Encripta(json);
            return cifrado;
        }

        [HttpGet]
        public string Existetarjeta(string ip, string bd, string username, string password, string numerotarjeta, string clavclimone)
        {

            Accion accion = new Accion();
            ValidacionesBD cn = new ValidacionesBD();
            var jsondata = Json(restcardmanager.existetarjeta(ip, bd, username, password, numerotarjeta, clavclimone), JsonRequestBehavior.AllowGet).Data;
            var json = new JavaScriptSerializer { MaxJsonLength = 86753090 }.Serialize(jsondata);
            var cifrado = accion.Encripta(json);
            return cifrado;

        }
        [HttpGet]
        public JsonResult pagapuntos(string ip, string bd, string username, string password, string numerotarjeta, string clavclimone, string sucursal, string total, string descuentousado, string Vencimiento, string Vencesaldo, string PuntosVencidos, string TipoPuntos, string payments, string account_holder, string resultbalan)
        {
            // Every value arrives as a string; nothing is parsed or checked here, so any
            // conversion is left to RestcardManager.pagapuntos.
            var jsondata = Json(restcardmanager.pagapuntos(ip, bd, username, password, numerotarjeta, clavclimone, sucursal, total, descuentousado, Vencimiento, Vencesaldo, PuntosVencidos, TipoPuntos, payments, account_holder, resultbalan), JsonRequestBehavior.AllowGet);
            return jsondata;

        }


    }
}
