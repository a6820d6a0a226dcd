/*
 * Base report for printing a stamped invoice. LeerObjetoXml is protected, so only derived reports
 * call it; it turns the XML text into a Comprobante and loads the embedded tax catalogue into a
 * static field. The Get helpers, MonedaATexto and InformacionQR then format values for the report.
 * Because catCFDI is static, every report instance in the process shares it, and it holds whatever
 * the most recent LeerObjetoXml or UriJsonCatalogos call left there.
 */
using Telerik.Reporting;
using System;
using System.Reflection;
using System.IO;
using System.Linq;
using DorsaRia.XInvoice.CFDI;
using System.Web.Script.Serialization;

namespace DorsaRia.XInvoice
{
	#region Clases del Catalogo
	public class ReporteSAT : Report
	{
		/// <summary>
		/// Shared by all instances. While it is null, every Get helper returns the bare code.
		/// </summary>
		protected static CatCFDI catCFDI;

		/// <summary>
		/// Write-only. It loads a JSON catalogue file into the shared catCFDI. A missing file or
		/// any read or parse error is swallowed, which leaves the previous catalogue in place.
		/// LeerObjetoXml reloads the embedded catalogue and replaces this one, so the path only
		/// takes effect if it is set after the invoice is read.
		/// </summary>
		public string UriJsonCatalogos
		{
			set
			{
				try
				{	// Cargando el catalogo del SAT para mostrar descripcion de la etiqueta en lugar de su clave
					if (File.Exists(value))
						using (var reader = new StreamReader(value))
						{
							JavaScriptSerializer js = new JavaScriptSerializer();
							catCFDI = js.Deserialize<CatCFDI>(reader.ReadToEnd());
						}
				}
				catch (Exception)
				{
				}
			}
		}
		public virtual string JsonClavesProdUnidades { private get; set; }
		/// <summary>
		/// Null becomes an empty string. LeerObjetoXml resets this parameter, so set it after that
		/// call.
		/// </summary>
		public string Observaciones { set { ReportParameters["Observaciones"].Value = value == null ? string.Empty : value; } }
		public virtual string UriLogo { private get; set; }
		public virtual bool Cancelado { private get; set; }
		public virtual bool MostrarEfectosFiscalesPago { private get; set; }
		public virtual bool VistaPrevia { private get; set; }
		/// <summary>
		/// Distinct product and unit codes of the invoice concepts, filled by LeerObjetoXml.
		/// </summary>
		public string[] XmlClavesProductos { get; protected set; }
		public string[] XmlClavesUnidades { get; protected set; }

