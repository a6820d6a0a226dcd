/*
 * Header of one sale: station, warehouse, date, order number, customer and user ids and a decimal
 * total; PAventasRequestItem adds an integer ID.
 */
using System;
namespace AxInterface.Models
{
    public class saleventasPaymentModelERP
    {
        public string Estacion { get; set; }
        public string Almacen { get; set; }
        public DateTime FechaVenta { get; set; }
        public string NumeroOrden { get; set; }
        public string IdCliente { get; set; }
        public string IdUsuario { get; set; }
        public decimal Total { get; set; }
    }
}
