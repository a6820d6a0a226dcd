/*
 * One entry of PaymentModel.Lineas: a document and customer, a decimal Importe, payment form and
 * its key, the CuentaPorCobrar flag and CuentaContrapartida.
 */
namespace AxInterface.Models
{
    public class AdvanceLineModel
    {
        public string NumeroDocumento { get; set; }
        public string Cliente { get; set; }
        public string Descripcion { get; set; }
        public decimal Importe { get; set; }
        public string ClaveFormaPago { get; set; }
        public string FormaPago { get; set; }
        public bool CuentaPorCobrar { get; set; }
        public string CuentaContrapartida { get; set; }
    }
}
