/*
 * One sale line in which quantity and unit price are strings, not numbers, next to item,
 * presentation, unit, tax group and four dimension fields that also appear on PAVentaRequestBody.
 */
namespace AxInterface.Models
{
    public class PAVentaRequestItem
    {
        public string articulo { get; set; }
        public string presentacion { get; set; }
        public string cantidad { get; set; }
        public string precioUnitario { get; set; }
        public string unidad { get; set; }
        public string grupoImpuesto { get; set; }
        public string dimensionDep { get; set; }
        public string dimensionGiro { get; set; }
        public string dimensionPry { get; set; }
        public string dimensionUn { get; set; }
    }
}
