/*
 * Sale request body: header fields for company, customer, site, warehouse, payment, currency,
 * order number, dimensions, status and accounting profile, with the item lines and payments as
 * collections.
 */
using System.Collections.Generic;

namespace AxInterface.Models
{
    public class PAVentaRequestBody
    {
        public string compannia { get; set; }
        public string cliente { get; set; }
        public string sitio { get; set; }
        public string almacen { get; set; }
        public string formaPago { get; set; }
        public string tipoPago { get; set; }
        public string moneda { get; set; }
        public string numeroOrden { get; set; }
        public string dimensionDep { get; set; }
        public string dimensionGiro { get; set; }
        public string dimensionPry { get; set; }
        public string dimensionUn { get; set; }
        public string estadoVenta { get; set; }
        public string perfilContable { get; set; }
        /// <summary>
        /// The tip and its provider sit on the header as strings, while each PAPagoRequestItem
        /// carries its own amount.
        /// </summary>
        public string propina { get; set; }
        public string proveedorPropina { get; set; }
        public ICollection<PAVentaRequestItem> lineas { get; set; }
        public ICollection<PAPagoRequestItem> pagos { get; set; }
    }
}
