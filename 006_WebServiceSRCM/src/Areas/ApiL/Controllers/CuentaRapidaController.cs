/*
 * Accepts a quick order from a kiosk and resolves kiosk folios to system folios, passing the work
 * to CuentaRapidaManager, which is built with the same Cadena the constructor creates. Both
 * actions wrap the outcome in a Respuesta instead of letting exceptions escape. On failure
 * Correcto is false and Mensaje holds the exception text.
 */
using System.Configuration;
using System.Web.Mvc;
using CadConexion;
using WebServiceSRCM.Areas.ApiL.Models;
using WebServiceSRCM.Models;

namespace WebServiceSRCM.Areas.ApiL.Controllers
{
    public class CuentaRapidaController : Controller
    {
        private readonly Cadena cc;
        private readonly string cadenaConexion;
        private readonly CuentaRapidaManager cuentaRapidaManager;

        // constructor
        public CuentaRapidaController()
        {
            cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
            cadenaConexion = cc.getConnectionString();

            cuentaRapidaManager = new CuentaRapidaManager(cc);
        }

        [HttpPost]
        public JsonResult EnviarCuenta(CuentaRapida cuenta)
        {
            var respuesta = new Respuesta();

            try
            {
                // Validation runs in a fixed order. Missing products are checked first, and
                // suspended ones only if none are missing. The order is sent only when both lists
                // are null or empty. The blocking list is returned in Objeto, so the client can
                // see which products stopped it.
                var productosFaltantes = cuentaRapidaManager.ObtenerProductosFaltantes(cuenta);

                if (productosFaltantes != null && productosFaltantes.Count > 0)
                {
                    respuesta.Correcto = false;
                    respuesta.Objeto = productosFaltantes;
                }
                else
                {
                    var productosSuspendidos = cuentaRapidaManager.ObtenerProductosSuspendidos(cuenta);

                    if (productosSuspendidos != null && productosSuspendidos.Count > 0)
                    {
                        respuesta.Correcto = false;
                        respuesta.Objeto = productosSuspendidos;
                    }
                    else
                    {
                        // On success only Objeto is set; Correcto keeps whatever value Respuesta
                        // starts with.
                        var folio = cuentaRapidaManager.EnviarCuentaRapida(cuenta);
                        respuesta.Objeto = folio;
                    }
                }
            }
            catch (System.Exception ex)
            {
                respuesta.Correcto = false;
                respuesta.Mensaje = ex.Message;
            }

            return Json(respuesta);
        }

        [HttpGet]
        public string ObtenerFolioSR(string folioKiosco)
        {
            var accion = new baseConv.Accion();
            var respuesta = new Respuesta();

            try
            {
                respuesta.Correcto = true;
                respuesta.Objeto = accion.Encripta(cuentaRapidaManager.ObtenerFolioSR(folioKiosco));
            }
            catch (System.Exception ex)
            {
                respuesta.Correcto = false;
                respuesta.Mensaje = ex.Message;
            }


            var serializerR = new System.Web.Script.Serialization.JavaScriptSerializer();
            var resultR = serializerR.Serialize(Json(respuesta, JsonRequestBehavior.AllowGet).Data);

            // The response is encrypted twice. Objeto already holds the encrypted folio, and then
            // the whole serialized Respuesta is encrypted again. A client must decrypt the outer
            // string, parse it, then decrypt Objeto.
            resultR = accion.Encripta(resultR);

            return resultR;
        }
    }
}
