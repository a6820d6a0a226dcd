/*
 * A property bag of two strings, with no logic.
 */
namespace WebServiceSRCM.Areas.ApiCuentas.Models
{
    public class CuentaRapidaImpresion
    {
        public string DatosImpresion { get; set; }
        public string PieImpresion { get; set; }
    }
}
