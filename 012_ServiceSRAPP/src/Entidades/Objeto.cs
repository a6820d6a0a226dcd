/*
 * Describes the sale list the ordering apps return in the ServiceSRAPP.Entidades namespace.
 * RootObject wraps the list with a Message and an untyped PartialView, each Objeto is one order,
 * and SaleDetail is one product line of it. Newtonsoft matches JSON keys to these property names
 * and by default ignores keys with no match, so renaming a property drops that field without an
 * error. Objeto uses the Entidades Diner, PaymentMethod and Message, which have fewer fields than
 * the ServiceSRAPP.Entity ones. This SaleDetail lacks DisccountPercent, PriorityOrder,
 * DetailStatus and SaleDetailsId.
 */
using System;
using System.Collections.Generic;

namespace ServiceSRAPP.Entidades
{
    /// <summary>
    /// Objeto de respuesta con la lista de ventas.
    /// </summary>
    public class RootObject
    {
        /// <summary>
        /// RootObject has no constructor, so a response without an Object key leaves this list
        /// null, and it needs a null check before iterating.
        /// </summary>
        public List<Objeto> Object { get; set; }
        /// <summary>
        /// This resolves to ServiceSRAPP.Entidades.Message; it stays null when the response omits
        /// it, and only a present message object gets its constructor's empty strings and 0 status
        /// for keys it leaves out.
        /// </summary>
        public Message Message { get; set; }
        /// <summary>
        /// Because it is typed object, Newtonsoft stores a JSON object or array here as a JToken
        /// and a plain value as a primitive, so reading it needs a cast or ToObject.
        /// </summary>
        public object PartialView { get; set; }
    }

    /// <summary>
    /// Objeto de venta,
    /// </summary>
    public class Objeto
    {


        /// <summary>
        /// Strings start empty, numbers at 0 and flags false. When Newtonsoft uses this
        /// constructor, keys missing from the JSON keep these values, so a sale without Total reads
        /// as 0 rather than null even though Total is nullable. Date, the TimeMark values, Diner,
        /// SaleDetail, PaymentMethod, OrderReference and Application are not set and stay null or
        /// DateTime.MinValue.
        /// </summary>
        public Objeto()
        {
            this.SaleRestaurantId = "";
            this.FoodOrder = 0;
            this.Phone = "";
            this.ESaleStatus = 0;
            this.Comments = "";
            this.Folio = 0;
            this.IsPaid = false;
            this.PaymentReference = "";
            this.DeliveryCharge = 0;
            this.Disccount = 0;
            this.Subtotal = 0;
            this.Tax = 0;
            this.Tips = 0;
            // Total is stored as received and nothing here checks it against its parts: for
            // Subtotal 100, Disccount 10, Tax 14.4 and DeliveryCharge 20, the documented sum is
            // 124.4, but any other value sent is kept unchanged.
            this.Total = 0;
            this.IsCanceled = false;
            this.Reason = "";
        }

        /// <summary>
        /// Id de las venta.
        /// </summary>
        public string SaleRestaurantId { get; set; }

        /// <summary>
        /// Número de orden para ordenes de entrega o en llevar.
        /// </summary>
        public int? FoodOrder { get; set; }

        /// <summary>
        /// Teléfono de contacto de la o las personas.
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// The three TimeMark values are nullable and not set by the constructor, so each stays
        /// null until the JSON carries that step's time.
        /// </summary>
        public DateTime? TimeMarkToConfirmed { get; set; }

        public DateTime? TimeMarkToDelivery { get; set; }

        public DateTime? TimeMarkToDeliveryArrive { get; set; }

        /// <summary>
        /// Estatus de la venta
        /// </summary>
        public int ESaleStatus { get; set; }

        /// <summary>
        /// Comentarios adicionales de la venta.
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// Fecha de la venta.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Folio de la venta que se desee almacenar en SoftRestaurant PRO principalmente usado para dar seguimiento 
        /// </summary>
        public long? Folio { get; set; }

        /// <summary>
        /// Estatus de la venta ya ha sido pagada? si o no.
        /// </summary>
        public Boolean IsPaid { get; set; }

        /// <summary>
        /// Referencia del pago múltiple, sólo debe de existir referencia si existe mas de una forma de pago y cada una de las formas tendra este Id.
        /// </summary>
        public string PaymentReference { get; set; }

