/*
 * Serves the classification groups as a single encrypted JSON string. It loads all rows through
 * GclasManager, serializes and encrypts them, and then returns that text or "errorsql", depending
 * on the id check and the two flags.
 */
using System;
using System.Web.Mvc;
using WebServiceSRCM.Areas.ApiH.Models;
using baseConv;
using WebServiceSRCM.Security;
using System.Web.Script.Serialization;

namespace WebServiceSRCM.Areas.ApiH.Controllers
{
    public class GclasController : Controller
    {
        GclasManager gclasManager;

        public GclasController()
        {
            gclasManager = new GclasManager();
        }

        [HttpGet]
        public string Gclas(string id, string existe, string activado)
        {
            Accion acc = new Accion();
            ValidacionesBD val = new ValidacionesBD();

   
            // Json() only wraps the list; its Data is serialized here so the action returns plain
            // text rather than a JsonResult.
            String argumentos = new JavaScriptSerializer().Serialize(Json(gclasManager.ObtenerGclas(), JsonRequestBehavior.AllowGet).Data);
            argumentos = acc.Encripta(argumentos);
            // The query and encryption have already run before this check. Any one of the three
            // conditions is enough to return the data. The flag strings compare exactly, so
            // "False" does not count as "false".
            if (val.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {

                return argumentos;
            }
            else
            {
                return "errorsql";
            }

        }
    }
}
