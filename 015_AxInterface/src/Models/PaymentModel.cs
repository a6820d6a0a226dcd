/*
 * A payment document with description, document number and user, plus its AdvanceLineModel lines.
 */
using System.Collections.Generic;

namespace AxInterface.Models
{
    public class PaymentModel
    {
        public string Descripcion { get; set; }
        public string Documento { get; set; }
        public string Usuario { get; set; }
        public IEnumerable<AdvanceLineModel> Lineas { get; set; }
    }
}