		#region Auxiliar
		/// <summary>
		/// Shows a code next to its catalogue description: code "01" with entry "X" gives "01 - X".
		/// Null or empty input gives an empty string. A missing catalogue, key or description gives
		/// the bare code. The Get helpers below follow the same rule, each on its own dictionary.
		/// </summary>
		internal static string GetFormaPago(string clave)
		{
			if (string.IsNullOrEmpty(clave))
				return string.Empty;
			else if (catCFDI == null || !catCFDI.FormaPago.ContainsKey(clave) || catCFDI.FormaPago[clave] == null)
				return clave;
			else
				return clave + " - " + catCFDI.FormaPago[clave];
		}
		internal static string GetMetodoPago(string clave)
		{
			if (string.IsNullOrEmpty(clave))
				return string.Empty;
			else if (catCFDI == null || !catCFDI.MetodoPago.ContainsKey(clave) || catCFDI.MetodoPago[clave] == null)
				return clave;
			else
				return clave + " - " + catCFDI.MetodoPago[clave];
		}
		internal static string GetTipoDeComprobante(string clave)
		{
			if (string.IsNullOrEmpty(clave))
				return string.Empty;
			else if (catCFDI == null || !catCFDI.TipoDeComprobante.ContainsKey(clave) || catCFDI.TipoDeComprobante[clave] == null)
				return clave;
			else
				return clave + " - " + catCFDI.TipoDeComprobante[clave];
		}
		internal static string GetMoneda(string clave)
		{
			if (string.IsNullOrEmpty(clave))
				return string.Empty;
			else if (catCFDI == null || !catCFDI.Moneda.ContainsKey(clave) || catCFDI.Moneda[clave] == null)
				return clave;
			else
				return clave + " - " + catCFDI.Moneda[clave];
		}
		internal static string GetRegimenFiscal(string clave)
		{
			if (string.IsNullOrEmpty(clave))
				return string.Empty;
			else if (catCFDI == null || !catCFDI.RegimenFiscal.ContainsKey(clave) || catCFDI.RegimenFiscal[clave] == null)
				return clave;
			else
				return clave + " - " + catCFDI.RegimenFiscal[clave];
		}
		internal static string GetUsoCFDI(string clave)
		{
			if (string.IsNullOrEmpty(clave))
				return string.Empty;
			else if (catCFDI == null || !catCFDI.UsoCFDI.ContainsKey(clave) || catCFDI.UsoCFDI[clave] == null)
				return clave;
			else
				return clave + " - " + catCFDI.UsoCFDI[clave];
		}
		internal static string GetTipoRelacion(string clave)
		{
			if (string.IsNullOrEmpty(clave))
				return string.Empty;
			else if (catCFDI == null || !catCFDI.TipoRelacion.ContainsKey(clave) || catCFDI.TipoRelacion[clave] == null)
				return clave;
			else
				return clave + " - " + catCFDI.TipoRelacion[clave];
		}
		internal static string GetImpuesto(string clave)
		{
			if (string.IsNullOrEmpty(clave))
				return string.Empty;
			else if (catCFDI == null || !catCFDI.Impuesto.ContainsKey(clave) || catCFDI.Impuesto[clave] == null)
				return clave;
			else
				return clave + " - " + catCFDI.Impuesto[clave];
		}
		internal static string GetPais(string clave)
		{
			if (string.IsNullOrEmpty(clave))
				return string.Empty;
			else if (catCFDI == null || !catCFDI.Pais.ContainsKey(clave) || catCFDI.Pais[clave] == null)
				return clave;
			else
				return clave + " - " + catCFDI.Pais[clave];
		}
		/// <summary>
		/// Writes an amount as uppercase Spanish words plus cents over 100 and the currency code of
		/// the invoice (moneda), MXN when it has none. With MXN, 1234.56 gives "UN MIL DOSCIENTOS
		/// TREINTA Y CUATRO PESOS, 56/100 MXN". If the conversion to double fails, a fixed message is
		/// returned instead of an exception.
		/// </summary>
		internal static string MonedaATexto(decimal cantidad, string moneda)
		{
			string claveMoneda = string.IsNullOrEmpty(moneda) ? "MXN" : moneda;
			string parteEntera = string.Empty;
			string parteDecimal = "";
			Int64 entero;
			Int32 decimales;
			double numero;
			try
			{
				numero = System.Convert.ToDouble(cantidad);
			}
			catch
			{
				return "No se proporcionó un número";
			}
			entero = System.Convert.ToInt64(System.Math.Truncate(numero));
			// The fraction times 100 is rounded to two places before conversion. For 1234.56 the
			// product is about 56.000000000000227, and this step turns it into 56.
			decimales = System.Convert.ToInt32(System.Math.Round((numero - entero) * 100, 2));
			// Cents are written as two digits over 100 (5 cents as 05/100), with 00 when there are none.
			if (decimales > 0)
				parteDecimal = ", " + decimales.ToString("00") + "/100 " + claveMoneda;
			else
				parteDecimal = ", 00/100 " + claveMoneda;

			// Only USD gets dollar wording. Every other code, MXN included, is worded as pesos,
			// while the suffix still shows the code.
			string monedaSingular = (claveMoneda == "USD" ? " DÓLAR" : " PESO");
			string monedaPlural = (claveMoneda == "USD" ? " DÓLARES" : " PESOS");
			// The singular is used only for exactly one unit, giving "UN PESO, 00/100 MXN" for 1.
			if (entero == 1)
				parteEntera = DoubleToText(System.Convert.ToDouble(entero)) + monedaSingular + parteDecimal;
			else
				parteEntera = DoubleToText(System.Convert.ToDouble(entero)) + monedaPlural + parteDecimal;
			return parteEntera;
		}
		/// <summary>
		/// Spells a whole number in uppercase Spanish by recursion. Fixed words cover numbers up to
		/// 15, round tens and the irregular hundreds; all other numbers are built from parts, split
		/// into thousands, millions below 10^12, and billions from 10^12 on. For 1234 it gives UN
		/// MIL plus the words for 234, which are DOSCIENTOS plus TREINTA Y CUATRO.
		/// </summary>
		private static string DoubleToText(double value)
		{
			var Num2Text = "";
			// Any fraction is dropped first, so every branch compares whole numbers.
			value = System.Math.Truncate(value);
			// For 16 to 19 and 21 to 29, DIECI or VEINTI is joined to the unit, so 17 gives
			// DIECISIETE and 21 gives VEINTIUN. Other numbers below 100 join tens and units with
			// Y. 101 to 199 use CIENTO. For 200, 300, 400, 600 and 800, CIENTOS is appended to the
			// digit, as in TRESCIENTOS.
			if (value == 0) Num2Text = "CERO";
			else if (value == 1) Num2Text = "UN";
			else if (value == 2) Num2Text = "DOS";
			else if (value == 3) Num2Text = "TRES";
			else if (value == 4) Num2Text = "CUATRO";
			else if (value == 5) Num2Text = "CINCO";
			else if (value == 6) Num2Text = "SEIS";
			else if (value == 7) Num2Text = "SIETE";
			else if (value == 8) Num2Text = "OCHO";
			else if (value == 9) Num2Text = "NUEVE";
			else if (value == 10) Num2Text = "DIEZ";
			else if (value == 11) Num2Text = "ONCE";
			else if (value == 12) Num2Text = "DOCE";
			else if (value == 13) Num2Text = "TRECE";
			else if (value == 14) Num2Text = "CATORCE";
			else if (value == 15) Num2Text = "QUINCE";
			else if (value < 20) Num2Text = "DIECI" + DoubleToText(value - 10);
			else if (value == 20) Num2Text = "VEINTE";
			else if (value < 30) Num2Text = "VEINTI" + DoubleToText(value - 20);
			else if (value == 30) Num2Text = "TREINTA";
			else if (value == 40) Num2Text = "CUARENTA";
			else if (value == 50) Num2Text = "CINCUENTA";
			else if (value == 60) Num2Text = "SESENTA";
			else if (value == 70) Num2Text = "SETENTA";
			else if (value == 80) Num2Text = "OCHENTA";
			else if (value == 90) Num2Text = "NOVENTA";
			else if (value < 100) Num2Text = DoubleToText(System.Math.Truncate(value / 10) * 10) + " Y " + DoubleToText(value % 10);
			else if (value == 100) Num2Text = "CIEN";
			else if (value < 200) Num2Text = "CIENTO " + DoubleToText(value - 100);
			else if ((value == 200) || (value == 300) || (value == 400) || (value == 600) || (value == 800)) Num2Text = DoubleToText(System.Math.Truncate(value / 100)) + "CIENTOS";
			else if (value == 500) Num2Text = "QUINIENTOS";
			else if (value == 700) Num2Text = "SETECIENTOS";
			else if (value == 900) Num2Text = "NOVECIENTOS";
			else if (value < 1000) Num2Text = DoubleToText(System.Math.Truncate(value / 100) * 100) + " " + DoubleToText(value % 100);
			else if (value == 1000) Num2Text = "UN MIL";
			else if (value < 2000) Num2Text = "UN MIL " + DoubleToText(value % 1000);
			else if (value < 1000000)
			{
				// From 2000 to 999999 the count of thousands is spelled recursively, so 25000
				// gives VEINTICINCO MIL.
				Num2Text = DoubleToText(System.Math.Truncate(value / 1000)) + " MIL";
				// The remainder is added only when it is non-zero, so round thousands end in MIL.
				if ((value % 1000) > 0) Num2Text = Num2Text + " " + DoubleToText(value % 1000);
			}
			else if (value == 1000000) Num2Text = "UN MILLON";
			else if (value < 2000000) Num2Text = "UN MILLON " + DoubleToText(value % 1000000);
			else if (value < 1000000000000)
			{
				// Millions from 2 up to below 10^12 are split the same way; the remainder is the
				// value minus the whole millions.
				Num2Text = DoubleToText(System.Math.Truncate(value / 1000000)) + " MILLONES";
				if ((value - System.Math.Truncate(value / 1000000) * 1000000) > 0) Num2Text = Num2Text + " " + DoubleToText(value - System.Math.Truncate(value / 1000000) * 1000000);
			}
			else if (value == 1000000000000) Num2Text = "UN BILLON";
			else if (value < 2000000000000) Num2Text = "UN BILLON " + DoubleToText(value - System.Math.Truncate(value / 1000000000000) * 1000000000000);
			else
			{
				// From 2×10^12 on, the count of billions is spelled recursively, and the remainder
				// below 10^12 is added when it is non-zero.
				Num2Text = DoubleToText(System.Math.Truncate(value / 1000000000000)) + " BILLONES";
				if ((value - System.Math.Truncate(value / 1000000000000) * 1000000000000) > 0) Num2Text = Num2Text + " " + DoubleToText(value - System.Math.Truncate(value / 1000000000000) * 1000000000000);
			}
			return Num2Text;
		}
		#endregion
		#endregion

