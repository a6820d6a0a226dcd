/*
 * Holds the two flags read by MeserosManager.VerificaTurnoXMesero: turnoxmesero and turnoabierto.
 */
using System.Web;

namespace WebServiceSRCM.Areas.ApiMeseros.Models
{
    public class TurnoxMesero
    {
        public bool turnoxmesero { get; set; }
        public bool turnoabierto { get; set; }
    }
}
