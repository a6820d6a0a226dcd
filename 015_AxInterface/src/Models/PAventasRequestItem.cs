/*
 * Header of one sale: station, warehouse, sale date, order number, customer and user ids, a
 * decimal total and an integer ID; saleventasPaymentModel has the same fields without the ID.
 */
using System;
namespace AxInterface.Models
{
    public class PAventasRequestItem
    {
        public string Estacion { get; set; }
        public string Almacen { get; set; }
        public DateTime FechaVenta { get; set; }
        public string NumeroOrden { get; set; }
        public string IdCliente { get; set; }
        public string IdUsuario { get; set; }
        public decimal Total { get; set; }
        public int ID { get; set; }
    }
}
