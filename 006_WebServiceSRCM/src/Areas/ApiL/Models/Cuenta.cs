/*
 * Plain data holders with no logic of their own. ProductoImpuestos pairs a product with three tax
 * values and its price. Cuenta carries the full state of one bill: table, waiter, area, station,
 * amounts, discount, payment split, print flags and check number. Cuenta2 is a lighter summary of
 * a bill. The three types never reference one another.
 */
using CadConexion;
using PelmeLia;
using WebServiceSRCM.Models;

namespace WebServiceSRCM.Areas.ApiL.Models
{
    /// <summary>
    /// One product's three separate tax values alongside its price. Nothing here combines them.
    /// </summary>
    public class ProductoImpuestos
    {
        public string IdProducto { get; set; }
        public decimal Impuesto1 { get; set; }
        public decimal Impuesto2 { get; set; }
        public decimal Impuesto3 { get; set; }
        public decimal Precio { get; set; }
        /// <summary>
        /// Every member keeps its language default: IdProducto is null and the four decimals are 0.
        /// </summary>
        public ProductoImpuestos()
        {

        }
    }
    public class Cuenta
    {
        public string clavemesero { get; set; }
        public string clavemesa { get; set; }
        /// <summary>
        /// This is a decimal here, but Cuenta2 holds the same count as an int, so copying between
        /// the two needs a conversion.
        /// </summary>
        public decimal numeropersonas { get; set; }
        public string clavearea { get; set; }
        public string estacion { get; set; }
        public decimal total { get; set; }
        public bool imprimir { get; set; }
        public bool editado { get; set; }
        public string idmesa { get; set; }
        public decimal descuento { get; set; }
        public decimal subtotal { get; set; }
        public decimal totalimpuesto1 { get; set; }
        public decimal descuentoimporte { get; set; }
        public decimal importe { get; set; }
        public string comentariodescuento { get; set; }
        public string idtipodescuento { get; set; }
        public string formadepago { get; set; }
        /// <summary>
        /// These payment fields hold amounts as strings, defaulting to "". Only propinaincluida and
        /// cargo are numeric, so callers must parse the rest before doing arithmetic.
        /// </summary>
        public string cantidadsr { get; set; }
        public string cambio { get; set; }
        public string propina { get; set; }
        public decimal propinaincluida { get; set; }
        public decimal cargo { get; set; }
        public string efectivo { get; set; }
        public string tarjeta { get; set; }
        public string vales { get; set; }
        public string otros { get; set; }
        public string propinatarjeta { get; set; }
        public string usuariopago { get; set; }
        public string numerotar { get; set; }
        public string usuariodescuento { get; set; }
        public int orden { get; set; }

        /// <summary>
        /// Both timestamps are kept as strings rather than dates. Their format depends on whoever
        /// fills them.
        /// </summary>
        public string fechaapertura { get; set; }
        public string cierre { get; set; }

        public long numcheque { get; set; }
        /// <summary>
        /// The parameterless constructor never assigns this field, so it is the one string that
        /// stays null while the others start as "".
        /// </summary>
        public string detalles { get; set; }
        public bool imprimenotadeconsumo { get; set; }
        public string estacion_imprimir { get; set; }
        public bool tienepagare { get; set; }
        /// <summary>
        /// Gives every field a usable starting value, so a new bill has empty strings, zero amounts
        /// and false flags. The only exception is detalles.
        /// </summary>
        public Cuenta()
        {
            clavemesero = "";
            clavemesa = "";
            numeropersonas = 0;
            clavearea = "";
            estacion = "";
            total = 0;
            imprimir = false;
            editado = false;
            idmesa = "";
            descuento = 0;
            subtotal = 0;
            totalimpuesto1 = 0;
            descuentoimporte = 0;
            importe = 0;
            comentariodescuento = "";
            idtipodescuento = "";
            formadepago = "";
            cantidadsr = "";
            cambio = "";
            propina = "";
            propinaincluida = 0;
            cargo = 0;
            efectivo = "";
            tarjeta = "";
            vales = "";
            otros = "";
            propinatarjeta = "";
            usuariopago = "";
            numerotar = "";
            usuariodescuento = "";
            orden = 0;
            fechaapertura = "";
            cierre = "";
            numcheque = 0;
            imprimenotadeconsumo = false;
            estacion_imprimir = "";
            tienepagare = false;
        }
        /// <summary>
        /// Sets only the thirteen table and amount fields: impresora goes to imprimir, desc to
        /// descuento, sub to subtotal, totalimp to totalimpuesto1 and desimport to
        /// descuentoimporte. It does not chain to the parameterless constructor. As a result,
        /// formadepago, propina and the other payment strings are null here rather than "".
        /// </summary>
        public Cuenta(string clavemesero, string clavemesa, decimal numeroper, string clavearea, string estacion, decimal total, bool impresora, bool editado, string idmesa, decimal desc, decimal sub, decimal totalimp, decimal desimport)
        {
            this.clavemesero = clavemesero;
            this.clavemesa = clavemesa;
            numeropersonas = numeroper;
            this.clavearea = clavearea;
            this.estacion = estacion;
            this.total = total;
            imprimir = impresora;
            this.editado = editado;
            this.idmesa = idmesa;
            descuento = desc;
            subtotal = sub;
            totalimpuesto1 = totalimp;
            descuentoimporte = desimport;
        }
    }
    /// <summary>
    /// Listing summary of a bill. The empty constructor leaves every string null, every number 0
    /// and every flag false.
    /// </summary>
    public class Cuenta2
    {
        public string idmesa { get; set; }
        public string clavemesa { get; set; }
        public int numeropersonas { get; set; }
        public bool impreso { get; set; }
        public string clavearea { get; set; }
        public decimal total { get; set; }
        public decimal descuento { get; set; }
        public decimal subtotal { get; set; }
        public decimal totalimpuesto1 { get; set; }
        public decimal descuentoimporte { get; set; }
        public string idtipodescuento { get; set; }
        public decimal propinaincluida { get; set; }
        public decimal cargo { get; set; }
        public int orden { get; set; }
        public string fecha { get; set; }
        public string cierre { get; set; }
        /// <summary>
        /// Here numcheque is an int, while Cuenta stores it as a long. Copying a value above
        /// int.MaxValue from Cuenta into this field would fail.
        /// </summary>
        public int numcheque { get; set; }
        public string clavemesero { get; set; }
        public long folio { get; set; }
        public bool enlaceActivo { get; set; }
        public int cantidadproductos { get; set; }
        public string estacion { get; set; }
        public bool tienetxm { get; set; }
        public bool tieneturnoabierto { get; set; }
        public string salerestaurantid { get; set; }
        public Cuenta2()
        {

        }
    }
}
