/*
 * Serves waiter notifications through NotificacionManager. The two string actions serialize the
 * manager's result to JSON and encrypt it with baseConv.Accion.Encripta, while insertNotificacion
 * returns unencrypted JSON. Each controller instance, and so each request, builds its own manager.
 */
using System.Web;
using System.Web.Mvc;
using System.Data.SqlClient;
using WebServiceSRCM.Areas.ApiNotificacion.Models;
using System.Web.Script.Serialization;


namespace WebServiceSRCM.Areas.ApiNotificacion.Controllers
{
    public class NotificacionController : Controller
    {
        public NotificacionManager manager;

        public NotificacionController()
        {
            manager = new NotificacionManager();
        }

        [HttpGet]
        public string getNotificacion(string idmesero, int ultimanotificacion)
        {
            baseConv.Accion a = new baseConv.Accion();
            JavaScriptSerializer js2 = new JavaScriptSerializer();
            string res = js2.Serialize(Json(manager.getNotificacionesMesero(idmesero, ultimanotificacion), JsonRequestBehavior.AllowGet).Data);
            res = a.Encripta(res);
            return res;
        }

        [HttpPost]
        public string updateNotificacion(string notificacion)
        {
            baseConv.Accion a = new baseConv.Accion();
            // The fixed 2 is passed as updateNotificacion's second argument on every call.
            string json = new JavaScriptSerializer().Serialize(Json(manager.updateNotificacion(notificacion, 2), JsonRequestBehavior.AllowGet).Data);
            return a.Encripta(json);
        }

        public JsonResult insertNotificacion(Notificacion notificacion)
        {
            // Without an HttpPost attribute the action accepts any verb, so the method is checked
            // here and other verbs get an error object instead of an insert.
            if (Request.HttpMethod == "POST")
            {
                return Json(manager.insertNotificacion(notificacion.idcuenta, notificacion.idmesero, notificacion.mensaje, notificacion.tipo_notificacion));
            }
            return Json(new { Error = true, Message = "Operación HTTP desconocida" });
        }

    }
}
