/*
 * Declares an MVC controller with only an empty constructor and no actions, so it exposes no
 * endpoints.
 */
using System.Web;
using System.Web.Mvc;
using CadConexion;
using WebServiceSRCM;
using System.Data.SqlClient;
using WebServiceSRCM.Security;
using WebServiceSRCM.Areas.ApiFacturacion.Models;
using baseConv;
using System.Web.Script.Serialization;
namespace WebServiceSRCM.Areas.ApiFacturacion.Controllers
{
    public class Facturacion : Controller
    {
        public Facturacion()
        {

        }
    }
}
