/*
 * Exposes the order-detail operations of DetallesManager as MVC actions. The read actions
 * serialize the manager's result with JavaScriptSerializer and return a plain string; Detalles and
 * getComandas also encrypt it with Accion.Encripta. Detalles, ObtenerDetalles and
 * ObtenerDetallesCuenta share one gate on idandroid, existe and activado and answer "errorsql"
 * when it fails. The remaining reads apply no gate, and the update and insert actions return
 * JsonResult and act only on POST.
 */
namespace WebServiceSRCM.Areas.ApiG.Controllers
{
    using WebServiceSRCM.Areas.ApiG.Models;
    using WebServiceSRCM.Security;
    using System.Data.SqlClient;
    using System.Web.Mvc;
    using System.Web.Script.Serialization;
    using baseConv;

    public class DetallesController : Controller
    {
        // Variable de la clase 'DetallesManager'
        private DetallesManager detallesManager;

        // Constructor que crea el administrador de detalles
        public DetallesController()
        {
            this.detallesManager = new DetallesManager();
        }

        [HttpGet]
        public string Detalles(string id, string idandroid, string existe, string activado)
        {
            Accion metodo = new Accion();
            ValidacionesBD valid = new ValidacionesBD();           
            // Json(...).Data is the manager's result itself, so the JsonResult is only a wrapper
            // and the serializer does the real work. The data is fetched and encrypted before the
            // gate is checked.
            string salida = new JavaScriptSerializer().Serialize(this.Json(detallesManager.ObtenerDetalles(id), JsonRequestBehavior.AllowGet).Data);
            salida=metodo.Encripta(salida);

            if (valid.Registro(idandroid, 1) || existe.Equals("false")||activado.Equals("true"))
            {
                return salida;
            }
            else
            {
                return  "errorsql";
            }

        }

        [HttpGet]
        public string ObtenerDetalles(string id, string idandroid, string existe, string activado)
        {
            ValidacionesBD valid = new ValidacionesBD();     
            // Unlike Detalles, the query runs only after the gate passes, and the result is not
            // encrypted.
            if (valid.Registro(idandroid, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return new JavaScriptSerializer().Serialize(this.Json(detallesManager.ObtenerDetalles2(id), JsonRequestBehavior.AllowGet).Data);
            }  
            else
            {
                return "errorsql";
            }

        }

        [HttpGet]
        public string ObtenerDetallesCuenta(string id, string idandroid, string existe, string activado)
        {
            ValidacionesBD valid = new ValidacionesBD();
            if (valid.Registro(idandroid, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return new JavaScriptSerializer().Serialize(this.Json(detallesManager.ObtenerDetallesCuenta(id), JsonRequestBehavior.AllowGet).Data);
            }
            else
            {
                return "errorsql";
            }

        }
        
        [HttpPost]
        public string ObtenerDetallesCuentaPost(string idcuenta)
        {              
            ValidacionesBD valid = new ValidacionesBD();
            // Only a null idcuenta is refused; an empty string is passed through to the manager.
            if (idcuenta!=null)
            {
                return new JavaScriptSerializer().Serialize(this.Json(detallesManager.ObtenerDetallesCuenta(idcuenta), JsonRequestBehavior.AllowGet).Data);
            }
            else
            {
                return "errorsql";
            }

        }  

           [HttpGet]
         public string obtenerComandas(string id)//VERSION ANDROID
        {
            return new JavaScriptSerializer().Serialize(this.Json(detallesManager.comandasDisponibles(id), JsonRequestBehavior.AllowGet).Data);
        }

        public JsonResult ActualizaDetalles(string detalles)
        {
            // Any HTTP method other than POST gets an object with Error = true and a message
            // instead of reaching the manager.
            if (Request.HttpMethod == "POST")
            {
                return Json(detallesManager.ActualizaDetalles(detalles));
            }
            else
            {
                return Json(new { Error = true, Message = "Operación HTTP desconocida" });
            }
        }

        /// <summary>
        /// Model binding fills the Detalles2 item from the request before this check runs.
        /// </summary>
        public JsonResult InsertaDetalles(Detalles2 item)
        {
            if (Request.HttpMethod == "POST")
            {
                return Json(detallesManager.InsertarDetalle(item));
            }
            else
            {
                return Json(new { Error = true, Message = "Operación HTTP desconocida" });
            }
        }

        [HttpGet]
        public string Pendientes(string mesa)
        {
            // No gate is applied; the mesa value goes to getPendientes exactly as received.
            return new JavaScriptSerializer().Serialize(this.Json(detallesManager.getPendientes(mesa), JsonRequestBehavior.AllowGet).Data);
       }

         [HttpGet]
        public string getComandas(string idmesero)//VERSION ANDROID
        {  
            Accion metodo = new Accion();
            // Gives the same encrypted output as Detalles, but without any registration check.
            string salida = new JavaScriptSerializer().Serialize(this.Json(detallesManager.getComandasDisponibles(idmesero),JsonRequestBehavior.AllowGet).Data);
            salida = metodo.Encripta(salida);
            return salida;
        }
    }
}
