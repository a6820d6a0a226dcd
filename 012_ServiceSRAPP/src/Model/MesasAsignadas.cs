/*
 * Maps an assignment of a dining table to an order folio and a waiter in the mesasasignadas table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    [Table("mesasasignadas")]
    public partial class MesasAsignadas
    {
        [Key]
        public int idmesaasignada { get; set; }

        [Column("idmesa")]
        [StringLength(20)]
        public string idmesa { get; set; }

        /// <summary>
        /// long?, the same type as the Cheques.folio key.
        /// </summary>
        public long? folio { get; set; }

        public Int16? activo { get; set; }

        public string idmesero { get; set; }

    }
}
