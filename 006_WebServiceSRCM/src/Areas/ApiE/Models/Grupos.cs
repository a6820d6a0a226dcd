/*
 * Holds one group record as plain data, with colours kept as dotted strings in the form produced
 * by GruposManager.convierteFoxaRGB.
 */
using System.Web;
using System.Data.SqlClient;
using WebServiceSRCM.Areas.ApiE.Models;
using CadConexion;
namespace WebServiceSRCM.Areas.ApiE.Models
{
    public class Grupos
    {
        public string Idgrupo { get; set; }
        public string Descripcion { get; set; }
        public decimal Clasificacion { get; set; }
        public string extension { get; set; }
        public bool solicitaautorizacion { get; set; }
        public string color { get; set; }
        public string colorletra { get; set; }
        public int prioridad { get; set; }
        public string id_etiqueta { get; set; }
        public string servicecode { get; set; }

        /// <summary>
        /// Colours start as "0.0.0" so an unread colour still has the dotted form; prioridad stays
        /// 0 and servicecode stays null.
        /// </summary>
        public Grupos()
        {
            Idgrupo = "";
            Descripcion = "";
            Clasificacion = 0;
            extension = "";
            solicitaautorizacion = false;
            color = "0.0.0";
            colorletra = "0.0.0";
            id_etiqueta = "";
            
        }

        /// <summary>
        /// TipoImagen and imagengrupo are accepted but not stored; color, colorletra and
        /// servicecode stay null and solicitaautorizacion false, unlike the parameterless
        /// constructor.
        /// </summary>
        public Grupos(string idgrup, string descrip, decimal clas, string TipoImagen, string imagengrupo, string extension, string id_etiqueta)
        {
            Idgrupo = idgrup;
            Descripcion = descrip;
            Clasificacion = clas;
            this.extension = extension;
            this.id_etiqueta = id_etiqueta;
        }
    }
}
