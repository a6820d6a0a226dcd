/*
 * Row model for ObtenerModificadorPriceList: one modifier's price on one list, plus the product
 * and modifier group it belongs to, with idproducto and idgruposmodificadores trimmed by the
 * reader.
 */
using System;

namespace WebServiceSRCM.Areas.ApiListaPrecios.Models
{
    public class ModifiersPriceLists
    {
        public Guid ModifierPriceListId { get; set; }
        public string FKidmodificador { get; set; }
        public decimal precio { get; set; }
        public Guid FKPriceList { get; set; }
        public Guid FKidgrupomodificadoresproductos { get; set; }
        public string idproducto { get; set; }
        public string nombremodificador { get; set; }
        public string idgruposmodificadores { get; set; }
        public string nombregrupomodificador { get; set; }
    }
}
