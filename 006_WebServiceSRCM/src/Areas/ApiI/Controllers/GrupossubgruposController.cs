/*
 * Returns the group-to-subgroup links as encrypted JSON text. The links come from
 * GrupossubgruposManager. The result is released only when the id passes ValidacionesBD.Registro
 * or one of the two flags has the accepted value; otherwise the action returns "errorsql".
 */
using System;
using System.Web.Mvc;
using WebServiceSRCM.Areas.ApiI.Models;
using baseConv;
using WebServiceSRCM.Security;
using System.Web.Script.Serialization;

namespace WebServiceSRCM.Areas.ApiI.Controllers
{
    public class GrupossubgruposController : Controller
    {
        GrupossubgruposManager grupossubgruposManager;

        public GrupossubgruposController()
        {
            grupossubgruposManager = new GrupossubgruposManager();
        }

        [HttpGet]
        public string Grupossubgrupos(string id, string existe, string activado)
        {
            Accion acc = new Accion();
            ValidacionesBD val = new ValidacionesBD();

   
            // Serializing Json(...).Data yields the same JSON text a JsonResult would, but
            // returned as a string so it can be encrypted next.
            String argumentos = new JavaScriptSerializer().Serialize(Json(grupossubgruposManager.ObtenerGrupossubgrupos(), JsonRequestBehavior.AllowGet).Data);
            argumentos = acc.Encripta(argumentos);
            // The data is loaded before this test, so a rejected request still queries the
            // database. The flag comparisons are exact and case-sensitive.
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
