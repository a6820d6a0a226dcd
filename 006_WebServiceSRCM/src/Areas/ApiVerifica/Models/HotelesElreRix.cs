/*
 * Holds one mp_propiedades row. VerificaManager.hoteles returns only rows whose status is true.
 */
using System;
using System.Web;

namespace WebServiceSRCM.Areas.ApiVerifica.Models
{
    public class HotelesElreRix
    {
        public Int64 idpropiedad { get; set; }
        public string descripcion { get; set; }
        public bool status { get; set; }
        public bool predeterminado { get; set; }
    }
}
