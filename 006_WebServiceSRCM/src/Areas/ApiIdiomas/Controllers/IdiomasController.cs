using System.Web.Mvc;
using WebServiceSRCM.Areas.ApiIdiomas.Models;

namespace WebServiceSRCM.Areas.ApiIdiomas.Controllers
{
    /// <summary>
    /// Permite ejecutar metodos para invocarlos desde un URL
    /// </summary>
    public class IdiomasController : Controller
    {
        private IdiomasManager Idiomas;
        //Inicializa la clase IdiomasManager
        public IdiomasController() {
            Idiomas = new IdiomasManager();
        }

        [HttpGet]
        /// <summary>
        /// Obtiene la lista de idiomas habilitados
        /// </summary>
        /// <returns></returns>
        public string obtenerIdiomas() 
        {
            WebServiceSRCM.Security.ValidacionesBD validacionesServicio = new Security.ValidacionesBD();
            baseConv.Accion CONV = new baseConv.Accion();

            var json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(this.Json(Idiomas.obtenerIdiomas(), JsonRequestBehavior.AllowGet).Data);
            json = CONV.Encripta(json);

            return json;
        }

        [HttpGet]
        /// <summary>
        /// Obtiene la lista de etiquetas de idiomas
        /// </summary>
        /// <returns></returns>
        public string obtenerEtiquetasIdiomas()
        {
            WebServiceSRCM.Security.ValidacionesBD validacionesServicio = new Security.ValidacionesBD();
            baseConv.Accion CONV = new baseConv.Accion();

            var json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(this.Json(Idiomas.obtenerEtiquetasIdiomas(), JsonRequestBehavior.AllowGet).Data);
            json = CONV.Encripta(json);

            return json;
        }
    }
}
