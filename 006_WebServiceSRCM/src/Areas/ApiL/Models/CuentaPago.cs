/*
 * Carries one payment line for an account: folio, payment-method id, amount, tip, exchange rate,
 * reference and table key.
 */
using System.Web;

namespace WebServiceSRCM.Areas.ApiL.Models
{
    public class CuentaPago
    {
        public int folio { get; set; }
        public string idformapago { get; set; }
        public decimal importe { get; set; }
        public decimal propina { get; set; }
        public decimal tipodecambio { get; set; }
        public string referencia { get; set; }
        public string clavemesa { get; set; }

        /// <summary>
        /// Starts every field at zero or an empty string, so a request that omits a field binds to
        /// those values instead of null.
        /// </summary>
        public CuentaPago()
        {
            folio = 0;
            idformapago = "";
            importe = 0;
            propina = 0;
            tipodecambio = 0;
            referencia = "";
            clavemesa = "";
        }
    }
}
