/*
 * Maps a product in the productos table to its description, keyed by a 15-character idproducto,
 * the width DetallesCuentas uses for clave.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    [Table("productos")]
    public partial class Productos
    {
        [Key]
        [Column("idproducto", Order = 1)]
        [StringLength(15)]
        public string idproducto { get; set; }

        [Column("descripcion")]
        [StringLength(60)]
        public string descripcion { get; set; }
    }
}
