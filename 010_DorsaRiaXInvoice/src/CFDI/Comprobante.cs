/*
 * XmlSerializer mapping of a CFDI 3.3 invoice: the Comprobante root with its issuer, receiver and
 * taxes, the concepts, and the complements SAT.XmlToObject reads from their own elements (stamp,
 * INE, local taxes). The parts SAT.XmlToObject attaches after parsing are ignored by the
 * serializer. Member names are the ones the report layouts bind to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace DorsaRia.XInvoice.CFDI
{
	/// <summary>
	/// XmlRoot lets XmlSerializer start at a Comprobante element in the cfd/3 namespace. A root
	/// with another name or namespace makes deserialization fail. Value-type attributes that are
	/// absent keep their defaults: 0 for decimals and DateTime.MinValue for dates.
	/// </summary>
	[XmlRoot("Comprobante", Namespace = "http://www.sat.gob.mx/cfd/3")]
	[XmlType(Namespace = "http://www.sat.gob.mx/cfd/3")]
	public class Comprobante
	{
		[XmlAttribute] public string Version { get; set; }
		[XmlAttribute] public string Serie { get; set; }
		[XmlAttribute] public string Folio { get; set; }
		/// <summary>
		/// Parsed as an xs:dateTime; text the serializer cannot parse makes deserialization throw
		/// rather than leaving a default.
		/// </summary>
		[XmlAttribute] public DateTime Fecha { get; set; }
		[XmlAttribute] public string Sello { get; set; }
		[XmlAttribute] public string FormaPago { get; set; }
		[XmlAttribute] public string NoCertificado { get; set; }
		[XmlAttribute] public string Certificado { get; set; }
		[XmlAttribute] public string CondicionesDePago { get; set; }
		/// <summary>
		/// The XML attribute is SubTotal but the property is Subtotal, the name the totals panel
		/// binds with Fields.Subtotal. Renaming the property breaks that binding.
		/// </summary>
		[XmlAttribute("SubTotal")] public decimal Subtotal { get; set; }
		/// <summary>
		/// An absent discount reads as 0, which the layout's Descuento &gt; 0 visibility test
		/// treats as no discount.
		/// </summary>
		[XmlAttribute] public decimal Descuento { get; set; }
		[XmlAttribute] public string Moneda { get; set; }
		/// <summary>
		/// Also 0 when absent; nothing here tells a missing exchange rate from an explicit zero.
		/// </summary>
		[XmlAttribute] public decimal TipoCambio { get; set; }
		/// <summary>
		/// The totals breakdown is shown only when Total &gt; 0, and the amount-in-words line
		/// converts Total together with Moneda.
		/// </summary>
		[XmlAttribute] public decimal Total { get; set; }
		[XmlAttribute] public string TipoDeComprobante { get; set; }
		[XmlAttribute] public string MetodoPago { get; set; }
		[XmlAttribute] public string LugarExpedicion { get; set; }
		[XmlAttribute] public string Confirmacion { get; set; }

		/// <summary>
		/// Each of these three elements stays null when absent, so reading Emisor.Rfc or similar on
		/// such a document throws NullReferenceException.
		/// </summary>
		[XmlElement] public ComprobanteEmisor Emisor { get; set; }
		[XmlElement] public ComprobanteReceptor Receptor { get; set; }
		[XmlElement] public ComprobanteImpuestos Impuestos { get; set; }

		/// <summary>
		/// This and the following XmlIgnore members are never filled by the serializer, even when
		/// matching elements appear in the XML. They stay null until assigned after parsing.
		/// </summary>
		[XmlIgnore] public List<Concepto> Conceptos { get; set; }
		[XmlIgnore] public CfdiRelacionados CfdiRelacionados { get; set; }
		[XmlIgnore] public ComplementoINE ComplementoINE { get; set; }
		[XmlIgnore] public ComplementoPagos ComplementoPagos { get; set; }
		[XmlIgnore] public ComplementoTimbreFiscalDigital TimbreFiscalDigital { get; set; }
		/// <summary>Original string of the stamp (SAT.ObtenerCadenaOriginalTimbrado).</summary>
		[XmlIgnore] public string TFDCadenaOriginal { get; set; }
		[XmlIgnore] public ComplementoImpuestosLocales ImpuestosLocales { get; set; }
		[XmlIgnore] public AddendaNS AddendaNS { get; set; }
	}

	[XmlType(Namespace = "http://www.sat.gob.mx/cfd/3")]
	public class ComprobanteEmisor
	{
		[XmlAttribute] public string Rfc { get; set; }
		[XmlAttribute] public string Nombre { get; set; }
		[XmlAttribute] public string RegimenFiscal { get; set; }
	}

	[XmlType(Namespace = "http://www.sat.gob.mx/cfd/3")]
	public class ComprobanteReceptor
	{
		[XmlAttribute] public string Rfc { get; set; }
		[XmlAttribute] public string Nombre { get; set; }
		[XmlAttribute] public string ResidenciaFiscal { get; set; }
		[XmlAttribute] public string NumRegIdTrib { get; set; }
		[XmlAttribute] public string UsoCFDI { get; set; }
	}

	/// <summary>Taxes of the whole invoice; an absent total reads as zero.</summary>
	[XmlType(Namespace = "http://www.sat.gob.mx/cfd/3")]
	public class ComprobanteImpuestos
	{
		[XmlAttribute] public decimal TotalImpuestosRetenidos { get; set; }
		[XmlAttribute] public decimal TotalImpuestosTrasladados { get; set; }
		[XmlElement] public Retenciones Retenciones { get; set; }
		[XmlElement] public Traslados Traslados { get; set; }
	}

	/// <summary>The Traslados element: the report binds to Traslados.Traslado.</summary>
	[XmlType(Namespace = "http://www.sat.gob.mx/cfd/3")]
	public class Traslados
	{
		/// <summary>
		/// XmlElement on a list maps each repeated Traslado child straight to an item, with no
		/// wrapper element. The element name comes from the property name, so renaming the property
		/// changes the XML it matches.
		/// </summary>
		[XmlElement] public List<Traslado> Traslado { get; set; }
	}

	[XmlType(Namespace = "http://www.sat.gob.mx/cfd/3")]
	public class Traslado
	{
		[XmlAttribute] public decimal Base { get; set; }
		[XmlAttribute] public string Impuesto { get; set; }
		[XmlAttribute] public string TipoFactor { get; set; }
		[XmlAttribute] public decimal TasaOCuota { get; set; }
		[XmlAttribute] public decimal Importe { get; set; }
	}

	[XmlType(Namespace = "http://www.sat.gob.mx/cfd/3")]
	public class Retenciones
	{
		/// <summary>
		/// Same flat mapping as Traslados.Traslado, for repeated Retencion children.
		/// </summary>
		[XmlElement] public List<Retencion> Retencion { get; set; }
	}

	[XmlType(Namespace = "http://www.sat.gob.mx/cfd/3")]
	public class Retencion
	{
		[XmlAttribute] public decimal Base { get; set; }
		[XmlAttribute] public string Impuesto { get; set; }
		[XmlAttribute] public string TipoFactor { get; set; }
		[XmlAttribute] public decimal TasaOCuota { get; set; }
		[XmlAttribute] public decimal Importe { get; set; }
	}

	[XmlType("Concepto", Namespace = "http://www.sat.gob.mx/cfd/3")]
	public class Concepto
	{
		[XmlAttribute] public string ClaveProdServ { get; set; }
		[XmlAttribute] public string NoIdentificacion { get; set; }
		[XmlAttribute] public decimal Cantidad { get; set; }
		[XmlAttribute] public string ClaveUnidad { get; set; }
		[XmlAttribute] public string Unidad { get; set; }
		[XmlAttribute] public string Descripcion { get; set; }
		[XmlAttribute] public decimal ValorUnitario { get; set; }
		[XmlAttribute] public decimal Importe { get; set; }
		[XmlAttribute] public decimal Descuento { get; set; }
		/// <summary>
		/// Per-concept taxes read from the nested Impuestos element; null when the concept has
		/// none.
		/// </summary>
		[XmlElement] public ConceptoImpuestos Impuestos { get; set; }
		[XmlElement] public ConceptoComplemento ComplementoConcepto { get; set; }
	}

	/// <summary>
	/// Taxes of one concept. ImpuestosLocales is not in the XML here: SAT.XmlToObject copies it
	/// from the concept's complement.
	/// </summary>
	[XmlType(Namespace = "http://www.sat.gob.mx/cfd/3")]
	public class ConceptoImpuestos
	{
		[XmlElement] public Traslados Traslados { get; set; }
		[XmlElement] public Retenciones Retenciones { get; set; }
		[XmlIgnore] public ComplementoImpuestosLocales ImpuestosLocales { get; set; }
	}

	[XmlType(Namespace = "http://www.sat.gob.mx/cfd/3")]
	public class ConceptoComplemento
	{
		/// <summary>
		/// The namespace override is required. The ImpuestosLocales child lives in the implocal
		/// namespace while its parent is in cfd/3. Without the override the serializer would look
		/// for a cfd/3 element and leave this null.
		/// </summary>
		[XmlElement(Namespace = "http://www.sat.gob.mx/implocal")]
		public ComplementoImpuestosLocales ImpuestosLocales { get; set; }
	}

	/// <summary>
	/// Its own XmlRoot lets an ImpuestosLocales element be deserialized as a standalone document,
	/// as well as inside ConceptoComplemento.
	/// </summary>
	[XmlRoot("ImpuestosLocales", Namespace = "http://www.sat.gob.mx/implocal")]
	[XmlType(Namespace = "http://www.sat.gob.mx/implocal")]
	public class ComplementoImpuestosLocales
	{
		/// <summary>
		/// Bound to the lowercase attribute version. XML names are case-sensitive, so a Version
		/// attribute here would not be read.
		/// </summary>
		[XmlAttribute("version")] public string Version { get; set; }
		[XmlAttribute] public decimal TotaldeRetenciones { get; set; }
		[XmlAttribute] public decimal TotaldeTraslados { get; set; }
		/// <summary>
		/// Repeated RetencionesLocales and TrasladosLocales elements sit directly under
		/// ImpuestosLocales, one list item each.
		/// </summary>
		[XmlElement] public List<RetencionLocal> RetencionesLocales { get; set; }
		[XmlElement] public List<TrasladoLocal> TrasladosLocales { get; set; }
	}

	[XmlType(Namespace = "http://www.sat.gob.mx/implocal")]
	public class RetencionLocal
	{
		[XmlAttribute] public string ImpLocRetenido { get; set; }
		[XmlAttribute] public decimal TasadeRetencion { get; set; }
		[XmlAttribute] public decimal Importe { get; set; }
	}

	[XmlType(Namespace = "http://www.sat.gob.mx/implocal")]
	public class TrasladoLocal
	{
		[XmlAttribute] public string ImpLocTrasladado { get; set; }
		/// <summary>A percentage, e.g. 3 for 3 %.</summary>
		[XmlAttribute] public decimal TasadeTraslado { get; set; }
		[XmlAttribute] public decimal Importe { get; set; }
	}

	/// <summary>
	/// XmlRoot in the ine namespace lets the INE complement be deserialized from its own element.
	/// </summary>
	[XmlRoot("INE", Namespace = "http://www.sat.gob.mx/ine")]
	[XmlType(Namespace = "http://www.sat.gob.mx/ine")]
	public class ComplementoINE
	{
		[XmlAttribute] public string Version { get; set; }
		[XmlAttribute] public string TipoProceso { get; set; }
		[XmlAttribute] public string TipoComite { get; set; }
		/// <summary>Zero when the attribute is absent.</summary>
		[XmlAttribute] public int IdContabilidad { get; set; }
		/// <summary>
		/// One item per Entidad child; each item carries its own Contabilidad list.
		/// </summary>
		[XmlElement] public List<ComplementoINEEntidad> Entidad { get; set; }
	}

	[XmlType(Namespace = "http://www.sat.gob.mx/ine")]
	public class ComplementoINEEntidad
	{
		[XmlAttribute] public string ClaveEntidad { get; set; }
		[XmlAttribute] public string Ambito { get; set; }
		[XmlElement] public List<ComplementoINEContabilidad> Contabilidad { get; set; }
		/// <summary>The accounting ids joined with ", ", as the report shows them.</summary>
		[XmlIgnore]
		public string ListaContabilidad
		{
			// Ids 12 and 34 give "12, 34". A null list gives an empty string, and so does an empty
			// list, because string.Join returns empty for no items.
			get { return Contabilidad == null ? string.Empty : string.Join(", ", Contabilidad.Select(c => c.IdContabilidad.ToString())); }
		}
	}

	[XmlType(Namespace = "http://www.sat.gob.mx/ine")]
	public class ComplementoINEContabilidad
	{
		[XmlAttribute] public int IdContabilidad { get; set; }
	}

	/// <summary>
	/// Root mapping for the stamp complement in the TimbreFiscalDigital namespace, so it can be
	/// deserialized from its own element.
	/// </summary>
	[XmlRoot("TimbreFiscalDigital", Namespace = "http://www.sat.gob.mx/TimbreFiscalDigital")]
	[XmlType(Namespace = "http://www.sat.gob.mx/TimbreFiscalDigital")]
	public class ComplementoTimbreFiscalDigital
	{
		[XmlAttribute] public string Version { get; set; }
		[XmlAttribute] public string UUID { get; set; }
		/// <summary>
		/// Parsed as xs:dateTime, like Comprobante.Fecha.
		/// </summary>
		[XmlAttribute] public DateTime FechaTimbrado { get; set; }
		[XmlAttribute] public string RfcProvCertif { get; set; }
		[XmlAttribute] public string Leyenda { get; set; }
		[XmlAttribute] public string SelloCFD { get; set; }
		[XmlAttribute] public string NoCertificadoSAT { get; set; }
		[XmlAttribute] public string SelloSAT { get; set; }
	}

	/// <summary>
	/// Each related document feeds one row of the payments table, whose cells bind to these
	/// property names.
	/// </summary>
	[XmlRoot("DoctoRelacionado", Namespace = "http://www.sat.gob.mx/Pagos")]
	[XmlType(Namespace = "http://www.sat.gob.mx/Pagos")]
	public class DoctoRelacionado
	{
		[XmlAttribute] public string IdDocumento { get; set; }
		[XmlAttribute] public string Serie { get; set; }
		[XmlAttribute] public string Folio { get; set; }
		[XmlAttribute] public string MonedaDR { get; set; }
		/// <summary>
		/// 0 when absent; the table shows an empty cell unless TipoCambioDR is above zero.
		/// </summary>
		[XmlAttribute] public decimal TipoCambioDR { get; set; }
		/// <summary>
		/// Shown through ReporteSAT.GetMetodoPago rather than as the raw code.
		/// </summary>
		[XmlAttribute] public string MetodoDePagoDR { get; set; }
		/// <summary>
		/// 0 when absent; like TipoCambioDR, only values above zero are printed.
		/// </summary>
		[XmlAttribute] public int NumParcialidad { get; set; }
		/// <summary>
		/// These three amounts are printed with {0:C2}, which formats them as currency with two
		/// decimals in the report's culture.
		/// </summary>
		[XmlAttribute] public decimal ImpSaldoAnt { get; set; }
		[XmlAttribute] public decimal ImpPagado { get; set; }
		[XmlAttribute] public decimal ImpSaldoInsoluto { get; set; }
	}

	/// <summary>Taxes of one payment; no layout shows them.</summary>
	[XmlRoot("Impuestos", Namespace = "http://www.sat.gob.mx/Pagos")]
	[XmlType(Namespace = "http://www.sat.gob.mx/Pagos")]
	public class PagosImpuestos
	{
		[XmlAttribute] public decimal TotalImpuestosRetenidos { get; set; }
		[XmlAttribute] public decimal TotalImpuestosTrasladados { get; set; }
	}
}
