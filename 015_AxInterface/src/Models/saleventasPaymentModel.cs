/*
 * Header of one sale: station, warehouse, date, order number, customer and user ids and a decimal
 * total, with its payments and product lines; PAventasRequestItem adds an integer ID.
 */
using System;
using System.Collections.Generic;
namespace AxInterface.Models
{
    public class saleventasPaymentModel
    {
        public string Estacion { get; set; }
        public string Almacen { get; set; }
        public DateTime FechaVenta { get; set; }
        public string NumeroOrden { get; set; }
        public string IdCliente { get; set; }
        public string IdUsuario { get; set; }
        public decimal Total { get; set; }
        public IEnumerable<SalePaymentModelERP> Pagos { get; set; }
        public IEnumerable<saleConceptosModel> Conceptos { get; set; }
    }
}
