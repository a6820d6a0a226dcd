using System.Data.SqlClient;
using CadConexion;

namespace WebServiceSRCM
{
    public partial class Default : System.Web.UI.Page
    {

    }
}
