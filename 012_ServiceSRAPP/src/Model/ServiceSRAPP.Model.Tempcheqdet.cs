/*
 * Mapped record for one line of an open check. It holds product, quantity, prices with and without
 * tax, three tax fields and a third tax amount, discount data, course and production timing,
 * composite-product links, device and price list, and the external line id with its processed
 * flag. The constructor is its only logic, and one property stays outside the mapping.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ServiceSRAPP.Model
{
public class Tempcheqdet
{
/// <summary>
/// Starts with no waiter-finished time, empty discount code and id, and a zero discount amount, so
/// a new line carries no external discount until one is set; values loaded from a row replace
/// these.
/// </summary>
public Tempcheqdet()
    {
        horameserofinalizado = null;
        estrateca_DiscountCode = "";
        estrateca_DiscountID = "";
        estrateca_DiscountAmount = 0;
    }
/// <summary>
/// foliodet is the primary key through [Key], so each line needs a distinct value.
/// </summary>
[Key]
public Int64 foliodet { get; set;}
public decimal movimiento { get; set;}
public string comanda { get; set;}
public Nullable<decimal> cantidad { get; set;}
public string idproducto { get; set;}
public decimal descuento { get; set;}
public Nullable<decimal> precio { get; set;}
public decimal impuesto1 { get; set;}
public decimal impuesto2 { get; set;}
public decimal impuesto3 { get; set;}
public Nullable<decimal> preciosinimpuestos { get; set;}
public string tiempo { get; set;}
public Nullable<DateTime> hora { get; set;}
public bool modificador { get; set;}
public decimal mitad { get; set;}
public string comentario { get; set;}
public string idestacion { get; set;}
public string usuariodescuento { get; set;}
public string comentariodescuento { get; set;}
public string idtipodescuento { get; set;}
public Nullable<DateTime> horaproduccion { get; set;}
public string idproductocompuesto { get; set;}
public bool productocompuestoprincipal { get; set;}
public Nullable<decimal> preciocatalogo { get; set;}
public bool marcar { get; set;}
public string idmeseroproducto { get; set;}
public string prioridadproduccion { get; set;}
public bool comanda_impresa { get; set;}
public string idcortesia { get; set;}
public string numerotarjeta { get; set;}
public decimal estadomonitor { get; set;}
public string llavemovto { get; set;}
public Nullable<DateTime> horameserofinalizado { get; set;}
public string meserofinalizado { get; set;}
public Nullable<Int16> folioproduccion { get; set;}
public decimal nivel { get; set;}
public int sistema_envio { get; set;}
public bool promovolumen { get; set;}
public int iddispositivo { get; set;}
public int productsyncidsr { get; set;}
public decimal subtotalsrx { get; set;}
public decimal totalsrx { get; set;}
public Nullable<int> idlistaprecio { get; set;}
public Nullable<decimal> tipocambio { get; set;}
public Int64 idmovtobillar { get; set;}
public decimal impuestoimporte3 { get; set;}
public string estrateca_DiscountCode { get; set;}
public string estrateca_DiscountID { get; set;}
public decimal estrateca_DiscountAmount { get; set;}
public string saledetailid { get; set;}
public bool procesadosrx { get; set;}
/// <summary>
/// [NotMapped] keeps mesa out of the table, so it is never saved or loaded and only travels with
/// the object in memory.
/// </summary>
[NotMapped]
public string mesa { get; set; }
}
}
