/*
 * Maps one row of the bitacorasistema table, keyed by seriefolio alone, with its time, user,
 * event, values and station.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    [Table("bitacorasistema")]
    public partial class bitacorasistema
    {
        [Key]
        [Column("seriefolio", Order = 1)]
        [StringLength(5)]
        public string seriefolio { get; set; }

        public DateTime fecha { get; set; }

        [StringLength(10)]
        public string usuario { get; set; }

        [StringLength(100)]
        public string evento { get; set; }

        [StringLength(250)]
        public string valores { get; set; }

        [StringLength(30)]
        public string estacion { get; set; }

        [StringLength(5)]
        public string idempresa { get; set; }
        /// <summary>
        /// Typed long? here, whereas Cheques.numcheque is decimal?, so copying between them needs a
        /// conversion.
        /// </summary>
        public long? numcheque { get; set; }

        [StringLength(10)]
        public string usuariosolicita { get; set; }

        /// <summary>
        /// Non-nullable int, so it is 0 unless assigned.
        /// </summary>
        public int tipoalerta { get; set; }
    }
}
