/*
 * Totals of a check split into food, drinks and others, each given as a plain amount, an amount
 * before discount and an amount before tax. It also holds three tax totals, the item count,
 * per-group discounts and an overall discount.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    public class TotalesClasificacion
    {
        /// <summary>
        /// All fields are non-nullable decimals, so an unset total reads as 0 rather than null,
        /// unlike the matching nullable totals in Tempcheques.
        /// </summary>
        public decimal totalalimentos { get; set; }
        public decimal totalbebidas { get; set; }
        public decimal totalotros { get; set; }
        public decimal totalalimentosSindescuento { get; set; }
        public decimal totalbebidasSindescuento { get; set; }
        public decimal totalotrosSindescuento { get; set; }
        public decimal totalalimentosSinImpuestos { get; set; }
        public decimal totalbebidasSinImpuestos { get; set; }
        public decimal totalotrosSinImpuestos { get; set; }
        public decimal totalImpuestos1 { get; set; }
        public decimal totalImpuestos2 { get; set; }
        public decimal totalImpuestos3 { get; set; }
        public decimal totalarticulos { get; set; }
        public decimal totaldescuentoalimentos { get; set; }
        public decimal totaldescuentobebidas { get; set; }
        public decimal totaldescuentootros { get; set; }
        public decimal descuento { get; set; }
    }
}
