/*
 * Maps restaurant areas in the areasrestaurant table, and Entity Framework validation checks the
 * string lengths when changes are saved.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    [Table("areasrestaurant")]
    public partial class Areasrestaurant
    {
        [Column("idarearestaurant", Order = 1)]
        [StringLength(5)]
        public string idarearestaurant { get; set; }

        [Column("descripcion")]
        [StringLength(30)]
        public string descripcion { get; set; }

        /// <summary>
        /// Non-nullable, so a new instance saves 0 unless it is set.
        /// </summary>
        [Column(TypeName = "numeric")]
        public decimal idtiposervicio { get; set; }

        [Column("WorkspaceId")]
        public Guid? WorkspaceId { get; set; }

    }
}
