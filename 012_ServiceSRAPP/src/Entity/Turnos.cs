/*
 * Maps a shift row keyed by the internal idturnointerno, separate from idturno; cierre is
 * nullable, so a row can have no closing time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ServiceSRAPP.Entity
{
    public class Turnos
    {
        [Key]
        public long idturnointerno { get; set; }
        public long idturno { get; set; }
        public Nullable<DateTime> cierre { get; set; }
        public string idestacion { get; set; }
    }
}
