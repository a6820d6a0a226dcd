/*
 * Maps a dining table in the mesas table, keyed by idmesa, with its occupancy status.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    [Table("mesas")]
    public partial class Mesas
    {
        [Key]
        [Column("idmesa", Order = 1)]
        [StringLength(20)]
        public string idmesa { get; set; }

        /// <summary>
        /// Int16, so the column is a SQL smallint.
        /// </summary>
        [Column("estatus_ocupacion")]
        public Int16 estatus_ocupacion { get; set; }
    }
}
