/*
 * Maps a workstation in the estaciones table with its description, serial, ip, state and folio
 * series.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    [Table("estaciones")]
    public partial class Estaciones
    {
        /// <summary>
        /// Five characters, while the estacion columns elsewhere allow 30.
        /// </summary>
        [Column("idestacion", Order = 1)]
        [StringLength(5)]
        public string idestacion { get; set; }

        [Column("descripcion")]
        [StringLength(30)]
        public string descripcion { get; set; }

        [Column("serie")]
        [StringLength(25)]
        public string serie { get; set; }

        [Column("ip")]
        [StringLength(25)]
        public string ip { get; set; }

        [Column("estado")]
        [StringLength(20)]
        public string estado { get; set; }

        /// <summary>
        /// Five characters, matching bitacorasistema.seriefolio, while Folios.serie allows only
        /// three.
        /// </summary>
        [Column("seriefolio")]
        [StringLength(5)]
        public string seriefolio { get; set; }
    }
}
