/*
 * Describes one product line of a sale in the ServiceSRAPP.Entity model, held as a list in
 * Sales.SaleDetail. Most amounts are nullable, so a missing price or quantity reads as null. It
 * carries DisccountPercent, PriorityOrder, DetailStatus and SaleDetailsId, which the
 * ServiceSRAPP.Entidades SaleDetail does not have, so those values are lost when a line is copied
 * into that type.
 */
using System;

namespace ServiceSRAPP.Entity
{
    /// <summary>
    /// SaleDetails, necesario para registrar productos en el movimiento
    /// </summary>
    public class SaleDetail
    {

        public string Comments { get; set; }
        public Nullable<decimal> Disccount { get; set; }
        /// <summary>
        /// DisccountPercent sits beside the absolute Disccount; nothing here derives one from the
        /// other, so each holds only what was sent.
        /// </summary>
        public Nullable<decimal> DisccountPercent { get; set; }
        public bool IsModifier { get; set; }
        public Nullable<int> Order { get; set; }
        public Nullable<int> PriorityOrder { get; set; }
        public Nullable<decimal> Price { get; set; }
        public Nullable<decimal> Quantity { get; set; }
        public Nullable<decimal> Subtotal { get; set; }
        public Nullable<decimal> Taxes { get; set; }
        /// <summary>
        /// Unlike the other amounts, the three tax values are not nullable, so an absent one
        /// deserializes as 0 and cannot be told apart from a real zero tax.
        /// </summary>
        public decimal TaxValue1 { get; set; }
        public decimal TaxValue2 { get; set; }
        public decimal TaxValue3 { get; set; }
        public Nullable<decimal> Total { get; set; }
        /// <summary>
        /// Id del producto, este id permitira relacionar exactamente los id de los articulos que se solicitaron para ser vendidos en SoftRestaurant.
        /// </summary>
        public string ProductSyncIdSr { get; set; }
        /// <summary>
        /// El mismo folio que la venta
        /// </summary>
        public int Foliodet { get; set; }
        /// <summary>
        /// Movimiento en el que se registran los productos, este movimiento no puede ser el mismo para la venta.
        /// </summary>
        public int Movimiento { get; set; }
        /// <summary>
        /// DetailStatus is a plain int that defaults to 0 when the JSON omits it.
        /// </summary>
        public int DetailStatus { get; set; }
        /// <summary>
        /// SaleDetailsId is a nullable Guid, so a line that arrives without an id keeps null here
        /// instead of Guid.Empty.
        /// </summary>
        public Nullable<Guid> SaleDetailsId { get; set; }
        /// <summary>
        /// Para registrar el producto modificador debes de pasar el id del producto, para el id debes de mirar su [modifier_code] en modifiers
        /// </summary>
        public string IdModifier { get; set; }
        /// <summary>
        /// El producto es modifier
        /// </summary>
        public bool IsModifiersParent { get; set; }
    }
}
