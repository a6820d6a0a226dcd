/*
 * Describes a payment form with an int tipo, unlike the decimal tipo and byte subtipo of the
 * Entity FormasdePago.
 */
namespace ServiceSRAPP.Entidades
{
    public class FormasdePagos
    {
        public string idformasdepago { get; set; }
        public string descripcion { get; set; }
        public int tipo { get; set; }
        public decimal tipodecambio { get; set; }

    }
}
