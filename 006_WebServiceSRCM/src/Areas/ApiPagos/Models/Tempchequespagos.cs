/*
 * Two plain property bags for payment data, holding amounts and exchange rates as decimal, with no
 * behavior or validation of their own. Any defaults or checks must come from the code that fills
 * them.
 */
using System;

namespace WebServiceSRCM.Areas.ApiPagos.Models
{
    public class BitacoraEasyGoBand
    {
        public long folio { get; set; }
        public DateTime fecha { get; set; }
        public string idformadepago { get; set; }
        public string servicecode { get; set; }
        public decimal amount { get; set; }
        public string type { get; set; }
        public string accountid { get; set; }
        public string transactionid { get; set; }
        public string guestid { get; set; }
        public string transactionid_cancelled { get; set; }
        public decimal tipocambio { get; set; }
        public string exchange_currency_id { get; set; }
    }

    public class Tempchequespagos
    {
        public long folio { get; set; }
        public string idformadepago { get; set; }
        public decimal importe { get; set; }
        public decimal propina { get; set; }
        public decimal tipodecambio { get; set; }
        public string referencia { get; set; }
        public string brand { get; set; }

    }
}
