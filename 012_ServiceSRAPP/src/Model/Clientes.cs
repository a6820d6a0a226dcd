/*
 * Maps a customer in the clientes table, keyed by a 13-character idcliente, with address, tax ids,
 * credit limits, discount and up to five phone numbers. Entity Framework validation checks the
 * lengths on save, and IsNew is kept only in memory.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    [Table("clientes")]
    public partial class Clientes
    {
        /// <summary>
        /// Thirteen characters, the width that Cheques.idcliente and Direccionesdomicilio.idcliente
        /// also use.
        /// </summary>
        [Key]
        [Column("idcliente", Order = 1)]
        [StringLength(13)]
        public string idcliente { get; set; }

        [Column("nombre")]
        [StringLength(50)]
        public string nombre { get; set; }


        [Column("direccion")]
        [StringLength(50)]
        public string direccion { get; set; }

        /// <summary>
        /// Six characters, the same width as Direccionesdomicilio.codigopostal.
        /// </summary>
        [Column("codigopostal")]
        [StringLength(6)]
        public string codigopostal { get; set; }

        [Column("poblacion")]
        [StringLength(25)]
        public string poblacion { get; set; }

        [Column("estado")]
        [StringLength(25)]
        public string estado { get; set; }

        [Column("pais")]
        [StringLength(25)]
        public string pais { get; set; }

        [Column("email")]
        [StringLength(50)]
        public string email { get; set; }

        [Column("rfc")]
        [StringLength(20)]
        public string rfc { get; set; }

        [Column("curp")]
        [StringLength(20)]
        public string curp { get; set; }

        /// <summary>
        /// The column name contains ñ and is mapped exactly as written here.
        /// </summary>
        [Column("cumpleaños")]
        public DateTime? cumpleaños { get; set; }

        /// <summary>
        /// The numeric type name maps these amounts to SQL numeric, and all three are nullable, so
        /// an unset limit saves NULL rather than 0.
        /// </summary>
        [Column("limitedecredito", TypeName = "numeric")]
        public decimal? limitedecredito { get; set; }

        [Column("limitecreditodiario", TypeName = "numeric")]
        public decimal? limitecreditodiario { get; set; }

        [Column("descuento", TypeName = "numeric")]
        public decimal? descuento { get; set; }

        [Column("notas")]
        [StringLength(255)]
        public string notas { get; set; }

        [Column("foliofiscal")]
        [StringLength(50)]
        public string foliofiscal { get; set; }

        [Column("idtipodescuento")]
        [StringLength(5)]
        public string idtipodescuento { get; set; }

        /// <summary>
        /// tipofacturacion, procesadoweb and nocobrarimpuestos are nullable, so NULL is possible
        /// alongside their values.
        /// </summary>
        public int? tipofacturacion { get; set; }


        public bool? procesadoweb { get; set; }


        public bool? nocobrarimpuestos { get; set; }

        [Column("contacto")]
        [StringLength(255)]
        public string contacto { get; set; }

        [Column("tarjetamonedero")]
        [StringLength(20)]
        public string tarjetamonedero { get; set; }

        /// <summary>
        /// Each of the five phone columns allows 20 characters, the same width as
        /// Cheques.telefonousadodomicilio.
        /// </summary>
        [Column("telefono1")]
        [StringLength(20)]
        public string telefono1 { get; set; }

        [Column("telefono2")]
        [StringLength(20)]
        public string telefono2 { get; set; }

        [Column("telefono3")]
        [StringLength(20)]
        public string telefono3 { get; set; }

        [Column("telefono4")]
        [StringLength(20)]
        public string telefono4 { get; set; }

        [Column("telefono5")]
        [StringLength(20)]
        public string telefono5 { get; set; }

        public decimal? femextipocliente { get; set; }

        [Column("giro")]
        [StringLength(20)]
        public string giro { get; set; }

        public decimal? tipocredito { get; set; }

        [Column("idtipocliente")]
        [StringLength(8)]
        public string idtipocliente { get; set; }

        [Column("idtipomenu")]
        [StringLength(8)]
        public string idtipomenu { get; set; }

        public DateTime? fechaalta { get; set; }

        /// <summary>
        /// retenerimpuesto, tipocuenta, descuentoprimeraventacomedoremp and contemplarpropina are
        /// non-nullable, so a new customer saves false or 0 for them unless they are set.
        /// </summary>
        public bool retenerimpuesto { get; set; }

        public decimal tipocuenta { get; set; }

        public decimal? tipoclientencf { get; set; }

        /// <summary>
        /// Has a length limit but no Column attribute, so it maps to a column of the same name.
        /// </summary>
        [StringLength(50)]
        public string dinerid { get; set; }

        public decimal descuentoprimeraventacomedoremp { get; set; }

        [Column("idpais_SAT")]
        [StringLength(3)]
        public string idpais_SAT { get; set; }

        public bool contemplarpropina { get; set; }

        [StringLength(10)]
        public string oblig_tributarias { get; set; }

        /// <summary>
        /// NotMapped keeps this flag out of the clientes table, so Entity Framework never reads or
        /// writes it and it holds only what callers set on this instance.
        /// </summary>
        [NotMapped]
        public virtual bool IsNew { get; set; }
    }
}
