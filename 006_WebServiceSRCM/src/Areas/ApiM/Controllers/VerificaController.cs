/*
 * Serves the GET endpoints that the ApiM area maps to the verifica controller. Every action
 * delegates to the one VerificaManager created with the controller. Verifica, VerificaKiosco and
 * Obtenerhoteles wrap the manager's result in Json only to read its Data back, then serialize it
 * with JavaScriptSerializer and pass the text through Accion.Encripta. The catalog actions encrypt
 * short plain strings. fecha, both version actions, VerificaRevision, obtenerVersionApp,
 * mostrarvideo and imprimir return their values unencrypted.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.Script.Serialization;
using baseConv;
using WebServiceSRCM.Security;
using WebServiceSRCM.Areas.ApiM.Models;

namespace WebServiceSRCM.Areas.ApiM.Controllers
{
    public class VerificaController : Controller
    {
        /// <summary>
        /// Built in the constructor and used by every action of this controller instance.
        /// </summary>
        VerificaManager verificaManager;

        public VerificaController()
        {
            verificaManager = new VerificaManager();
        }

        [HttpGet]
        public string Verifica()
        {
            Accion acc = new Accion();
            // The payload is a JSON array holding exactly one Verifica object, because ObtenerV
            // always returns a single-element list, even when the database fails.
            String json_data = new JavaScriptSerializer().Serialize(Json(verificaManager.ObtenerV()).Data);
            json_data = acc.Encripta(json_data);
            return json_data;
        }

        [HttpGet]
        public string VerificaKiosco(string deviceId, string name)
        {
            Accion acc = new Accion();
            // The overload first registers the device if its encrypted id is not yet stored. The
            // reply then has the same shape as Verifica's.
            String json_data = new JavaScriptSerializer().Serialize(Json(verificaManager.ObtenerV(deviceId, name)).Data);
            json_data = acc.Encripta(json_data);
            return json_data;
        }

        [HttpGet]
        public string VerificaCatalogos(string deviceId)
        {
            baseConv.Accion acc = new Accion();
            // ValidaCatalogos yields only 0 or 1, so the encrypted text is "0" or "1".
            return acc.Encripta(verificaManager.ValidaCatalogos(deviceId).ToString());
        }

        [HttpGet]
        public string MarcarActualizadoCatalogos(string deviceId)
        {
            baseConv.Accion acc = new Accion();
            verificaManager.MarcarActualizadoCatalogos(deviceId);
            // The manager catches and logs its own errors, so the client gets the encrypted "OK"
            // even when the update did not happen.
            return acc.Encripta("OK");
        }

        [HttpGet]
        public String fecha()
        {
            Accion acc = new Accion();
            // Returned as plain text in the SQL Server style-120 layout "yyyy-mm-dd hh:mi:ss".
            // ObteneFecha does not catch, so a database error propagates out of the action.
            String fecha = verificaManager.ObteneFecha();
            return fecha;
        }

        [HttpGet]
        public String VersionServicios()
        {
            String VersionServicios = ConfigurationManager.AppSettings["VersionServicios"];
            // Keeps the first and last parts of a three-part value, for example "2.1.5" becomes
            // "2.5". Any other number of parts is returned unchanged. A missing setting makes
            // Split throw NullReferenceException.
            string[] parts = VersionServicios.Split('.');
            if (parts.Length == 3)
            {
                return parts[0] + "." + parts[2];
            }
            return VersionServicios;
        }

        [HttpGet]
        public String VersionServicios2()
        {
            return ConfigurationManager.AppSettings["VersionServicios"];
        }

        [HttpGet]
        public int VerificaRevision(String id)
        {
            // Passes through the manager's code: 0 on error, 1 if the revision meets the
            // requirement, 2 if it is lower, 3 if the station is unknown.
            return verificaManager.ValidaRevision(id);
        }

        [HttpGet]
        public JsonResult obtenerVersionApp()
        {
            string[] version = { ConfigurationManager.AppSettings["VersionApp"] };
            // JsonRequestBehavior.AllowGet is required because MVC's Json result refuses GET
            // requests by default. The value is sent as a one-element array.
            return Json(version, JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public string mostrarvideo()
        {
            return verificaManager.Mostrarvideos();
        }

        [HttpGet]
        public string imprimir(string texto)
        {
            // The texto route value is printed as is. The reply is "OK" or "Error: " followed by
            // the exception message.
            return verificaManager.sndToPrint(texto);
        }

        [HttpGet]
        public String Obtenerhoteles()
        {
            baseConv.Accion acc = new Accion();
            String json_data = new JavaScriptSerializer().Serialize(Json(verificaManager.hoteles()).Data);
            // An empty list would serialize as "[]". It is replaced with an empty string before
            // encryption, so clients receive the encryption of "" rather than of an empty array.
            if (json_data.Equals("[]")) json_data = "";
            json_data = acc.Encripta(json_data);
            return json_data;

        }


    }
}
