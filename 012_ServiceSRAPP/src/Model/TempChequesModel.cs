/*
 * Flat record joining a check folio with one sale line: external sale and line ids, quantity,
 * price and the two status codes, all nullable.
 */
using System.ComponentModel.DataAnnotations;

namespace ServiceSRAPP.Model
{
    public class TempChequesModel
    {
        public long? folio { get; set; }
        public string salerestaurantid { get; set; }
        public string saledetailid { get; set; }
        public decimal? cantidad { get; set; }
        public decimal? precio { get; set; }
        public int? ESaleStatus { get; set; }
        public int? StatusSR { get; set; }
    }
}
