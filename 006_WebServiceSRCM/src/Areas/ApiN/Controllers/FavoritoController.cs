/*
 * Fetches, serializes and encrypts the favorites list before any check. The ciphertext is returned
 * only if Registro(id, 1) is true, existe is "false" or activado is "true"; otherwise the reply is
 * "errorsql".
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Data.SqlClient;
using System.Web.Script.Serialization;
using baseConv;
using WebServiceSRCM.Security;
using WebServiceSRCM.Areas.ApiN.Models;

namespace WebServiceSRCM.Areas.ApiN.Controllers
{
    public class FavoritoController : Controller
    {
        FavoritoManager favoritoManager;

        public FavoritoController()
        {
            favoritoManager = new FavoritoManager();
        }

        [HttpGet]
        public string Favorito(string id, string existe, string activado)
        {
            ValidacionesBD disp = new ValidacionesBD();
            Accion acc = new Accion();
            String json_data = new JavaScriptSerializer().Serialize(Json(favoritoManager.ObtenerFavorito()).Data);
            json_data = acc.Encripta(json_data);
            // The checks short-circuit, so if Registro is true, existe and activado are not read.
            // Otherwise a missing existe or activado throws NullReferenceException.
            if (disp.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return json_data;
            }
            else
                return "errorsql";

        }

    }
}
