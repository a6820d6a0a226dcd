/*
 * Declares an empty model class with no members.
 */
using System.Web;
using System.Data.SqlClient;
using WebServiceSRCM.Areas.ApiFacturacion.Models;
using CadConexion;
using baseConv;
using WebServiceSRCM.Security;

namespace WebServiceSRCM.Areas.ApiFacturacion.Models
{
    public class CuentasFacturar
    {
    }
}
