/*
 * XmlSerializer mappings for the payments complement. Pagos holds the version and one Pago per
 * repeated child element. Each Pago carries the payment's attributes plus its related documents
 * and taxes as repeated child elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DorsaRia.XInvoice.CFDI
{
	[XmlRoot("Pagos", Namespace = "http://www.sat.gob.mx/Pagos")]
	public class ComplementoPagos
	{
		[XmlAttribute]
		public string Version { get; set; }
		/// <summary>
		/// XmlElement on a list maps repeated child elements directly, with no wrapper element
		/// between them.
		/// </summary>
		[XmlElement]
		public List<Pago> Pago { get; set; }
	}

	[XmlRoot("Pago", Namespace = "http://www.sat.gob.mx/Pagos")]
	public class Pago
	{
		[XmlAttribute]
		public DateTime FechaPago { get; set; }
		[XmlAttribute]
		public string FormaDePagoP { get; set; }
		[XmlAttribute]
		public string MonedaP { get; set; }
		/// <summary>
		/// Non-nullable, so an absent exchange rate reads as zero; Monto behaves the same way.
		/// </summary>
		[XmlAttribute]
		public Decimal TipoCambioP { get; set; }
		[XmlAttribute]
		public Decimal Monto { get; set; }
		[XmlAttribute]
		public string NumOperacion { get; set; }
		[XmlAttribute]
		public string RfcEmisorCtaOrd { get; set; }
		[XmlAttribute]
		public string NomBancoOrdExt { get; set; }
		[XmlAttribute]
		public string CtaOrdenante { get; set; }
		[XmlAttribute]
		public string RfcEmisorCtaBen { get; set; }
		[XmlAttribute]
		public string CtaBeneficiario { get; set; }
		[XmlAttribute]
		public string TipoCadPago { get; set; }
		[XmlAttribute]
		public string CertPago { get; set; }
		[XmlAttribute]
		public string CadPago { get; set; }
		[XmlAttribute]
		public string SelloPago { get; set; }
		[XmlElement]
		public List<DoctoRelacionado> DoctoRelacionado { get; set; }
		[XmlElement]
		public List<PagosImpuestos> Impuestos { get; set; }
	}
}
