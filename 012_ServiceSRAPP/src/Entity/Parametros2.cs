/*
 * Maps a parameters table that EF keys on the bool modificaent and that supplies the foliocxc
 * value used for receivable movements.
 */
using System.ComponentModel.DataAnnotations;

namespace ServiceSRAPP.Entity
{
    /// <summary>
    /// Tabla de control de parametros 2
    /// </summary>
    public class Parametros2
    {
        [Key]
        public bool modificaent { get; set; }
        /// <summary>
        /// Folio con el cual se colocaran los movimientos de cxp
        /// </summary>
        public int foliocxc { get; set; }
    }
}
