/*
 * Holds one mesas row as settable properties (table and area ids, occupancy status, idmesero,
 * enviado and personas) that the managers fill from readers and the controllers serialize to JSON.
 */
using System.Data.SqlClient;
using CadConexion;
namespace WebServiceSRCM.Areas.ApiQ.Models
{
    public class Mesa
    {
       
        public string idmesa { get; set; }
        public string idarearestaurant { get; set; }
        public short status_ocupacion { get; set; }
        public string idmesero { get; set; }
        public int enviado { get; set; }
        public int personas { get; set; }
       

        /// <summary>
        /// Defaults leave the ids empty, status and enviado at 0 and personas at 1, so a Mesa
        /// filled from a query that skips a column keeps these values.
        /// </summary>
        public Mesa()
        {
            idmesa= "";
            idarearestaurant = "";
            status_ocupacion = 0;
            idmesero = "";
            enviado = 0;
            personas = 1;
        }

        /// <summary>
        /// personas arrives as a short and is widened to the int property without loss.
        /// </summary>
        public Mesa(string idmesa, string idarearastaurant, short status,string idmesero, int enviado, short personas)
        {
            this.idmesa = idmesa;
            this.idarearestaurant = idarearastaurant;
            this.status_ocupacion = status;
            this.idmesero = idmesero;
            this.enviado = enviado;
            this.personas = personas;
           

        }
    }
}
