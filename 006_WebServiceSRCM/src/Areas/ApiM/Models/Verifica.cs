/*
 * Carries the result of a license and connection check. The parameterless constructor starts
 * verificaconexion at 0, numerocontrol at "" and disp_srm at 0.
 */
using System.Web;

namespace WebServiceSRCM.Areas.ApiM.Models
{
    public class Verifica
    {
        public Verifica() {
            verificaconexion = 0; numerocontrol = ""; disp_srm = 0;
        }

        public Verifica(int idg, string numerocontrol)
        {
            this.verificaconexion = idg;
            this.numerocontrol = numerocontrol;
        }
        public int verificaconexion { get; set; }
        public string numerocontrol { get; set; }
        public double version { get; set; }
        public int disp_srm { get; set; }
    }
}
