/*
 * XmlSerializer mapping for the related-invoices element in the CFDI namespace: a relation type
 * attribute and one CfdiRelacionado, holding a UUID, per repeated child element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DorsaRia.XInvoice.CFDI
{
	[XmlRoot("CfdiRelacionados", Namespace = "http://www.sat.gob.mx/cfd/3")]
	public class CfdiRelacionados
	{
		[XmlAttribute]
		public string TipoRelacion { get; set; }
		[XmlElement]
		public List<CfdiRelacionado> CfdiRelacionado { get; set; }
	}
	[XmlRoot("CfdiRelacionado", Namespace = "http://www.sat.gob.mx/cfd/3")]
	public class CfdiRelacionado
	{
		[XmlAttribute]
		public string UUID { get; set; }
	}
}
