// Device settings that ConfiguracionManager.ObtenerConfiguracion sends to the handhelds.
using System;

namespace WebServiceSRCM.Areas.ApiConfiguracion.Models
{
    public class Configuracion
    {
        public bool reabrir { get; set; }
        public bool descuentos { get; set; }
        public bool propina { get; set; }
        public bool reimprimir { get; set; }
        public bool cancelarproductos { get; set; }
        public bool comanderoimprimir { get; set; }
        public bool comanderopagar { get; set; }
        public bool pagarsinimprimir { get; set; }
        public bool comanderoverventa { get; set; }
        public bool cambiovales { get; set; }
        public bool forzarmotivocancela { get; set; }
        public bool usarcomanda { get; set; }
        public bool solicitarcomanda { get; set; }
        public bool seguridadprecioabierto { get; set; }
        public bool juntarmesas { get; set; }
        public bool dividirmesas { get; set; }
        public bool juntarmismomesero { get; set; }
        public bool cambiomesa { get; set; }
        public bool cambiomesero { get; set; }
        public bool usarpreciomasalto { get; set; }
        public bool vercambiomonex { get; set; }
        public bool abrircuentamapamesas { get; set; }
        public bool solicitarnotadeconsumo { get; set; }
        public bool autocapturarformadepago { get; set; }
        public bool comanderopuedevermesas { get; set; }
        public bool nocantidaddecimalventa { get; set; }
        public bool pagarcuentacapitan { get; set; }
        public bool imprimircuentacapitan { get; set; }
        public bool multiidiomas_menu { get; set; }
        public bool bloquearpago { get; set; }
        public bool descuentosobredescuento { get; set; }
        public bool monitortablets { get; set; }
        public bool dev_bloquearcaptura { get; set; }
        public bool bloquearcapturacuentacondescuento { get; set; }
        public bool validamitad { get; set; }
        public bool turnoxmesero { get; set; }
        public bool mercadopago { get; set; }
        public bool srpago { get; set; }
        public bool service_palace { get; set; }
        public bool activar_codi_srm { get; set; }
        public bool activar_netpaymini_srm { get; set; }
        public bool activar_smartpayment_srm { get; set; }
        public bool dev_brazalete_solicitahuesped { get; set; }
        public bool withPark { get; set; }
        public bool use_pricing_groups { get; set; }
        public bool request_tag_srm { get; set; }
        public bool dev_brazalete { get; set; }
        public bool isEP { get; set; }
        public bool use_PL { get; set; }
        public bool autofactura_enabled { get; set; }
        public bool activar_getnet_srm { get; set; }
        public bool turnoxmesero_srm { get; set; }
        public bool formasdepago_area_app { get; set; }
        public int reimpresionesmax { get; set; }
        public int cancelacionprodmax { get; set; }
        public int tipomanejoturno { get; set; }
        public decimal descuentogralmax { get; set; }
        public decimal descuentoprodmax { get; set; }
        public decimal porcentajepropina { get; set; }
        public decimal bloquearpagocantidad { get; set; }
        public decimal fondofijocaja { get; set; }
        public string simbolomoneda { get; set; }
        public string nombrepropina { get; set; }
        public string vercambioclavemonex { get; set; }
        public string autocapturaridformadepago { get; set; }
        public string bloquearpagoid { get; set; }
        public string idformapagomp { get; set; }
        public string emailsrpago { get; set; }
        public string idformadepagosrp { get; set; }
        public string eMenuQR_disabled_functions { get; set; }
        public string idformadepagocodi { get; set; }
        public string username_netpaymini { get; set; }
        public string pass_netpaymini { get; set; }
        public string idformapagonetpaymini { get; set; }
        public string urlPaymentRegister { get; set; }
        public string idformadepagosmartpayment { get; set; }
        public string idformadepagosmart_credito { get; set; }
        public string apikeysmartpayment { get; set; }
        public string api_key { get; set; }
        public string urlservice { get; set; }
        public string visitor_nomenclature { get; set; }
        public string id_servicio_sr { get; set; }
        public string facilityId { get; set; }
        public string master_account { get; set; }
        public string message_nfc_required { get; set; }
        public string currency_MXN { get; set; }
        public string idformadepagogetnet { get; set; }
        public string apikeygetnet { get; set; }
        public string trxUrlApi { get; set; }
    }
}
