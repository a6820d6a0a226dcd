/*
 * Maps the payment forms table keyed by idformadepago, with its description, type, subtype and
 * exchange rate.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Entity
{
    /// <summary>
    /// Tabla MELA_014, representa las formas de pago del sistema
    /// </summary>
    public class FormasdePago
    {
        [Key]
        public string idformadepago { get; set; }
        public string descripcion { get; set; }
        /// <summary>
        /// IsSelected is [NotMapped], so it lives only in memory and is false on every row loaded
        /// from the table.
        /// </summary>
        [NotMapped]
        public bool IsSelected{ get; set; }
        public decimal tipo { get; set; }
        public byte subtipo { get; set; }
        public decimal tipodecambio { get; set; }

    }
}
