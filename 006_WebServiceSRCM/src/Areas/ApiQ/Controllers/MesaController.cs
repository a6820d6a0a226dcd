/*
 * Serves restaurant table data over GET. Each action asks a MesaManager, serializes the result
 * with JavaScriptSerializer and returns it through Accion.Encripta. Mesa and obtenerMapaMesas
 * return that text only when Registro accepts the id or the existe/activado flags allow it, and
 * return errorsql otherwise.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using baseConv;
using WebServiceSRCM.Security;
using WebServiceSRCM.Areas.ApiQ.Models;

namespace WebServiceSRCM.Areas.ApiQ.Controllers
{
    public class MesaController : Controller
    {
        /// <summary>
        /// A new manager for each controller, and MVC builds a controller for each request.
        /// </summary>
        MesaManager mesaManager;

        public MesaController()
        {
            mesaManager = new MesaManager();
        }

        [HttpGet]
        public string Mesa(string id, string existe, string activado)
        {
            ValidacionesBD disp = new ValidacionesBD();
            Accion acc = new Accion();
            // Json(...).Data is the object passed in, so only plain serialization is used and the
            // JsonResult is dropped.
            String json_data = new JavaScriptSerializer().Serialize(Json(mesaManager.ObtenerMesas()).Data);
            json_data = acc.Encripta(json_data);
            // The data is read and encrypted before this test; existe=false returns it whatever
            // Registro says, while existe=true with activado=false needs Registro to accept the
            // id.
            if (disp.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return json_data;
            }
            else
                return "errorsql";
        }

        [HttpGet]
        public string ObtenerMesasDeMeseros(string idmesero)
        {
            Accion acc = new Accion();
            String json_data = new JavaScriptSerializer().Serialize(Json(mesaManager.ObtenerMesasDeMeseros(idmesero)).Data);
            return acc.Encripta(json_data);
        }

        [HttpGet]
        public bool MesaIn(string id)
        {
            // Returns the manager's bool directly, with no encryption and no Registro check.
            return mesaManager.ImprimirMesa(id);
        }

        [HttpGet]
        public string obtenerMapaMesas(string id, string existe, string activado)
        {
            ValidacionesBD disp = new ValidacionesBD();
            Accion acc = new Accion();
            String json_data = new JavaScriptSerializer().Serialize(Json(mesaManager.obtenerMapaMesas()).Data);
            json_data = acc.Encripta(json_data);
            if (disp.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return json_data;
            }
            else
                return "errorsql";
        }
    }
}
