/*
 * Maps the curinformacion element of a Restcard card file to typed properties for XmlSerializer.
 * Each property binds to the lower-case element named in its attribute. An absent element leaves
 * the property at its default: null, 0 or DateTime.MinValue. existetarjeta reads only the card
 * number, state, balance, message, classification, name parts and PIN.
 */
namespace WebServiceSRCM.Areas.ApiRestcard.Models
{
		using System.Xml.Serialization;
		using System;

		/// <summary>
		/// XmlRoot applies only when this class is deserialized on its own. When nested under
		/// VFPData, the element name comes from the XmlElement on that property.
		/// </summary>
		[XmlRoot(ElementName="curinformacion")]
		public class curinformacion {

            [XmlElement(ElementName = "numerotarjeta")]
            public string Numerotarjeta { get; set; }
            
			/// <summary>
			/// existetarjeta returns card details only when this is 1. An element that is present
			/// but empty or non-numeric makes deserialization throw.
			/// </summary>
			[XmlElement(ElementName="estado")]
			public int Estado { get; set; }
			
			[XmlElement(ElementName="mensaje")]
			public string Mensaje { get; set; }
			
			/// <summary>
			/// XmlSerializer reads DateTime only in the xsd:dateTime layout; an empty element or
			/// any other layout throws.
			/// </summary>
			[XmlElement(ElementName="fechaemision")]
			public DateTime Fechaemision { get; set; }
			
			[XmlElement(ElementName="fechavencimiento")]
			public DateTime Fechavencimiento { get; set; }
			
			/// <summary>
			/// This is parsed with the invariant culture, so a decimal point, not a comma, is
			/// expected. existetarjeta copies it into the card's monedero.
			/// </summary>
			[XmlElement(ElementName="monedero")]
			public double Monedero { get; set; }
			
			[XmlElement(ElementName="puntos")]
			public int Puntos { get; set; }
			
			[XmlElement(ElementName="descuentotarjeta")]
			public int Descuentotarjeta { get; set; }
			
			[XmlElement(ElementName="aceptadescuento")]
			public int Aceptadescuento { get; set; }
			
			[XmlElement(ElementName="acumulapuntos")]
			public int Acumulapuntos { get; set; }
			
			[XmlElement(ElementName="cred_tienelimite")]
			public int CredTienelimite { get; set; }
			
			[XmlElement(ElementName="cred_limite")]
			public double CredLimite { get; set; }
			
			[XmlElement(ElementName="limitecargodiario")]
			public double Limitecargodiario { get; set; }
			
			[XmlElement(ElementName="cargorealizado")]
			public double Cargorealizado { get; set; }
			
			[XmlElement(ElementName="defineacumulacion")]
			public int Defineacumulacion { get; set; }
			
			[XmlElement(ElementName="porcentaje")]
			public int Porcentaje { get; set; }
			
			[XmlElement(ElementName="puntosextra")]
			public int Puntosextra { get; set; }
			
			/// <summary>
			/// Sent to SQL as fkidtipocliente to find the card's price list.
			/// </summary>
			[XmlElement(ElementName="clasificacion")]
			public string Clasificacion { get; set; }
			
			[XmlElement(ElementName="descripcion")]
			public string Descripcion { get; set; }
			
			[XmlElement(ElementName="descuentoclasif")]
			public int Descuentoclasif { get; set; }
			
			[XmlElement(ElementName="idtitular")]
			public int Idtitular { get; set; }
			
			[XmlElement(ElementName="nombres")]
			public string Nombres { get; set; }
			
			[XmlElement(ElementName="apaterno")]
			public string Apaterno { get; set; }
			
			[XmlElement(ElementName="amaterno")]
			public string Amaterno { get; set; }
			
			[XmlElement(ElementName="callecruz")]
			public string Callecruz { get; set; }
			
			[XmlElement(ElementName="colonia")]
			public string Colonia { get; set; }
			
			[XmlElement(ElementName="ciudad")]
			public string Ciudad { get; set; }
			
			[XmlElement(ElementName="cp")]
			public string Cp { get; set; }
			
			[XmlElement(ElementName="idpais")]
			public string Idpais { get; set; }
			
			[XmlElement(ElementName="idestado")]
			public string Idestado { get; set; }
			
			[XmlElement(ElementName="telefono")]
			public string Telefono { get; set; }
			
			[XmlElement(ElementName="celular")]
			public string Celular { get; set; }
			
			[XmlElement(ElementName="email")]
			public string Email { get; set; }
			
			/// <summary>
			/// The same DateTime rule as the emission date applies: the element must be in that
			/// layout or absent.
			/// </summary>
			[XmlElement(ElementName="fnacimiento")]
			public DateTime Fnacimiento { get; set; }
			
			[XmlElement(ElementName="edocivil")]
			public int Edocivil { get; set; }
			
			/// <summary>
			/// Kept as a string, so any text, including an empty one, is accepted.
			/// </summary>
			[XmlElement(ElementName="fanivboda")]
			public string Fanivboda { get; set; }
			
			[XmlElement(ElementName="nombrecomercial")]
			public string Nombrecomercial { get; set; }
			
			[XmlElement(ElementName="rfc")]
			public string Rfc { get; set; }
			
			[XmlElement(ElementName="direccionf")]
			public string Direccionf { get; set; }
			
			[XmlElement(ElementName="coloniaf")]
			public string Coloniaf { get; set; }
			
			[XmlElement(ElementName="ciudadf")]
			public string Ciudadf { get; set; }
			
			[XmlElement(ElementName="cpf")]
			public string Cpf { get; set; }
			
			[XmlElement(ElementName="idestadof")]
			public string Idestadof { get; set; }
			
			[XmlElement(ElementName="telefonof")]
			public string Telefonof { get; set; }
			
			[XmlElement(ElementName="sexo")]
			public int Sexo { get; set; }
			
			/// <summary>
			/// Copied unchanged into the card answer.
			/// </summary>
			[XmlElement(ElementName="pin")]
			public string Pin { get; set; }
		}
}
