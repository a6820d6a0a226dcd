/*
 * Exposes three GET actions that return the modifier list as an encrypted JSON string. Each asks
 * ModificadorManager.ObtenerModificador for the rows, serializes them with a raised MaxJsonLength,
 * encrypts the text with Accion.Encripta, and returns it only when Registro(id, 1) succeeds,
 * existe equals "false" or activado equals "true"; otherwise it returns "errorsql". The actions
 * differ only in the arguments they pass to the manager.
 */
using System;
using System.Web;
using System.Web.Mvc;
using WebServiceSRCM.Areas.ApiS.Models;
using WebServiceSRCM.Security;
using System.Web.Script.Serialization;
using baseConv;


namespace WebServiceSRCM.Areas.ApiS.Controllers
{
    public class modificadorController : Controller
    {
        ModificadorManager modificadorManager;

        public modificadorController()
        {
            modificadorManager = new ModificadorManager();
        }

        [HttpGet]
        public string Modificador(string id, string existe, string activado)
        {
            ValidacionesBD val = new ValidacionesBD();
            Accion ac = new Accion();
            var resultado = Json(modificadorManager.ObtenerModificador(false), JsonRequestBehavior.AllowGet);
            JavaScriptSerializer ser = new JavaScriptSerializer();
            ser.MaxJsonLength = 86753090;
            string modificadorSer = ser.Serialize(resultado.Data);
            modificadorSer = ac.Encripta(modificadorSer);
            if (val.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {   
                return modificadorSer;
            }
            else
            {
                return "errorsql";
            }
        }

        [HttpGet]
        public string ModificadoresMenu(string id, string existe, string activado, bool iskiosko = false, string areafkpricelist = "0")
        {
            ValidacionesBD val = new ValidacionesBD();
            Accion ac = new Accion();
            var resultado = Json(modificadorManager.ObtenerModificador(true, iskiosko, areafkpricelist), JsonRequestBehavior.AllowGet);
            JavaScriptSerializer ser = new JavaScriptSerializer();
            ser.MaxJsonLength = 86753090;
            string modificadorSer = ser.Serialize(resultado.Data);
            modificadorSer = ac.Encripta(modificadorSer);
            if (val.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return modificadorSer;
            }
            else
            {
                return "errorsql";
            }
        }

        [HttpGet]
        public string Modificadoreskiosko(string id, string existe, string activado, bool iskiosko = false, string areafkpricelist = "0")
        {
            ValidacionesBD val = new ValidacionesBD();
            Accion ac = new Accion();
            var resultado = Json(modificadorManager.ObtenerModificador(true , iskiosko, areafkpricelist), JsonRequestBehavior.AllowGet);
            JavaScriptSerializer ser = new JavaScriptSerializer();
            ser.MaxJsonLength = 86753090;
            string modificadorSer = ser.Serialize(resultado.Data);
            modificadorSer = ac.Encripta(modificadorSer);
            if (val.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return modificadorSer;
            }
            else
            {
                return "errorsql";
            }
        }

    }
}
