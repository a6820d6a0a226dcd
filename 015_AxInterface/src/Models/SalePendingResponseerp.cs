/*
 * The fields of SalePendingResponse plus a shift id, an integer Servicio and a tipo string.
 */
using System;

namespace AxInterface.Models
{
    public class SalePendingResponseerp
    {
        public int Id { get; set; }
        public int Folio { get; set; }
        public DateTime Fecha { get; set; }
        public string Cliente { get; set; }
        public int idturno { get; set; }
        public int Servicio { get; set; }
        public string tipo { get; set; }
    }
}
