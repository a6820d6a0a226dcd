// A product group's visibility on a mobile station, by weekday and hours (gruposdeproductosvisibles).
namespace WebServiceSRCM.Areas.ApiO.Models
{
    public class Grupovisible
    {
        /// <summary>
        /// Both ids are strings, so this class checks no format.
        /// </summary>
        public string idestacion { get; set; }
        public string idgrupo { get; set; }
        /// <summary>
        /// visible and visiblesiempre are separate flags; this class doesn't say how they combine.
        /// </summary>
        public bool visible { get; set; }
        public bool visiblesiempre { get; set; }
        /// <summary>
        /// One flag per weekday, each with that day's inicio/fin strings and a decimal diafin
        /// value.
        /// </summary>
        public bool apLunes { get; set; }
        public bool apMartes { get; set; }
        public bool apMiercoles { get; set; }
        public bool apJueves { get; set; }
        public bool apViernes { get; set; }
        public bool apSabado { get; set; }
        public bool apDomingo { get; set; }
        /// <summary>
        /// Times are unparsed strings with no format or order check here.
        /// </summary>
        public string lunesinicio { get; set; }
        public string lunesfin { get; set; }
        /// <summary>
        /// Decimal value kept for each day next to its times; this class puts no limits on it.
        /// </summary>
        public decimal lunesdiafin { get; set; }
        public string martesinicio { get; set; }
        public string martesfin { get; set; }
        public decimal martesdiafin { get; set; }
        public string miercolesinicio { get; set; }
        public string miercolesfin { get; set; }
        public decimal miercolesdiafin { get; set; }
        public string juevesinicio { get; set; }
        public string juevesfin { get; set; }
        public decimal juevesdiafin { get; set; }
        public string viernesinicio { get; set; }
        public string viernesfin { get; set; }
        public decimal viernesdiafin { get; set; }
        public string sabadoinicio { get; set; }
        public string sabadofin { get; set; }
        public decimal sabadodiafin { get; set; }
        public string domingoinicio { get; set; }
        public string domingofin { get; set; }
        public decimal domingodiafin { get; set; }
    }
}
