/*
 * Reduced copy of a check line holding only the fields that place a product in the check: folio,
 * movimiento, quantity, product, modifier and composite flags, comment, nivel and external line
 * id. Non-nullable source values become nullable here.
 */
using System.ComponentModel.DataAnnotations;

namespace ServiceSRAPP.Model
{
    public class TempcheqdetAuthSrx
    {
        [Key]
        public long? foliodet { get; set; }
        public decimal movimiento { get; set; }
        public decimal? cantidad { get; set; }
        public string idproducto { get; set; }
        public bool? modificador { get; set; }
        public string comentario { get; set; }
        public string idproductocompuesto { get; set; }
        public bool? productocompuestoprincipal { get; set; }
        public decimal? nivel { get; set; }
        public string saledetailid { get; set; }
        public TempcheqdetAuthSrx()
        {

        }
        /// <summary>
        /// Copies each field from a full line one by one; bool and decimal values widen to
        /// nullable, so a copied record never holds null in foliodet, modificador,
        /// productocompuestoprincipal or nivel. A null argument throws NullReferenceException on
        /// the first read.
        /// </summary>
        public TempcheqdetAuthSrx(Tempcheqdet tempcheqdet)
        {
            foliodet = tempcheqdet.foliodet;
            movimiento = tempcheqdet.movimiento;
            cantidad = tempcheqdet.cantidad;
            idproducto = tempcheqdet.idproducto;
            modificador = tempcheqdet.modificador;
            comentario = tempcheqdet.comentario;
            idproductocompuesto = tempcheqdet.idproductocompuesto;
            productocompuestoprincipal = tempcheqdet.productocompuestoprincipal;
            nivel = tempcheqdet.nivel;
            saledetailid = tempcheqdet.saledetailid;
        }
    }
}
