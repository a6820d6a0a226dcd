// A restaurant server that a food-court screen connects to, and the days and hours it applies.
using System;

namespace WebServiceSRCM.Areas.ApiConfiguracion.Models
{
    public class ConexionFoodCourt
    {
        /// <summary>
        /// The connection's key, a Guid.
        /// </summary>
        public Guid IdConexion { get; set; }
        /// <summary>
        /// Plain integer position; this class sets no range and allows duplicates.
        /// </summary>
        public int Orden { get; set; }
        public string Nombre { get; set; }
        public string Servidor { get; set; }
        /// <summary>
        /// The port is kept as text, so no numeric range is checked here.
        /// </summary>
        public string Puerto { get; set; }
        /// <summary>
        /// One flag per weekday, each paired with that day's Inicio/Fin strings below.
        /// </summary>
        public bool AplicaLunes { get; set; }
        public bool AplicaMartes { get; set; }
        public bool AplicaMiercoles { get; set; }
        public bool AplicaJueves { get; set; }
        public bool AplicaViernes { get; set; }
        public bool AplicaSabado { get; set; }
        public bool AplicaDomingo { get; set; }
        /// <summary>
        /// Start and end times are plain strings; nothing here parses them or checks that the start
        /// comes before the end.
        /// </summary>
        public string LunesInicio { get; set; }
        public string LunesFin { get; set; }
        public string MartesInicio { get; set; }
        public string MartesFin { get; set; }
        public string MiercolesInicio { get; set; }
        public string MiercolesFin { get; set; }
        public string JuevesInicio { get; set; }
        public string JuevesFin { get; set; }
        public string ViernesInicio { get; set; }
        public string ViernesFin { get; set; }
        public string SabadoInicio { get; set; }
        public string SabadoFin { get; set; }
        public string DomingoInicio { get; set; }
        public string DomingoFin { get; set; }
    }
}
