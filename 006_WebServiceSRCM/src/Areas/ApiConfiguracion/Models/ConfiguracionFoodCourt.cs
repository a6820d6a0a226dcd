// Food-court screen settings.
using System;

namespace WebServiceSRCM.Areas.ApiConfiguracion.Models
{
    public class ConfiguracionFoodCourt
    {
        public bool UsarFoodCourt { get; set; }
        /// <summary>
        /// Seconds as a plain int; this class checks no range.
        /// </summary>
        public int SegundosTransicionInicio { get; set; }
        public int TipoFondoPantalla { get; set; }
        /// <summary>
        /// Colours are strings whose format this class doesn't check.
        /// </summary>
        public string ColorFondo { get; set; }
        public string ColorTexto { get; set; }
    }
}
