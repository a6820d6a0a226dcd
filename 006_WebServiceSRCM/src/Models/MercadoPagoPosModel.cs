/*
 * Data shapes for a payment provider's point-of-sale JSON: a point of sale with its nested QR
 * block, and a generic paged search wrapper. The JsonProperty attributes map the snake_case JSON
 * keys onto these properties whenever Newtonsoft.Json reads or writes them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


namespace WebServiceSRCM.Models
{
    public class MercadoPagoPosModel
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("fixed_amount")]
        public bool FixedAmount { get; set; }

        [JsonProperty("category")]
        public long Category { get; set; }

        [JsonProperty("store_id")]
        public string StoreId { get; set; }

        [JsonProperty("external_store_id")]
        public string ExternalStoreId { get; set; }

        [JsonProperty("external_id")]
        public string ExternalId { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("qr")]
        public MercadoPagoQRModel QR { get; set; }
    }

    public  class MercadoPagoQRModel
    {
        [JsonProperty("image")]
        public string Image { get; set; }

        [JsonProperty("template_document")]
        public string TemplateDocument { get; set; }

        [JsonProperty("template_image")]
        public string TemplateImage { get; set; }
    }

    /// <summary>
    /// T is the element type of the results list, so one wrapper serves any search. For example,
    /// MercadoPagoSearchModel&lt;MercadoPagoPosModel&gt; reads a page of points of sale.
    /// </summary>
    public class MercadoPagoSearchModel<T>
    {
        [JsonProperty("paging")]
        public MercadoPagoPageModel Paging { get; set; }

        [JsonProperty("results")]
        public IList<T> Results { get; set; }
    }
}
