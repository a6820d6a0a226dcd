/*
 * Exposes three GET actions. Each asks MeserosManager for data, turns the result into JSON text
 * and returns it as a plain string after baseConv.Accion.Encripta has encrypted it.
 */
using System;
using System.Web;
using System.Web.Mvc;
using WebServiceSRCM.Areas.ApiC.Models;
using System.Data.SqlClient;
using PelmeLia;
using System.Web.Routing;
using WebServiceSRCM.Security;
using System.Web.Script.Serialization;

namespace WebServiceSRCM.Areas.ApiC.Controllers
{
    public class MeserosController : Controller
    {
        private MeserosManager meserosManager;

        public MeserosController()
        {
            this.meserosManager = new MeserosManager();
        }

        // GET: /Meseros/
        [HttpGet]
        public string Meseros(string id, string existe, string activado)
        {
            var convertidor = new baseConv.Accion();
            ValidacionesBD vbd = new ValidacionesBD();

            // Json(...).Data is the same list that was passed in, so JavaScriptSerializer turns
            // the list itself into JSON text.
            var Encriptado = new JavaScriptSerializer().Serialize(Json(meserosManager.ObtenerMeseros(), JsonRequestBehavior.AllowGet).Data);

            Encriptado = convertidor.Encripta(Encriptado);

            // The list is always queried and encrypted first. It is returned if vbd.Registro(id,
            // 1) is true, if existe is exactly "false" or if activado is exactly "true"; otherwise
            // the literal errorsql comes back. A true Registro result skips the two string checks.
            if (vbd.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return Encriptado;
            }
            else
            {
                return "errorsql";
            }
        }

        [HttpGet]
        public string usuariosPerfiles()
        {
            var convertidor = new baseConv.Accion();
            var Encriptado = new JavaScriptSerializer().Serialize(Json(meserosManager.PerfilesUsuario(), JsonRequestBehavior.AllowGet).Data);

            Encriptado = convertidor.Encripta(Encriptado);
            return Encriptado;
        }

        [HttpGet]
        public string obtenerEstadoTurno(string id)
        {
            var convertidor = new baseConv.Accion();
            var Encriptado = new JavaScriptSerializer().Serialize(Json(meserosManager.VerificaTurnoXMesero(id), JsonRequestBehavior.AllowGet).Data);

            Encriptado = convertidor.Encripta(Encriptado);
            return Encriptado;
        }
    }
}
