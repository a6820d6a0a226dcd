/*
 * Serves group lists as encrypted JSON strings over GET. Each action asks GruposManager for the
 * data, serializes it, encrypts the text with Accion.Encripta, and only then decides whether to
 * return the ciphertext or the literal "errorsql", so the query and encryption run even for
 * rejected requests.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Data.SqlClient;
using WebServiceSRCM.Security;
using WebServiceSRCM.Areas.ApiE.Models;
using CadConexion;
using baseConv;
using System.Web.Script.Serialization;

namespace WebServiceSRCM.Areas.ApiE.Controllers
{
    public class GruposController : Controller
    {
        GruposManager gruposManager;
        public GruposController()
        {

            gruposManager = new GruposManager();
        }

        [HttpGet]
        public string Grupos(string id, string existe, string activado)
        {
            Accion accion = new Accion();
            ValidacionesBD cn = new ValidacionesBD();
            // Json(...).Data hands back the same list, which JavaScriptSerializer then turns into
            // text under its default length limit.
            var jsondata = new JavaScriptSerializer().Serialize(Json(gruposManager.ObtenerGrupos(), JsonRequestBehavior.AllowGet).Data);
            var cifrado = accion.Encripta(jsondata);
            // Tested left to right: cn.Registro(id, 1) first, then the literals; existe "false"
            // alone returns the data, and if Registro is false a missing existe makes Equals
            // throw.
            if (cn.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
                return cifrado;
            else
                return "errorsql";
        }
        [HttpGet]
        public string GruposMenuElectronico(string id, string existe, string activado)
        {
            Accion accion = new Accion();
            ValidacionesBD cn = new ValidacionesBD();
            var jsondata = new JavaScriptSerializer().Serialize(Json(gruposManager.obtenerGruposMenu(), JsonRequestBehavior.AllowGet).Data);
            var cifrado = accion.Encripta(jsondata);
            if (cn.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
                return cifrado;
            else
                return "errorsql";
        }
    }
}
