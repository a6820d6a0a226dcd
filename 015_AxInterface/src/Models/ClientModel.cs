/*
 * Full customer record in which every field is a string, including the birth date parts, the
 * credit status and the photo; PACustomersResponse returns a list of these as its data.
 */
namespace AxInterface.Models
{
    public class ClientModel
    {
        /// <summary>
        /// Property names here are lower camel case, like the other catalog models, while the ERP
        /// models use Pascal case.
        /// </summary>
        public string cuenta { get; set; }
        public string tipoCliente { get; set; }
        public string nombre { get; set; }
        public string segundoNombre { get; set; }
        public string apellidos { get; set; }
        public string tratamiento { get; set; }
        public string sufijo { get; set; }
        public string rfc { get; set; }
        public string grupoCliente { get; set; }
        public string terminoPago { get; set; }
        public string moneda { get; set; }
        public string cuentaFactura { get; set; }
        public string tipoPago { get; set; }
        public string formaPago { get; set; }
        public string usoCFDI { get; set; }
        public string pais { get; set; }
        public string estado { get; set; }
        public string ciudad { get; set; }
        public string codigoPostal { get; set; }
        public string colonia { get; set; }
        public string calle { get; set; }
        public string numeroCalle { get; set; }
        public string telefono { get; set; }
        public string correoE { get; set; }
        /// <summary>
        /// foto is a string, so any image content travels encoded as text.
        /// </summary>
        public string foto { get; set; }
        /// <summary>
        /// estadoCredito is free text, not a flag or an enum.
        /// </summary>
        public string estadoCredito { get; set; }
        public string idMembresia { get; set; }
        public string tipoMembresia { get; set; }
        public string notas { get; set; }
        public string aficiones { get; set; }
        public string estadoCivil { get; set; }
        public string conjuntoVenta { get; set; }
        /// <summary>
        /// Day, month and year of birth are separate strings, so no date parsing or validation
        /// happens in this model.
        /// </summary>
        public string diaNacimiento { get; set; }
        public string mesNacimiento { get; set; }
        public string annoNacimiento { get; set; }
    }
}
