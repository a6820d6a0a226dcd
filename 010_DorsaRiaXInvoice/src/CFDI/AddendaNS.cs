/*
 * XmlSerializer mapping for the addenda element. Dates are kept as strings in the Serial
 * properties, which are the ones serialized. The nullable DateTime wrappers around them are
 * ignored by XmlSerializer.
 */
using System;
using System.Xml.Serialization;

namespace DorsaRia.XInvoice.CFDI
{
	[XmlRoot("AddendaNS", Namespace = "https://www.renravel.com.mx/webservice/servidor/cfdi")]
	public class AddendaNS
	{
		#region Atributos
		[XmlAttribute]
		public string Referencia { get; set; }
		[XmlIgnore]
		public DateTime? FechaRegistro
		{
			// Null clears the attribute; any other value is written as yyyy-MM-ddTHH:mm:ss.
			set { SerialFechaRegistro = value.HasValue ? value.Value.ToString("yyyy-MM-ddTHH:mm:ss") : null; }
			get
			{
				DateTime _out;
				// Null when the attribute is absent or cannot be parsed.
				return DateTime.TryParse(SerialFechaRegistro, out _out) ? (DateTime?)_out : null;
			}
		}
		[XmlAttribute("FechaRegistro")] public string SerialFechaRegistro { get; set; }
		[XmlIgnore]
		public DateTime? FechaSalida
		{
			set { SerialFechaSalida = value.HasValue ? value.Value.ToString("yyyy-MM-ddTHH:mm:ss") : null; }
			get
			{
				DateTime _out;
				return DateTime.TryParse(SerialFechaSalida, out _out) ? (DateTime?)_out : null;
			}
		}
		[XmlAttribute("FechaSalida")] public string SerialFechaSalida { get; set; }
		[XmlAttribute]
		public string Habitacion { get; set; }
		[XmlAttribute]
		public Decimal PropinasYOtros { get; set; }
		[XmlAttribute]
		public Decimal ImporteAPagar { get; set; } 
		#endregion
	}
}
