/*
 * Maps one receivable, keyed by folio, that ties an amount and tip to a shift, customer and
 * company and tracks whether it was paid or cancelled; two unmapped properties add in-memory
 * state.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Entity
{
    /// <summary>
    /// CXC_001 - Cuentas por cobrar
    /// </summary>
    public class Cuentasporcobrar
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int folio { get; set; }
        public int foliocxc { get; set; }
        public Nullable<DateTime> fecha { get; set; }
        public int idturno { get; set; }
        public string idcliente { get; set; }
        public Nullable<decimal> importe { get; set; }
        public string foliocuenta { get; set; }
        public string nota { get; set; }
        public Nullable<bool> cancelado { get; set; }
        public string usuariocancelo { get; set; }
        public Nullable<bool> pagada { get; set; }
        public string idempresa { get; set; }
        public Nullable<decimal> propina { get; set; }
        /// <summary>
        /// [NotMapped] keeps salerestauranId out of the table, so it holds the app's sale id only
        /// while the object is in memory and is gone after a reload.
        /// </summary>
        [NotMapped]
        public string salerestauranId { get; set; }
        public string idsecundario { get; set; }
        [NotMapped]
        public virtual bool IsNew { get; set; }
    }
}
