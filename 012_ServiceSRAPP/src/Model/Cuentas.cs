/*
 * Maps an open account in the cuentas table, keyed by clavemesa, with waiter, diners, area,
 * station and flags for printing and sending.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    [Table("cuentas")]
    public partial class Cuentas
    {
        /// <summary>
        /// 255 characters, the same width as DetallesCuentas.clavemesa and Cheques.mesa.
        /// </summary>
        [Key]
        [Column("clavemesa", Order = 1)]
        [StringLength(255)]
        public string clavemesa { get; set; }

        [Column("clavemesero")]
        [StringLength(7)]
        public string clavemesero { get; set; }

        public decimal? numeropersonas { get; set; }

        [Column("clavearea")]
        [StringLength(5)]
        public string clavearea { get; set; }

        [StringLength(30)]
        public string estacion { get; set; }

        public bool imprimir { get; set; }

        public decimal tiposervicio { get; set; }

        /// <summary>
        /// Non-nullable, so a new row saves false unless set.
        /// </summary>
        public bool enviadosr { get; set; }

        public decimal foliocuenta { get; set; }

        /// <summary>
        /// Twenty characters, matching Mesas.idmesa.
        /// </summary>
        [StringLength(20)]
        public string idmesa { get; set; }
    }
}
