/*
 * Exposes company data and printing images as JSON text. Empresa loads and encrypts the company
 * list, then returns it or "errorsql" depending on the id check and flags. The two logo actions
 * return their manager's list serialized, with no encryption and no check.
 */
using System;
using System.Web.Mvc;
using WebServiceSRCM.Areas.ApiK.Models;
using baseConv;
using WebServiceSRCM.Security;
using System.Web.Script.Serialization;

namespace WebServiceSRCM.Areas.ApiK.Controllers
{
    public class EmpresaController : Controller
    {
        EmpresaManager empresaManager;

        public EmpresaController()
        {
            empresaManager = new EmpresaManager();
        }

        [HttpGet]
        public string Empresa(string id, string existe, string activado)
        {
            Accion acc = new Accion();
            ValidacionesBD val = new ValidacionesBD();

   
            // Name and slogan are already encrypted field by field in EmpresaManager; the whole
            // serialized list is encrypted again here.
            String argumentos = new JavaScriptSerializer().Serialize(Json(empresaManager.ObtenerEmpresa(), JsonRequestBehavior.AllowGet).Data);
            argumentos = acc.Encripta(argumentos);
            // The data is fetched and encrypted before this test, which lets through a valid id or
            // an exact "false" existe or "true" activado.
            if (val.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {

                return argumentos;
            }
            else
            {
                return "errorsql";
            }

        }

        [HttpGet]
        public string ObtenerLogo()
        {
            // The serialized value is a JSON array: either the Base64 image followed by its
            // extension, an empty array, or a single "errorsql".
            return new JavaScriptSerializer().Serialize(Json(empresaManager.logoEmpresa(), JsonRequestBehavior.AllowGet).Data);
        }
        [HttpGet]
        public string ObtenerLogos9()
        {
            // Calling this also rebuilds the logos folder and logos.zip on the server before
            // returning the station settings.
            return new JavaScriptSerializer().Serialize(Json(empresaManager.logopieEmpresa(), JsonRequestBehavior.AllowGet).Data);
        }

    }
}
