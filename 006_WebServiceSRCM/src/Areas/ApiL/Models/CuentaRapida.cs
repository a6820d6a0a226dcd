/*
 * Carries a quick-service order: header values for station, company, table, discount, totals and
 * device, the ordered items as a list of Detalles2, and one CuentaPago payment. There are no
 * defaults, so Detalles and Pago stay null unless they are set.
 */
using System;
using System.Collections.Generic;
using WebServiceSRCM.Areas.ApiG.Models;

namespace WebServiceSRCM.Areas.ApiL.Models
{
    public class CuentaRapida
    {
        public String IdEstacion { get; set; }
        public String IdEmpresa { get; set; }
        public String ClaveMesa { get; set; }
        public DateTime Fecha { get; set; }
        public decimal Descuento { get; set; }
        public int TipoVentaRapido { get; set; }
        public int IdDispositivo { get; set; }
        public int Sistema { get; set; }
        public int Personas { get; set; }
        public int Imprimir { get; set; }
        public decimal Total { get; set; }
        public String  IdArea { get; set; }
        public IList<Detalles2> Detalles { get; set; }
        public CuentaPago Pago { get; set; }
    }
}
