// Kiosk settings that ConfiguracionManager sends to the kiosks.
using System;

namespace WebServiceSRCM.Areas.ApiConfiguracion.Models
{
    public class ConfiguracionKiosco
    {
        /// <summary>
        /// Each Usar flag switches one kiosk option on or off.
        /// </summary>
        public bool UsarComerAqui { get; set; }
        public bool UsarParaLlevar { get; set; }
        public bool UsarNumeroMesa { get; set; }
        public bool UsarPagarEnCaja { get; set; }
        public bool UsarPagarAqui { get; set; }
        public bool DesglosarProductosTicketCaja { get; set; }
        public bool UsarNumeroOrden { get; set; }
        /// <summary>
        /// Three provider flags, matched by the three SRFormaPago strings below.
        /// </summary>
        public bool UsarMercadoPago { get; set; }
        public bool UsarNetPayMini { get; set; }
        public bool UsarCoDi { get; set; }
        public bool UsarPriceList { get; set; }
        public bool Forzarclientekiosko { get; set; }
        public bool UsarCITY32 { get; set; }
        /// <summary>
        /// Durations in seconds as plain ints, with no range check here.
        /// </summary>
        public int SegundosTransicionInicio { get; set; }
        public int SegundosTransicionPromocional { get; set; }
        /// <summary>
        /// Integer type codes whose values aren't defined in this class.
        /// </summary>
        public int TipoFondoPantalla { get; set; }
        public int TipoTecladoNumeroMesa { get; set; }
        public int TipoTecladoNumeroOrden { get; set; }
        public string ColorFondo { get; set; }
        public string ColorTexto { get; set; }
        public string MonedaNacional { get; set; }
        /// <summary>
        /// MercadoPago's settings are all strings, as the other providers' settings are.
        /// </summary>
        public string MercadoPagoIdCaja { get; set; }
        public string MercadoPagoSRFormaPago { get; set; }
        public string MercadoPagoQr { get; set; }
        /// <summary>
        /// NetPay Mini's user and password are held as plain strings in this object.
        /// </summary>
        public string UsuarioNetPayMini { get; set; }
        public string PasswordNetPayMini { get; set; }
        public string NetPayMiniSRFormaPago { get; set; }
        public string CoDiSRFormaPago { get; set; }
    }
}
