/*
 * Plain data shapes for payment catalogs: a payment method with its tip, reference and wristband
 * flags, a card-transaction log row, the link between a method and a restaurant area and app, and
 * the switches for smart payments.
 */
using System;
using System.Web;
using System.Web.UI;

namespace WebServiceSRCM.Areas.ApiV.Models
{
    public class Pagos
    {
        public string idformadepago { get; set; }
        public string descripcion { get; set; }
        public decimal tipo { get; set; }
        public decimal tipocambio { get; set; }
        public decimal subtipo { get; set; }
        public Boolean aceptapropina { get; set; }
        public Boolean solicitareferencia { get; set; }
        public Boolean leerbrazalete { get; set; }
        public Boolean cargohabitacion_eg { get; set; }
        public string servicecode { get; set; }
        
        /// <summary>
        /// Strings start empty and numbers at zero, so a serialized method carries no null text.
        /// leerbrazalete and cargohabitacion_eg stay false and servicecode stays null because none
        /// of them is set here.
        /// </summary>
        public Pagos()
        {
            idformadepago = "";
            descripcion = "";
            tipo = 0;
            tipocambio = 0;
            subtipo = 0;
            aceptapropina = false;
            solicitareferencia = false;            
        }
    }

    public class BitacoraTarjeta
    {
        public string folio { get; set; }
        public decimal estatustransaccion { get; set; }
        public string afiliacion { get; set; }
        public string terminal { get; set; }
        public string fecha { get; set; }
	    public string nombretransaccion { get; set; }
        public string cuenta { get; set; }
        public string tipotarjeta { get; set; }
        public string marcatarjeta { get; set; }
        public string nombretarjeta { get; set; }
        public decimal importe { get; set; }
        public decimal propina { get; set; }
        public string tipoentrada { get; set; }
        public string tsn { get; set; }
        public string referencia { get; set; }
        public string banco { get; set; }
        public string autorizacion { get; set; }
        public string arqc { get; set; }
        public string aid { get; set; }
        /// <summary>
        /// tipofirma is a short, so an incoming value must fit between -32768 and 32767.
        /// </summary>
        public short tipofirma { get; set; }
        public string titular { get; set; }
        public string mensajerespuesta { get; set; }
        public string formatomovil { get; set; }
        public string referenciacomercio { get; set; }
        public Boolean esactualizacion { get; set; }
    }

    /// <summary>
    /// Links a payment method to a restaurant area and an app id; the method and area keys are
    /// strings while the app key is decimal.
    /// </summary>
    public class Pagos_app_Area
    {
        public int id { get; set; }
        public string FKidformadepago { get; set; }
        public string FKidarearestaurant { get; set; }
        public decimal FKapp_id { get; set; }
    }

    /// <summary>
    /// The smart-payment switch plus the payment method ids it uses, with a separate id for credit.
    /// </summary>
    public class SmartPaymentData
    {
	    public Boolean activar_smartpayment_srm { get; set; }
        public string idformapagosmart { get; set; }
        public string idformapagosmart_credito { get; set; }
    }
}
