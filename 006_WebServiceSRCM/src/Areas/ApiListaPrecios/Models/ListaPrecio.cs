/*
 * Carries one price-list record: a restaurant area id and description, a decimal service type, a
 * name, and Guid keys that tie a sales area to a price list.
 */
using System;
using System.Web;

namespace WebServiceSRCM.Areas.ApiListaPrecios.Models
{
    public class ListaPrecio
    {
        public string idarearestaurant { get; set; }
        public string descripcion { get; set; }
        public decimal tipodeservicio { get; set; }
        public String Name { get; set; }
        public Guid SalesAreaPriceListId { get; set; }
        public string FKIarearestaurant { get; set; }
        public Guid FKPriceList { get; set; }
    }
}
