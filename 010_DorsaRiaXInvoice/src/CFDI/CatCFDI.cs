/*
 * Tax catalogues read from JSON. Each is a dictionary from code to description, which the report's
 * Get helpers use to print "code - description". A dictionary absent from the JSON stays null.
 */
using System.Collections.Generic;

namespace DorsaRia.XInvoice.CFDI
{
	public class CatCFDI
	{
		#region Propiedades
		public Dictionary<string, string> FormaPago { get; set; }
		public Dictionary<string, string> MetodoPago { get; set; }
		public Dictionary<string, string> TipoDeComprobante { get; set; }
		public Dictionary<string, string> Moneda { get; set; }
		public Dictionary<string, string> RegimenFiscal { get; set; }
		public Dictionary<string, string> UsoCFDI { get; set; }
		public Dictionary<string, string> TipoRelacion { get; set; }
		public Dictionary<string, string> Impuesto { get; set; }
		public Dictionary<string, string> Pais { get; set; }
		#endregion
	}
}
