/*
 * A property bag of id, idcuenta, importe and porcentaje. The empty constructor leaves these at 0,
 * null, 0m and 0m, and the other constructor sets all four in one call.
 */
using System;
using System.Web;

namespace WebServiceSRCM.Areas.ApiCuentas.Models
{
    public class CuentasDivididas
    {
        public Int32 id {get;set;}
        public String idcuenta {get;set;}
        public Decimal importe { get; set; }
        public Decimal porcentaje { get; set; }

        public CuentasDivididas()
        { 
        
        }

        public CuentasDivididas(int id, String idcuenta, Decimal importe, Decimal porcentaje)
        {
            this.id = id;
            this.idcuenta = idcuenta;
            this.importe = importe;
            this.porcentaje = porcentaje;

        }
    }
}
