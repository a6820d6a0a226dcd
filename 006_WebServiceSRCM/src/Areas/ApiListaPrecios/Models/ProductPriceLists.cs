/*
 * Row model shared by the three product queries of ListaPreciosManager. Each query fills only the
 * fields its SQL selects, so the description, group, tax and newPrice fields keep their defaults
 * (null, 0, false) where a query does not read them.
 */
using System;

namespace WebServiceSRCM.Areas.ApiListaPrecios.Models
{
    public class ProductPriceLists
    {
        public Guid ProductPriceListsId { get; set; }
        public decimal Price { get; set; }
        public bool isOpenPrice { get; set; }
        public bool isUse { get; set; }
        public string idproducto { get; set; }
        public Guid FKPriceList { get; set; } 
        public string descripción { get; set; }
        public decimal newPrice { get; set; }
        public string idgrupo { get; set; }
        public string nombregrupo { get; set; }
        public int modified { get; set; }
        public decimal impuesto1 { get; set; }
        public decimal impuesto2 { get; set; }
        public decimal impuesto3 { get; set; }
        public bool compuesto { get; set; }
        public decimal clasificacion { get; set; }
    }
}