        /// <summary>
        /// Cargo de entrega equivalente del precio a cargo de la persona que hizo la operacion
        /// </summary>
        public decimal? DeliveryCharge { get; set; }

        /// <summary>
        /// Si existe un descuento realizado.
        /// </summary>
        public decimal? Disccount { get; set; }

        /// <summary>
        /// Subtotal sin impuestos sin descuentos.
        /// </summary>
        public decimal Subtotal { get; set; }

        /// <summary>
        /// El calculo de la venta de todos los impuestos incluidos.
        /// </summary>
        public decimal Tax { get; set; }

        /// <summary>
        /// Tips is not part of the documented Total formula, so it is carried separately; it starts
        /// at 0.
        /// </summary>
        public decimal Tips { get; set; }

        /// <summary>
        /// Totoal de la venta equivalente  a (subtotal - descuentos + impuestos + cargos delivery)
        /// </summary>
        public decimal? Total { get; set; }

        /// <summary>
        /// Estatus del objeto si esta cancelado o no.
        /// </summary>
        public bool IsCanceled { get; set; }

        /// <summary>
        /// Motivo de la cancelación 
        /// </summary>
        public string Reason { get; set; }

        /// <summary>
        /// Lista de los detalles del objeto venta.
        /// </summary>
        public List<SaleDetail> SaleDetail { get; set; }

        /// <summary>
        /// Usuario que consume o solicita el producto.
        /// </summary>
        public Diner Diner { get; set; }

        /// <summary>
        /// Si es de orden para llevarse.
        /// </summary>
        public bool IsToGoOrder { get; set; }

        /// <summary>
        /// En caso de que se use efectivo si el cliente escribió la cantidad inicial entregada.
        /// </summary>
        public decimal CashPaymentWith { get; set; }

        /// <summary>
        /// Metodos de pago en la venta.
        /// </summary>
        public List<PaymentMethod> PaymentMethod { get; set; }

        /// <summary>
        /// Referencia de la venta.
        /// </summary>
        public string OrderReference { get; set; }

        /// <summary>
        /// Like OrderReference, Application is not set by the constructor, so it stays null when
        /// the JSON omits it.
        /// </summary>
        public string Application { get; set; }
        /// <summary>
        /// statusSr is a plain int defaulting to 0; its lower-case name still matches a JSON key of
        /// any casing, since Newtonsoft falls back to a case-insensitive match when reading.
        /// </summary>
        public int statusSr { get; set; }
    }

    /// <summary>
    /// Representa una orden en el producto
    /// </summary>
    public class SaleDetail
    {
        /// <summary>
        /// Comentarios extras a un alimento 
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// Descuento agregado en el producto.
        /// </summary>
        public Nullable<decimal> Disccount { get; set; }

        /// <summary>
        /// Si el producto es modifier produxt
        /// </summary>
        public bool IsModifier { get; set; }

        /// <summary>
        /// Ordinal que indica la posición en el producto?
        /// </summary>
        public Nullable<int> Order { get; set; }

        /// <summary>
        /// Precio del producto.
        /// </summary>
        public Nullable<decimal> Price { get; set; }

        /// <summary>
        /// Cantidad del producto.
        /// </summary>
        public Nullable<decimal> Quantity { get; set; }

        /// <summary>
        /// Subtotal de la venta individual.
        /// </summary>
        public Nullable<decimal> Subtotal { get; set; }

        /// <summary>
        /// Total de impuestos aplicados en la venta.
        /// </summary>
        public Nullable<decimal> Taxes { get; set; }

        /// <summary>
        /// Impuestos de ieps
        /// </summary>
        public decimal TaxValue1 { get; set; }

        /// <summary>
        /// Impuesto de ISR
        /// </summary>
        public decimal TaxValue2 { get; set; }

        /// <summary>
        /// Impuesto de IVA
        /// </summary>
        public decimal TaxValue3 { get; set; }

        /// <summary>
        /// Total de la venta individual.
        /// </summary>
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
        /// Para registrar el producto modificador debes de pasar el id del producto, para el id debes de mirar su [modifier_code] en modifiers
        /// </summary>
        public string IdModifier { get; set; }

        /// <summary>
        /// El producto es modifier
        /// </summary>
        public bool IsModifiersParent { get; set; }
    }

}
