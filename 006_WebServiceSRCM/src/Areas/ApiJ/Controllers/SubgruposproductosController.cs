/*
 * Returns the subgroup-to-product links as encrypted JSON text. SubgruposproductosManager supplies
 * the list, Accion.Encripta encrypts the serialized text, and ValidacionesBD.Registro together
 * with the existe and activado flags decides between that text and "errorsql".
 */
using System;
using System.Web.Mvc;
using WebServiceSRCM.Areas.ApiJ.Models;
using baseConv;
using WebServiceSRCM.Security;
using System.Web.Script.Serialization;

namespace WebServiceSRCM.Areas.ApiJ.Controllers
{
    public class SubgruposproductosController : Controller
    {
        SubgruposproductosManager subgruposproductosManager;

        public SubgruposproductosController()
        {
            subgruposproductosManager = new SubgruposproductosManager();
        }

        [HttpGet]
        public string Subgruposproductos(string id, string existe, string activado)
        {
            Accion acc = new Accion();
            ValidacionesBD val = new ValidacionesBD();

   
            // Serializing Json(...).Data produces JSON text without going through a JsonResult, so
            // the string can be encrypted before it is returned.
            String argumentos = new JavaScriptSerializer().Serialize(Json(subgruposproductosManager.ObtenerSubgruposproductos(), JsonRequestBehavior.AllowGet).Data);
            argumentos = acc.Encripta(argumentos);
            // Evaluation stops at the first true condition. If Registro accepts the id, the flags
            // are never examined. Otherwise existe must be exactly "false" or activado exactly
            // "true".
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
