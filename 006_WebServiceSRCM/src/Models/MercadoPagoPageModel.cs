/*
 * Holds paging counters (total, offset and limit), which Json.NET maps from lower-case JSON keys.
 */
using Newtonsoft.Json;

namespace WebServiceSRCM.Models
{
    public class MercadoPagoPageModel
    {

        [JsonProperty("total")]
        public int Total { get; set; }


        [JsonProperty("offset")]
        public int Offset { get; set; }

        [JsonProperty("limit")]
        public int Limit { get; set; }

    }
}
