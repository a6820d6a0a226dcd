/*
 * Holds one modifier row tied to a product: price, group, descriptions, label, calories, short
 * name and price-list key. It has no behaviour beyond its two constructors.
 */
using System.Web;
using System.Web.Mvc;
using System.Data.SqlClient;
using System.Web.Script.Serialization;
using CadConexion;

namespace WebServiceSRCM.Areas.ApiS.Models
{
    public class Modificador
    {
        public string idproducto { get; set; }
        public string idmodificador { get; set; }
        public decimal precio { get; set; }
        public string idgruposmodificadores { get; set; }
        public string descripcion { get; set; }
        public string descripcionproducto { get; set; }
        public bool permitirsegundonivel { get; set; }
        public string idetiqueta { get; set; }
        public string idetiquetadescripcion { get; set; }
        public decimal calorias { get; set; }
        public string nombrecorto { get; set; }
        public string FKPriceList { get; set; }



        /// <summary>
        /// Starts every string at empty text and the numbers and flag at zero or false. The
        /// exceptions are idetiqueta and idetiquetadescripcion: no constructor sets them, so they
        /// stay null until assigned.
        /// </summary>
        public Modificador()
        {
            this.idproducto = "";
            this.idmodificador = "";
            this.precio = 0;
            this.idgruposmodificadores = "";
            this.descripcion = "";
            this.descripcionproducto = "";
            this.permitirsegundonivel = false;
            this.calorias = 0;
            this.nombrecorto = "";
            this.FKPriceList = "";
        }

        /// <summary>
        /// Copies each argument into the property of the same name, so the descripcionProducto
        /// argument fills descripcionproducto. The two label properties stay null here as well.
        /// </summary>
        public Modificador(string idproducto, string idmodificador, decimal precio, string idgruposmodificadores, string descripcion, string descripcionProducto, bool permitirsegundonivel, decimal calorias, string nombrecorto, string FKPriceList)
        {
            this.idproducto = idproducto;
            this.idmodificador = idmodificador;
            this.precio = precio;
            this.idgruposmodificadores = idgruposmodificadores;
            this.descripcion = descripcion;
            this.descripcionproducto = descripcionProducto;
            this.permitirsegundonivel = permitirsegundonivel;
            this.calorias = calorias;
            this.nombrecorto = nombrecorto;
            this.FKPriceList = FKPriceList;
        }


    }

    
}
