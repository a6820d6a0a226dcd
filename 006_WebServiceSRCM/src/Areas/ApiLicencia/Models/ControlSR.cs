/*
 * Plain property bag without logic or validation; unset strings stay null and both integers stay
 * zero.
 */
#pragma warning disable CS0162


namespace WebServiceSRCM.Areas.ApiLicencia.Models
{
    public class ControlSR
    {
   

        public int folio { get; set; }
        public string nombre { get; set; }
        public string numerocontrol { get; set; }
        public string contraseniacontrol { get; set; }
        public string tipolicencia { get; set; }
        public string licencia { get; set; }
        public int foliodisp { get; set; }
        /// <summary>
        /// The date is kept as text, unlike Licencia's DateTime.
        /// </summary>
        public string fecha { get; set; }

    }
}
