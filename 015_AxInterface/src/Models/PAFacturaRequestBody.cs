/*
 * Invoice request body: header strings for name, description, exchange rate, currency, document,
 * source, document type, load date, system user and extra data, plus PAFacturaRequestItem lines.
 */
using System.Collections.Generic;

namespace AxInterface.Models
{
    public class PAFacturaRequestBody
    {
        public string compannia { get; set; }
        public string nombre { get; set; }
        public string descripcion { get; set; }
        public string tipoCambio { get; set; }
        public string moneda { get; set; }
        public string documento { get; set; }
        public string fuente { get; set; }
        public string tipoDocumento { get; set; }
        /// <summary>
        /// fechaCarga is a string, so its format is set by whatever code fills it.
        /// </summary>
        public string fechaCarga { get; set; }
        public string usuarioSistema { get; set; }
        public string predial { get; set; }
        public string addenda { get; set; }
        public ICollection<PAFacturaRequestItem> lineas { get; set; }
    }
}
