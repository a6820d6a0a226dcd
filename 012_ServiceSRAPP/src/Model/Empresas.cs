/*
 * Maps a company in the empresas table with its legal name, address, branch, tax ids and contact
 * details, and Entity Framework validation checks the string lengths on save.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    [Table("empresas")]
    public partial class Empresas
    {

        /// <summary>
        /// Five characters, matching the idempresa columns in Cheques and bitacorasistema; its
        /// Column order is 0, while the other entities here use 1.
        /// </summary>
        [Column("idempresa", Order = 0)]
        [StringLength(5)]
        public string idempresa { get; set; }

        [Column("nombre")]
        [StringLength(35)]
        public string nombre { get; set; }

        [Column("razonsocial")]
        [StringLength(255)]
        public string razonsocial { get; set; }

        [Column("direccion")]
        [StringLength(80)]
        public string direccion { get; set; }

        [Column("sucursal")]
        [StringLength(30)]
        public string sucursal { get; set; }

        [Column("rfc")]
        [StringLength(20)]
        public string rfc { get; set; }

        [Column("curp")]
        [StringLength(20)]
        public string curp { get; set; }

        [Column("telefono")]
        [StringLength(20)]
        public string telefono { get; set; }

        [Column("giro")]
        [StringLength(20)]
        public string giro { get; set; }

        [Column("contacto")]
        [StringLength(20)]
        public string contacto { get; set; }

        [Column("fax")]
        [StringLength(20)]
        public string fax { get; set; }

        /// <summary>
        /// Thirty characters, narrower than the 50 allowed for Clientes.email.
        /// </summary>
        [Column("email")]
        [StringLength(30)]
        public string email { get; set; }
    }
}
