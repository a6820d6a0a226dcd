/*
 * Holds the last folio, order and production numbers for each series, plus an authorisation code,
 * its expiry date and a numbered range.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
    public partial class Folios
    {
        /// <summary>
        /// A key of up to three characters, narrower than the five-character seriefolio columns.
        /// </summary>
        [Key]
        [Column("serie", Order = 1)]
        [StringLength(3)]
        public string serie { get; set; }

        public decimal? ultimofolio { get; set; }

        public decimal? ultimaorden { get; set; }

        public decimal? ultimofolionotadeconsumo { get; set; }

        public decimal? ultimofolioproduccion { get; set; }

        [StringLength(20)]
        public string autorizacion { get; set; }

        public DateTime? fechalimite { get; set; }

        /// <summary>
        /// rangoautinicio and rangoautfin bound the range, and both are nullable.
        /// </summary>
        public decimal? rangoautinicio { get; set; }

        public decimal? rangoautfin { get; set; }

        public bool? sincronizar_autofactura { get; set; }
    }
}
