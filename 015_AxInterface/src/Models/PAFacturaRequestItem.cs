/*
 * One invoice line that names an account and an offset account, each with its own four dimensions,
 * plus debit, credit, tax groups, payment, due date, document and cheque fields.
 */
namespace AxInterface.Models
{
    public class PAFacturaRequestItem
    {
        public string fecha { get; set; }
        public string tipoCuenta { get; set; }
        public string cuenta { get; set; }
        public string dimensionPry { get; set; }
        public string dimensionUn { get; set; }
        public string dimensionGiro { get; set; }
        public string dimensionDep { get; set; }
        public string descripcion { get; set; }
        public string factura { get; set; }
        /// <summary>
        /// Debit and credit are strings, not decimals, so any number formatting is left to the code
        /// that fills them.
        /// </summary>
        public string debito { get; set; }
        public string credito { get; set; }
        public string tipoCuentaContrapartida { get; set; }
        public string cuentaContrapartida { get; set; }
        /// <summary>
        /// The offset dimensions repeat the Pry, Un, Giro and Dep set of the main account, in the
        /// same order.
        /// </summary>
        public string dimensionContrapartidaPry { get; set; }
        public string dimensionContrapartidaUn { get; set; }
        public string dimensionContrapartidaGiro { get; set; }
        public string dimensionContrapartidaDep { get; set; }
        public string grupoImpuesto { get; set; }
        public string grupoImpuestoArt { get; set; }
        public string formaPago { get; set; }
        public string especificacionPago { get; set; }
        public string vencimiento { get; set; }
        public string perfilAsientoContable { get; set; }
        public string numDocumento { get; set; }
        public string numeroCheque { get; set; }
    }
}
