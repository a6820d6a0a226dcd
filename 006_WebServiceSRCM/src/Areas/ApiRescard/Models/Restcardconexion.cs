/*
 * Holds the Restcard connection settings that obtenerconfiguracion reads from the configuracion
 * table.
 */
namespace WebServiceSRCM.Areas.ApiRescard.Models
{
    using System.Data.SqlClient;
    using System.Web;
    using CadConexion;


    public class Restcardconexion
    {
        public decimal tipopuntoselectronicos { get; set; }
        public string ipmonedero { get; set; }
        public string bdmonedero { get; set; }
        public string contrasenabdmonedero { get; set; }
        public string usuariomonedero { get; set; }
        public string clavemonederocliente { get; set; }
        /// <summary>
        /// The same kiosk flag on every row, true only when app_settings stores "TRUE".
        /// </summary>
        public bool UseRestcard { get; set; }
        public string payment { get; set; }
        public string branch_office { get; set; }

    }
}
