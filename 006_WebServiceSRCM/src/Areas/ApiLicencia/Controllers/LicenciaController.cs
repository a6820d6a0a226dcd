/*
 * Serves the licence endpoints routed by ApiLicenciaAreaRegistration and hands all the work to one
 * LicenciaManager per controller. Control-data reads are serialized with JavaScriptSerializer,
 * encrypted through baseConv.Accion.Encripta and returned as plain content. insertaLicencia
 * instead returns an unencrypted JsonResult, and validaVigencia a bare integer. obtControl2
 * chooses between two manager queries according to the softrestaurant app setting.
 */
using System;
using System.Web.Mvc;
using WebServiceSRCM.Areas.ApiLicencia.Models;
using WebServiceSRCM.Models;
using CadConexion;
using System.Configuration;

namespace WebServiceSRCM.Areas.ApiLicencia.Controllers
{
    /// <summary>
    /// Inicio del objeto Licencia
    /// _*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_
    /// </summary>
    public class LicenciaController : Controller
    {
        //Creamos una variable para poder usar el modelo de licencias manager
        private LicenciaManager licenciaManager;

        /// <summary>
        /// constructor vacio de licencia nuevo, usamosel modelo para agregar servicios
        /// </summary>
        public LicenciaController()
        {
            this.licenciaManager = new LicenciaManager();
        }


        /// <summary>
        /// aqui se realiza la manipualcion de los datos que recibe asi como la insercion de datos de la licencia en la 
        /// base de datos.
        /// </summary>
        public JsonResult insertaLicencia(Licencia item)
        {
            // The verb is checked here rather than by an attribute, so only a POST request reaches
            // insertarRegistro.
            if(Request.HttpMethod =="POST")
            {
                return Json(this.licenciaManager.insertarRegistro(item));
            }
            return Json(new { Error = true, Message = "Operación HTTP desconocida" }, JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public string obtControl(string id)
        {
            baseConv.Accion accion = new baseConv.Accion();
            string json=new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Json(this.licenciaManager.ObtenerDatos(id), JsonRequestBehavior.AllowGet).Data);
            json = accion.Encripta(json);
            return json;
        }




        [HttpGet]
        public string obtControl2(string id, int sistema)
        {
           baseConv.Accion accion = new baseConv.Accion();
            String ver=ConfigurationManager.AppSettings["softrestaurant"];
            string json = "";
            // The setting is read on every call and compared case-sensitively, and it must be
            // present because Equals is called on it. Only the three listed values use
            // ObtenerDatosActualizado, which takes sistema into account. Any other value falls
            // back to ObtenerDatos, which ignores sistema.
            if (ver.Equals("SOFTRESTAURANT9.0PRO") || ver.Equals("SOFTRESTAURANT9.5PRO") || ver.Equals("SOFTRESTAURANT10"))
            {
            json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Json(this.licenciaManager.ObtenerDatosActualizado(id,sistema), JsonRequestBehavior.AllowGet).Data);

             }

            else
            {          
            json=new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Json(this.licenciaManager.ObtenerDatos(id), JsonRequestBehavior.AllowGet).Data);
            }
            json = accion.Encripta(json);
            return json;
        }

        [HttpGet]
        public int validaVigencia(string dispositivo, string serie, int sistema)
        {
            // MVC writes the returned int as plain text, neither serialized nor encrypted;
            // validaFechaVigencia sets what the number means.
            return this.licenciaManager.validaFechaVigencia(dispositivo, serie, sistema);
        }

        [HttpPost]
        public string obtControlKiosco(Registro registro)
        {        
            baseConv.Accion accion = new baseConv.Accion();
            string json=new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Json(this.licenciaManager.ObtenerDatosKiosco(registro), JsonRequestBehavior.AllowGet).Data);
            json = accion.Encripta(json);
            return json;
           
        }       
    }
}
