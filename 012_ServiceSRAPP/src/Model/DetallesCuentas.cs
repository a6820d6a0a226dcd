/*
 * Maps a line of an open account in the detallescuentas table, with product code, description,
 * price, quantity, comment, timing and routing fields, keyed in this mapping by clavemesa and movimiento.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    [Table("detallescuentas")]
    public partial class DetallesCuentas
    {
        /// <summary>
        /// Uses the same key name and 255-character width as Cuentas.clavemesa, which ties each
        /// line to its account.
        /// </summary>
        [Key]
        [Column("clavemesa", Order = 1)]
        [StringLength(255)]
        public string clavemesa { get; set; }

        /// <summary>
        /// Fifteen characters, the width of Productos.idproducto, as is idproductocompuesto.
        /// </summary>
        [Column("clave")]
        [StringLength(15)]
        public string clave { get; set; }

        [Column("descripcion")]
        [StringLength(60)]
        public string descripcion { get; set; }

        [Column(TypeName = "numeric")]
        public decimal? precio { get; set; }

        [Column(TypeName = "numeric")]
        public decimal? cantidad { get; set; }

        [StringLength(255)]
        public string comentario { get; set; }

        [StringLength(50)]
        public string tiempo { get; set; }

        /// <summary>
        /// modificador, productocompuestoprincipal and enviadosr are non-nullable bools that save
        /// false unless set.
        /// </summary>
        public bool modificador { get; set; }

        [StringLength(30)]
        public string estacion { get; set; }

        public decimal mitad { get; set; }

        public long tiposerviciodet { get; set; }

        public bool enviadosr { get; set; }

        [Column(TypeName = "numeric")]
        public decimal? descuento { get; set; }

        [Key]
        [Column(TypeName = "numeric", Order = 2)]
        public decimal movimiento { get; set; }

        /// <summary>
        /// Mapped to SQL datetime, which cannot store DateTime.MinValue, so this non-nullable value
        /// must be assigned before saving.
        /// </summary>
        [Column(TypeName = "datetime")]
        public DateTime hora { get; set; }

        [Column("idproductocompuesto")]
        [StringLength(15)]
        public string idproductocompuesto { get; set; }

        public bool productocompuestoprincipal { get; set; }

        [Column(TypeName = "numeric")]
        public decimal nivel { get; set; }

        public int idcomanda { get; set; }

        [Column("comanda")]
        [StringLength(50)]
        public string comanda { get; set; }

        /// <summary>
        /// Non-nullable here, unlike the nullable Cheques.sistema_envio.
        /// </summary>
        public int sistema_envio { get; set; }

    }
}
