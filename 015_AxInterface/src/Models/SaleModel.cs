/*
 * A sale order with customer, order number, user and warehouse, holding its SalePaymentModel
 * payments and SaleLineModel item lines.
 */
using System.Collections.Generic;

namespace AxInterface.Models
{
    public class SaleLineModel
    {
        public int Movimiento { get; set; }
        public string Articulo { get; set; }
        public string Unidad { get; set; }
        /// <summary>
        /// Cantidad is a double while PrecioSinImpuesto is a decimal, so multiplying the two needs
        /// an explicit conversion.
        /// </summary>
        public double Cantidad { get; set; }
        public decimal PrecioSinImpuesto { get; set; }
        public string GrupoImpuestos { get; set; }
        /// <summary>
        /// Each line carries its own Almacen, separate from the order's Almacen.
        /// </summary>
        public string Almacen { get; set; }
    }

    public class SaleOrderModel
    {
        public int ID { get; set; }
        public string Cliente { get; set; }
        public string NumeroOrden { get; set; }
        public string Usuario { get; set; }
        public string Almacen { get; set; }
        public IEnumerable<SalePaymentModel> Pagos { get; set; }
        public IEnumerable<SaleLineModel> Lineas { get; set; }
    }
}
