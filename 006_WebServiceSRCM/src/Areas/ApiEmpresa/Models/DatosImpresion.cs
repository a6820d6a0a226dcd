/*
 * A property bag whose constructor sets every field explicitly: strings to empty, copias to 0 and
 * all three flags to false. A freshly created instance therefore has no nulls.
 */
using System.Web;

namespace WebServiceSRCM.Areas.ApiEmpresa.Models
{
    public class DatosImpresion
    {
        public string idestacion { get; set; }
        public string nombrelogo { get; set; }
        public string nombrepie { get; set; }
        public int copias { get; set; }
        public bool encabezado { get; set; }
        public bool pie { get; set; }
        public bool AF_imprimirQR { get; set; }

        public DatosImpresion()
        {
            idestacion = "";
            nombrelogo = "";
            nombrepie = "";
            copias = 0;
            encabezado = false;
            pie = false;
            AF_imprimirQR = false;
        }
    }
}
