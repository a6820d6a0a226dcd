/*
 * Flat row joining a check line with its check and product. It holds folio, external sale and line
 * ids, quantity, price and catalogue price, product id and name, modifier, comment, movimiento and
 * composite link, and workspace. The check's total and discounts sit alongside the line's own
 * discount, so one row gives both the line values and the check-level amounts.
 */
using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    public class VistaNuevosDetalles
    {
        public long folio { get; set; }
        public string salerestaurantid { get; set; }
        public string saledetailid { get; set; }
        public Nullable<decimal> cantidad { get; set; }
        public Nullable<decimal> precio { get; set; }
        public bool modificador { get; set; }
        public string comentario { get; set; }
        public decimal movimiento { get; set; }
        public string idproductocompuesto { get; set; }
        public Nullable<System.Guid> workspaceid { get; set; }
        public string idproducto { get; set; }
        public string nombre { get; set; }
        public Nullable<decimal> totalconpropinacargo { get; set; }
        public Nullable<decimal> descuento { get; set; }
        public Nullable<decimal> descuentoimporte { get; set; }
        public Nullable<decimal> descuentoproducto { get; set; }
        public Nullable<decimal> preciocatalogo { get; set; }
    }
}
