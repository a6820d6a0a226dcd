/*
 * Two plain data classes hold order line items and hold no logic beyond setting starting values
 * and copying. Detalles can be built empty, with a shorter constructor for the core item fields,
 * or copied through Clone. Detalles2 carries a similar set of fields under partly different names,
 * plus system, waiter, device and sale-detail fields. It has no constructor arguments and no copy
 * method.
 */
using System.Web;
using WebServiceSRCM.Models;
using WebServiceSRCM.Controllers;
using System;
using System.Security.Authentication;
using System.Net.Mail;
using System.Net.Http;
using System.Net.Http.Headers;

namespace WebServiceSRCM.Areas.ApiG.Models
{
    //Clases productos
    public class Detalles : ICloneable
    {
        public string clavemesa { get; set; }
        public string clave { get; set; }
        public string descripcion { get; set; }
        public string estacion { get; set; }
        public decimal precio { get; set; }
        public decimal cantidad { get; set; }
        public string comentario { get; set; }
        public bool modificador { get; set; }
        public decimal descuento { get; set; }
        public string tiempo { get; set; }
        public bool separador { get; set; }
        public string idtipodescuento { get; set; }
        public string comentariodescuento { get; set; }
        public int movimiento { get; set; }
        public int procesado { get; set; }
        public string motivocancelado { get; set; }
        public decimal cantidadcancelado { get; set; }
        public string usuariocancelar { get; set; }
        public string usuariodescuento { get; set; }
        public string hora { get; set; }

        public string idproductocompuesto { get; set; }
        public int nivel { get; set; }
        public bool productocompuestoprincipal { get; set; }
        public int idcomanda { get; set; }
        public string comanda { get; set; }


        /// <summary>
        /// Sets most text fields to empty strings and numbers to zero, so callers can read them
        /// without null checks. idcomanda starts at 1, not 0. usuariocancelar, usuariodescuento and
        /// comanda are not assigned here, so they stay null.
        /// </summary>
        public Detalles()
        {
            this.clavemesa = "";
            this.clave = "";
            this.descripcion = "";
            this.estacion = "";
            this.precio = 0;
            this.cantidad = 0;
            this.comentario = "";
            this.modificador = false;
            this.descuento = 0;
            this.tiempo = "";
            this.separador = false;
            this.idtipodescuento = "";
            this.comentariodescuento = "";
            this.movimiento = 0;
            this.procesado = 0;
            this.motivocancelado = "";
            this.cantidadcancelado = 0;
            this.hora = "";
            this.idproductocompuesto = "";
            this.productocompuestoprincipal = false;
            this.nivel = 0;
            this.idcomanda = 1;
        }

        /// <summary>
        /// Fills only the eleven given fields. Every other field keeps its type default, so its
        /// strings are null and idcomanda is 0. An object made this way differs from one made by
        /// the parameterless constructor, which uses empty strings and an idcomanda of 1.
        /// </summary>
        public Detalles(string clvmesa, string clave, string descr, string estacion, decimal pre, decimal cant, string com, bool modifcador, decimal desc, string t, bool s)
        {
            this.clavemesa = clvmesa;
            this.clave = clave;
            this.descripcion = descr;
            this.estacion = estacion;
            this.precio = pre;
            this.cantidad = cant;
            this.comentario = com;
            this.modificador = modifcador;
            this.descuento = desc;
            this.tiempo = t;
            this.separador = s;
        }
        

        #region ICloneable Members
        //permite copiar un objeto y todos sus datos
        public Object Clone()
        {
            // MemberwiseClone makes a shallow copy. Every field is either a string, which cannot
            // be changed in place, or a value type. So setting a property on the copy never
            // changes the original. The result is typed as Object, and callers cast it back to
            // Detalles.
            return this.MemberwiseClone();
        }
        #endregion
    }

    /// <summary>
    /// Unlike Detalles, this class does not implement ICloneable. Any copy has to be built field by
    /// field.
    /// </summary>
    public class Detalles2
    {
        public string idcuenta { get; set; }
        public string idproducto { get; set; }
        public string desc { get; set; }
        public decimal precio { get; set; }
        public decimal cantidad { get; set; }
        public bool modificador { get; set; }
        public bool separador { get; set; }
        public string comentario { get; set; }
        public decimal descuento { get; set; }
        public string tiempo { get; set; }
        public string idtipodescuento { get; set; }
        public string comentariodescuento { get; set; }
        public int movimiento { get; set; }
        public string hora { get; set; }
        public string idproductocompuesto { get; set; }
        public bool productocompprincipal { get; set; }
        public int idcomanda { get; set; }
        public int enviado { get; set; }
        public string comanda { get; set; }
        public string estacion { get; set; }
        public int nivel { get; set; }
        public int mitad { get; set; }

        public int sistema { get; set; }
        public string idmesero { get; set; }
        public string idunico { get; set; }
        public int iddispositivo { get; set; }
        public string saledetailid { get; set; }
        public bool promovolumen { get; set; }


        /// <summary>
        /// Only three fields get starting values: sistema is 1, idmesero is empty and iddispositivo
        /// is -1 rather than 0. All other strings start as null, including idunico and
        /// saledetailid. The other numbers start at zero and the flags start false.
        /// </summary>
        public Detalles2()
        {
            sistema = 1;
            idmesero = "";
            iddispositivo = -1;
        }
    }
}
