/*
 * Turns stamped invoice XML into a Comprobante. The root is deserialized with XmlSerializer. The
 * concepts, related invoices and each complement or addenda found are then deserialized from their
 * own elements and attached. The stamp's original string is produced through an embedded XSLT. The
 * XNamespace fields are the namespaces those elements are looked up in, and the RFC constants are
 * the generic receiver codes the report checks against.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using DorsaRia.XInvoice.CFDI;
using System.Xml.Linq;
using System.Xml.Xsl;

namespace DorsaRia.XInvoice
{
	public class SAT
	{
		#region Propiedades
		public const string RFCPublicoGeneral = "XAXX010101000";
		public const string RFCExtranjero = "XEXX010101000";
		public static XNamespace _namespaceCFDI = "http://www.sat.gob.mx/cfd/3";
		public static XNamespace _namespaceTFD = "http://www.sat.gob.mx/TimbreFiscalDigital";
		public static XNamespace _namespaceANS = "https://www.renravel.com.mx/webservice/servidor/cfdi";
		public static XNamespace _namespaceINE = "http://www.sat.gob.mx/ine";
		public static XNamespace _namespacePagos = "http://www.sat.gob.mx/Pagos";
		public static XNamespace _namespaceIL = "http://www.sat.gob.mx/implocal";
		#endregion

		#region Metodos Publicos Estaticos
		/// <summary>
		/// Expects the root to be Comprobante in the CFDI 3 namespace; otherwise _el is null. Each
		/// optional part is assigned only when its element is found.
		/// </summary>
		public static Comprobante XmlToObject(string xmlString)
		{
			var _el = XDocument.Parse(xmlString).Element(SAT._namespaceCFDI + "Comprobante");
			Comprobante comprobante = SAT.Deserialize<Comprobante>(_el.ToString(), null);
			XElement conceptos = _el.Element(SAT._namespaceCFDI + "Conceptos");
			// A list has no root element of its own, so the serializer is told to take the
			// Conceptos element in the CFDI namespace as the list wrapper.
			XmlRootAttribute xmlRootAttribute = new XmlRootAttribute("Conceptos") { Namespace = _namespaceCFDI.NamespaceName };
			comprobante.Conceptos = Deserialize<List<Concepto>>(conceptos.ToString(), xmlRootAttribute);
			// Local taxes from a concept's complement are copied into that concept's Impuestos,
			// which is created if absent, so they sit with the concept's other taxes.
			if (comprobante.Conceptos != null)
				foreach (Concepto item in comprobante.Conceptos)
					if (item.ComplementoConcepto != null && item.ComplementoConcepto.ImpuestosLocales != null)
					{
						if (item.Impuestos == null)
							item.Impuestos = new ConceptoImpuestos();
						item.Impuestos.ImpuestosLocales = item.ComplementoConcepto.ImpuestosLocales;
					}

			var cfdiRel = _el.Element(SAT._namespaceCFDI + "CfdiRelacionados");
			if (cfdiRel != null)
				comprobante.CfdiRelacionados = Deserialize<CfdiRelacionados>(cfdiRel.ToString(), null);

			// INE and Pagos are searched among all descendants, so they are found at any depth;
			// only the first match is used.
			var ine = _el.Descendants(SAT._namespaceINE + "INE").FirstOrDefault();
			if (ine != null)
				comprobante.ComplementoINE = Deserialize<ComplementoINE>(ine.ToString(), null);

			var pagos = _el.Descendants(SAT._namespacePagos + "Pagos").FirstOrDefault();
			if (pagos != null)
				comprobante.ComplementoPagos = Deserialize<ComplementoPagos>(pagos.ToString(), null);

			var complemento = _el.Element(SAT._namespaceCFDI + "Complemento");
			if (complemento != null)
			{
				var timbre = complemento.Element(SAT._namespaceTFD + "TimbreFiscalDigital");
				if (timbre != null)
				{
					comprobante.TimbreFiscalDigital = Deserialize<ComplementoTimbreFiscalDigital>(timbre.ToString(), null);
					// The original string is computed from the same TimbreFiscalDigital element
					// text that was just deserialized.
					comprobante.TFDCadenaOriginal = SAT.ObtenerCadenaOriginalTimbrado(timbre.ToString());
				}
				var implocal = complemento.Element(SAT._namespaceIL + "ImpuestosLocales");
				if (implocal != null)
				{
					comprobante.ImpuestosLocales = Deserialize<ComplementoImpuestosLocales>(implocal.ToString(), null);
				}
			}
			var addenda = _el.Descendants(SAT._namespaceANS + "AddendaNS").FirstOrDefault();
			if (addenda != null)
				comprobante.AddendaNS = Deserialize<AddendaNS>(addenda.ToString(), null);
			return comprobante;
		}

		#region Utilerias
		private static readonly Dictionary<string, XmlSerializer> _serializadores = new Dictionary<string, XmlSerializer>();
		/// <summary>
		/// Empty input yields null. A given root attribute overrides the root name and namespace of
		/// T.
		/// </summary>
		private static T Deserialize<T>(string data, XmlRootAttribute root = null) where T : class, new()
		{
			if (string.IsNullOrEmpty(data))
				return default(T);
			XmlSerializer serializer;
			if (root == null)
				serializer = new XmlSerializer(typeof(T));
			else
			{
				string clave = typeof(T).AssemblyQualifiedName + "|" + root.ElementName + "|" + root.Namespace;
				lock (_serializadores)
				{
					if (!_serializadores.TryGetValue(clave, out serializer))
					{
						serializer = new XmlSerializer(typeof(T), root);
						_serializadores[clave] = serializer;
					}
				}
			}
			using (StringReader sr = new StringReader(data))
				return (T)serializer.Deserialize(sr);
		}
		public static string ObtenerCadenaOriginalTimbrado(string xmlTFD)
		{
			// tw writes through this encoding, so the output carries no byte order mark.
			Encoding utf8_sin_bom = new UTF8Encoding(false);
			XslCompiledTransform xslt = new XslCompiledTransform();
			// The stylesheet is loaded from the assembly's embedded resources on every call.
			using (Stream stream = typeof(SAT).Assembly.GetManifestResourceStream("DorsaRia.XInvoice.CFDI.cadenaoriginal_TFD_1_1.xslt"))
				using (XmlReader xmlread = XmlReader.Create(stream))
					xslt.Load(xmlread);
			MemoryStream ms = new MemoryStream();
			StreamWriter tw = new StreamWriter(ms, utf8_sin_bom);
			using (MemoryStream memStream = new MemoryStream())
			{
				using (StreamWriter writer = new StreamWriter(memStream))
				{
					writer.Write(xmlTFD);
					// The writer must be flushed and the stream rewound before reading; otherwise
					// the reader sees an empty or partial stream.
					writer.Flush();
					memStream.Position = 0;
					using (var reader = XmlReader.Create(memStream))
						xslt.Transform(reader, null, tw);
				}
			}
			ms.Position = 0;
			return utf8_sin_bom.GetString(ms.ToArray());
		}
		#endregion
		#endregion
	}
}
