/*
 * Maps a delivery address in the direccionesdomicilio table, with street, cross streets, numbers,
 * postal code, city, state, country, reference text and optional coordinates. It links to a
 * customer and a neighbourhood by id, and IsNew is kept only in memory.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    [Table("direccionesdomicilio")]
    public partial class Direccionesdomicilio
    {
        /// <summary>
        /// DineAddress Entity
        /// </summary>
        [Key]
        [Column("dineraddressid", Order = 1)]
        [StringLength(50)]
        public string dineraddressid { get; set; }

        /// <summary>
        /// Thirteen characters, the width Cheques.iddireccion uses to point back at this row.
        /// </summary>
        [Column("iddireccion")]
        [StringLength(13)]
        public string iddireccion { get; set; }

        /// <summary>
        /// Client ID
        /// </summary>
        [Column("idcliente")]
        [StringLength(13)]
        public string idcliente { get; set; }

        /// <summary>
        /// Twenty characters, matching the Colonias.idcolonia key.
        /// </summary>
        [Column("idcolonia")]
        [StringLength(20)]
        public string idcolonia { get; set; }

        [StringLength(30)]
        public string delegacion { get; set; }

        [StringLength(255)]
        public string calle { get; set; }

        [StringLength(255)]
        public string cruzamiento1 { get; set; }

        [StringLength(255)]
        public string cruzamiento2 { get; set; }

        [StringLength(30)]
        public string numeroexterior { get; set; }

        [StringLength(30)]
        public string numerointerior { get; set; }

        /// <summary>
        /// Six characters, the same width as Clientes.codigopostal.
        /// </summary>
        [StringLength(6)]
        public string codigopostal { get; set; }

        [StringLength(25)]
        public string ciudad { get; set; }

        [StringLength(25)]
        public string estado { get; set; }

        [StringLength(25)]
        public string pais { get; set; }

        [StringLength(255)]
        public string referencia { get; set; }

        /// <summary>
        /// Both coordinates are nullable numeric, so an address without a location saves NULL for
        /// them.
        /// </summary>
        [Column(TypeName = "numeric")]
        public decimal? latitude { get; set; }

        [Column(TypeName = "numeric")]
        public decimal? longitude { get; set; }

        [StringLength(50)]
        public string district { get; set; }

        /// <summary>
        /// NotMapped, so this flag is never read from or written to the table.
        /// </summary>
        [NotMapped]
        public virtual bool IsNew { get; set; }

    }
}
