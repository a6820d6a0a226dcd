/*
 * Maps a neighbourhood in the colonias table with its description and zone.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    [Table("colonias")]
    public partial class Colonias
    {
        /// <summary>
        /// Twenty characters, matching Direccionesdomicilio.idcolonia.
        /// </summary>
        [Key]
        [Column("idcolonia", Order = 1)]
        [StringLength(20)]
        public string idcolonia { get; set; }

        [Column("descripcion")]
        [StringLength(50)]
        public string descripcion { get; set; }

        [Column("idzona")]
        [StringLength(5)]
        public string idzona { get; set; }

        /// <summary>
        /// Non-nullable numeric, saved as 0 unless set.
        /// </summary>
        [Column(TypeName = "numeric")]
        public decimal tipo { get; set; }

        /// <summary>
        /// Not stored; it exists only on the in-memory instance.
        /// </summary>
        [NotMapped]
        public virtual bool IsNew { get; set; }
    }
}