		/// <summary>
		/// Normalizes the XML text, parses it and sets up the shared state the report uses. It must
		/// run before Observaciones is set.
		/// </summary>
		protected Comprobante LeerObjetoXml(string xmlString)
		{
			// Text without a declaration gets one, and a missing leading "<" is restored first:
			// "cfdi:Comprobante ..." becomes the declaration followed by "<cfdi:Comprobante ...".
			// Text that starts with "<?xml" is left unchanged.
			if (!xmlString.StartsWith("<?xml"))
			{
				if (!xmlString.StartsWith("<"))
					xmlString = "<" + xmlString;
				xmlString = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlString;
			}
			Comprobante cfdi1 = SAT.XmlToObject(xmlString);

			// Distinct keeps each code once, even when several concepts share it.
			XmlClavesProductos = cfdi1.Conceptos.Select(c => { return c.ClaveProdServ; }).Distinct().ToArray();
			XmlClavesUnidades = cfdi1.Conceptos.Select(c => { return c.ClaveUnidad; }).Distinct().ToArray();
			// Cargando el catalogo del SAT para mostrar descripcion de la etiqueta en lugar de su clave
			using (Stream stream = this.GetType().Assembly.GetManifestResourceStream("DorsaRia.XInvoice.CFDI.catCFDI.json"))
				using (StreamReader reader = new StreamReader(stream))
				{
					// The embedded catalogue is read on every call, and it replaces any catalogue
					// loaded through UriJsonCatalogos.
					JavaScriptSerializer js = new JavaScriptSerializer();
					catCFDI = js.Deserialize<CatCFDI>(reader.ReadToEnd());
				}

			// A null original string of the stamp becomes empty.
			ReportParameters["CadenaOriginalTFD"].Value = cfdi1.TFDCadenaOriginal == null ? string.Empty : cfdi1.TFDCadenaOriginal;
			ReportParameters["Observaciones"].Value = string.Empty;

			return cfdi1;
		}
		/// <summary>
		/// Builds the verification query the QR code encodes. id is the upper-cased stamp UUID, or
		/// empty when the invoice is unstamped. re is the issuer RFC. nr or rr identifies the
		/// receiver. tt is the total and fe is the tail of the seal.
		/// </summary>
		protected string InformacionQR(Comprobante cfdi)
		{
			string uuid = cfdi.TimbreFiscalDigital != null ? cfdi.TimbreFiscalDigital.UUID.ToUpper() : string.Empty;
			string url = "https://verificacfdi.facturaelectronica.sat.gob.mx/default.aspx?id=" + uuid + "&re=" + Uri.EscapeDataString(cfdi.Emisor.Rfc);//UUID%real&re=RFC%Emisor
			// A receiver with the generic foreign RFC goes in nr as its tax registration number;
			// when that number is empty, the generic RFC is used instead. Any other receiver goes
			// in rr.
			if (cfdi.Receptor.Rfc == SAT.RFCExtranjero)
				url += "&nr=" + (string.IsNullOrEmpty(cfdi.Receptor.NumRegIdTrib) ? SAT.RFCExtranjero : cfdi.Receptor.NumRegIdTrib);
			else
				url += "&rr=" + Uri.EscapeDataString(cfdi.Receptor.Rfc);
			// The format drops trailing zeros and keeps at most six decimals, so 1500.50 gives
			// 1500.5. fe takes the last eight characters of the seal, or the whole seal if it is
			// shorter, because Math.Max keeps the start index at zero or above.
			url += "&tt=" + cfdi.Total.ToString("#################0.######") + "&fe=" + cfdi.Sello.Substring(Math.Max(0, cfdi.Sello.Length - 8));
			return url;
		}
	}
}
