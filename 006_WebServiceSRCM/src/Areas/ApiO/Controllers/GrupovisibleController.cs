/*
 * Serves two GET actions that return the encrypted groupvisible list under the same gate used for
 * favorites. The ciphertext is returned when Registro(id, 1) is true, existe is "false" or
 * activado is "true", and "errorsql" otherwise. The actions differ only in the esMenu flag passed
 * to ObtenerGrupovisible.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Data.SqlClient;
using System.Web.Script.Serialization;
using baseConv;
using WebServiceSRCM.Security;
using WebServiceSRCM.Areas.ApiO.Models;

namespace WebServiceSRCM.Areas.ApiO.Controllers
{
    public class GrupovisibleController : Controller
    {
        GrupovisibleManager grupovisibleManager;

        public GrupovisibleController()
        {
            grupovisibleManager = new GrupovisibleManager();
        }

        [HttpGet]
        public string Grupovisible(string id, string existe, string activado)
        {
            ValidacionesBD disp = new ValidacionesBD();
            Accion acc = new Accion();
            String json_data = new JavaScriptSerializer().Serialize(Json(grupovisibleManager.ObtenerGrupovisible(false)).Data);
            json_data = acc.Encripta(json_data);
            if (disp.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return json_data;
            }
            else
                return "errorsql";

        }
        [HttpGet]
        public string Grupovisiblemenu(string id, string existe, string activado)
        {
            ValidacionesBD disp = new ValidacionesBD();
            Accion acc = new Accion();
            // Passing true restricts the groups to those with at least one product having
            // visible_menu = 1.
            String json_data = new JavaScriptSerializer().Serialize(Json(grupovisibleManager.ObtenerGrupovisible(true)).Data);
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
