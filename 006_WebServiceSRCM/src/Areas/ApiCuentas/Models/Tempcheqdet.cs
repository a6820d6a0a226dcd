/*
 * Entity for one line of an open check in tempcheqdet. It holds quantity, price, tax, discount,
 * timing and kitchen-status columns, plus two varbinary fields for the encrypted copies of precio
 * and preciosinimpuestos. The constructor fills most columns with zero, empty or false values, and
 * Clone returns a shallow copy of the line.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace WebServiceSRCM.Areas.ApiCuentas.Models
{
    public class Tempcheqdet : ICloneable
    {
        /// <summary>
        /// [Key] marks foliodet as the Entity Framework key. The trailing comments give each
        /// column's SQL type and length.
        /// </summary>
        [Key]
        public long foliodet { get; set; } //BigInt	No
        public decimal movimiento { get; set; } //Money	No
        public string comanda { get; set; } //Varchar	30	No
        public decimal cantidad { get; set; } //Money	No
        public string idproducto { get; set; } //Varchar	20	No
        public decimal descuento { get; set; } //Money	No
        public decimal precio { get; set; } //Money	No
        public decimal impuesto1 { get; set; } //Money	No
        public decimal impuesto2 { get; set; } //Money	No
        public decimal impuesto3 { get; set; } //Money	No
        public decimal preciosinimpuestos { get; set; } //Money	No
        public string tiempo { get; set; } //Varchar	15	No
        public DateTime hora { get; set; } //Datetime	No
        public bool modificador { get; set; } //Bit	0
        public decimal mitad { get; set; } //Money	No
        public string comentario { get; set; } //Varchar	100	No
        public string idestacion { get; set; } //Varchar	5	No
        public string usuariodescuento { get; set; } //Varchar	30	No
        public string comentariodescuento { get; set; } //Varchar	100	No
        public string idtipodescuento { get; set; } //Varchar	10	No
        public DateTime horaproduccion { get; set; } //Datetime	No
        public string idproductocompuesto { get; set; } //Varchar	20	No
        public bool productocompuestoprincipal { get; set; } //Bit	0
        public decimal preciocatalogo { get; set; } //Money	No
        public bool marcar { get; set; } //Bit	0
        public string idmeseroproducto { get; set; } //Varchar	30	No
        public string prioridadproduccion { get; set; } //Varchar	1	No
        public decimal estatuspatin { get; set; } //Smallint	No
        public string idcortesia { get; set; } //Varchar	15	No
        public string numerotarjeta { get; set; } //Varchar	30	No
        public decimal estadomonitor { get; set; } //Smallint	No
        public string llavemovto { get; set; } //Varchar	11	No
        public int folioproduccion { get; set; } //Int	No
        public decimal nivel { get; set; } //Smallint	No
        public string descripcion { get; set; } //Varchar	100	No
        public decimal movimientoant { get; set; } //Money	No
        public string idcuenta { get; set; } //varchar	100	No
        /// <summary>
        /// Holds the ENCRYPTBYKEY output for precio that the encrypting update writes. It is null
        /// on a new instance.
        /// </summary>
        public byte[] precio_ec { get; set; } //varbinary(max)	25	No
        public byte[] preciosinimpuestos_ec { get; set; } //varbinary(max)	25	No

        /// <summary>
        /// Strings start empty rather than null, and both dates start at DateTime's default of
        /// 0001-01-01. descripcion, idcuenta and both _ec arrays stay null, and movimientoant stays
        /// 0.
        /// </summary>
        public Tempcheqdet()
        {
            foliodet = 0;
            movimiento = 0;
            comanda = "";
            cantidad = 0;
            idproducto = "";
            descuento = 0;
            precio = 0;
            impuesto1 = 0;
            impuesto2 = 0;
            impuesto3 = 0;
            preciosinimpuestos = 0;
            tiempo = "";
            hora = new DateTime();
            modificador = false;
            mitad = 0;
            comentario = "";
            idestacion = "";
            usuariodescuento = "";
            comentariodescuento = "";
            idtipodescuento = "";
            horaproduccion = new DateTime();
            idproductocompuesto = "";
            productocompuestoprincipal = false;
            preciocatalogo = 0;
            marcar = false;
            idmeseroproducto = "";
            prioridadproduccion = "";
            estatuspatin = 0;
            idcortesia = "";
            numerotarjeta = "";
            estadomonitor = 0;
            llavemovto = "";
            folioproduccion = 0;
            nivel = 0;
        }

        /// <summary>
        /// MemberwiseClone copies each field as it is. Sharing the immutable strings does no harm,
        /// but both byte arrays are shared, so changing an element in the clone's array also
        /// changes the original's.
        /// </summary>
        public Object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
