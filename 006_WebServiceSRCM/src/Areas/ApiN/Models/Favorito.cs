/*
 * Holds one favorite product with its group and subgroup ids and descriptions. The parameterless
 * constructor sets every field to "", so serialized values start as empty strings rather than
 * null.
 */
using System.Web;

namespace WebServiceSRCM.Areas.ApiN.Models
{
    public class Favorito
    {
        
        public Favorito() { 
            idgrupo = ""; descripciongrupo = ""; 
            idsubgrupo = ""; descripcionsubgrupo = ""; 
            idproducto = "";
        }

        public Favorito(string idgrupo, string descripciongrupo, string idsubgrupo, string descripcionsubgrupo, string idproducto )
        {
            this.idgrupo = idgrupo;
            this.descripciongrupo = descripciongrupo;
            this.idsubgrupo = idsubgrupo;
            this.descripcionsubgrupo = descripcionsubgrupo;
            this.idproducto = idproducto;
        }
        
        public string idgrupo { get; set; }
        public string descripciongrupo { get; set; }
        public string idsubgrupo { get; set; }
        public string descripcionsubgrupo { get; set; }
        public string idproducto { get; set; }
    }
}
