/*
 * Exposes station lookups over HTTP through one EstacionesManager, created per controller
 * instance. Estaciones and TurnoAbiertokiosko pass their results through Encripta, while
 * TurnoAbierto returns its number unchanged.
 */
using WebServiceSRCM.Areas.ApiB.Models;
using System.Web.Mvc;

namespace WebServiceSRCM.Areas.ApiB.Controllers
{
    /// <summary>
    /// Permite ejecutar los metodos para obtener los datos de estaciones de trabajo
    /// </summary>
    public class EstacionesController : Controller
    {

        private EstacionesManager estacionesManager;
        public EstacionesController()
        {
            estacionesManager = new EstacionesManager();
        }
        /// <summary>
        /// Always fetches and serializes the list and runs it through Encripta before checking
        /// anything. The string is returned if Registro(id, 1) is true, existe is exactly "false"
        /// or activado is exactly "true", and otherwise the literal errorsql is returned. If
        /// Registro is false and existe is null, the Equals call throws.
        /// </summary>
        public string Estaciones(string id , string existe, string activado)
        {
            WebServiceSRCM.Security.ValidacionesBD validacionesServicio = new Security.ValidacionesBD();
            baseConv.Accion CONV = new baseConv.Accion();
            //Se hace serialización del objeto que devuelve el metodo ObtenerEstaciones
            var json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(this.Json(estacionesManager.ObtenerEstaciones(), JsonRequestBehavior.AllowGet).Data);
            json = CONV.Encripta(json);
            if (validacionesServicio.Registro(id, 1) || existe.Equals("false") || activado.Equals("true"))
            {
                return json;
            }
            else
            {
                return "errorsql";
            }
        }

        /// <summary>
        /// MVC writes the returned long to the response as text.
        /// </summary>
        public long TurnoAbierto(string id)
        {
            return estacionesManager.VerificaTurnoxCuenta(id);
        }
        public string TurnoAbiertokiosko(string id)
        {
            baseConv.Accion CONV = new baseConv.Accion();
            // The count is turned into its decimal string before Encripta.
            return CONV.Encripta(estacionesManager.VerificaTurnoabiertokiosko(id).ToString());
        }

    }
}
