/*
 * Serves the product modifier-group list as an encrypted JSON string: GMP asks
 * GrupoModificadorProductoManager for the rows, serializes them with JavaScriptSerializer using a
 * raised MaxJsonLength, encrypts the text with Accion.Encripta and returns it only when one of
 * three checks on the route values passes.
 */
using System;
using System.Web;
using System.Web.Mvc;
using WebServiceSRCM.Areas.ApiR.Models;
using WebServiceSRCM.Security;
using System.Web.Script.Serialization;
using baseConv;

namespace WebServiceSRCM.Areas.ApiR.Controllers
{
    public class GMPController : Controller
    {
        GrupoModificadorProductoManager gmpManager;

        public GMPController()
        {
            gmpManager = new GrupoModificadorProductoManager();
        }

        [HttpGet]
        public string GMP(string id,string existe, string activado)
        {
            ValidacionesBD val = new ValidacionesBD();
            Accion ac = new Accion();
            var resultado = Json(gmpManager.ObtenerGMP(), JsonRequestBehavior.AllowGet);
            JavaScriptSerializer ser = new JavaScriptSerializer();
            ser.MaxJsonLength = 86753090;
            string gmpSer = ser.Serialize(resultado.Data);
            gmpSer = ac.Encripta(gmpSer);
            // Registro(id, 1) is evaluated first; if it is false, existe equal to "false" or
            // activado equal to "true" (exact, case-sensitive) still releases the payload,
            // otherwise the literal "errorsql" is returned.
            if (val.Registro(id,1) || existe.Equals("false") || activado.Equals("true"))
            {
                return gmpSer;
            }
            else
            {
                return "errorsql";
            }
        }

    }
}
