/*
 * Entity for a check header row in tempcheques, keyed by folio: table, party size, waiter, area,
 * station, customer, reservation, tip, discount and totals. No constructor sets defaults, so the
 * strings start as null.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace WebServiceSRCM.Areas.ApiCuentas.Models
{
    public class Tempcheques
    {
        [Key]
        public long folio { get; set; }           //bigint
        public string mesa { get; set; }          //varchar
        public int nopersonas { get; set; }       //int
        public string idmesero { get; set; }      //varchar
        public decimal propinaincluida { get; set; }//money
        public Boolean propinamanual { get; set; }  //bit
        public decimal descuento { get; set; }    //money
        public string idarearestaurant { get; set; }//varchar
        public DateTime fecha { get; set; }
        public string idcomisionista { get; set; } //varchar
        public string idcliente { get; set; } //varchar
        public string idreservacion { get; set; } //varchar
        public string estacion { get; set; } //char
        public string idmesa { get; set; } //varchar
        public decimal total { get; set; }        //money
        public decimal subtotal { get; set; }//money
    }
}
