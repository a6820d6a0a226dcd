/*
 * Describes one server connection the kiosk can offer, with its host, port, display name, image
 * and sort position, plus a weekly schedule of days and start and end times.
 */
using System;

namespace Entidades
{
    public class ConexionKiosko
    {
        public virtual Guid? IdConexion { get; set; }
        public virtual int Orden { get; set; }
        public virtual string Nombre { get; set; }
        public virtual string Servidor { get; set; }
        /// <summary>
        /// The port is kept as text, so this type enforces no numeric range on it.
        /// </summary>
        public virtual string Puerto { get; set; }
        public virtual string Imagen { get; set; }

        /// <summary>
        /// There is one flag per weekday, each read with the matching pair of strings below; for
        /// example, Monday uses AplicaLunes, LunesInicio and LunesFin.
        /// </summary>
        public virtual bool AplicaLunes { get; set; }
        public virtual bool AplicaMartes { get; set; }
        public virtual bool AplicaMiercoles { get; set; }
        public virtual bool AplicaJueves { get; set; }
        public virtual bool AplicaViernes { get; set; }
        public virtual bool AplicaSabado { get; set; }
        public virtual bool AplicaDomingo { get; set; }

        /// <summary>
        /// Start and end are plain strings, and this type neither parses them nor checks that the
        /// start comes before the end.
        /// </summary>
        public virtual string LunesInicio { get; set; }
        public virtual string LunesFin { get; set; }
        public virtual string MartesInicio { get; set; }
        public virtual string MartesFin { get; set; }
        public virtual string MiercolesInicio { get; set; }
        public virtual string MiercolesFin { get; set; }
        public virtual string JuevesInicio { get; set; }
        public virtual string JuevesFin { get; set; }
        public virtual string ViernesInicio { get; set; }
        public virtual string ViernesFin { get; set; }
        public virtual string SabadoInicio { get; set; }
        public virtual string SabadoFin { get; set; }
        public virtual string DomingoInicio { get; set; }
        public virtual string DomingoFin { get; set; }
    }
}
