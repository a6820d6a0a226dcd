/*
 * Serves the subgroup list over HTTP GET. The action asks SubgruposManager for every subgroup,
 * serializes the list to JSON and encrypts it with Accion.Encripta. It returns that text only when
 * ValidacionesBD.Registro accepts id or the existe/activado flags allow it; otherwise it returns
 * the literal "errorsql".
 */
namespace WebServiceSRCM.Areas.ApiF.Controllers
{
    using WebServiceSRCM.Areas.ApiF.Models;
    using WebServiceSRCM.Security;
    using System.Data.SqlClient;
    using System.Web.Mvc;
    using System.Web.Script.Serialization;
    using baseConv;

    public class SubgruposController : Controller
    {
        // Variable de la clase 'SubgruposManager'
        private SubgruposManager subgruposManager;

        // Constructor que crea el administrador de subgrupos
        public SubgruposController()
        {
            this.subgruposManager = new SubgruposManager();
        }

        [HttpGet]
        public string Subgrupos(string id, string existe, string activado)
        {
            Accion metodo = new Accion();
            ValidacionesBD valid = new ValidacionesBD();           
            string salida = new JavaScriptSerializer().Serialize(this.Json(subgruposManager.ObtenerSubgrupos(), JsonRequestBehavior.AllowGet).Data);
            salida=metodo.Encripta(salida);

            // Registro is tried first. existe and activado are read only when it returns false,
            // and in that case neither may be null.
            if (valid.Registro(id, 1) || existe.Equals("false")||activado.Equals("true"))
            {
                return salida;
            }
            else
            {
                return  "errorsql";
            }

        }
    }
}
