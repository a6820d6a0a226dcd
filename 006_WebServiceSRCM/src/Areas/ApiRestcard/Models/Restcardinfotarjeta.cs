/*
 * The card answer returned by existetarjeta, filled from the parsed curinformacion or with
 * placeholders from tarjteadefault.
 */
namespace WebServiceSRCM.Areas.ApiRestcard.Models
{
    using System;
    using System.Data.SqlClient;
    using System.Web;
    using System.Xml.Serialization;
    using CadConexion;

    public class Restcardinfotarjeta
    {
        public string Numerotarjeta { get; set; }

        public int Estado { get; set; }

        public double monedero { get; set; }

        public string mensaje { get; set; }

        public bool conexion { get; set; }

        public bool existetarjeta { get; set; }

        public string Titular { get; set; }

        public string Clasificacion { get; set; }

        /// <summary>
        /// Guid.Empty when no price list matches the card's classification or the lookup fails.
        /// </summary>
        public Guid FKPriceList { get; set; }

        public string Pin { get; set; }
    }
}
